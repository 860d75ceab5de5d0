/*
 * Imports sheets of an Excel workbook, read through the OLE DB connection con, into MySQL tables
 * on cnGST: the ITC-04 job-worker-to-manufacturer table, the GSTR-7 TDS and TDS amendment tables,
 * and the B2B invoice table of a form saved as GSTR1A. Each importer works in the same order: it
 * fills dbset from one sheet and finds or creates the client's "Saved Data" header row for
 * filingPeriod. It then opens a transaction, deletes earlier rows not flagged 'U' unless AppendON
 * is set, inserts the sheet rows and commits. On an exception it rolls back, logs through
 * Logger.DBError, sets strError to a section label and returns false. ImpGSTR1Ab2b inspects the
 * B2B sheet to pick one of three layouts and hands off to ImpGSTR1Ab2bWithDP, ImpGSTR1Ab2bNew or
 * ImpGSTR1Ab2bOld. Every importer replaces the shared da and dbset fields and reuses cnGST, so
 * calls should not overlap.
 */
using System;
using System.ComponentModel;
using Caliburn.Micro;
using System.Data.OleDb;
using System.Net.Mail;
using System.Net.Mime;
using Newtonsoft.Json;
using System.Data;
using System.Windows;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using Notifications.Wpf;
using EvviTo.Controls;
using TaxPro.Update;
using EvviTo.Controls.Common;


namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the JW_to_Mfg sheet of the open workbook and saves each data row under the
        /// client's saved ITC-04 return for this filing period. It returns false and sets strError
        /// if anything throws. Rows inserted before the failure are rolled back, and so is the
        /// delete.
        /// </summary>
        public bool ImpITC04JW_to_Mfg()
        {        
            // tx stays null until BeginTransaction, so a failure while reading the sheet or
            // creating the header skips the rollback in the catch block.
            MySqlTransaction tx = null;
            try
            {

                // Reads the whole sheet, template heading rows included; the columns are addressed
                // by position below, so the order of the sheet's columns is what the code relies
                // on.
                da = new OleDbDataAdapter("select * from [JW_to_Mfg$]", con);
                da.TableMappings.Add("JW_to_Mfg$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // cnGST is opened only when closed and is left open afterwards for the next
                // importer.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // If several saved headers exist for the same client and period, the ascending
                // order makes ExecuteScalar return the lowest ItcId; if none exists it returns
                // null.
                cmd = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object ObjItcid = cmd.ExecuteScalar();
               
                if (ObjItcid == null)
                {
                    // Creates the header and reads its new id back in the same command through
                    // LAST_INSERT_ID. This runs before the transaction begins, so the header row
                    // stays even when the import later fails.
                    cmd = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) " +
                            "Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    ObjItcid = cmd.ExecuteScalar();
                }

                // The delete and every insert below run after this point, so a failure undoes them
                // together.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' are kept. The IS NULL test is needed because a NULL flag
                    // makes "<> 'U'" unknown in SQL, and without it rows with no flag would
                    // survive the delete.
                    cmd = new MySqlCommand("Delete from formitc04jobworkertomanufacture  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@ItcId", ObjItcid);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // Rows at index 0 to 5 are the template's heading rows and are skipped, so
                    // data starts at the seventh row the adapter returns.
                    if (dt.Rows.IndexOf(dr) > 5)
                    {
                        cmd = new MySqlCommand("Insert Into formitc04jobworkertomanufacture (ItcId,CTIN,StateCode,NatureofTransaction,OriginalChallanNum,OriginalChallanDate,JobWorkerChallanNum,JobWorkerChallanDate,JobWorkerCTIN,JobWorkerStateCode,InvoiceNum,InvoiceDate,GoodsDescription,UnitofMeasure,Quantity,TaxableValue) " +
                     "values (@ItcId,@CTIN,@StateCode,@NatureofTransaction,@OriginalChallanNum,@OriginalChallanDate,@JobWorkerChallanNum,@JobWorkerChallanDate,@JobWorkerCTIN,@JobWorkerStateCode,@InvoiceNum,@InvoiceDate,@GoodsDescription,@UnitofMeasure,@Quantity,@TaxableValue);", cnGST);
                        cmd.Parameters.AddWithValue("@ItcId", ObjItcid);
                        // Column 0 is stored as CTIN, upper-cased and trimmed.
                        cmd.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim());

                        // A state cell comes either as "code-name" text or as a bare code.
                        // "7-Name" gives "07". A bare "7" gives "07" and "123" gives "12", because
                        // only two characters are kept after padding.
                        if (dr[1].ToString().Contains("-"))
                        {
                            cmd.Parameters.AddWithValue("@StateCode", dr[1].ToString().Split('-')[0].PadLeft(2, '0'));
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@StateCode", dr[1].ToString().PadLeft(2, '0').Substring(0, 2));
                        }

                        // The three labels are matched exactly and case-sensitively; any other
                        // text, an empty cell included, is stored as an empty code.
                        if (dr[2].ToString() == "Goods Sent out to another JW")
                        {
                            cmd.Parameters.AddWithValue("@NatureofTransaction", "SA");
                        }
                        else if (dr[2].ToString() == "Goods Received back from JW")
                        {
                            cmd.Parameters.AddWithValue("@NatureofTransaction", "RB");
                        }
                        else if (dr[2].ToString() == "Goods Supplied from JW")
                        {
                            cmd.Parameters.AddWithValue("@NatureofTransaction", "SF");
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@NatureofTransaction", "");
                        }

                        cmd.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                        // A date cell comes either as text or as an Excel serial number. Text with
                        // "/" or "-" is parsed by Convert.ToDateTime under the current culture,
                        // and an empty cell gives a null parameter. Anything else must be a number
                        // such as 45000, read as an OLE Automation day count; non-numeric text
                        // throws and rolls the import back.
                        if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                        {
                            cmd.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                        }
                        else if (string.IsNullOrEmpty(dr[4].ToString()))
                        {
                            cmd.Parameters.AddWithValue("@OriginalChallanDate", null);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                        }

                        cmd.Parameters.AddWithValue("@JobWorkerChallanNum", dr[5].ToString().Trim());

                        // The job worker's challan date in column 6 follows the same three-way
                        // rule as column 4.
                        if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                        {
                            cmd.Parameters.AddWithValue("@JobWorkerChallanDate", Convert.ToDateTime(dr[6]));
                        }
                        else if (string.IsNullOrEmpty(dr[6].ToString()))
                        {
                            cmd.Parameters.AddWithValue("@JobWorkerChallanDate", null);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@JobWorkerChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                        }


                        cmd.Parameters.AddWithValue("@JobWorkerCTIN", dr[7].ToString().ToUpper().Trim());
                        // The job worker's state code in column 8 follows the same rule as column
                        // 1.
                        if (dr[8].ToString().Contains("-"))
                        {
                            cmd.Parameters.AddWithValue("@JobWorkerStateCode", dr[8].ToString().Split('-')[0].PadLeft(2, '0'));
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@JobWorkerStateCode", dr[8].ToString().PadLeft(2, '0').Substring(0, 2));
                        }
                        cmd.Parameters.AddWithValue("@InvoiceNum", dr[9].ToString().Trim());
                        // The invoice date in column 10 follows the same three-way date rule.
                        if (dr[10].ToString().Contains("/") || dr[10].ToString().Contains("-"))
                        {
                            cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[10]));
                        }
                        else if (string.IsNullOrEmpty(dr[10].ToString()))
                        {
                            cmd.Parameters.AddWithValue("@InvoiceDate", null);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[10].ToString())));
                        }
                        cmd.Parameters.AddWithValue("@GoodsDescription", dr[11].ToString());
                        // The sheet holds the unit's name, and the stored value is the Code of the
                        // SharedLists.UQCList entry whose Name matches exactly. A name not in the
                        // list gives "".
                        if (!string.IsNullOrEmpty(dr[12].ToString()))
                            cmd.Parameters.AddWithValue("@UnitofMeasure", (SharedLists.UQCList.FirstOrDefault(x => x.Name == dr[12].ToString())?.Code) ?? "");
                        else
                            cmd.Parameters.AddWithValue("@UnitofMeasure", "");
                        // An empty cell becomes 0. Any other value must convert to a double, or
                        // the exception rolls back the whole import.
                        cmd.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[13].ToString()) ? 0 : dr[13]));
                        cmd.Parameters.AddWithValue("@TaxableValue", Convert.ToDouble(string.IsNullOrEmpty(dr[14].ToString()) ? 0 : dr[14]));
                      
                        cmd.ExecuteNonQuery();

                    }
                }                    
                // The commit happens only after every row is inserted, so the sheet goes in all or
                // nothing.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback has its own catch so that a failing rollback does not replace the
                // original exception, which is still logged below.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is overwritten with this label, not appended to.
                strError = "Job Worker to Manufacture,";
                return false;
            }
        }

        /// <summary>
        /// Imports the "3 TDS" sheet into formgstr7tds under the client's saved formgstr7 header
        /// for the period. It uses the same find-or-create, delete, insert and commit order as the
        /// job-work import, and returns false with strError set to "TDS," on any error.
        /// </summary>
        public bool ImpGSTR73TDS()
        {
            MySqlTransaction tx = null;
            try
            {

                da = new OleDbDataAdapter("select * from [3 TDS$]", con);
                da.TableMappings.Add("3 TDS$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // ImpGSTR74Amend runs this same lookup, so TDS rows and amendment rows end up
                // under the same Gstr7Id header.
                cmd = new MySqlCommand("Select Gstr7Id from formgstr7 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr7Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGstr7 = cmd.ExecuteScalar();
                if (objGstr7 == null)
                {
                    // As in the other importers, the header is created before the transaction, so
                    // it survives a failed import.
                    cmd = new MySqlCommand("Insert Into formgstr7 (ClientId,GSTIN,FilingPeriod,ViewMode) " +
                            "Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objGstr7 = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Only the TDS table is cleared here; amendment rows in formgstr7tdsa are left
                    // alone, and 'U'-flagged TDS rows are kept.
                    cmd = new MySqlCommand("Delete from formgstr7tds  where Gstr7Id=@Gstr7Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr7Id", objGstr7);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // Rows at index 0 to 3 are headings, so data starts at the fifth row returned.
                    if (dt.Rows.IndexOf(dr) > 3)
                    {
                        cmd = new MySqlCommand("Insert Into formgstr7tds (Gstr7Id,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt) " +
                     "values (@Gstr7Id,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt);", cnGST);
                        // A row with an empty column 1, the deductee GSTIN, is skipped and its
                        // command is never run. Column 0 is not read.
                        if (dr[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr7Id", objGstr7);
                            cmd.Parameters.AddWithValue("@GSTIN", dr[1].ToString().ToUpper().Trim());
                            // Columns 2 to 5 hold the deducted amount and the integrated, central
                            // and state tax. Each empty cell becomes 0, and text that is not a
                            // number throws.
                            cmd.Parameters.AddWithValue("@AmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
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
        /// Imports the "4 Amend" sheet into formgstr7tdsa under the same formgstr7 header that
        /// ImpGSTR73TDS uses. It turns the original month and year cells into a month-plus-year
        /// code before inserting, and returns false with strError set to "TDSA," on any error.
        /// </summary>
        public bool ImpGSTR74Amend()
        {
            MySqlTransaction tx = null;
            try
            {

                da = new OleDbDataAdapter("select * from [4 Amend$]", con);
                da.TableMappings.Add("4 Amend$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // OriginalFP is declared outside the row loop, so a row whose year cell is empty
                // reuses the previous row's year, or "" if it is the first row.
                string OriginalFP = "";
                cmd = new MySqlCommand("Select Gstr7Id from formgstr7 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr7Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGstr7 = cmd.ExecuteScalar();
                if (objGstr7 == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr7 (ClientId,GSTIN,FilingPeriod,ViewMode) " +
                            "Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objGstr7 = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Only amendment rows are cleared, and 'U'-flagged ones are kept.
                    cmd = new MySqlCommand("Delete from formgstr7tdsa  where Gstr7Id=@Gstr7Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr7Id", objGstr7);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // Rows at index 0 to 4 are headings, so data starts at the sixth row returned.
                    if (dt.Rows.IndexOf(dr) > 4)
                    {
                        cmd = new MySqlCommand("Insert Into formgstr7tdsa (Gstr7Id,Originalmonth,OriginalGSTIN,OriginalAmountDeducted,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt) " +
                     "values (@Gstr7Id,@Originalmonth,@OriginalGSTIN,@OriginalAmountDeducted,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt);", cnGST);
                        // Rows with an empty month cell in column 1 are skipped.
                        if (dr[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr7Id", objGstr7);


                            // This only tests whether the month text starts with January, February
                            // or March, as a full name or its three-letter form, in any case.
                            // Those months take the second year of the year range in column 2.
                            MatchCollection months = Regex.Matches(dr[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                // With a year cell "2017-18", a January to March month gives "20"
                                // + "18" = "2018", and any other month gives "2017". For January
                                // to March, a year cell without a hyphen has no part [1] and
                                // throws, rolling back the import.
                                if (months.Count > 0)
                                {
                                    OriginalFP = "20" + dr[2].ToString().Split('-')[1];
                                }
                                else
                                {
                                    OriginalFP = dr[2].ToString().Split('-')[0];
                                }
                            }
                            string month = "";
                            DateTime dtMonth = new DateTime(2017, 1, 1);
                            // Finds the month number by comparing the start of the cell with each
                            // month's abbreviation in the current culture; the year 2017 only
                            // serves to build a valid date. For example, "March" matches at i = 3,
                            // and with OriginalFP "2018" the code is "032018". If no month
                            // matches, month stays "" and an empty code is stored.
                            for (int i = 1; i <= 12; i++)
                            {
                                dtMonth = new DateTime(2017, i, 1);
                                if (dr[1].ToString().ToUpper().StartsWith(dtMonth.ToString("MMM").ToUpper()))
                                {
                                    month = i.ToString().PadLeft(2, '0') + OriginalFP;
                                    break;
                                }
                            }

                            cmd.Parameters.AddWithValue("@Originalmonth", month);
                            // Column 3 is the original GSTIN and column 4 the original amount.
                            // Column 5 is the revised GSTIN, column 6 is not read, and columns 7
                            // to 10 are the revised amount and the three tax heads, each empty
                            // cell becoming 0.
                            cmd.Parameters.AddWithValue("@OriginalGSTIN", dr[3].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@OriginalAmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            cmd.Parameters.AddWithValue("@GSTIN", dr[5].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@AmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(dr[7].ToString()) ? 0 : dr[7]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));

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
        /// Chooses the B2B importer from the layout of the sheet. It first reads rows of the "b2b"
        /// sheet that have a value in F1.
        /// </summary>
        public bool ImpGSTR1Ab2b()
        {
            //check if b2b data exist or not 

            da = new OleDbDataAdapter("select * from [b2b$] WHERE [F1] IS NOT NULL", con);
            da.TableMappings.Add("b2b$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable dt = dbset.Tables[0];
            // If the b2b sheet gave no rows, the combined "b2b,sez,de" sheet is read instead, with
            // the same F1 filter.
            if (dt == null || dt.Rows.Count == 0)
            {
                da = new OleDbDataAdapter("select * from [b2b,sez,de$] WHERE [F1] IS NOT NULL", con);
                da.TableMappings.Add("b2b$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                dt = dbset.Tables[0];
            }
            //check if applicable % of tax rate is present
            if (dt.Select("F8 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1Ab2bWithDP();
            }
            else if (dt.Select("F2 = 'Receiver Name'").Length > 0)
            {
                ImpGSTR1Ab2bNew();
            }
            else ImpGSTR1Ab2bOld();

            // True is returned whichever importer ran and whatever it returned; a failure inside
            // it shows only in strError and the log.
            return true;
        }

        /// <summary>
        /// Imports the older b2b layout into formgstr1b2binv under a FormGstr1 header named GSTR1A.
        /// Each sheet row is one rate line, and one invoice can span several rows. Rows of the same
        /// invoice and rate are merged into one stored line with summed values, and tax is computed
        /// from the rate.
        /// </summary>
        public bool ImpGSTR1Ab2bOld()
        {
            MySqlTransaction tx = null;
            try
            {
                // Columns are F1 to F11 by position. The query drops the heading row, whose F1 is
                // "GSTIN/UIN of Recipient", and rows missing F1 or the invoice date in F3. It
                // orders by the invoice number in F2 so that rows of one invoice are adjacent.
                da = new OleDbDataAdapter("select * from [b2b$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F3] IS NOT NULL " +
                    " order by [F2]", con);
                da.TableMappings.Add("b2b$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                int irow = 0;

                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // The lookup also filters on FormName 'GSTR1A', so this header is kept apart from
                // other FormGstr1 headers for the same client and period.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGstr1 = cmd.ExecuteScalar();
                if (objGstr1 == null)
                {
                    // A new header gets zero turnovers and empty version, hash and mode values.
                    // Like the other headers, it is written before the transaction and survives a
                    // failed import.
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                            "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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

                    objGstr1 = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1);
                    cmd.ExecuteNonQuery();
                }

                // Existing lines are loaded after the delete, so in replace mode they are only
                // 'U'-flagged rows and in append mode they are all earlier rows. They are used
                // only for the duplicate check below.
                string sqlstrb2binv = "Select * from formgstr1b2binv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sqlstrb2binv, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1);
                MySqlDataAdapter da2 = new MySqlDataAdapter(cmd);
                DataTable dtb2b = new DataTable("formgstr1b2binv");
                da2.Fill(dtb2b);

                // Gives one row per distinct invoice header: recipient, number, date, value, place
                // of supply, reverse charge, type and e-commerce GSTIN in F1 to F8. The rate
                // columns F9 to F11 are left out, so all rate rows of an invoice fall into one
                // group.
                DataTable distinctRows = dt.DefaultView.ToTable(/*distinct*/true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8");
                dt.DefaultView.Sort = "F9 Asc";
                double dblIGST = 0;
                string tempInvNo = "";
                string strFilter;
                foreach (DataRow dr in distinctRows.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, reset for each group so that
                    // values from the previous invoice are not carried over.
                    dblRate = "";
                    dblIGST = 0;
                    dblTaxableVal = 0;
                    // irow numbers the lines within an invoice and restarts only when the invoice
                    // number differs from the previous group's. Two groups with the same number
                    // but different header cells keep counting, for example 1, 2 and then 3.
                    if (tempInvNo.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        irow = 0;
                    }
                    tempInvNo = dr[1].ToString().Trim();

                    DataRow[] drrate;
                    // Selects every sheet row of this group, doubling single quotes so that a
                    // value containing an apostrophe does not break the expression. IsNull(...,
                    // '') lets an empty cell match the "" that the distinct row's ToString gives
                    // for it.
                    strFilter = ("F1= '" + dr[0].ToString().Replace("'", "''") + "'" +
                     " AND F2= '" + dr[1].ToString().Replace("'", "''") + "'" +
                     " AND F3= '" + dr[2].ToString().Replace("'", "''") + "" +
                     "' AND IsNull(F4,'')= '" + dr[3].ToString().Replace("'", "''") + "'" +
                     " AND IsNull(F5,'')= '" + dr[4].ToString().Replace("'", "''") + "'" +
                     " AND Isnull(F6,'')= '" + dr[5].ToString().Replace("'", "''") + "'" +
                     " AND IsNull(F7,'')= '" + dr[6].ToString().Replace("'", "''") + "'" +
                     " AND Isnull(F8,'') = '" + dr[7].ToString().Replace("'", "''") + "'");
                    // Rows come back sorted by rate, so equal rates are adjacent, which the
                    // rate-change test below depends on.
                    drrate = dt.Select(strFilter, "F9 Asc");

                    // A copy with F9 to F11 typed as double, so that the filter "F9=18" compares
                    // numbers and Sum adds numbers rather than text.
                    DataTable dtTemp = dt.Clone();

                    dtTemp.Columns["F9"].DataType = typeof(double);
                    dtTemp.Columns["F10"].DataType = typeof(double);
                    dtTemp.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow drTemp in drrate)
                    {
                        dtTemp.ImportRow(drTemp);
                    }

                    foreach (DataRow drr in drrate)
                    {
                        // added dtb2b.Select(... to stop duplicate entry
                        if (dblRate != drr[8].ToString() && dtb2b.Select("CTIN = '" + drr[0].ToString().Replace("'", "''") + "'" + " AND InvoiceNum= '" + drr[1].ToString().Replace("'", "''") + "'").Length == 0)
                        {
                            irow = irow + 1;
                            dblRate = drr[8].ToString();
                            dblIGST = 0;
                            dblTaxableVal = 0;

                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F10)", "F9=" + drr[8].ToString())))
                                dblTaxableVal = (double)dtTemp.Compute("Sum(F10)", "F9=" + drr[8].ToString());
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F11)", "F9=" + drr[8].ToString())))
                                dblIGST = (double)dtTemp.Compute("Sum(F11)", "F9=" + drr[8].ToString());

                            cmd = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) " +
                             "values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            // Label and summary rows and rows with no date are not inserted. irow
                            // has already been incremented for such a row, so the next stored line
                            // number skips one.
                            if (drr[0].ToString() != "GSTIN/UIN of Recipient" && drr[0].ToString() != "No. of Recipients" && drr[0].ToString() != "Summary For B2B(4)" && drr[2].ToString() != "")
                            {
                                cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1);
                                // A CTIN longer than 15 characters is cut to its first 15.
                                if (drr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@CTIN", drr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@CTIN", drr[0].ToString().ToUpper().Trim());
                                }

                                cmd.Parameters.AddWithValue("@InvoiceNum", drr[1].ToString().Trim());


                                // The invoice date in F3 follows the same text, empty or
                                // serial-number rule as the other importers.
                                if (drr[2].ToString().Contains("/") || drr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drr[2]));
                                }
                                else if (string.IsNullOrEmpty(drr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drr[2].ToString())));
                                }
                                // An empty invoice value becomes 0, and non-numeric text throws.
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drr[3].ToString()) ? 0 : drr[3]));
                                // Any text containing "Y" after upper-casing, such as "Yes" or
                                // "y", is stored as "Y"; everything else, an empty cell included,
                                // is "N".
                                string reversecharge = drr[5].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@ReverseCharge", reversecharge);

                                // For SEZ supplies, the place of supply comes from F5. When F5 is
                                // empty, it comes from the first two characters of the recipient
                                // GSTIN.
                                if (drr[6].ToString() == "SEZ supplies with payment" || drr[6].ToString() == "SEZ supplies without payment")
                                {
                                    if (drr[4].ToString() == "28")
                                        cmd.Parameters.AddWithValue("@POS", "37");
                                    else if (drr[4].ToString() != "" && drr[4].ToString() != null)
                                        cmd.Parameters.AddWithValue("@POS", drr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    else
                                        cmd.Parameters.AddWithValue("@POS", drr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                    // SEZ supplies with payment carry integrated tax only. For
                                    // example, rate 18 on 1000 gives 180; without payment the tax
                                    // is zero.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", drr[6].ToString() == "SEZ supplies with payment" ? Convert.ToDouble(dblRate) * dblTaxableVal / 100 : 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (drr[4].ToString() != "")
                                {
                                    // "28" is stored as "37", and other codes are padded, so "7"
                                    // becomes "07".
                                    if (drr[4].ToString() == "28")
                                        cmd.Parameters.AddWithValue("@POS", "37");
                                    else
                                        cmd.Parameters.AddWithValue("@POS", drr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                    // When the place of supply's state equals the first two
                                    // characters of the client's own GSTIN, the tax is split half
                                    // to central and half to state. Otherwise it is all
                                    // integrated. For example, 18 percent on 1000 gives 90 and 90,
                                    // or 180. This comparison uses the stored code, so "28" counts
                                    // as "37".
                                    if (gstin.ToString().Trim().Substring(0, 2) == (drr[4].ToString() == "28" ? "37" : drr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                                    {
                                        //CGST and SGST Calculation
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    }
                                    else
                                    {
                                        //IGST Calculation
                                        cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With no place of supply, the first two characters of the
                                    // recipient GSTIN serve both as the stored POS and as the
                                    // state compared with the client's own GSTIN.
                                    cmd.Parameters.AddWithValue("@POS", drr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                    if (drr[0].ToString().Trim().Substring(0, 2) == gstin.ToString().Trim().Substring(0, 2))
                                    {
                                        //CGST and SGST Calculation
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    }
                                    else
                                    {
                                        //IGST Calculation
                                        cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }

                                // F8 is stored as the e-commerce GSTIN, trimmed but not
                                // upper-cased.
                                cmd.Parameters.AddWithValue("@EcomCTIN", drr[7].ToString().Trim());
                                // Type labels are matched exactly and case-sensitively; any other
                                // label, such as a variant spelling, is stored as "".
                                if (drr[6].ToString() == "Regular" || drr[6].ToString() == "Regular B2B")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (drr[6].ToString() == "SEZ supplies with payment")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (drr[6].ToString() == "SEZ supplies without payment")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (drr[6].ToString() == "Deemed Exp")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "");
                                }

                                cmd.Parameters.AddWithValue("@LineNo", irow);
                                // The rate is stored as the text taken from F9, not as the parsed
                                // number used in the tax arithmetic.
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // The F11 total held in dblIGST goes to InvCessAmt. IGSTAmt is the
                                // amount computed from the rate above.
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblIGST);
                                cmd.ExecuteNonQuery();
                            }


                        }
                    }
                }

                // One commit covers the delete and every group's lines, so a failure in any group
                // undoes the whole sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // As in the other importers, the rollback's own exception is swallowed so that the
                // original one reaches the log.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }
    }
}
