/*
 * Imports three worksheets of a GSTR-1 workbook through the OleDb connection con into MySQL tables
 * over cnGST: two HSN summary sheets and one sheet of issued-document counts. Each import method
 * first finds or creates the FormGstr1 row for TPClientID and filingPeriod, then starts a
 * transaction. Unless AppendON is set, it deletes that form's existing rows, then inserts the
 * sheet's rows and commits. On failure it rolls back, logs and appends a sheet label to strError,
 * so the methods can be run in any order and each reports its own result. cnGST is opened when
 * closed and left open afterwards.
 */
using System;
using Microsoft.Win32;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;
using System.ComponentModel;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region

        /// <summary>
        /// Sums the rows of the "hsn(b2b)" sheet into one row per distinct HSN code, unit and rate
        /// in formgstr1hsnb2bsummary, under this client's GSTR-1 form for the filing period;
        /// returns true once the transaction commits.
        /// </summary>
        public bool ImpGSTR1hsnb2b()
        {
            // Declared outside the try so the catch block can roll back; it stays null if the
            // failure happens before BeginTransaction.
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty or null F1 and rows with a null F3 are dropped here, and so
                // is any row whose F3 reads 'UQC'. The remaining columns F1 to F11 are read by
                // position below.
                da = new OleDbDataAdapter("select [F1],[F2],[F3],[F4],[F5],[F6],[F7],[F8],[F9],[F10],[F11] from [hsn(b2b)$] Where ([F1] <>'' And [F1] IS NOT NULL And [F3] IS NOT NULL AND [F3] <> 'UQC')", con);
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // The MySQL connection is only opened when closed and is never closed here, so it
                // stays open for the next import method.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                object GSTID;
                int i = 0;
                double Qty = 0, TotalValue = 0, Taxablevalue = 0, IGSTAmt = 0, CGSTAmt = 0, SGSTAmt = 0, Cess = 0;
                #region Check GSTR1

                // ExecuteScalar returns the first column of the first row, so with the ORDER BY
                // the lowest matching Gstr1Id is used when several "Saved Data" forms exist;
                // GSTR1A forms are excluded.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                GSTID = cmdGST.ExecuteScalar();
                // A null result means no form exists yet for this client and period.
                if (GSTID == null)
                {
                    #region Insert FormGSTR1
                    // The trailing LAST_INSERT_ID() makes ExecuteScalar return the new Gstr1Id.
                    // This insert runs before the transaction begins, so a later rollback does not
                    // remove the new header row.
                    cmdGST = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");
                    GSTID = cmdGST.ExecuteScalar();
                    #endregion
                }
                #endregion
                #region Delete HSNData
                // Everything from here up to Commit is undone by the catch block if any step
                // throws.
                tx = cnGST.BeginTransaction();
                // In append mode nothing is deleted, and the existing rows then feed the duplicate
                // check below.
                if (!AppendON)
                {
                    // Rows flagged 'U' in ctlUploadFlag survive the delete, so they also stay in
                    // dtHS and block re-import of any group with the same key.
                    cmdGST = new MySqlCommand("Delete from formgstr1hsnb2bsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", GSTID);
                    cmdGST.ExecuteNonQuery();
                }
                #endregion

                #region Insert HSNCodeDetail
                // The filter value is bound on the adapter's own SelectCommand, which is the
                // command that Fill runs.
                String strHSrch = "Select * from formgstr1hsnb2bsummary  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(strHSrch, cnGST);
                MySqlDataAdapter daHS = new MySqlDataAdapter(strHSrch, cnGST);
                daHS.SelectCommand.Parameters.AddWithValue("@Gstr1Id", GSTID);

                DataTable dtHS = new DataTable("formgstr1hsnb2bsummary");
                // dtHS is filled after the delete on the same connection, so it holds only the
                // rows still stored for this form.
                daHS.Fill(dtHS);

                // Only F1 is trimmed. As a result " 1001" and "1001" fall into one group, while F3
                // and F6 are compared untrimmed.
                foreach (DataRow dRw in dt.Rows)
                {
                    dRw[0] = dRw[0].ToString().Trim();
                }

                // ToTable(true, ...) gives one row per distinct (F1, F3, F6) combination, so
                // dRw[0] is F1, dRw[1] is F3 and dRw[2] is F6. For example, two sheet rows with F1
                // "1001", F3 "BOX-Box" and F6 "18" and quantities 2 and 3 become one inserted row
                // with Quantity 5.
                foreach (DataRow dRw in dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F6" }).Rows)
                {
                    Qty = 0;
                    TotalValue = 0;
                    Taxablevalue = 0;
                    IGSTAmt = 0;
                    CGSTAmt = 0;
                    SGSTAmt = 0;
                    Cess = 0;
                    // i is counted before the skip check, so skipped groups leave gaps: with three
                    // groups and the second skipped, SNo values are 1 and 3.
                    i = i + 1;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtHS.Select("HsnSac = '" + dRw[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dRw[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dRw[2].ToString()) ? 0 : dRw[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }
                    // A null cell becomes '' through Isnull, and DBNull.ToString() is also "", so
                    // a group with an empty rate still matches its own rows. The values are
                    // compared as text, with quotes doubled.
                    foreach (DataRow dRw1 in dt.Select("Isnull(F1,'')= '" + dRw[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dRw[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dRw[1].ToString().Replace("'", "''") + "'"))
                    {
                        Qty = Qty + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F4"].ToString()) ? 0 : dRw1["F4"]);
                        TotalValue = TotalValue + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F5"].ToString()) ? 0 : dRw1["F5"]);
                        Taxablevalue = Taxablevalue + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F7"].ToString()) ? 0 : dRw1["F7"]);
                        IGSTAmt = IGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F8"].ToString()) ? 0 : dRw1["F8"]);
                        CGSTAmt = CGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F9"].ToString()) ? 0 : dRw1["F9"]);
                        SGSTAmt = SGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F10"].ToString()) ? 0 : dRw1["F10"]);
                        Cess = Cess + Convert.ToDouble(string.IsNullOrEmpty(dRw1["F11"].ToString()) ? 0 : dRw1["F11"]);
                    }
                    // A group reaches this point only if no stored row has the same key. An
                    // existing row is never added to, so in append mode an already stored group
                    // keeps its old totals.
                    cmdGST = new MySqlCommand("Insert Into formgstr1hsnb2bsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);

                    cmdGST.Parameters.AddWithValue("@Gstr1Id", GSTID);
                    cmdGST.Parameters.AddWithValue("@HsnSac", dRw[0]);
                    cmdGST.Parameters.AddWithValue("@SNo", i);
                    cmdGST.Parameters.AddWithValue("@Description", "");
                    // Only the text before the first '-' is stored, so "BOX-Box" is saved as
                    // "BOX". The duplicate check above compares the same cut value.
                    cmdGST.Parameters.AddWithValue("@UnitOfMeasure", dRw[1].ToString().Split('-')[0]);
                    cmdGST.Parameters.AddWithValue("@Quantity", Qty);
                    cmdGST.Parameters.AddWithValue("@TotalValue", TotalValue);
                    cmdGST.Parameters.AddWithValue("@TaxableValue", Taxablevalue);
                    cmdGST.Parameters.AddWithValue("@IGSTAmt", IGSTAmt);
                    cmdGST.Parameters.AddWithValue("@CGSTAmt", CGSTAmt);
                    cmdGST.Parameters.AddWithValue("@SGSTAmt", SGSTAmt);
                    cmdGST.Parameters.AddWithValue("@InvCessAmt", Cess);
                    // An empty rate is stored as 0, which matches the Isnull(Rate,0) comparison
                    // used in the duplicate check.
                    cmdGST.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dRw[2].ToString()) ? 0 : dRw[2]));
                    cmdGST.ExecuteNonQuery();
                }

                #endregion

                // A true result is returned only after every group has been inserted and
                // committed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback is wrapped in its own try so that an error while rolling back cannot
                // stop the logging and the false return below.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and "HSN(B2B)," is appended to strError, so the caller can
                // list the failed sheets. The delete and the rows inserted before the failure are
                // rolled back.
                Logger.DBError(ex, prgBar);
                strError = strError + "HSN(B2B),";
                return false;
            }
        }

        /// <summary>
        /// Works like ImpGSTR1hsnb2c's B2B counterpart, but reads the "hsn(b2c)" sheet and writes
        /// to formgstr1hsnb2csummary. The same grouping, the same skip rule and the same
        /// transaction handling apply.
        /// </summary>
        public bool ImpGSTR1hsnb2c()
        {
            MySqlTransaction tx = null;
            try
            {
                // Uses the same row filter as the B2B import, and columns F4 to F11 carry the same
                // amounts.
                da = new OleDbDataAdapter("select [F1],[F2],[F3],[F4],[F5],[F6],[F7],[F8],[F9],[F10],[F11] from [hsn(b2c)$] Where ([F1] <>'' And [F1] IS NOT NULL And [F3] IS NOT NULL AND [F3] <> 'UQC')", con);
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                object GSTID;
                int i = 0;
                double Qty = 0, TotalValue = 0, Taxablevalue = 0, IGSTAmt = 0, CGSTAmt = 0, SGSTAmt = 0, Cess = 0;
                #region Check GSTR1

                // Finds or creates the same FormGstr1 row the other imports use, so all three
                // sheets attach to one Gstr1Id.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                GSTID = cmdGST.ExecuteScalar();
                if (GSTID == null)
                {
                    #region Insert FormGSTR1
                    cmdGST = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");
                    GSTID = cmdGST.ExecuteScalar();
                    #endregion
                }
                #endregion

                #region Delete HSNData
                // As in the B2B import, the FormGstr1 insert above lies outside this transaction.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Only rows not flagged 'U' are removed, and the rows that stay then cause
                    // matching groups to be skipped.
                    cmdGST = new MySqlCommand("Delete from formgstr1hsnb2csummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", GSTID);
                    cmdGST.ExecuteNonQuery();
                }
                #endregion
                #region Insert HSNCodeDetail
                string strHSrch = "Select * from formgstr1hsnb2csummary  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(strHSrch, cnGST);
                MySqlDataAdapter daHS = new MySqlDataAdapter(strHSrch, cnGST);
                daHS.SelectCommand.Parameters.AddWithValue("@Gstr1Id", GSTID);

                DataTable dtHS = new DataTable("formgstr1hsnb2csummary");
                daHS.Fill(dtHS);

                // Trimming F1 before the distinct step keeps codes that differ only in spaces in
                // one group.
                foreach (DataRow dRw in dt.Rows)
                {
                    dRw[0] = dRw[0].ToString().Trim();
                }

                // Each distinct (F1, F3, F6) row becomes at most one summary row.
                foreach (DataRow dRw in dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F6" }).Rows)
                {
                    Qty = 0;
                    TotalValue = 0;
                    Taxablevalue = 0;
                    IGSTAmt = 0;
                    CGSTAmt = 0;
                    SGSTAmt = 0;
                    Cess = 0;
                    // The serial number counts skipped groups too.
                    i = i + 1;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtHS.Select("HsnSac = '" + dRw[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dRw[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dRw[2].ToString()) ? 0 : dRw[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }
                    // Sums every sheet row of the current group. Empty cells add 0, and a
                    // non-numeric cell aborts the import.
                    foreach (DataRow dRw1 in dt.Select("Isnull(F1,'')= '" + dRw[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dRw[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dRw[1].ToString().Replace("'", "''") + "'"))
                    {
                        Qty = Qty + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F4"].ToString()) ? 0 : dRw1["F4"]);
                        TotalValue = TotalValue + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F5"].ToString()) ? 0 : dRw1["F5"]);
                        Taxablevalue = Taxablevalue + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F7"].ToString()) ? 0 : dRw1["F7"]);
                        IGSTAmt = IGSTAmt + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F8"].ToString()) ? 0 : dRw1["F8"]);
                        CGSTAmt = CGSTAmt + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F9"].ToString()) ? 0 : dRw1["F9"]);
                        SGSTAmt = SGSTAmt + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F10"].ToString()) ? 0 : dRw1["F10"]);
                        Cess = Cess + Convert.ToDouble(String.IsNullOrEmpty(dRw1["F11"].ToString()) ? 0 : dRw1["F11"]);
                    }
                    cmdGST = new MySqlCommand("Insert Into formgstr1hsnb2csummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);

                    cmdGST.Parameters.AddWithValue("@Gstr1Id", GSTID);
                    cmdGST.Parameters.AddWithValue("@HsnSac", dRw[0]);
                    cmdGST.Parameters.AddWithValue("@SNo", i);
                    cmdGST.Parameters.AddWithValue("@Description", "");
                    cmdGST.Parameters.AddWithValue("@UnitOfMeasure", dRw[1].ToString().Split('-')[0]);
                    cmdGST.Parameters.AddWithValue("@Quantity", Qty);
                    cmdGST.Parameters.AddWithValue("@TotalValue", TotalValue);
                    cmdGST.Parameters.AddWithValue("@TaxableValue", Taxablevalue);
                    cmdGST.Parameters.AddWithValue("@IGSTAmt", IGSTAmt);
                    cmdGST.Parameters.AddWithValue("@CGSTAmt", CGSTAmt);
                    cmdGST.Parameters.AddWithValue("@SGSTAmt", SGSTAmt);
                    cmdGST.Parameters.AddWithValue("@InvCessAmt", Cess);
                    // A blank rate is stored as 0.
                    cmdGST.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dRw[2].ToString()) ? 0 : dRw[2]));
                    cmdGST.ExecuteNonQuery();
                }

                #endregion

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback undoes the delete and any inserts already made for this sheet.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The label is appended with a trailing comma, so several failed sheets build a
                // comma-separated list.
                strError = strError + "HSN(B2C),";
                return false;
            }
        }


        /// <summary>
        /// Copies the issued-documents sheet into formgstr1docissued. Each data row gets a
        /// document-type code looked up from its label, a running serial number within that label,
        /// and a net count of total minus cancelled.
        /// </summary>
        public bool ImpGSTR1docs()
        {
            // Holds the trimmed label of the last data row inserted, and it survives across loop
            // passes so that consecutive rows can be numbered.
            string SNo = "";
            MySqlTransaction tx = null;
            try
            {
                // Rows are sorted by label, which puts rows of the same document type next to each
                // other for the serial numbering below.
                da = new OleDbDataAdapter("select * from [docs$] Where [F1] IS NOT NULL order by [F1]", con);
                da.TableMappings.Add("docs$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                object GSTR1ID;

                string s = "";
                // The serial number within the current label is reset to 1 whenever the label
                // changes.
                int i = 1;

                #region CheckGSTR1
                // The same lookup-or-create of the FormGstr1 row as in the HSN imports.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                GSTR1ID = cmdGST.ExecuteScalar();
                if (GSTR1ID == null)
                {
                    #region Insert FormGSTR1

                    cmdGST = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");
                    GSTR1ID = cmdGST.ExecuteScalar();
                    #endregion
                }
                #endregion

                #region Delete DocsData
                // The delete and all inserts below are committed together or rolled back together.
                tx = cnGST.BeginTransaction();
                // Without append mode every stored document row for this form is removed.
                if (!AppendON)
                {
                    // Unlike the HSN deletes, this one has no ctlUploadFlag condition.
                    s = "Delete from formgstr1docissued  where Gstr1Id=@Gstr1Id";
                    cmdGST = new MySqlCommand(s, cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", GSTR1ID);
                    cmdGST.ExecuteNonQuery();
                }
                #endregion

                #region Insert DocsDetail
                // Column positions are fixed: 0 is the label, 1 and 2 are the from and to serial
                // numbers, and 3 and 4 are the total and cancelled counts.
                foreach (DataRow dRw in dt.Rows)
                {
                    if (dt.Rows.IndexOf(dRw) >= 0)
                    {
                        cmdGST = new MySqlCommand("Insert Into formgstr1docissued (Gstr1Id,DocumentNo,SerialNo,FromSerailNo,ToSerialNo,TotalNo,NetIssue,Cancelled) values (@Gstr1Id,@DocumentNo,@SerialNo,@FromSerailNo,@ToSerialNo,@TotalNo,@NetIssue,@Cancelled)", cnGST);
                        // Heading rows are matched by exact untrimmed text, including one spelling
                        // with a double space, and are not inserted. They also leave SNo
                        // unchanged.
                        if (dRw[0].ToString() != "Nature  of Document" && dRw[0].ToString() != "Nature of Document" && dRw[0].ToString() != "Summary of documents issued during the tax period (13)")
                        {
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", GSTR1ID);
                            // Three consecutive "Credit Note" rows get SerialNo 1, 2 and 3, and a
                            // following "Debit Note" row starts again at 1. The first data row
                            // always gets 1 because SNo starts empty.
                            if (SNo.ToString().Trim() == dRw[0].ToString().Trim())
                            {
                                i++;
                            }
                            else
                            {
                                i = 1;
                            }
                            SNo = dRw[0].ToString().Trim();

                            // The trimmed label must match one of the listed texts exactly, with
                            // the same case, to get its code.
                            if (dRw[0].ToString().Trim() == "Invoices for outward supply")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "1");
                            }
                            else if (dRw[0].ToString().Trim() == "Invoices for inward supply from unregistered person")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "2");
                            }
                            else if (dRw[0].ToString().Trim() == "Revised Invoice")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "3");
                            }
                            else if (dRw[0].ToString().Trim() == "Debit Note")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "4");
                            }
                            else if (dRw[0].ToString().Trim() == "Credit Note")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "5");
                            }
                            else if (dRw[0].ToString().Trim() == "Receipt Voucher")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "6");
                            }
                            else if (dRw[0].ToString().Trim() == "Payment Voucher")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "7");
                            }
                            else if (dRw[0].ToString().Trim() == "Refund Voucher")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "8");
                            }
                            else if (dRw[0].ToString().Trim() == "Delivery Challan for job work")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "9");
                            }
                            else if (dRw[0].ToString().Trim() == "Delivery Challan for supply on approval")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "10");
                            }
                            else if (dRw[0].ToString().Trim() == "Delivery Challan in case of liquid gas")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "11");
                            }
                            else if (dRw[0].ToString().Trim() == "Delivery Challan in case other than by way of supply (excluding at S no. 9 to 11)")
                            {
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "12");
                            }
                            else
                            {
                                // Any label not listed is still inserted, with code "0".
                                cmdGST.Parameters.AddWithValue("@DocumentNo", "0");
                            }

                            // i has already been set to the position of this row within its label
                            // group.
                            cmdGST.Parameters.AddWithValue("@SerialNo", i);
                            cmdGST.Parameters.AddWithValue("@FromSerailNo", dRw[1]);
                            cmdGST.Parameters.AddWithValue("@ToSerialNo", dRw[2]);
                            // An empty total or cancelled cell counts as 0, while text that cannot
                            // be converted makes the whole sheet roll back.
                            long tot = Convert.ToInt64(string.IsNullOrEmpty(dRw[3].ToString()) ? 0 : dRw[3]), canc = Convert.ToInt64(String.IsNullOrEmpty(dRw[4].ToString()) ? 0 : dRw[4]);

                            cmdGST.Parameters.AddWithValue("@TotalNo", tot);
                            cmdGST.Parameters.AddWithValue("@Cancelled", canc);
                            // The net figure is derived rather than read from the sheet: a total
                            // of 50 with 3 cancelled stores 47.
                            cmdGST.Parameters.AddWithValue("@NetIssue", tot - canc);
                            cmdGST.ExecuteNonQuery();
                        }
                    }
                }
                #endregion

                // The delete and the inserted rows become visible together only at this point.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // As in the HSN imports, an error inside Rollback is swallowed so that the failure
                // is still logged and reported.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // "DOCS," is appended to strError on failure. Rows already inserted are rolled
                // back, and so is the delete.
                strError = strError + "DOCS,";
                return false;
            }
        }
        #endregion
    }
}
