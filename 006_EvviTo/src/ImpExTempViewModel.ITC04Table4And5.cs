/*
 * Imports four ITC-04 worksheets (Table 4, 5A, 5B and 5C) from a workbook read through the OLE DB
 * connection con into MySQL tables on cnGST, all keyed by one formitc04 header row per client and
 * filing period. Each method follows the same path: fill a DataSet from the sheet, find or create
 * the header's ItcId, begin a transaction, and, unless AppendON is set, delete that header's rows
 * that are not flagged 'U'. It then converts and inserts each data row from the seventh row down,
 * stopping at the first row with blank GSTIN and state cells. The methods share the fields da,
 * dbset, con, cnGST, AppendON, TPClientID, filingPeriod, gstin, prgBar and strError, which must be
 * set before any import runs. On any exception a method rolls back, logs through Logger.DBError,
 * writes its section label to strError and returns false.
 */
using EvviTo.Controls;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using EvviTo.Controls.Common;
using TextBox = System.Windows.Controls.TextBox;
using System.Data.Common;
using System.Data.SqlClient;
using System.ComponentModel;
using Caliburn.Micro;
using MySqlX.XDevAPI.Relational;
using MySqlX.XDevAPI;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the "Table 4" sheet into the goods-sent-to-job-worker table. Returns false and
        /// sets strError to the section name on any failure; the delete and the rows inserted
        /// before the failure are rolled back.
        /// </summary>
        public bool ImpITC04Table4()
        {
            // tx stays null until BeginTransaction, so the catch block rolls back only if the
            // failure came after the transaction started. Errors while reading the sheet or
            // creating the header skip the rollback.
            MySqlTransaction tx = null;
            try
            {       
                // Reads the whole "Table 4" worksheet through con. If the sheet is missing, Fill
                // throws and control reaches the catch with tx still null.
                da = new OleDbDataAdapter("select * from [Table 4$]", con);
                da.TableMappings.Add("Table 4$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                // The filled table is taken by position, so the table mapping above has no effect
                // on which table is read.
                DataTable dtable = dbset.Tables[0];
                // cnGST is a shared connection that an earlier import may have left open, so it is
                // opened only when closed.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so the ORDER BY picks
                // the smallest ItcId when several saved headers exist for the client and period.
                // It returns null when there are none.
                cmd = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var result1 = cmd.ExecuteScalar();
                if (result1 == null)
                {
                    // Creates the missing header and reads its new key in the same call through
                    // LAST_INSERT_ID. This insert runs before BeginTransaction, so the rollback in
                    // the catch block does not cover it.
                    cmd = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    result1 = cmd.ExecuteScalar();
                }
            
                // The delete and every row insert that follow are what Commit finalizes or the
                // catch block rolls back.
                tx = cnGST.BeginTransaction();
                // When AppendON is false the sheet replaces stored rows. When it is true, the new
                // rows are added beside the existing ones.
                if (!AppendON)
                {
                    // Rows flagged 'U' are kept. The IS NULL test is needed because a NULL flag
                    // makes "<> 'U'" unknown rather than true, and unflagged rows would otherwise
                    // survive the delete.
                    cmd = new MySqlCommand("Delete from formitc04manufacturetojobworker  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@ItcId", result1);
                    cmd.ExecuteNonQuery();
                }
                foreach (DataRow dr in dtable.Rows)
                {

               
                    // Indices 0 to 5 are skipped as template heading rows, so data starts at index
                    // 6, the seventh row of the table.
                    if (dtable.Rows.IndexOf(dr) > 5)
                    {
                        // The first row with both the GSTIN cell (column 1) and the state cell
                        // (column 2) blank ends the loop. Filled rows below it are never read.
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;
                        // The command is built for every row. If the row turns out to repeat a
                        // heading, it is discarded without being executed.
                        cmd = new MySqlCommand("Insert Into formitc04manufacturetojobworker (ItcId,CTIN,JobWorkerStateCode,ChallanNum,ChallanDate,GoodsType,DescriptionOfGoods,UnitofMeasure,Quantity,TaxableValue,IGSTTaxRate,CGSTTaxRate,SGSTTaxRate,CessTax) values (@ItcId,@CTIN,@JobWorkerStateCode,@ChallanNum,@ChallanDate,@GoodsType,@DescriptionOfGoods,@UnitofMeasure,@Quantity,@TaxableValue,@IGSTTaxRate,@CGSTTaxRate,@SGSTTaxRate,@CessTax);", cnGST);
                        // Rows whose first cell exactly matches one of these template heading
                        // texts are skipped. The comparison is case sensitive.
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template" && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmd.Parameters.AddWithValue("@ItcId", result1);
                            cmd.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            // A state cell such as "7-Name" keeps the text before the first dash,
                            // padded to "07". Without a dash the value is padded and then cut to
                            // two characters: "9" becomes "09", "123" becomes "12" and a blank
                            // cell becomes "00".
                            if (dr[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@JobWorkerStateCode", dr[2].ToString().Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd.Parameters.AddWithValue("@JobWorkerStateCode", dr[2].ToString().PadLeft(2, '0').Substring(0, 2));
                            // Column 3 of this sheet is not read. The challan number comes from
                            // column 4 and its date from column 5.
                            cmd.Parameters.AddWithValue("@ChallanNum", dr[4].ToString().Trim());
                            // A date cell containing "/" or "-" is parsed by Convert.ToDateTime
                            // under the current culture. A blank cell gives null. Any other value
                            // is read as an Excel serial day count and passed to
                            // DateTime.FromOADate, where 2.5 means noon two days after the OLE
                            // Automation epoch. A value that fails to parse throws and rolls back
                            // the whole sheet.
                            if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ChallanDate", Convert.ToDateTime(dr[5]));
                            else if (string.IsNullOrEmpty(dr[5].ToString()))
                                cmd.Parameters.AddWithValue("@ChallanDate", null);
                            else
                                cmd.Parameters.AddWithValue("@ChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                            // Maps the goods type label to a code: exactly "Capital Goods" gives
                            // "7b", exactly "Inputs" gives "8b", and any other text, including
                            // different casing, gives an empty string.
                            if (dr[6].ToString() == "Capital Goods")
                                cmd.Parameters.AddWithValue("@GoodsType", "7b");
                            else if (dr[6].ToString() == "Inputs")
                                cmd.Parameters.AddWithValue("@GoodsType", "8b");
                            else
                                cmd.Parameters.AddWithValue("@GoodsType", "");
                            cmd.Parameters.AddWithValue("@DescriptionOfGoods", dr[7].ToString());
                            // The unit cell holds a UQC display name, and the Code of the first
                            // entry with that Name is stored. An unknown name and a blank cell
                            // both store an empty string instead of failing.
                            if (!string.IsNullOrEmpty(dr[8].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasure", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[8].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasure", "");
                            cmd.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                            cmd.Parameters.AddWithValue("@TaxableValue", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            cmd.Parameters.AddWithValue("@IGSTTaxRate", Convert.ToDouble(string.IsNullOrEmpty(dr[11].ToString()) ? 0 : dr[11]));
                            cmd.Parameters.AddWithValue("@CGSTTaxRate", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            cmd.Parameters.AddWithValue("@SGSTTaxRate", Convert.ToDouble(string.IsNullOrEmpty(dr[13].ToString()) ? 0 : dr[13]));
                            cmd.Parameters.AddWithValue("@CessTax", Convert.ToDouble(string.IsNullOrEmpty(dr[14].ToString()) ? 0 : dr[14]));
                            // Rows are inserted one at a time. If row n fails, the rows before it
                            // are undone by the rollback in the catch block.
                            cmd.ExecuteNonQuery();

                        }
                    }



                }              
                // Commit is reached only after every row has been inserted, so apart from the
                // header row the sheet is imported all or nothing.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback has its own try so that a failed rollback, for example on a dropped
                // connection, does not replace the original exception that is logged next.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is assigned rather than appended, so each failing import replaces any
                // label left by an earlier failure.
                strError = "Manufacture to Job Worker,";
                return false;
            }
        }

        /// <summary>
        /// Imports the "Table 5A" sheet into formitc04jobworkertomanufacturetable5a. It uses the
        /// same header lookup, transaction, delete rule and row loop as ImpITC04Table4, but each
        /// row carries both the original challan and the job worker's challan, plus a goods-lost
        /// quantity and unit. On failure it rolls back, logs, sets strError to "Table 5A," and
        /// returns false.
        /// </summary>
        public bool ImpITC04Table5A()
        {
            MySqlTransaction tx = null;
            try
            {
                // Reads the whole "Table 5A" worksheet. A missing sheet fails before the
                // transaction begins.
                da = new OleDbDataAdapter("select * from [Table 5A$]", con);
                da.TableMappings.Add("Table 5A$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);
                DataTable dtable = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();              
                MySqlCommand cmd = new MySqlCommand();
                // Same header lookup as Table 4: the smallest saved ItcId for the client and
                // period, or null if there is none.
                cmd = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var result1 = cmd.ExecuteScalar();
                if (result1 == null)
                {
                    // As in Table 4, the header is created before the transaction begins, so a
                    // failed import still leaves it stored.
                    cmd = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    result1 = cmd.ExecuteScalar();
                }                
                // The transaction covers only the delete and the row inserts below.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Deletes only rows not flagged 'U'. The explicit NULL check keeps rows with
                    // no flag from escaping the delete.
                    cmd = new MySqlCommand("Delete from formitc04jobworkertomanufacturetable5a  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@ItcId", result1);
                    cmd.ExecuteNonQuery();
                }               
           
              


                foreach (DataRow dr in dtable.Rows)
                {



                    // Indices 0 to 5 are heading rows, and data starts at index 6.
                    if (dtable.Rows.IndexOf(dr) > 5)
                    {
                        // Blank GSTIN and state cells end the import at that row.
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;
                        cmd = new MySqlCommand("Insert Into formitc04jobworkertomanufacturetable5a (ItcId,CTIN,StateCode,OriginalChallanNum,OriginalChallanDate,JobWorkerChallanNum,JobWorkerChallanDate,NatureOfJobDone,GoodsDescription,UnitofMeasure,Quantity,QuantityOfGoodsLost,UnitofMeasureGoodsLost,ActionFlag) values (@ItcId,@CTIN,@StateCode,@OriginalChallanNum,@OriginalChallanDate,@JobWorkerChallanNum,@JobWorkerChallanDate,@NatureOfJobDone,@GoodsDescription,@UnitofMeasure,@Quantity,@QuantityOfGoodsLost,@UnitofMeasureGoodsLost,@ActionFlag);", cnGST);
                        // Uses the same heading texts as the Table 4 sheet to skip repeated
                        // heading rows.
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template" && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmd.Parameters.AddWithValue("@ItcId", result1);
                            cmd.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            // Uses the same state-code rule as Table 4: "7-Name" becomes "07", "9"
                            // becomes "09", and a blank cell becomes "00".
                            if (dr[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@StateCode", dr[2].ToString().Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd.Parameters.AddWithValue("@StateCode", dr[2].ToString().PadLeft(2, '0').Substring(0, 2)); ;
                            // Columns 3 and 4 hold the original challan number and date. Columns 5
                            // and 6 hold the job worker's challan number and date.
                            cmd.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                            // Uses the same three-way date rule: parsed text, null for blank,
                            // otherwise an Excel serial passed to DateTime.FromOADate.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", null);
                            else
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            cmd.Parameters.AddWithValue("@JobWorkerChallanNum", dr[5].ToString().Trim());
                            if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@JobWorkerChallanDate", Convert.ToDateTime(dr[6]));
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                                cmd.Parameters.AddWithValue("@JobWorkerChallanDate", null);
                            else
                                cmd.Parameters.AddWithValue("@JobWorkerChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            // Nature of job and goods description are stored trimmed, with no
                            // check on their content.
                            cmd.Parameters.AddWithValue("@NatureOfJobDone", dr[7].ToString().Trim());
                            cmd.Parameters.AddWithValue("@GoodsDescription", dr[8].ToString().Trim());
                            // The unit (column 9) and the goods-lost unit (column 11) are looked
                            // up in UQCList separately. Each stores an empty string when its name
                            // does not match.
                            if (!string.IsNullOrEmpty(dr[9].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasure", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[9].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasure", "");
                            // A blank quantity becomes 0, and non-numeric text throws and rolls
                            // back the sheet.
                            cmd.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            // For goods lost, the unit sits in column 11 before the quantity in
                            // column 12, the reverse of columns 9 and 10.
                            if (!string.IsNullOrEmpty(dr[11].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasureGoodsLost", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[11].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasureGoodsLost", "");
                            cmd.Parameters.AddWithValue("@QuantityOfGoodsLost", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            // ActionFlag is stored as trimmed text with no check on its value.
                            cmd.Parameters.AddWithValue("@ActionFlag", dr[13].ToString().Trim());
                            cmd.ExecuteNonQuery();

                        }
                    }



                }
               
                    // Commits only after every row has been inserted.
                    tx.Commit();
                    return true;

            }
            catch (Exception ex)
            {
                // Rolls back the delete and any inserted rows, swallowing a rollback failure so
                // that the original exception is logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Table 5A,";
                return false;
            }
        }
        /// <summary>
        /// Imports the "Table 5B" sheet into formitc04jobworkertomanufacturetable5b. Its column
        /// layout and steps match ImpITC04Table5A. Only the sheet, the target table and the error
        /// label "Table 5B," differ.
        /// </summary>
        public bool ImpITC04Table5B()
        {
            MySqlTransaction tx = null;
            try
            {
                // Reads the "Table 5B" worksheet. A missing sheet fails with tx still null.
                da = new OleDbDataAdapter("select * from [Table 5B$]", con);
                da.TableMappings.Add("Table 5B$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);
                DataTable dtable = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();         
                MySqlCommand cmd = new MySqlCommand();
                // Finds the smallest saved ItcId for the client and period, creating a header
                // below if there is none.
                cmd = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var result1 = cmd.ExecuteScalar();
                if (result1 == null)
                {
                    cmd = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    result1 = cmd.ExecuteScalar();
                }
               
                // The transaction starts after the header is created, so the header survives a
                // rollback.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // With AppendON false, removes this header's rows not flagged 'U'. NULL flags
                    // count as not 'U'.
                    cmd = new MySqlCommand("Delete from formitc04jobworkertomanufacturetable5b  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@ItcId", result1);
                    cmd.ExecuteNonQuery();
                }
                foreach (DataRow dr in dtable.Rows)
                {



                    // Data rows start at index 6, after six heading rows.
                    if (dtable.Rows.IndexOf(dr) > 5)
                    {
                        // The first row with blank GSTIN and state cells stops the import.
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;
                        cmd = new MySqlCommand("Insert Into formitc04jobworkertomanufacturetable5b (ItcId,CTIN,StateCode,OriginalChallanNum,OriginalChallanDate,JobWorkerChallanNum,JobWorkerChallanDate,NatureOfJobDone,GoodsDescription,UnitofMeasure,Quantity,QuantityOfGoodsLost,UnitofMeasureGoodsLost,ActionFlag) values (@ItcId,@CTIN,@StateCode,@OriginalChallanNum,@OriginalChallanDate,@JobWorkerChallanNum,@JobWorkerChallanDate,@NatureOfJobDone,@GoodsDescription,@UnitofMeasure,@Quantity,@QuantityOfGoodsLost,@UnitofMeasureGoodsLost,@ActionFlag);", cnGST);
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template" && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmd.Parameters.AddWithValue("@ItcId", result1);
                            cmd.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            // Keeps the digits before the dash, or pads and trims to two
                            // characters: "9" becomes "09".
                            if (dr[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@StateCode", dr[2].ToString().Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd.Parameters.AddWithValue("@StateCode", dr[2].ToString().PadLeft(2, '0').Substring(0, 2)); ;
                            cmd.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                            // The original challan date (column 4) and the job worker's challan
                            // date (column 6) each accept parseable text, a blank, or an Excel
                            // serial number.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", null);
                            else
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            cmd.Parameters.AddWithValue("@JobWorkerChallanNum", dr[5].ToString().Trim());
                            if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@JobWorkerChallanDate", Convert.ToDateTime(dr[6]));
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                                cmd.Parameters.AddWithValue("@JobWorkerChallanDate", null);
                            else
                                cmd.Parameters.AddWithValue("@JobWorkerChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            cmd.Parameters.AddWithValue("@NatureOfJobDone", dr[7].ToString().Trim());
                            cmd.Parameters.AddWithValue("@GoodsDescription", dr[8].ToString().Trim());
                            // Unit names not found in UQCList are stored as an empty code rather
                            // than rejected.
                            if (!string.IsNullOrEmpty(dr[9].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasure", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[9].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasure", "");
                            cmd.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            // The goods-lost unit is in column 11, and its quantity follows in
                            // column 12.
                            if (!string.IsNullOrEmpty(dr[11].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasureGoodsLost", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[11].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasureGoodsLost", "");
                            cmd.Parameters.AddWithValue("@QuantityOfGoodsLost", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            // ActionFlag is copied as trimmed text.
                            cmd.Parameters.AddWithValue("@ActionFlag", dr[13].ToString().Trim());
                            cmd.ExecuteNonQuery();

                        }
                    }



                }
                
                    // All rows are committed together after the loop ends.
                    tx.Commit();
                    return true;

            }
            catch (Exception ex)
            {
                // A rollback failure is swallowed so that the original exception reaches
                // Logger.DBError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The label replaces any earlier value of strError.
                strError = "Table 5B,";
                return false;
            }
        }
        /// <summary>
        /// Imports the "Table 5C" sheet into formitc04jobworkertomanufacturetable5c. It follows
        /// ImpITC04Table5A step for step, except that columns 5 and 6 hold an invoice number and
        /// invoice date instead of the job worker's challan. On failure it sets strError to "Table
        /// 5C,".
        /// </summary>
        public bool ImpITC04Table5C()
        {
            MySqlTransaction tx = null;
            try
            {
                // Reads the "Table 5C" worksheet. If it is absent, the method fails before any
                // database change.
                da = new OleDbDataAdapter("select * from [Table 5C$]", con);
                da.TableMappings.Add("Table 5C$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);
                DataTable dtable = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();               
                MySqlCommand cmd = new MySqlCommand();
                // Uses the same header lookup as the other imports, so all four sheets attach
                // their rows to the same ItcId.
                cmd = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var result1 = cmd.ExecuteScalar();
                if (result1 == null)
                {
                    cmd = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    result1 = cmd.ExecuteScalar();
                }
                
                // The delete and the inserts below share this transaction, but the header insert
                // above does not.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Only rows not flagged 'U' are removed, and rows with a NULL flag are removed
                    // too.
                    cmd = new MySqlCommand("Delete from formitc04jobworkertomanufacturetable5c  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@ItcId", result1);
                    cmd.ExecuteNonQuery();
                }                 
               
           
                foreach (DataRow dr in dtable.Rows)
                {



                    // Skips the six heading rows at indices 0 to 5.
                    if (dtable.Rows.IndexOf(dr) > 5)
                    {
                        // The import ends at the first row with blank GSTIN and state cells.
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;
                        cmd = new MySqlCommand("Insert Into formitc04jobworkertomanufacturetable5c (ItcId,CTIN,StateCode,OriginalChallanNum,OriginalChallanDate,InvoiceNo,InvoiceDate,NatureOfJobDone,GoodsDescription,UnitofMeasure,Quantity,QuantityOfGoodsLost,UnitofMeasureGoodsLost,ActionFlag) values (@ItcId,@CTIN,@StateCode,@OriginalChallanNum,@OriginalChallanDate,@InvoiceNo,@InvoiceDate,@NatureOfJobDone,@GoodsDescription,@UnitofMeasure,@Quantity,@QuantityOfGoodsLost,@UnitofMeasureGoodsLost,@ActionFlag);", cnGST);
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template" && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmd.Parameters.AddWithValue("@ItcId", result1);
                            cmd.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            // Converts the state cell to two characters: "7-Name" becomes "07",
                            // and a blank cell becomes "00".
                            if (dr[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@StateCode", dr[2].ToString().Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd.Parameters.AddWithValue("@StateCode", dr[2].ToString().PadLeft(2, '0').Substring(0, 2)); ;
                            cmd.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                            // The original challan date follows the same rule: text with "/" or
                            // "-" is parsed, a blank gives null, and anything else is read as an
                            // Excel serial.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", null);
                            else
                                cmd.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            // Column 5 is the invoice number, stored trimmed.
                            cmd.Parameters.AddWithValue("@InvoiceNo", dr[5].ToString().Trim());
                            // The invoice date in column 6 uses the same three-way date
                            // conversion, and a value that cannot be converted aborts the sheet.
                            if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[6]));
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", null);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            cmd.Parameters.AddWithValue("@NatureOfJobDone", dr[7].ToString().Trim());
                            cmd.Parameters.AddWithValue("@GoodsDescription", dr[8].ToString().Trim());
                            // Unit names are matched exactly against UQCList. A miss stores an
                            // empty code.
                            if (!string.IsNullOrEmpty(dr[9].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasure", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[9].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasure", "");
                            cmd.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            if (!string.IsNullOrEmpty(dr[11].ToString()))
                                cmd.Parameters.AddWithValue("@UnitofMeasureGoodsLost", SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[11].ToString())?.Code ?? "");
                            else
                                cmd.Parameters.AddWithValue("@UnitofMeasureGoodsLost", "");
                            // The goods-lost quantity in column 12 defaults to 0 when blank and
                            // throws on non-numeric text.
                            cmd.Parameters.AddWithValue("@QuantityOfGoodsLost", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            cmd.Parameters.AddWithValue("@ActionFlag", dr[13].ToString().Trim());
                            cmd.ExecuteNonQuery();

                        }
                    }



                }
                
                    // Reached only when every row has been inserted, so the sheet's rows are kept
                    // all together or not at all.
                    tx.Commit();
                    return true;

            }
            catch (Exception ex)
            {
                // Undoes the delete and partial inserts when the transaction had started, then
                // logs the exception.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Marks Table 5C as the failed section, replacing any earlier value of strError.
                strError = "Table 5C,";
                return false;
            }
        }

    }
}
