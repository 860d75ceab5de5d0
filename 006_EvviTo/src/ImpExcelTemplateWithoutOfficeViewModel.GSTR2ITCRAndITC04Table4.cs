/*
 * Imports three worksheets of an already loaded workbook `wb` into MySQL tables for one client and
 * filing period. Each method exports the sheet's used range to a DataTable and renames its columns
 * F1, F2 and so on. It then finds the client's "Saved Data" header row for the period, inserting
 * one and reading back its new id when none exists. Unless AppendON is set, it deletes the old
 * detail rows, then inserts new ones built from the cells. The methods share wb, cnGST,
 * TPClientID, filingPeriod, gstin, AppendON, prgBar and strError with the rest of the partial
 * class, and they report failure by logging, setting strError and returning false rather than
 * throwing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using TaxPro.Update;
using System.Windows;
using System.Data;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the "itcr" sheet and picks out seven reversal lines by their exact column-0 label.
        /// It stores each line's IGST, CGST, SGST and cess amounts together as a single row of
        /// formgstr2itcreversal under the period's Gstr2Id. Returns true after the commit. Any
        /// exception rolls back the open transaction, is logged, and gives false.
        /// </summary>
        public Boolean ImpGSTR2itcr()
        {
            // Declared outside the try so the catch can roll back. It is still null when the
            // failure comes before BeginTransaction, such as a failed sheet export or header
            // lookup, and then there is nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                var worksheet = wb.Worksheets["itcr"];
                // With ExcelExportDataTableOptions.None the first used row is exported as data,
                // not as column names. Fixed F-names are given next so the filter below can refer
                // to the first column whatever the export called it.
                var dtO = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtO.Columns.Count; i++)
                {
                    // A sheet whose used range is six columns wide ends up with columns F1 through
                    // F6; F1 is always the sheet's first used column.
                    dtO.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
                }

                DataTable dt = new DataTable();
                // Keeps only rows whose first column is not null. CopyToDataTable throws when
                // nothing matches, so a sheet with an empty first column ends in the catch and the
                // method returns false.
                dt = dtO.Select("F1 is Not NULL").CopyToDataTable<DataRow>();
                // The connection is opened only from the Closed state; in any other state it is
                // used as it is.
                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                // ExecuteScalar returns the first column of the first row, so if several saved
                // headers match, the lowest Gstr2Id is used because of the order by. With no match
                // it returns null.
                MySqlCommand cmdG = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId"
                    + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmdG.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdG.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object retClmProofId = cmdG.ExecuteScalar();
                if (retClmProofId == null)
                {
                    // Inserts the header and reads its new id from LAST_INSERT_ID in the same
                    // batch. This runs before the transaction begins, so the header stays in place
                    // even if the import fails later on.
                    cmdG = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdG.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdG.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdG.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdG.Parameters.AddWithValue("@ViewMode", "Saved Data");

                    retClmProofId = cmdG.ExecuteScalar();
                }

                // Without append, earlier reversal rows for this return are removed first, so the
                // insert below leaves exactly one row. With append on, each import adds another
                // row. The delete and the insert share one transaction, so a failure in between
                // keeps the earlier rows.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Removes every reversal row under this Gstr2Id, whatever its values.
                    MySqlCommand cmdD = new MySqlCommand("Delete from formgstr2itcreversal where Gstr2Id=@Gstr2Id", cnGST, tx);
                    cmdD.Parameters.AddWithValue("@Gstr2Id", retClmProofId);
                    cmdD.ExecuteNonQuery();
                }

                // Each group of four holds one labelled line's IGST, CGST, SGST and cess amounts.
                // They start at 0, so a line that is missing from the sheet is stored as zeros.
                Double rule372IGSTAmt = 0;
                Double rule372CGSTAmt = 0;
                Double rule372SGSTAmt = 0;
                Double rule372InvCessAmt = 0;

                Double rule421mIGSTAmt = 0;
                Double rule421mCGSTAmt = 0;
                Double rule421mSGSTAmt = 0;
                Double rule421mInvCessAmt = 0;

                Double rule431hIGSTAmt = 0;
                Double rule431hCGSTAmt = 0;
                Double rule431hSGSTAmt = 0;
                Double rule431hInvCessAmt = 0;

                Double rule422aIGSTAmt = 0;
                Double rule422aCGSTAmt = 0;
                Double rule422aSGSTAmt = 0;
                Double rule422aInvCessAmt = 0;

                Double rule422bIGSTAmt = 0;
                Double rule422bCGSTAmt = 0;
                Double rule422bSGSTAmt = 0;
                Double rule422bInvCessAmt = 0;

                Double revItcIGSTAmt = 0;
                Double revItcCGSTAmt = 0;
                Double revItcSGSTAmt = 0;
                Double revItcInvCessAmt = 0;

                Double otherIGSTAmt = 0;
                Double otherCGSTAmt = 0;
                Double otherSGSTAmt = 0;
                Double otherInvCessAmt = 0;

                // Every row is visited. The amounts of a recognised line are taken from that row
                // alone, so the order of lines on the sheet does not matter.
                foreach (DataRow row in dt.Rows)
                {
                    if (dt.Rows.IndexOf(row) >= 0)
                    {
                        // Skips the two heading rows. The first label is compared after Trim and
                        // contains a line break, so it matches only a cell whose text breaks at
                        // that point. The second is compared untrimmed.
                        if (row[0].ToString().Trim() == "Summary\nInput Tax credit Reversal/Reclaim(11)" ||
                            row[0].ToString() == "Description for reversal of ITC")
                        {

                        }
                        else
                        {
                            // For each recognised label the amounts sit in columns 2 to 5, and
                            // column 1 is not read. A blank cell becomes 0, and non-numeric text
                            // throws and fails the import. If the same label appears twice, the
                            // later row overwrites the earlier one. For example, cells 1200,
                            // blank, 300, blank give 1200, 0, 300, 0.
                            if (row[0].ToString() == "(a) Amount in terms of rule 37 (2)")
                            {
                                rule372IGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                rule372CGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                rule372SGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                rule372InvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                            // Labels must match character for character, including spaces around
                            // the brackets. A row whose text differs even slightly is ignored, and
                            // its four amounts stay 0.
                            if (row[0].ToString() == "(b) Amount in terms of rule 42 (1) (m)")
                            {
                                rule421mIGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                rule421mCGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                rule421mSGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                rule421mInvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                            if (row[0].ToString() == "(c) Amount in terms of rule 43(1) (h)")
                            {
                                rule431hIGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                rule431hCGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                rule431hSGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                rule431hInvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                            if (row[0].ToString() == "(d) Amount in terms of rule 42 (2)(a)")
                            {
                                rule422aIGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                rule422aCGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                rule422aSGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                rule422aInvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                            if (row[0].ToString() == "(e) Amount in terms of rule 42(2)(b)")
                            {
                                rule422bIGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                rule422bCGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                rule422bSGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                rule422bInvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                            // This line and the next use the same column layout as the rule lines
                            // above, and they fill the RevItc and Other groups.
                            if (row[0].ToString() == "(f) On account of amount paid subsequent to reversal of ITC")
                            {
                                revItcIGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                revItcCGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                revItcSGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                revItcInvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                            if (row[0].ToString() == "(g) Any other liability (Specify)")
                            {
                                otherIGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);
                                otherCGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                otherSGSTAmt = Convert.ToDouble(String.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);
                                otherInvCessAmt = Convert.ToDouble(String.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            }
                        }
                    }
                }

                // A single insert carries the Gstr2Id plus 28 amounts (seven lines times four
                // taxes) and is enlisted in tx, so it commits or rolls back together with the
                // delete.
                MySqlCommand cmdl = new MySqlCommand("Insert Into formgstr2itcreversal (Gstr2Id,Rule372IGSTAmt,Rule372CGSTAmt,Rule372SGSTAmt,Rule372InvCessAmt," +
                    "Rule421mIGSTAmt,Rule421mCGSTAmt,Rule421mSGSTAmt,Rule421mInvCessAmt,Rule431hIGSTAmt,Rule431hCGSTAmt,Rule431hSGSTAmt,Rule431hInvCessAmt," +
                    "Rule422aIGSTAmt,Rule422aCGSTAmt,Rule422aSGSTAmt,Rule422aInvCessAmt,Rule422bIGSTAmt,Rule422bCGSTAmt,Rule422bSGSTAmt,Rule422bInvCessAmt," +
                    "RevItcIGSTAmt,RevItcCGSTAmt,RevItcSGSTAmt,RevItcInvCessAmt,OtherIGSTAmt,OtherCGSTAmt,OtherSGSTAmt,OtherInvCessAmt) Values (@Gstr2Id,@Rule372IGSTAmt,@Rule372CGSTAmt,@Rule372SGSTAmt,@Rule372InvCessAmt,@Rule421mIGSTAmt,@Rule421mCGSTAmt,@Rule421mSGSTAmt,@Rule421mInvCessAmt,@Rule431hIGSTAmt,@Rule431hCGSTAmt,@Rule431hSGSTAmt,@Rule431hInvCessAmt,@Rule422aIGSTAmt,@Rule422aCGSTAmt,@Rule422aSGSTAmt,@Rule422aInvCessAmt,@Rule422bIGSTAmt,@Rule422bCGSTAmt,@Rule422bSGSTAmt,@Rule422bInvCessAmt,@RevItcIGSTAmt,@RevItcCGSTAmt,@RevItcSGSTAmt,@RevItcInvCessAmt,@OtherIGSTAmt,@OtherCGSTAmt,@OtherSGSTAmt,@OtherInvCessAmt) ", cnGST, tx);

                cmdl.Parameters.AddWithValue("@Gstr2Id", retClmProofId);
                cmdl.Parameters.AddWithValue("@Rule372IGSTAmt", rule372IGSTAmt); cmdl.Parameters.AddWithValue("@Rule372CGSTAmt", rule372CGSTAmt);
                cmdl.Parameters.AddWithValue("@Rule372SGSTAmt", rule372SGSTAmt); cmdl.Parameters.AddWithValue("@Rule372InvCessAmt", rule372InvCessAmt);

                cmdl.Parameters.AddWithValue("@Rule421mIGSTAmt", rule421mIGSTAmt); cmdl.Parameters.AddWithValue("@Rule421mCGSTAmt", rule421mCGSTAmt);
                cmdl.Parameters.AddWithValue("@Rule421mSGSTAmt", rule421mSGSTAmt); cmdl.Parameters.AddWithValue("@Rule421mInvCessAmt", rule421mInvCessAmt);

                cmdl.Parameters.AddWithValue("@Rule431hIGSTAmt", rule431hIGSTAmt); cmdl.Parameters.AddWithValue("@Rule431hCGSTAmt", rule431hCGSTAmt);
                cmdl.Parameters.AddWithValue("@Rule431hSGSTAmt", rule431hSGSTAmt); cmdl.Parameters.AddWithValue("@Rule431hInvCessAmt", rule431hInvCessAmt);

                cmdl.Parameters.AddWithValue("@Rule422aIGSTAmt", rule422aIGSTAmt); cmdl.Parameters.AddWithValue("@Rule422aCGSTAmt", rule422aCGSTAmt);
                cmdl.Parameters.AddWithValue("@Rule422aSGSTAmt", rule422aSGSTAmt); cmdl.Parameters.AddWithValue("@Rule422aInvCessAmt", rule422aInvCessAmt);

                cmdl.Parameters.AddWithValue("@Rule422bIGSTAmt", rule422bIGSTAmt); cmdl.Parameters.AddWithValue("@Rule422bCGSTAmt", rule422bCGSTAmt);
                cmdl.Parameters.AddWithValue("@Rule422bSGSTAmt", rule422bSGSTAmt); cmdl.Parameters.AddWithValue("@Rule422bInvCessAmt", rule422bInvCessAmt);

                cmdl.Parameters.AddWithValue("@RevItcIGSTAmt", revItcIGSTAmt); cmdl.Parameters.AddWithValue("@RevItcCGSTAmt", revItcCGSTAmt);
                cmdl.Parameters.AddWithValue("@RevItcSGSTAmt", revItcSGSTAmt); cmdl.Parameters.AddWithValue("@RevItcInvCessAmt", revItcInvCessAmt);

                cmdl.Parameters.AddWithValue("@OtherIGSTAmt", otherIGSTAmt); cmdl.Parameters.AddWithValue("@OtherCGSTAmt", otherCGSTAmt);
                cmdl.Parameters.AddWithValue("@OtherSGSTAmt", otherSGSTAmt); cmdl.Parameters.AddWithValue("@OtherInvCessAmt", otherInvCessAmt);
                cmdl.ExecuteNonQuery();
                // After the commit, the delete and the insert become visible together.
                tx.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // The rollback is wrapped in its own try so that an exception it throws does not
                // escape the catch. The original exception is then still the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The caller gets a fixed message; the details go only to Logger.DBError.
                strError = "Error in Importing the excel file.";

                return false;

            }


        }

        #region ITC-04

        /// <summary>
        /// Reads the "Mfg_to_JW" sheet. Each row after the first six that does not carry one of
        /// three heading labels becomes a row of formitc04manufacturetojobworker under the period's
        /// ItcId. Columns 1 to 13 give the party, state, challan, goods and amounts. Column 0 is
        /// used only to recognise headings. The header lookup, the optional delete and the inserts
        /// follow the same order as ImpGSTR2itcr.
        /// </summary>
        public Boolean ImpITC04Mfg_to_JW()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet worksheet = wb.Worksheets["Mfg_to_JW"];
                // No null filter is applied here, so every exported row reaches the loop below.
                // Rows are then skipped only by their position and their column-0 text.
                var dtO = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);

                for (int i = 0; i < dtO.Columns.Count; i++)
                {
                    dtO.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
                }

                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                // The lowest ItcId wins when several saved headers match, as with Gstr2Id above.
                MySqlCommand cmdE = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId"
                        + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'" + " order by ItcId", cnGST);
                cmdE.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdE.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                Object retItcId = cmdE.ExecuteScalar();


                // When no header exists, one is created outside the transaction and its
                // LAST_INSERT_ID becomes retItcId.
                if (retItcId == null)
                {
                    //Insert into Main Table
                    cmdE = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdE.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdE.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdE.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdE.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    retItcId = cmdE.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Without append, only rows that are not flagged 'U' are deleted, so 'U' rows
                    // survive every re-import. The IS NULL test is needed because `<> 'U'` is not
                    // true for a NULL flag, and such rows would otherwise be kept too.
                    cmdE = new MySqlCommand("Delete from formitc04manufacturetojobworker  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST, tx);
                    cmdE.Parameters.AddWithValue("@ItcId", retItcId);
                    cmdE.ExecuteNonQuery();
                }

                foreach (DataRow dr in dtO.Rows)
                {
                    // Index 6 onward is treated as data, and indices 0 to 5 are taken as the
                    // template's heading block. IndexOf finds the row's position in dtO.Rows.
                    if (dtO.Rows.IndexOf(dr) > 5)
                    {
                        // A new command is built for each data row, so the parameters from one row
                        // never carry over to the next.
                        cmdE = new MySqlCommand("Insert Into formitc04manufacturetojobworker (ItcId,CTIN,JobWorkerStateCode,ChallanNum,ChallanDate,GoodsType,DescriptionOfGoods,UnitofMeasure,Quantity,TaxableValue,IGSTTaxRate,CGSTTaxRate,SGSTTaxRate,CessTax) values (@ItcId,@CTIN,@JobWorkerStateCode,@ChallanNum,@ChallanDate,@GoodsType,@DescriptionOfGoods,@UnitofMeasure,@Quantity,@TaxableValue,@IGSTTaxRate,@CGSTTaxRate,@SGSTTaxRate,@CessTax);", cnGST, tx);

                        // Rows whose first cell repeats one of these headings are skipped, even
                        // when they sit below the heading block.
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)*" && dr[0].ToString() != "EvviTo - ITC-04 - Template" && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {

                            cmdE.Parameters.AddWithValue("@ItcId", retItcId);
                            // The party id is upper-cased and trimmed before storage.
                            cmdE.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());

                            // With a dash, the text before the first dash is padded to two digits:
                            // "7-Name" gives "07". Without one, the text is padded and cut to two
                            // characters: "9" gives "09", and "2745" gives "27".
                            if (dr[2].ToString().Contains("-")) { cmdE.Parameters.AddWithValue("@JobWorkerStateCode", dr[2].ToString().Split('-')[0].PadLeft(2, '0')); }
                            else { cmdE.Parameters.AddWithValue("@JobWorkerStateCode", dr[2].ToString().PadLeft(2, '0').Substring(0, 2)); }

                            cmdE.Parameters.AddWithValue("@ChallanNum", dr[3].ToString().Trim());
                            // Text with "/" or "-" is parsed by Convert.ToDateTime using the
                            // current culture. A blank cell passes null. Any other value is read
                            // as an OLE Automation date serial number through FromOADate, and
                            // non-numeric text there throws.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-")) { cmdE.Parameters.AddWithValue("@ChallanDate", Convert.ToDateTime(dr[4])); }
                            else if (String.IsNullOrEmpty(dr[4].ToString())) { cmdE.Parameters.AddWithValue("@ChallanDate", null); }
                            else { cmdE.Parameters.AddWithValue("@ChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString()))); }

                            // Column 9 must read exactly "Capital Goods" or "Inputs" to map to
                            // "7b" or "8b". Any other text, including different casing, stores an
                            // empty string.
                            if (dr[9].ToString() == "Capital Goods") { cmdE.Parameters.AddWithValue("@GoodsType", "7b"); }
                            else if (dr[9].ToString() == "Inputs") { cmdE.Parameters.AddWithValue("@GoodsType", "8b"); }
                            else { cmdE.Parameters.AddWithValue("@GoodsType", ""); }

                            cmdE.Parameters.AddWithValue("@DescriptionOfGoods", dr[5].ToString());
                            if (!string.IsNullOrEmpty(dr[6].ToString()))
                            {
                                // The unit name in column 6 is mapped to its code from
                                // SharedLists.UQCList by exact name. The first match wins, and an
                                // unknown name stores an empty string, just as a blank cell does.
                                cmdE.Parameters.AddWithValue("@UnitofMeasure", (SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[6].ToString())?.Code ?? ""));
                            }
                            else { cmdE.Parameters.AddWithValue("@UnitofMeasure", ""); }


                            // Quantity, value, rates and cess default to 0 when blank. Non-numeric
                            // text throws and ends the import at this row; the rows inserted and
                            // deleted so far are rolled back.
                            cmdE.Parameters.AddWithValue("@Quantity", Convert.ToDouble(String.IsNullOrEmpty(dr[7].ToString()) ? 0 : dr[7]));
                            cmdE.Parameters.AddWithValue("@TaxableValue", Convert.ToDouble(String.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                            cmdE.Parameters.AddWithValue("@IGSTTaxRate", Convert.ToDouble(String.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));

                            cmdE.Parameters.AddWithValue("@CGSTTaxRate", Convert.ToDouble(String.IsNullOrEmpty(dr[11].ToString()) ? 0 : dr[11]));

                            cmdE.Parameters.AddWithValue("@SGSTTaxRate", Convert.ToDouble(String.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            cmdE.Parameters.AddWithValue("@CessTax", Convert.ToDouble(String.IsNullOrEmpty(dr[13].ToString()) ? 0 : dr[13]));

                            cmdE.ExecuteNonQuery();
                        }
                    }
                }

                // The commit makes the delete and all row inserts visible at once. An exception on
                // any row leaves the table as it was before the delete.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is set to the section name rather than a sentence; the details go to
                // the log.
                strError = "Manufacture to Job Worker,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "Table 4" sheet into the same formitc04manufacturetojobworker table as
        /// ImpITC04Mfg_to_JW, but with a different column layout. Column 1 is CTIN and 2 the state.
        /// Then 4 is the challan number, 5 its date, 6 the goods type, 7 the description and 8 the
        /// unit, and 9 to 14 hold quantity, value, rates and cess. Column 3 is not read. Reading
        /// stops at the first data row whose columns 1 and 2 are both blank.
        /// </summary>
        public Boolean ImpITC04Table4()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet worksheet = wb.Worksheets["Table 4"];
                // As in the Mfg_to_JW import, no row filter is applied, and the columns are
                // renamed F1, F2 and so on after export.
                var dtO = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);

                for (int i = 0; i < dtO.Columns.Count; i++)
                {
                    dtO.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
                }

                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmdE = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId"
                        + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'" + " order by ItcId", cnGST);
                cmdE.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdE.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                // The same lookup-or-create as the Mfg_to_JW import, so both ITC-04 imports attach
                // their rows to one shared ItcId for the period.
                Object retItcId = cmdE.ExecuteScalar();


                if (retItcId == null)
                {
                    //Insert into Main Table
                    cmdE = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdE.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdE.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdE.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdE.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    retItcId = cmdE.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // The delete uses the same filter as the Mfg_to_JW import: rows flagged 'U'
                    // are kept.
                    cmdE = new MySqlCommand("Delete from formitc04manufacturetojobworker  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdE.Parameters.AddWithValue("@ItcId", retItcId);
                    cmdE.ExecuteNonQuery();
                }

                foreach (DataRow dr in dtO.Rows)
                {
                    // The first six rows (indices 0 to 5) are skipped as headings, as on the
                    // Mfg_to_JW sheet.
                    if (dtO.Rows.IndexOf(dr) > 5)
                    {

                        // The loop ends at the first row where both CTIN and state are blank. Any
                        // rows further down are ignored, even if they hold data. For example, if
                        // the row at index 9 is blank in both columns, only the rows at indices 6
                        // to 8 are inserted.
                        if (String.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && String.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim())) { break; }

                        cmdE = new MySqlCommand("Insert Into formitc04manufacturetojobworker (ItcId,CTIN,JobWorkerStateCode,ChallanNum,ChallanDate,GoodsType,DescriptionOfGoods,UnitofMeasure,Quantity,TaxableValue,IGSTTaxRate,CGSTTaxRate,SGSTTaxRate,CessTax) values (@ItcId,@CTIN,@JobWorkerStateCode,@ChallanNum,@ChallanDate,@GoodsType,@DescriptionOfGoods,@UnitofMeasure,@Quantity,@TaxableValue,@IGSTTaxRate,@CGSTTaxRate,@SGSTTaxRate,@CessTax);", cnGST);

                        // This heading label has no trailing asterisk, unlike the one checked on
                        // the Mfg_to_JW sheet.
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template" && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {

                            cmdE.Parameters.AddWithValue("@ItcId", retItcId);
                            cmdE.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());

                            // The state code is derived as in the Mfg_to_JW import: "7-Name" gives
                            // "07", and "2745" gives "27".
                            if (dr[2].ToString().Contains("-")) { cmdE.Parameters.AddWithValue("@JobWorkerStateCode", dr[2].ToString().Split('-')[0].PadLeft(2, '0')); }
                            else { cmdE.Parameters.AddWithValue("@JobWorkerStateCode", dr[2].ToString().PadLeft(2, '0').Substring(0, 2)); }

                            cmdE.Parameters.AddWithValue("@ChallanNum", dr[4].ToString().Trim());
                            // The challan date comes from column 5 and follows the same three
                            // cases as before: parsed text, null for blank, or an OLE Automation
                            // serial number.
                            if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-")) { cmdE.Parameters.AddWithValue("@ChallanDate", Convert.ToDateTime(dr[5])); }
                            else if (String.IsNullOrEmpty(dr[5].ToString())) { cmdE.Parameters.AddWithValue("@ChallanDate", null); }
                            else { cmdE.Parameters.AddWithValue("@ChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString()))); }

                            // The goods type is read from column 6 here, with the same exact-text
                            // mapping to "7b", "8b" or an empty string.
                            if (dr[6].ToString() == "Capital Goods") { cmdE.Parameters.AddWithValue("@GoodsType", "7b"); }
                            else if (dr[6].ToString() == "Inputs") { cmdE.Parameters.AddWithValue("@GoodsType", "8b"); }
                            else { cmdE.Parameters.AddWithValue("@GoodsType", ""); }

                            cmdE.Parameters.AddWithValue("@DescriptionOfGoods", dr[7].ToString());
                            if (!string.IsNullOrEmpty(dr[6].ToString()))
                            {
                                // The unit name is taken from column 8 and mapped to its UQCList
                                // code, or to an empty string when no name matches.
                                cmdE.Parameters.AddWithValue("@UnitofMeasure", (SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[8].ToString())?.Code ?? ""));
                            }
                            else { cmdE.Parameters.AddWithValue("@UnitofMeasure", ""); }

                            // The numeric fields come from columns 9 to 14. Blank cells become 0,
                            // and non-numeric text throws, which ends in the catch and returns
                            // false.
                            cmdE.Parameters.AddWithValue("@Quantity", Convert.ToDouble(String.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                            cmdE.Parameters.AddWithValue("@TaxableValue", Convert.ToDouble(String.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            cmdE.Parameters.AddWithValue("@IGSTTaxRate", Convert.ToDouble(String.IsNullOrEmpty(dr[11].ToString()) ? 0 : dr[11]));

                            cmdE.Parameters.AddWithValue("@CGSTTaxRate", Convert.ToDouble(String.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));

                            cmdE.Parameters.AddWithValue("@SGSTTaxRate", Convert.ToDouble(String.IsNullOrEmpty(dr[13].ToString()) ? 0 : dr[13]));
                            cmdE.Parameters.AddWithValue("@CessTax", Convert.ToDouble(String.IsNullOrEmpty(dr[14].ToString()) ? 0 : dr[14]));

                            cmdE.ExecuteNonQuery();
                        }
                    }
                }

                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // A failed rollback is swallowed, so the original exception is the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Manufacture to Job Worker,";
                return false;
            }
        }

        #endregion
    }
}
