/*
 * Imports credit and debit note rows from a sheet named cdnr, read through an OLE DB connection,
 * into the MySQL table formgstr1cdnr under a FormGstr1 header row for the current client and
 * filing period with form name GSTR1A. Two methods cover two sheet layouts: one with place of
 * supply, reverse charge, supply type and differential percent columns, the other with original
 * invoice number and date and a pre-GST flag. Each method follows the same steps. It reads the
 * sheet, finds or creates the header, and opens a transaction. Unless AppendON is set, it clears
 * rows not flagged 'U'. It then groups sheet rows by note and rate and inserts one row per
 * distinct rate, splitting tax into IGST or CGST/SGST by comparing state codes. The class fields
 * da, dbset, dblRate and dblTaxableVal are working storage for both methods. On any exception a
 * method rolls back, logs, appends "CDNR," to strError and returns false.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace
    {
        //Gstr1A CDNR Import New Sheet
        public bool ImpGSTR1AcdnrWithPosAndReverseCharge()
        {
            // Declared outside the try so the catch block can roll back; it stays null until
            // BeginTransaction, so a failure while reading the sheet or finding the header skips
            // the rollback.
            MySqlTransaction tx = null;
            try
            {
                // Columns are addressed by their names F1, F2 and so on. The filter drops repeated
                // caption rows whose first cell holds the heading text, and drops rows without F4
                // (the note date in this layout). Rows come back ordered by F3, the note number.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F4] IS NOT NULL) order by [F3]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                // dtl keeps every sheet row, with all columns, and is the source for both the
                // grouping and the per-group row lookups below.
                DataTable dtl  = dbset.Tables[0];

                // F11 is the rate column. The default view is sorted by rate, and the distinct
                // table built from this view below follows that order.
                dtl.DefaultView.Sort = "F11 Asc";

                // The connection is opened here only when it is closed, and the method does not
                // close it.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                string                          s;
                MySqlCommand                    cmd = new MySqlCommand();
                object                          FormGstr1;
                // strInvNo holds the previous group's note number (F3); lineno restarts whenever
                // that value changes.
                string                          strInvNo = "";
                int                             lineno = 1;

                // The ORDER BY makes ExecuteScalar return the lowest Gstr1Id when more than one
                // saved GSTR1A header exists for the same client and period.
                s           = "Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id";
                cmd         = new MySqlCommand(s, cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                FormGstr1   = cmd.ExecuteScalar();

                // ExecuteScalar gives null when no header exists. The new header gets zero
                // turnovers and blank version, hash and mode, and the trailing SELECT
                // LAST_INSERT_ID() makes ExecuteScalar return the new id.
                if (FormGstr1 == null)
                {
                    s = "Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values " +
                        "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()";
                    cmd             = new MySqlCommand(s, cnGST);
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

                    FormGstr1       = cmd.ExecuteScalar();
                }
                // The header lookup and insert above run before this point, so a header created in
                // this call is not undone by the rollback in the catch block.
                tx = cnGST.BeginTransaction();
                // In replace mode the existing note rows of this header are deleted, except those
                // whose ctlUploadFlag is 'U'. The explicit IS NULL test is needed because NULL <>
                // 'U' is not true in SQL, so rows with a NULL flag would otherwise survive.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", FormGstr1);
                    cmd.ExecuteNonQuery();
                }
                // Loads what remains for this header into cdnr. It is read once and not refreshed,
                // so rows inserted later in this run are not seen by the duplicate check below.
                s               = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                cmd             = new MySqlCommand(s, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", FormGstr1);

                MySqlDataAdapter msda = new MySqlDataAdapter(cmd);
                System.Data.DataTable cdnr = new System.Data.DataTable("formgstr1cdnr");
                msda.Fill(cdnr);

                // Distinct over F1 and F3 to F9 gives one row per note. Rate, taxable value and
                // cess (F11 to F13) are left out, so a note whose lines carry several rates
                // collapses into one group. In dr, index 1 is F3, index 2 is F4, and so on.
                DataTable dtgstr1 = dtl.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                double dblInvCess = 0.00;

                foreach (DataRow dr in dtgstr1.Rows)
                {
                    dblRate = "";
                    dblInvCess = 0.00;
                    dblTaxableVal = 0.00;
                    // Each insert increments lineno before use, so the first rate line of a note
                    // gets 1. Consecutive groups with the same note number keep counting: for a
                    // note with rates 5 and 12, the lines get 1 and 2.
                    if (strInvNo.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        lineno = 0;
                    }
                    strInvNo = dr[1].ToString().Trim();

                    DataRow[] filteredRows;
                    // Rebuilds the group key as a DataTable filter. Isnull maps DBNull cells to ''
                    // so they match the distinct row's values, which become '' through ToString.
                    // F4 is not wrapped because the sheet query already excludes null F4.
                    string filter = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F3,'')= '" + dr[1].ToString() + "'  AND F4= '" + dr[2] + "' AND Isnull(F5,'')= '" + dr[3] + "' AND Isnull(F6,'')= '" + dr[4] + "' AND Isnull(F7,'')= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6] + "' AND Isnull(F9,'')= '" + dr[7] + "' ";
                    filteredRows = dtl.Select(filter, "F11 Asc");

                    // Clone copies only the schema. The three numeric columns are retyped to
                    // double while the clone is still empty, which is allowed. ImportRow then
                    // converts the values, so Sum works numerically and "F11=18" compares as a
                    // number.
                    DataTable dt = dtl.Clone();
                    dt.Columns["F11"].DataType = typeof(double);
                    dt.Columns["F12"].DataType = typeof(double);
                    dt.Columns["F13"].DataType = typeof(double);



                    foreach (DataRow rows in filteredRows)
                    {
                        dt.ImportRow(rows);
                    }
                    foreach (DataRow drow in filteredRows)
                    {
                        // Processes only the first row for each rate text in the group. FindIndex
                        // returns the first index whose F11 text matches, and that equals this
                        // row's own index only on its first occurrence. For rates 5, 5 and 12, the
                        // rows at indexes 0 and 2 are processed.
                        if (Array.FindIndex(filteredRows, r => r[10].ToString() == drow[10].ToString()) == Array.IndexOf(filteredRows, drow))
                        {

                            // Skips notes already stored for this header. The match uses the raw
                            // F1 text, while the stored CGSTIN is trimmed, uppercased and cut to
                            // 15 characters. NoteNum here is column F3.
                            if (cdnr.Select("CGSTIN = '" + drow[0].ToString() + "' AND NoteNum= '" + drow[2].ToString() + "'").Length == 0)
                            {
                                lineno = lineno + 1;
                                dblRate = drow[10].ToString();
                                dblInvCess = 0.00;
                                dblTaxableVal = 0.00;

                                // Sums taxable value over the group's rows with this rate; a blank
                                // rate matches with IS NULL because empty cells import as DBNull.
                                // For rows at rate 18 with taxable values 100 and 50, the sum is
                                // 150. Sum returns DBNull when every matching value is null, which
                                // the check handles.
                                if (!Convert.IsDBNull(dt.Compute("Sum(F12)", drow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drow[10].ToString())))
                                {
                                    dblTaxableVal = (Double)dt.Compute("Sum(F12)", drow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drow[10].ToString());
                                }
                                // Cess is summed the same way and stays 0 when every matching cess
                                // cell is empty.
                                if (!Convert.IsDBNull(dt.Compute("Sum(F13)", drow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drow[10].ToString())))
                                {
                                    dblInvCess = (Double)dt.Compute("Sum(F13)", drow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drow[10].ToString());
                                }

                                // Invoice value comes from F9 of the first row for this rate, with
                                // 0 for a blank cell.
                                Double dblInvValue = Convert.ToDouble(String.IsNullOrEmpty(drow[8].ToString()) ? 0 : drow[8]);

                                cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt," +
                                    "CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN," +
                                    "@NoteType,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", FormGstr1);
                                // The recipient GSTIN is trimmed and uppercased, and anything past
                                // 15 characters is dropped.
                                if (drow[0].ToString().ToUpper().Trim().Length > 15)
                                    cmd.Parameters.AddWithValue("@CGSTIN", drow[0].ToString().ToUpper().Trim().Substring(0, 15));
                                else
                                    cmd.Parameters.AddWithValue("@CGSTIN", drow[0].ToString().ToUpper().Trim());

                                cmd.Parameters.AddWithValue("@NoteNum", drow[2]);
                                // F4 text containing '/' or '-' is parsed as a date in the current
                                // culture. An empty value is passed through as it is. Any other
                                // value is read as an OLE Automation date serial number, the
                                // numeric form spreadsheets use for dates.
                                if (drow[3].ToString().Contains("/") || drow[3].ToString().Contains("-"))
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drow[3]));
                                else if (String.IsNullOrEmpty(drow[3].ToString()))
                                    cmd.Parameters.AddWithValue("@NoteDate", drow[3]);
                                else
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drow[3].ToString())));

                                cmd.Parameters.AddWithValue("@NoteType", drow[4]);
                               
                                // Any 'Y' in the uppercased cell gives "Y", so "yes" and "Y" both
                                // count; blank or anything else gives "N".
                                string rc = drow[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@ReverseCharge", rc);
                                // Multiplier for the tax amounts: blank, a single space or "0" in
                                // F10 gives 1, otherwise the cell value is used as it stands. With
                                // a blank cell, rate 18 and taxable 1000, IGST is 18 * 1000 / 100
                                // * 1 = 180.
                                double dblApplicablePct = (drow[9].ToString() == "" || drow[9].ToString() == " " || drow[9].ToString() == "0") ? 1 : Convert.ToDouble(drow[9]);
                                // These three supply types never get CGST/SGST, whatever the state
                                // codes; only the place of supply and whether IGST is charged
                                // vary.
                                if (drow[7].ToString() == "Intra-State supplies attracting IGST" || drow[7].ToString() == "SEZ supplies with payment" || drow[7].ToString() == "SEZ supplies without payment")
                                {
                                    // A place-of-supply value of exactly "28" is stored as "37";
                                    // every other value goes through the padding below.
                                    if (drow[5].ToString() == "28")
                                    {
                                        cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                    }
                                    else if (drow[5].ToString() != "" && drow[5].ToString() != null)
                                    {
                                        // A non-empty place of supply is padded to at least two
                                        // characters and cut to its first two: "7" becomes "07"
                                        // and "29xyz" becomes "29".
                                        cmd.Parameters.AddWithValue("@PlaceOfSupply", drow[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        // With no place of supply, the first two characters of the
                                        // recipient GSTIN are used instead.
                                        cmd.Parameters.AddWithValue("@PlaceOfSupply", drow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    // SEZ supplies with payment and intra-state IGST supplies
                                    // carry IGST; SEZ supplies without payment store 0.
                                    if (drow[7].ToString() == "SEZ supplies with payment" || drow[7].ToString() == "Intra-State supplies attracting IGST")
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (drow[5].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", drow[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // When the place-of-supply code equals the first two
                                    // characters of the client's own gstin, the tax is split
                                    // evenly. At rate 18, taxable 1000 and multiplier 1, CGST and
                                    // SGST are 90 each; otherwise IGST is 180.
                                    if ((gstin.ToString().Substring(0, 2).Trim() == drow[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim()))
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With a blank place of supply, the recipient GSTIN prefix
                                    // serves as both the stored code and the state compared. A
                                    // GSTIN shorter than two characters makes Substring throw,
                                    // which rolls back the whole import.
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", drow[0].ToString().Trim().Substring(0, 2).Trim());
                                    if (drow[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // Notes with a recipient GSTIN are marked as applying to B2B.
                                if (!String.IsNullOrEmpty(drow[0].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }
                                // A blank rate is written to the Rate column as "0"; the tax
                                // amounts above are already set at this point.
                                if (drow[10].ToString() != "")
                                {
                                    dblRate = drow[10].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }

                                // Maps the supply-type text in F8 to a stored code. "Intra-State
                                // supplies attracting IGST" shares "CBW" with bonded-warehouse
                                // sales, and any unlisted text stores an empty code.
                                if (drow[7].ToString() == "Regular" || drow[7].ToString() == "Regular B2B")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (drow[7].ToString() == "SEZ supplies with payment")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (drow[7].ToString() == "SEZ supplies without payment")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (drow[7].ToString() == "Deemed Exp")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (drow[7].ToString() == "Sale from Bonded WH" || drow[7].ToString() == "Intra-State supplies attracting IGST")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "CBW");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "");
                                }

                                cmd.Parameters.AddWithValue("@InvoiceValue", dblInvValue);
                                cmd.Parameters.AddWithValue("@LineNo", lineno);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblInvCess);
                                // DifferentialPercent uses the same blank, space or "0" test as
                                // the multiplier; those cases pass a null value and the rest store
                                // F10 as a number.
                                if (drow[9].ToString() == "" || drow[9].ToString() == " " || drow[9].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(drow[9].ToString()) ? 0 : drow[9]));
                                }
                                // One row is inserted per note and distinct rate.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Committed only after every group has been inserted, so a failure anywhere leaves
                // none of this run's note rows.
                tx.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // Errors from Rollback itself are swallowed so that the original exception is the
                // one logged. strError collects the names of failed sections, separated by commas.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(Ex, prgBar);
                strError += "CDNR" + ",";
                return false;
            }
        }
        //Gstr1A CDNR Import Old Sheet
        public bool ImpGSTR1AcdnrOld()
        {
            // Holds the transaction for the catch block, as in the method above; it is null until
            // BeginTransaction.
            MySqlTransaction tx = null;
            try
            {
                // In this layout F5 (note date) must be present and rows are ordered by F4 (note
                // number); caption rows are dropped as before.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F5] IS NOT NULL) order by [F4]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                DataTable dtl = dbset.Tables[0];

                // F9 holds the rate in this layout.
                dtl.DefaultView.Sort = "F9 Asc";

                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                string s;
                MySqlCommand cmd = new MySqlCommand();
                object FormGstr1;
                string strInvNo = "";
                int lineno = 1;

                // Same header lookup-or-create as the other layout, for the same client, period
                // and GSTR1A form name.
                s = "Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id";
                cmd = new MySqlCommand(s, cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                FormGstr1 = cmd.ExecuteScalar();

                if (FormGstr1 == null)
                {
                    s = "Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values " +
                        "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()";
                    cmd = new MySqlCommand(s, cnGST);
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

                    FormGstr1 = cmd.ExecuteScalar();
                }
                // The transaction covers only the delete and the note inserts; a header created
                // above stays even after a rollback.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", FormGstr1);
                    cmd.ExecuteNonQuery();
                }
                // Snapshot of stored rows for the duplicate check, loaded once per call.
                s = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(s, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", FormGstr1);

                MySqlDataAdapter msda = new MySqlDataAdapter(cmd);
                System.Data.DataTable cdnr = new System.Data.DataTable("formgstr1cdnr");
                msda.Fill(cdnr);

                // Distinct over F1 to F6, F8 and F12. The state code in F7 and the rate, taxable
                // and cess columns F9 to F11 are not part of the group key. In dr, index 3 is F4,
                // the note number.
                DataTable dtgstr1 = dtl.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F8", "F12");
                double dblInvCess = 0.00;

                foreach (DataRow dr in dtgstr1.Rows)
                {
                    // null, not "", so that a first line with a blank rate (sorted first) is
                    // written too.
                    dblRate = null;
                    dblInvCess = 0.00;
                    dblTaxableVal = 0.00;
                    // Line numbering restarts whenever the note number (F4) changes from the
                    // previous group.
                    if (strInvNo.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lineno = 0;
                    }
                    strInvNo = dr[3].ToString().Trim();

                    DataRow[] filteredRows;
                    // F2, F4 and F5 are compared without Isnull. F4 and F5 cannot be null because
                    // of the sheet query.
                    string filter = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "'  AND Isnull(F3,'')= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "'  AND Isnull(F6,'')= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6] + "' AND Isnull(F12,'')= '" + dr[7].ToString() + "'";
                    filteredRows = dtl.Select(filter, "F9 Asc");

                    DataTable dt = dtl.Clone();
                    // The rate, taxable and cess columns are retyped to double on the empty clone
                    // so that Compute sums and filters them as numbers.
                    dt.Columns["F9"].DataType = typeof(double);
                    dt.Columns["F10"].DataType = typeof(double);
                    dt.Columns["F11"].DataType = typeof(double);

                   

                    foreach (DataRow rows in filteredRows)
                    {
                        dt.ImportRow(rows);
                    }
                    foreach (DataRow drow in filteredRows)
                    {
                        // dblRate holds the rate text of the last inserted line. Because
                        // filteredRows is sorted by rate, only the first row of each run of equal
                        // rates passes. For rates 5, 5 and 12, two lines are written.
                        if (dblRate != drow[8].ToString())
                        {

                            // Skips a note already stored for this header, matched on the raw F1
                            // text and the note number in F4.
                            if (cdnr.Select("CGSTIN = '" + drow[0].ToString() + "' AND NoteNum= '" + drow[3].ToString() + "'").Length == 0)
                            {
                                    lineno = lineno + 1;
                                    dblRate = drow[8].ToString();
                                    dblInvCess = 0.00;
                                    dblTaxableVal = 0.00;

                                    // Taxable value is summed over the group's rows at this rate
                                    // only when both the rate and this row's taxable cell are
                                    // present; otherwise it stays 0 until the blank-rate case
                                    // below.
                                    if (drow[8].ToString() != "" && drow[9].ToString() != null && drow[9].ToString() != "")
                                    {
                                        dblTaxableVal = (Double)dt.Compute("Sum(F10)", "F9=" + drow[8].ToString() + "");
                                    }
                                    if (drow[10].ToString() != null && drow[10].ToString() != "")
                                    {
                                        // With a blank rate, cess is this row's own F11. Otherwise
                                        // it is the sum of F11 over rows at this rate, so rows at
                                        // rate 5 with cess 2 and 3 give 5.
                                        dblInvCess = drow[8].ToString() == "" ? Convert.ToDouble(drow[10]) : (Double)dt.Compute("Sum(F11)", "F9=" + drow[8].ToString() + "");
                                    }

                                    cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt," +
                                    "CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN," +
                                    "@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr1Id", FormGstr1);
                                    if (drow[0].ToString().ToUpper().Trim().Length > 15)
                                        cmd.Parameters.AddWithValue("@CGSTIN", drow[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    else
                                        cmd.Parameters.AddWithValue("@CGSTIN", drow[0].ToString().ToUpper().Trim());

                                    // The original invoice number (F2) is trimmed; its date in F3
                                    // is handled with the same three cases as the note date.
                                    cmd.Parameters.AddWithValue("@InvoiceNum", drow[1].ToString().Trim());
                                    if (drow[2].ToString().Contains("/") || drow[2].ToString().Contains("-"))
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drow[2]));
                                    else if (String.IsNullOrEmpty(drow[2].ToString()))
                                        cmd.Parameters.AddWithValue("@InvoiceDate", drow[2]);
                                    else
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drow[2].ToString())));

                                    cmd.Parameters.AddWithValue("@NoteNum", drow[3]);
                                    // The note date in F5 is handled with the same three cases:
                                    // text with '/' or '-', empty, or a date serial number.
                                    if (drow[4].ToString().Contains("/") || drow[4].ToString().Contains("-"))
                                        cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drow[4]));
                                    else if (String.IsNullOrEmpty(drow[4].ToString()))
                                        cmd.Parameters.AddWithValue("@NoteDate", drow[4]);
                                    else
                                        cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drow[4].ToString())));

                                    cmd.Parameters.AddWithValue("@NoteType", drow[5]);
                                    // F12 is stored as it stands, without conversion.
                                    cmd.Parameters.AddWithValue("@PreGSTRegime", drow[11]);
                                   
                                    if (!String.IsNullOrEmpty(drow[0].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                                    }
                                    if (drow[8].ToString() != "")
                                    {
                                        dblRate = drow[8].ToString();
                                    }
                                    else
                                    {
                                        dblRate = "0";
                                    }
                                    // A blank rate takes the taxable value from this row alone, 0
                                    // if that cell is blank. Because the rate is then "0", every
                                    // tax amount becomes 0.
                                    if (drow[8].ToString() == "")
                                        dblTaxableVal = Convert.ToDouble(String.IsNullOrEmpty(drow[9].ToString()) ? 0 : drow[9]);
                                    // The state code in F7 is padded to two characters and
                                    // compared with the first two characters of the client's
                                    // gstin. This layout has no differential multiplier: at rate
                                    // 12 and taxable 500, a match gives CGST and SGST of 30 each,
                                    // and otherwise IGST is 60.
                                    if (drow[6].ToString() != "")
                                    {
                                        if (gstin.ToString().Substring(0, 2) == drow[6].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // With F7 blank, the recipient GSTIN prefix decides the
                                        // split. A GSTIN shorter than two characters throws and
                                        // rolls back the import.
                                        if (drow[0].ToString().Substring(0, 2) == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    // Invoice value comes from F8, with 0 for a blank cell.
                                    Double dblInvValue = Convert.ToDouble(String.IsNullOrEmpty(drow[7].ToString()) ? 0 : drow[7]);
                                    cmd.Parameters.AddWithValue("@InvoiceValue", dblInvValue);
                                    cmd.Parameters.AddWithValue("@LineNo", lineno);
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblInvCess);
                                    cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // The commit happens only after all groups succeed; any exception before it leads
                // to the rollback below.
                tx.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(Ex, prgBar);
                strError += "CDNR" + ",";
                return false;
            }

        }

    }
}
