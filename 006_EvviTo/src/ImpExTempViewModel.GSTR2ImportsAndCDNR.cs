/*
 * Imports three sheets of an Excel workbook, read through the OleDb connection con, into the MySQL
 * tables formgstr2importservice, formgstr2importgoods and formgstr2cdn over cnGST. The three
 * methods follow the same path. Each fills dbset from one sheet and finds or creates the formgstr2
 * header row for TPClientID and filingPeriod. It then starts a transaction, clears earlier rows
 * unless AppendON is set, and loads the remaining rows for duplicate checks. Finally it groups the
 * sheet rows and inserts one database row for each run of a rate within a group. They share class
 * fields such as da, dbset, dblTaxableVal, AppendON, gstin and strError, and the first two methods
 * also share dblRate. Each method returns true even when the import fails; a failure shows up only
 * as a rollback, a Logger.DBError entry and the text put in strError.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Data;

namespace EvviTo
{
    /// <summary>
    /// ImpExTempViewModel
    /// </summary>
    public partial class ImpExTempViewModel : Workspace
    {
        /// <summary>
        /// Imports the imps sheet into formgstr2importservice. Sheet rows are grouped by invoice
        /// number, date, value, place of supply and eligibility text. Each group is split by the
        /// rate in F5, and every rate gets one inserted row carrying the summed taxable value, cess
        /// and ITC amounts of that rate. A group is skipped if its invoice number and place of
        /// supply already exist for this header.
        /// </summary>
        public bool ImpGSTR2imps()
        {
            // Stays null until BeginTransaction succeeds, so the catch block only tries a rollback
            // when a transaction was actually started.
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F1 are dropped. Ordering by F5 keeps rows of one rate next to
                // each other, and the rate check below relies on that to see each rate once per
                // group.
                da = new OleDbDataAdapter("select * from [imps$] Where[F1] IS NOT NULL order by [F5]", con);
                // The rows are read back by position as Tables[0] below, so nothing depends on the
                // name this mapping assigns.
                da.TableMappings.Add("imps$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtable = dbset.Tables[0];

                // The connection is opened only when it is Closed; any other state is used as it
                // is.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                var query = new MySqlCommand();
                // Ordering by Gstr2Id makes ExecuteScalar return the lowest id when more than one
                // saved header exists for the client and period.
                query = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                query.Parameters.AddWithValue("@ClientId", TPClientID);
                query.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr2Id = query.ExecuteScalar();
                // ExecuteScalar gives null when no header exists. The insert's second statement
                // then returns the new id in the same call. This insert runs before the
                // transaction starts, so a later rollback leaves the header in place.
                if (gstr2Id == null)
                {
                    query = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    query.Parameters.AddWithValue("@ClientId", TPClientID);
                    query.Parameters.AddWithValue("@GSTIN", gstin);
                    query.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    query.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    gstr2Id = query.ExecuteScalar();
                }
                // Everything from here up to the commit, the delete and all inserts, is undone
                // together on an exception.
                tx = cnGST.BeginTransaction();
                // When AppendON is false, earlier rows of this header are removed unless their
                // ctlUploadFlag is 'U'. The IS NULL test is needed because a NULL flag does not
                // satisfy the <> comparison on its own.
                if (!AppendON)
                {
                    query = new MySqlCommand("Delete from formgstr2importservice  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                    query.ExecuteNonQuery();
                }
                // dtServices holds the rows that survived the delete; with AppendON true it holds
                // every earlier import, and the check below skips invoices already present.
                var ssql = "Select * from formgstr2importservice  where Gstr2Id=@Gstr2Id";
                query = new MySqlCommand(ssql, cnGST);
                query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                MySqlDataAdapter sqlDataAdap = new MySqlDataAdapter(query);
                DataTable dtServices = new DataTable("formgstr2importservice");
                sqlDataAdap.Fill(dtServices);

                // Distinct F1, F2, F3, F4 and F9 values form one invoice group, so rows that
                // differ only in rate and amounts fall into the same group.
                DataTable distinctd = dtable.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F9" });
                double dblAmount = 0F;
                double itcigst = 0F;
                double itccess = 0F;
                double dblIGST = 0F;


                // All running values are reset per group; setting dblRate to an empty string makes
                // the first row of every group pass the rate check.
                foreach (DataRow row in distinctd.Rows)
                {
                    dblRate = "";
                    dblAmount = 0F;
                    dblTaxableVal = 0F;
                    itcigst = 0F;
                    itccess = 0F;
                    dblIGST = 0F;
                    // Skips the sheet's heading and summary lines by their F1 text, and any row
                    // whose F2 (the invoice date) is blank.
                    if (row[0].ToString() != "Invoice Number of Reg Recipient" && row[0].ToString() != "Summary For IMPS (4C)" && row[0].ToString() != "No. of Invoices (Of Reg Recipient)" && row[1].ToString() != "")
                    {
                        // Builds a DataTable filter for the group, with the cell values embedded
                        // as quoted literals. Isnull on F4 and F9 lets blank cells match the empty
                        // string that ToString gives for DBNull.
                        var select = String.Concat("F1= '", row[0], "' AND F2= '", row[1], "' AND F3= '", row[2], "' AND Isnull(F4,'')= '", row[3], "' AND Isnull(F9,'')= '", row[4].ToString(), "'");
                        var array = dtable.Select(select);


                        // Clone copies only the schema. Retyping the amount columns to double
                        // while the clone is still empty is allowed, so imported values are stored
                        // as numbers and Compute sums them numerically rather than failing on
                        // text.
                        var dt = dtable.Clone();
                        dt.Columns["F5"].DataType = typeof(double);
                        dt.Columns["F6"].DataType = typeof(double);
                        dt.Columns["F8"].DataType = typeof(double);
                        dt.Columns["F10"].DataType = typeof(double);
                        dt.Columns["F11"].DataType = typeof(double);

                        // The clone holds only this group's rows, so every Compute below sums
                        // within the one invoice.
                        foreach (var dr in array)
                        {
                            dt.ImportRow(dr);
                        }
                        foreach (DataRow item1 in array)
                        {
                            // Column indexes follow the sheet names with Fk at index k-1, so
                            // item1[4] is F5, the rate. For rates 5, 5, 18 in that order, the
                            // first and third rows are handled and the second is skipped.
                            if (dblRate != item1[4].ToString())
                            {
                                // Place of supply is taken from F4 before the first '-',
                                // left-padded with '0' and cut to two characters. For example,
                                // "7-ABC" gives "07" and the filter reads POS= 07, while "27-ABC"
                                // gives "27".
                                if (item1[3].ToString() != "" && item1[3].ToString() != null)
                                {
                                    var select1 = "InvoiceNum= '" + item1[0].ToString() + "' AND POS= " + item1[3].ToString().Split('-')[0].PadLeft(2, '0').Substring(0, 2) + "";
                                    // dtServices is not refreshed by the inserts of this run, so a
                                    // match here only ever means a row stored before this import.
                                    if (dtServices.Select(select1).Length > 0)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // When F4 is blank, the first two characters of gstin stand in
                                    // as the place of supply for this check.
                                    var select12 = "InvoiceNum= '" + item1[0].ToString() + "' AND POS= " + gstin.ToString().Substring(0, 2) + "";
                                    if (dtServices.Select(select12).Length > 0)
                                    {
                                        continue;
                                    }
                                }
                                // The rate is recorded only after the duplicate check passes, so a
                                // skipped row does not stop a later row of the same rate from
                                // being tested.
                                dblRate = item1[4].ToString();
                                // The filter compares the double-typed F5 with the rate text as a
                                // number, so a rate of "18" matches a stored 18.0.
                                if (!Convert.IsDBNull(dt.Compute("Sum(F6)", "F5=" + item1[4].ToString() + "")))
                                {
                                    // Sums are taken over the whole group for this rate. A sum is
                                    // computed when any row of the rate has a value in that
                                    // column; otherwise the total is not changed.
                                    dblTaxableVal = Convert.ToDouble(dt.Compute("Sum(F6)", "F5=" + item1[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt.Compute("Sum(F8)", "F5=" + item1[4].ToString() + "")))
                                {
                                    // F8 is summed as the cess amount for this rate.
                                    dblAmount = Convert.ToDouble(dt.Compute("Sum(F8)", "F5=" + item1[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt.Compute("Sum(F10)", "F5=" + item1[4].ToString() + "")))
                                {
                                    // F10 holds the sheet's own ITC figure for IGST; it is used
                                    // below in place of the computed tax when positive.
                                    itcigst = Convert.ToDouble(dt.Compute("Sum(F10)", "F5=" + item1[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt.Compute("Sum(F11)", "F5=" + item1[4].ToString() + "")))
                                {
                                    // F11 holds the sheet's ITC figure for cess, used the same way
                                    // against the summed cess.
                                    itccess = Convert.ToDouble(dt.Compute("Sum(F11)", "F5=" + item1[4].ToString() + ""));
                                }

                                // Parameters are bound by name, so the order of the AddWithValue
                                // calls below does not have to match the column list.
                                query = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr2importservice (Gstr2Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,TaxableValue,Rate,IGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCess) values (@Gstr2Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCess);Select LAST_INSERT_ID()", cnGST);
                                query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                                query.Parameters.AddWithValue("@InvoiceNum", item1[0]);
                                // A value with '/' or '-' is parsed as date text using the current
                                // culture.
                                if (item1[1].ToString().Contains("/") || item1[1].ToString().Contains("-"))
                                {
                                    query.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(item1[1]));
                                }
                                else if (string.IsNullOrEmpty(item1[1].ToString()))
                                {
                                    // A blank date cell is passed through unchanged as DBNull or
                                    // an empty string.
                                    query.Parameters.AddWithValue("@InvoiceDate", item1[1]);
                                }

                                else
                                {
                                    // Any other value is read as an OLE Automation day count, the
                                    // numeric form Excel uses for dates, with a fraction read as
                                    // time of day.
                                    query.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(item1[1].ToString())));
                                }
                                // The invoice value comes from the group's row as it stands and is
                                // not summed across rates.
                                query.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(item1[2]));
                                // Stored as the padded code without the two-character cut used in
                                // the duplicate check, so a blank F4 is saved as "00" rather than
                                // the gstin prefix.
                                query.Parameters.AddWithValue("@POS", item1[3].ToString().Split('-')[0].PadLeft(2, '0'));
                                query.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                query.Parameters.AddWithValue("@Rate", dblRate);
                                // IGST is derived from the rate and the summed taxable value. For
                                // example, rate "18" and taxable 1000 give 18 * 1000 / 100 = 180.
                                dblIGST = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                query.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                                query.Parameters.AddWithValue("@InvCessAmt", dblAmount);
                                // In this sheet, Inputs and Capital goods both map to an empty
                                // code, Input services maps to "is", Ineligible maps to "no", and
                                // any other text leaves the code empty.
                                string strEligibility = "";
                                if (item1[8].ToString() == "Inputs")
                                {
                                    strEligibility = "";
                                }
                                else if (item1[8].ToString() == "Capital goods")
                                {
                                    strEligibility = "";
                                }
                                else if (item1[8].ToString() == "Input services")
                                {
                                    strEligibility = "is";
                                }
                                else if (item1[8].ToString() == "Ineligible")
                                {
                                    strEligibility = "no";
                                }
                                query.Parameters.AddWithValue("@ITCEligibilityType", strEligibility);
                                // Codes other than "", "cp" and "no" take this path, which here
                                // means only "is". A positive sheet ITC sum wins; otherwise the
                                // computed tax is used. For example, a blank F10 with IGST 180
                                // gives ITC 180.
                                if (strEligibility != "" && strEligibility != null && strEligibility != "cp" && strEligibility != "no")
                                {
                                    if (itcigst > 0)
                                    {

                                        query.Parameters.AddWithValue("@TotalITCAvailableIGST", itcigst);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableIGST", dblIGST);
                                    }
                                    if (itccess > 0)
                                    {

                                        query.Parameters.AddWithValue("@TotalITCAvailableCess", itccess);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableCess", dblAmount);
                                    }
                                }
                                else if (strEligibility == "cp")
                                {
                                    // The capital goods code takes the sheet ITC sums exactly,
                                    // giving 0 when those columns were blank.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", itcigst);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", itccess);
                                }
                                else if (strEligibility == "no")
                                {
                                    // Ineligible rows carry no ITC.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                else
                                {
                                    // An empty code, which here includes Inputs and Capital goods,
                                    // also stores zero ITC.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                // One row is written for each rate run of the group.
                                query.ExecuteNonQuery();
                            }
                        }
                    }
                }



                // The commit is reached only after every group is processed; any exception before
                // it undoes the delete and all inserts of this call.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed so the original exception is still
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                //Handle the error
                Logger.DBError(ex, prgBar);
                // Callers learn of the failure only from this message, because the method still
                // returns true below.
                strError = "Error in Importing the excel file.";
            }
            // The method returns true in every case, including after an exception.
            return true;
        }

        /// <summary>
        /// Imports the impg sheet into formgstr2importgoods using the same grouping and per-rate
        /// summing as the imps import. Here the group key is port code, bill of entry number, date,
        /// value, document type, SEZ GSTIN and eligibility, and the rate is in F7. Duplicates are
        /// detected by bill of entry number alone.
        /// </summary>
        public bool ImpGSTR2impg()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F2, the bill of entry number, are dropped, and sorting by the
                // rate column F7 keeps each rate's rows together.
                da = new OleDbDataAdapter("select * from [impg$] Where[F2] IS NOT NULL order by [F7]", con);
                da.TableMappings.Add("impg$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtable = dbset.Tables[0];


                // Unlike the other two imports, this method does not open cnGST, so the connection
                // must already be open when it is called.
                var query = new MySqlCommand();
                query = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                query.Parameters.AddWithValue("@ClientId", TPClientID);
                query.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr2Id = query.ExecuteScalar();
                // As in the imps import, the header is created outside the transaction and
                // survives a rollback.
                if (gstr2Id == null)
                {
                    query = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    query.Parameters.AddWithValue("@ClientId", TPClientID);
                    query.Parameters.AddWithValue("@GSTIN", gstin);
                    query.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    query.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    gstr2Id = query.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // The same delete rule applies: rows flagged 'U' are kept, and rows with any other
                // or NULL flag are removed.
                if (!AppendON)
                {
                    query = new MySqlCommand("Delete from formgstr2importgoods  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                    query.ExecuteNonQuery();
                }
                // In this method dt holds the existing goods rows and dt1 below holds the sheet
                // group, the reverse of the names used in the imps import.
                var ssql = "Select * from formgstr2importgoods  where Gstr2Id=@Gstr2Id";
                query = new MySqlCommand(ssql, cnGST);
                query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                MySqlDataAdapter sqlDataAdap = new MySqlDataAdapter(query);
                DataTable dt = new DataTable("formgstr2importgoods");
                sqlDataAdap.Fill(dt);

                // The group key takes the port code F1 through the SEZ GSTIN F6, plus the
                // eligibility text F11.
                DataTable distinctd = dtable.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F11" });
                double dblAmount = 0F;
                double itcigst = 0F;
                double itccess = 0F;
                double dblIGST = 0F;

                foreach (DataRow row in distinctd.Rows)
                {
                    dblRate = "";
                    dblAmount = 0F;
                    dblTaxableVal = 0F;
                    itcigst = 0F;
                    itccess = 0F;
                    dblIGST = 0F;
                    // Skips heading rows by their F2 text and rows whose F3 (the bill date) is
                    // blank.
                    if (row[1].ToString() != "No. of  Bill of Entry" && row[1].ToString() != "Bill Of Entry Number" && row[2].ToString() != "")
                    {
                        // Only F1, F5, F6 and F11 are wrapped in Isnull; F2, F3 and F4 are
                        // compared directly.
                        var select = String.Concat("Isnull(F1,'')= '", row[0], "' AND F2= '", row[1].ToString(), "' AND F3= '", row[2].ToString(), "' AND F4= '", row[3].ToString(),
                            "' AND Isnull(F5,'')= '", row[4].ToString(), "' AND Isnull(F6,'')= '", row[5].ToString(), "'  AND Isnull(F11,'')= '", row[6].ToString(), "'");
                        var array = dtable.Select(select);

                        // The rate, taxable, cess and two ITC columns are retyped to double so the
                        // sums below add numbers.
                        var dt1 = dtable.Clone();
                        dt1.Columns["F7"].DataType = typeof(double);
                        dt1.Columns["F8"].DataType = typeof(double);
                        dt1.Columns["F10"].DataType = typeof(double);
                        dt1.Columns["F12"].DataType = typeof(double);
                        dt1.Columns["F13"].DataType = typeof(double);

                        foreach (var dr in array)
                        {
                            dt1.ImportRow(dr);
                        }
                        foreach (DataRow item1 in array)
                        {
                            // item1[6] is F7, the rate; only the first row of each run of equal
                            // rates is inserted.
                            if (dblRate != item1[6].ToString())
                            {
                                // A bill already stored for this header, under any port or rate,
                                // blocks every rate of that bill in this group.
                                var select1 = "EntryBillNum= '" + item1[1].ToString() + "'";
                                if (dt.Select(select1).Length > 0)
                                {
                                    continue;
                                }
                                dblRate = item1[6].ToString();
                                // F8 is summed as the taxable value of the rows whose F7 equals
                                // this rate.
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F8)", "F7=" + item1[6].ToString() + "")))
                                {
                                    // A sum is computed when any row of the rate has a value in
                                    // that column; otherwise it is not changed.
                                    dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F8)", "F7=" + item1[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F10)", "F7=" + item1[6].ToString() + "")))
                                {
                                    // F10 is summed as the cess amount.
                                    dblAmount = Convert.ToDouble(dt1.Compute("Sum(F10)", "F7=" + item1[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F12)", "F7=" + item1[6].ToString() + "")))
                                {
                                    // F12 and F13 are the sheet's ITC figures for IGST and cess.
                                    itcigst = Convert.ToDouble(dt1.Compute("Sum(F12)", "F7=" + item1[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F13)", "F7=" + item1[6].ToString() + "")))
                                {
                                    itccess = Convert.ToDouble(dt1.Compute("Sum(F13)", "F7=" + item1[6].ToString() + ""));
                                }

                                query = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr2importgoods (Gstr2Id,IsSez,Stin,EntryBillNum,EntryBillDate,EntryBillValue,PortCode,TaxableValue,Rate,IGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCess) values (@Gstr2Id,@IsSez,@Stin,@EntryBillNum,@EntryBillDate,@EntryBillValue,@PortCode,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCess);Select LAST_INSERT_ID()", cnGST);
                                query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                                // Only the exact text "Received from SEZ" in F5 marks a SEZ
                                // supply; then F6 supplies the Stin, otherwise Stin is stored
                                // empty.
                                if (item1[4].ToString() == "Received from SEZ")
                                {
                                    query.Parameters.AddWithValue("@IsSez", 'Y');
                                    query.Parameters.AddWithValue("@Stin", item1[5]);
                                }
                                else
                                {
                                    query.Parameters.AddWithValue("@IsSez", 'N');
                                    query.Parameters.AddWithValue("@Stin", "");
                                }
                                query.Parameters.AddWithValue("@EntryBillNum", item1[1]);
                                // The date in F3 is handled like the imps invoice date: text with
                                // '/' or '-' is parsed, a blank is passed through, and anything
                                // else is read as an OLE Automation day count.
                                if (item1[2].ToString().Contains("/") || item1[2].ToString().Contains("-"))
                                {
                                    query.Parameters.AddWithValue("@EntryBillDate", Convert.ToDateTime(item1[2]));
                                }
                                else if (string.IsNullOrEmpty(item1[2].ToString()))
                                {
                                    query.Parameters.AddWithValue("@EntryBillDate", item1[2]);
                                }
                                else
                                {
                                    query.Parameters.AddWithValue("@EntryBillDate", DateTime.FromOADate(Convert.ToDouble(item1[2].ToString())));
                                }
                                // A blank bill value is stored as 0 instead of failing the
                                // conversion.
                                query.Parameters.AddWithValue("@EntryBillValue", Convert.ToDouble(string.IsNullOrEmpty(item1[3].ToString()) ? 0 : item1[3]));
                                // F1 may be DBNull here, since the group filter matched it through
                                // Isnull.
                                query.Parameters.AddWithValue("@PortCode", item1[0]);
                                query.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                query.Parameters.AddWithValue("@Rate", dblRate);
                                // The same rate times taxable over 100 rule applies, so rate "5"
                                // on 2000 gives 100.
                                dblIGST = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                query.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                                query.Parameters.AddWithValue("@InvCessAmt", dblAmount);
                                string strEligibility = "";
                                // Here Inputs maps to "ip", Capital goods to "cp", Input services
                                // to an empty code and Ineligible to "no".
                                if (item1[10].ToString() == "Inputs")
                                {
                                    strEligibility = "ip";
                                }
                                else if (item1[10].ToString() == "Capital goods")
                                {
                                    strEligibility = "cp";
                                }
                                else if (item1[10].ToString() == "Input services")
                                {
                                    strEligibility = "";
                                }
                                else if (item1[10].ToString() == "Ineligible")
                                {
                                    strEligibility = "no";
                                }
                                query.Parameters.AddWithValue("@ITCEligibilityType", strEligibility);
                                // Only "ip" reaches this path in this sheet: a positive sheet ITC
                                // sum is used, otherwise the computed IGST or summed cess.
                                if (strEligibility != "" && strEligibility != null && strEligibility != "cp" && strEligibility != "no")
                                {
                                    if (itcigst > 0)
                                    {

                                        query.Parameters.AddWithValue("@TotalITCAvailableIGST", itcigst);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableIGST", dblIGST);
                                    }
                                    if (itccess > 0)
                                    {

                                        query.Parameters.AddWithValue("@TotalITCAvailableCess", itccess);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableCess", dblAmount);
                                    }
                                }
                                else if (strEligibility == "cp")
                                {
                                    // Capital goods store the sheet ITC sums with no fallback to
                                    // the computed tax.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", itcigst);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", itccess);
                                }
                                else if (strEligibility == "no")
                                {
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                else
                                {
                                    // An empty code, including Input services here, stores zero
                                    // ITC.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                query.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Committed only after every group has been inserted.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                //Handle the error
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // The method returns true even after an exception; strError carries the failure.
            return true;
        }

        /// <summary>
        /// Imports the cdnr sheet of credit and debit notes into formgstr2cdn. Rows are grouped by
        /// supplier GSTIN, note number and date, invoice number and date, note type, reason, note
        /// value and eligibility. Each rate in F11 becomes one row with summed taxable value, IGST,
        /// CGST, SGST, cess and four ITC figures. Notes whose supplier and number are already
        /// stored are skipped.
        /// </summary>
        public bool ImpGSTR2cdnr()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F1, the supplier GSTIN, are dropped, and sorting by the rate
                // F11 keeps each rate's rows together.
                da = new OleDbDataAdapter("select * from [cdnr$] Where[F1] IS NOT NULL order by [F11]", con);
                da.TableMappings.Add("cdnr$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtable = dbset.Tables[0];

                // This import opens the connection itself when it is Closed.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                var query = new MySqlCommand();
                query = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                query.Parameters.AddWithValue("@ClientId", TPClientID);
                query.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr2Id = query.ExecuteScalar();
                if (gstr2Id == null)
                {
                    query = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    query.Parameters.AddWithValue("@ClientId", TPClientID);
                    query.Parameters.AddWithValue("@GSTIN", gstin);
                    query.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    query.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    gstr2Id = query.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Earlier notes of this header are cleared unless flagged 'U', under the same
                    // rule as the other tables.
                    query = new MySqlCommand("Delete from formgstr2cdn  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                    query.ExecuteNonQuery();
                }
                // dt holds the notes that remain, for the duplicate check below.
                var ssql = "Select * from formgstr2cdn  where Gstr2Id=@Gstr2Id";
                query = new MySqlCommand(ssql, cnGST);
                query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                MySqlDataAdapter sqlDataAdap = new MySqlDataAdapter(query);
                DataTable dt = new DataTable("formgstr2cdn");
                sqlDataAdap.Fill(dt);

                // The group key covers F1 to F8, F10 (the note value) and F17 (the eligibility
                // text).
                DataTable distinctd = dtable.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F10", "F17" });
                // A local rate holder is used here instead of the shared dblRate field.
                string dblRate1 = "";
                double dblAmount = 0F;
                double itcigst = 0F, itccess = 0F, itcsgst = 0F, itccgst = 0F;
                double dblIGST = 0F;
                double dblsgst = 0F, dblcgst = 0F;

                // Each group starts from zero, including the four tax amounts and the CGST and
                // SGST ITC values that only this import uses.
                foreach (DataRow row in distinctd.Rows)
                {
                    dblRate1 = "";
                    dblAmount = 0F;
                    dblTaxableVal = 0F;
                    itcigst = 0F;
                    itccess = 0F;
                    dblIGST = 0F;
                    itcsgst = 0F; itccgst = 0F;
                    dblcgst = 0; dblsgst = 0;
                    // Skips the heading and summary lines by their F1 text, and rows whose F3, the
                    // note date, is blank.
                    if (row[0].ToString() != "Summary For CDNR(6C)" && row[0].ToString() != "GSTIN of Supplier" && row[0].ToString() != "Summary For CDNR(6C)" && row[2].ToString() != "")
                    {
                        // F1, F2, F3, F7 and F10 are compared directly; F4, F5, F6, F8 and F17 go
                        // through Isnull so blank cells match.
                        var select = String.Concat("F1= '", row[0], "' AND F2= '", row[1], "' AND F3= '", row[2], "' AND Isnull(F4,'')= '", row[3], "'  AND Isnull(F5,'')= '", row[4], "' AND Isnull(F6,'')= '", row[5],
                            "' AND F7= '", row[6], "' AND Isnull(F8,'')= '", row[7], "' AND F10= '", row[8], "' AND Isnull(F17,'') = '", row[9].ToString(), "'");
                        var array = dtable.Select(select);
                        // The rate, taxable, tax, cess and ITC columns (F11 to F16 and F18 to F21)
                        // are retyped to double for numeric sums.
                        var dt1 = dtable.Clone();
                        dt1.Columns["F11"].DataType = typeof(double);
                        dt1.Columns["F12"].DataType = typeof(double);
                        dt1.Columns["F13"].DataType = typeof(double);

                        dt1.Columns["F14"].DataType = typeof(double);
                        dt1.Columns["F15"].DataType = typeof(double);
                        dt1.Columns["F16"].DataType = typeof(double);
                        dt1.Columns["F18"].DataType = typeof(double);
                        dt1.Columns["F19"].DataType = typeof(double);
                        dt1.Columns["F20"].DataType = typeof(double);
                        dt1.Columns["F21"].DataType = typeof(double);
                        foreach (var dr in array)
                        {
                            dt1.ImportRow(dr);
                        }
                        foreach (DataRow item1 in array)
                        {
                            // item1[10] is F11, the rate.
                            if (dblRate1 != item1[10].ToString())
                            {
                                // A note whose supplier GSTIN and note number are both already
                                // stored is skipped for every rate.
                                var select1 = "CTIN = '" + item1[0].ToString() + "' AND NoteNum= '" + item1[1].ToString() + "'";
                                if (dt.Select(select1).Length > 0)
                                {
                                    continue;
                                }

                                dblRate1 = item1[10].ToString();
                                // The sums are cleared again for each new rate. Without this, a
                                // column that is blank for this rate would repeat the previous
                                // rate's total. For example, a cess of 10 at rate 5 would
                                // otherwise carry into rate 18.
                                dblTaxableVal = 0; dblAmount = 0; itcigst = 0; itcsgst = 0; itccgst = 0; itccess = 0;
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F12)", "F11=" + item1[10].ToString() + "")))
                                {
                                    // ITC sums are computed when any row of the rate has a value
                                    // in that column; tax amounts below are always summed.
                                    dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F12)", "F11=" + item1[10].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F16)", "F11=" + item1[10].ToString() + "")))
                                {
                                    // F16 is summed as the cess amount.
                                    dblAmount = Convert.ToDouble(dt1.Compute("Sum(F16)", "F11=" + item1[10].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F18)", "F11=" + item1[10].ToString() + "")))
                                {
                                    // F18, F19, F20 and F21 are the sheet's ITC figures. The ITC
                                    // logic below uses them when they are positive.
                                    itcigst = Convert.ToDouble(dt1.Compute("Sum(F18)", "F11=" + item1[10].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F19)", "F11=" + item1[10].ToString() + "")))
                                {
                                    itcsgst = Convert.ToDouble(dt1.Compute("Sum(F19)", "F11=" + item1[10].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F20)", "F11=" + item1[10].ToString() + "")))
                                {
                                    itccgst = Convert.ToDouble(dt1.Compute("Sum(F20)", "F11=" + item1[10].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F21)", "F11=" + item1[10].ToString() + "")))
                                {
                                    itccess = Convert.ToDouble(dt1.Compute("Sum(F21)", "F11=" + item1[10].ToString() + ""));
                                }


                                // All twenty named parameters must be bound before execution, and
                                // every branch below does so.
                                query = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr2cdn (Gstr2Id,CTIN,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,Reason,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCGST,TotalITCAvailableSGST,TotalITCAvailableCess) values (@Gstr2Id,@CTIN,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@Reason,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST,@TotalITCAvailableCess)", cnGST);
                                query.Parameters.AddWithValue("@Gstr2Id", gstr2Id);
                                // A GSTIN longer than 15 characters after trimming is uppercased
                                // and cut to its first 15 characters. One of 15 or fewer is only
                                // trimmed and keeps its case.
                                if ((item1[0].ToString().ToUpper().Trim()).Length > 15)
                                {
                                    query.Parameters.AddWithValue("@CTIN", item1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    query.Parameters.AddWithValue("@CTIN", item1[0].ToString().Trim());
                                }
                                // NoteType comes from F7 and NoteNum from F2.
                                query.Parameters.AddWithValue("@NoteType", item1[6]);
                                query.Parameters.AddWithValue("@NoteNum", item1[1]);
                                // The note date in F3 is parsed, passed through when blank, or
                                // read as an OLE Automation day count, like the other dates.
                                if (item1[2].ToString().Contains("/") || item1[2].ToString().Contains("-"))
                                {
                                    query.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(item1[2]));
                                }
                                else if (string.IsNullOrEmpty(item1[2].ToString()))
                                {
                                    query.Parameters.AddWithValue("@NoteDate", item1[2]);
                                }
                                else
                                {
                                    query.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(item1[2].ToString())));
                                }
                                // The original invoice number is F4 and its date F5, converted by
                                // the same three-way rule.
                                query.Parameters.AddWithValue("@InvoiceNum", item1[3]);
                                if (item1[4].ToString().Contains("/") || item1[4].ToString().Contains("-"))
                                {
                                    query.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(item1[4]));
                                }
                                else if (string.IsNullOrEmpty(item1[4].ToString()))
                                {
                                    query.Parameters.AddWithValue("@InvoiceDate", item1[4]);
                                }
                                else
                                {
                                    query.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(item1[4].ToString())));
                                }
                                // Reason is taken from F8 and note value from F10; a blank note
                                // value becomes 0.
                                query.Parameters.AddWithValue("@Reason", item1[7]);
                                query.Parameters.AddWithValue("@NoteValue", Convert.ToDouble(string.IsNullOrEmpty(item1[9].ToString()) ? 0 : item1[9]));
                                {
                                    // Compute returns a boxed double when any row of the rate has
                                    // F13, and DBNull otherwise; the as double? cast turns DBNull
                                    // into null and ?? makes it 0.
                                    dblIGST = dt1.Compute("Sum(F13)", "F11=" + item1[10].ToString() + "") as double? ?? 0;
                                    query.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                                }
                                {
                                    // CGST is summed from F14 and SGST from F15 in the same way.
                                    dblcgst = dt1.Compute("Sum(F14)", "F11=" + item1[10].ToString() + "") as double? ?? 0;
                                    query.Parameters.AddWithValue("@CGSTAmt", dblcgst);

                                    dblsgst = dt1.Compute("Sum(F15)", "F11=" + item1[10].ToString() + "") as double? ?? 0;
                                    query.Parameters.AddWithValue("@SGSTAmt", dblsgst);
                                }
                                // The rate is stored as the sheet's text.
                                query.Parameters.AddWithValue("@Rate", dblRate1);
                                query.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                query.Parameters.AddWithValue("@InvCessAmt", dblAmount);
                                string strEligibility = "";
                                // All four eligibility texts map to their own codes here: "ip",
                                // "cp", "is" and "no".
                                if (item1[16].ToString() == "Inputs")
                                {
                                    strEligibility = "ip";
                                }
                                else if (item1[16].ToString() == "Capital goods")
                                {
                                    strEligibility = "cp";
                                }
                                else if (item1[16].ToString() == "Input services")
                                {
                                    strEligibility = "is";
                                }
                                else if (item1[16].ToString() == "Ineligible")
                                {
                                    strEligibility = "no";
                                }
                                query.Parameters.AddWithValue("@ITCEligibilityType", strEligibility);
                                // For "ip" and "is", each ITC value prefers its positive sheet sum
                                // over the matching tax amount. IGST ITC comes from F18 or else
                                // F13; TotalITCAvailableCGST from F19 or else the F14 sum;
                                // TotalITCAvailableSGST from F20 or else the F15 sum; cess ITC
                                // from F21 or else F16.
                                if (strEligibility != "" && strEligibility != null && strEligibility != "cp" && strEligibility != "no")
                                {
                                    if (itcigst > 0)
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableIGST", itcigst);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableIGST", dblIGST);
                                    }
                                    if (itcsgst > 0)
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableCGST", itcsgst);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableCGST", dblcgst);
                                    }
                                    if (itccgst > 0)
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableSGST", itccgst);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableSGST", dblsgst);
                                    }
                                    if (itccess > 0)
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableCess", itccess);
                                    }
                                    else
                                    {
                                        query.Parameters.AddWithValue("@TotalITCAvailableCess", dblAmount);
                                    }
                                }
                                else if (strEligibility == "cp")
                                {
                                    // Capital goods take the four sheet ITC sums unchanged, 0
                                    // where blank, bound to the same parameters as in the branch
                                    // above.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", itcigst);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCGST", itcsgst);
                                    query.Parameters.AddWithValue("@TotalITCAvailableSGST", itccgst);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", itccess);
                                }
                                else if (strEligibility == "no")
                                {
                                    // Ineligible notes store zero for all four ITC values.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                else
                                {
                                    // An unrecognised eligibility text also stores zero ITC.
                                    query.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                    query.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                query.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Committed only after every group has been inserted.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes the delete and inserts but not a header created before the
                // transaction.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                //Handle the error
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // The method returns true regardless of success; callers must inspect strError.
            return true;
        }
    }
}
