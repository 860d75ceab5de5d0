/*
 * Imports two sheets of the already loaded workbook wb into MySQL tables over cnGST: ImpGSTR2imps
 * reads sheet "imps" into formgstr2importservice, and ImpGSTR2impg reads sheet "impg" into
 * formgstr2importgoods. Both follow the same path. Each exports the used range to a DataTable with
 * columns renamed F1..Fn, then finds or creates the formgstr2 header row for TPClientID and
 * filingPeriod, opens a transaction, and clears earlier rows unless AppendON is set. It then
 * groups the sheet rows by their identifying columns and inserts one row per group and rate, with
 * amounts summed over that rate. They share the class fields dblRate and dblTaxableVal as loop
 * scratch, report failure only by setting strError, and return true either way. ImpGSTR2impg has
 * no Open call, so it needs cnGST already open, for example after ImpGSTR2imps has opened it.
 */
using MySql.Data.MySqlClient;
using NLog;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR2 Import
        /// <summary>
        /// A caller must check strError to tell failure apart, because this method returns true in
        /// both cases. Results land in formgstr2importservice under the Gstr2Id found or created
        /// for the client and period.
        /// </summary>
        public bool ImpGSTR2imps()
        {
            // Declared outside the try so the catch can roll back. It stays null if the failure
            // happens before BeginTransaction, such as an empty sheet or a failed header insert,
            // and the catch then skips the rollback.
            MySqlTransaction tx = null;
            try
            {

                IWorksheet impsheet = wb.Worksheets["imps"];
                System.Data.DataTable dtimps = impsheet.ExportDataTable(impsheet.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtimps.Columns.Count; i++)
                {
                    // Positional names let the filters and Compute expressions below ignore the
                    // sheet's header text. As the insert uses them, F1 is the invoice number, F2
                    // the date, F3 the value, F4 the place of supply and F5 the rate. F6 is the
                    // taxable value, F8 the cess, F9 the eligibility, and F10 and F11 the ITC
                    // amounts.
                    dtimps.Columns[i].ColumnName = "F" + (i + 1).ToString();
                }
                System.Data.DataTable dtTemp = new System.Data.DataTable();
                // Drops rows with an empty F1 and orders the rest by F5. If no row remains,
                // CopyToDataTable throws InvalidOperationException, so an empty sheet ends in the
                // catch with strError set.
                dtTemp = dtimps.Select("F1 is Not NULL", "F5").CopyToDataTable();
                // The connection is opened here and not closed in this method, so it stays open
                // afterwards.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row. With several saved
                // headers for the same client and period, the lowest Gstr2Id wins; with none it
                // returns null.
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                object obj = cmd.ExecuteScalar();
                if (obj == null)
                {
                    // Runs before BeginTransaction, so a header created here remains even if the
                    // import later rolls back. Putting LAST_INSERT_ID in the same command text
                    // makes ExecuteScalar return the new id.
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    obj = cmd.ExecuteScalar();
                }
                // The delete and every insert follow this point and are committed together at the
                // end of the try.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Without append mode, earlier rows of this header are replaced, except those
                    // flagged 'U'. The explicit IS NULL test is needed because NULL <> 'U' is not
                    // true in SQL, so unflagged rows would otherwise survive the delete.
                    cmd = new MySqlCommand("Delete from formgstr2importservice  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", obj);
                    cmd.ExecuteNonQuery();
                }
                string q = "Select * from formgstr2importservice  where Gstr2Id=@Gstr2Id";
                cmd = new MySqlCommand(q, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(q, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr2Id", obj);
                System.Data.DataTable dt = new System.Data.DataTable("formgstr2importservice");
                // dt is a snapshot taken once, after the delete. It holds the 'U' rows, or every
                // row when appending, and serves only the duplicate check, so rows inserted later
                // in this run never appear in it.
                da.Fill(dt);

                // Distinct combinations of invoice number, date, value, place of supply and
                // eligibility. Each combination is one invoice group, and sheet rows with
                // different rates can fall into the same group.
                DataTable dtImpsDistinct = dtTemp.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F9" });
                double tivacess = 0;
                double taiipamt = 0;
                double taiicamt = 0;
                double tiiamt = 0;
                // The totals and the fields dblRate and dblTaxableVal are reset per group, so a
                // rate left from the previous group cannot suppress this group's first insert.
                foreach (DataRow dr in dtImpsDistinct.Rows)
                {
                    dblRate = "";
                    tivacess = 0;
                    dblTaxableVal = 0;
                    taiipamt = 0;
                    taiicamt = 0;
                    tiiamt = 0;
                    // Skips the sheet's own header and summary label rows, which pass the F1
                    // filter, and any group with an empty invoice date.
                    if (dr[0].ToString() != "Invoice Number of Reg Recipient" && dr[0].ToString() != "Summary For IMPS (4C)" && dr[0].ToString() != "No. of Invoices (Of Reg Recipient)" && dr[1].ToString() != "")
                    {
                        DataRow[] drimps;
                        // Rebuilds the group's rows from dtTemp. Isnull(F4,'') and Isnull(F9,'')
                        // are needed because ToString turns a DBNull in the distinct table into an
                        // empty string, which a plain comparison would not match against a null
                        // cell.
                        string abc = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "' AND Isnull(F9,'')= '" + dr[4].ToString() + "'";
                        drimps = dtTemp.Select(abc);

                        DataTable dtimps_itemwise = dtTemp.Clone();
                        // DataType may only change while a table has no rows, which is why it is
                        // set on the fresh clone before ImportRow. The double columns let Sum in
                        // Compute add the values as numbers.
                        dtimps_itemwise.Columns["F5"].DataType = typeof(double);
                        dtimps_itemwise.Columns["F6"].DataType = typeof(double);
                        dtimps_itemwise.Columns["F8"].DataType = typeof(double);
                        dtimps_itemwise.Columns["F10"].DataType = typeof(double);
                        dtimps_itemwise.Columns["F11"].DataType = typeof(double);
                        foreach (DataRow dr1 in drimps)
                        {
                            dtimps_itemwise.ImportRow(dr1);
                        }
                        foreach (DataRow dr2 in drimps)
                        {
                            // An insert happens only when F5 differs from the rate last inserted
                            // in this group, so consecutive rows sharing a rate yield a single row
                            // with summed amounts. A rate met again after a different rate would
                            // be inserted again.
                            if (dblRate != dr2[4].ToString())
                            {

                                // A match on InvoiceNum and POS in dt skips the row without
                                // updating dblRate. Every later row of that invoice is therefore
                                // checked and skipped the same way.
                                if (dr2[3].ToString() != "" && dr2[3].ToString() != null)
                                {
                                    // The F4 code before the first '-', zero-padded, goes into
                                    // the filter unquoted, e.g. "7" becomes 07.
                                    if (dt.Select("InvoiceNum= '" + dr2[0].ToString() + "' AND POS= " + dr2[3].ToString().Split('-')[0].PadLeft(2, '0') + "").Length > 0)
                                    { continue; }
                                }
                                else
                                {
                                    // With F4 empty, the first two characters of gstin are used
                                    // instead.
                                    if (dt.Select("InvoiceNum= '" + dr2[0].ToString() + "' AND POS= " + gstin.ToString().Substring(0, 2) + "").Length > 0)
                                    { continue; }
                                }
                                // Set only once the duplicate check passes. The rate text goes
                                // unquoted into the Compute filters below, so it must be numeric,
                                // such as 18 or 0.25.
                                dblRate = dr2[4].ToString();
                                dblTaxableVal = 0; tivacess = 0; taiipamt = 0; taiicamt = 0;

                                // Compute returns DBNull when no row matches or all values are
                                // null, hence the check before converting. Each sum covers only
                                // this group's rows at this rate; two rows at rate 18 with F6 of
                                // 1000 and 500 give dblTaxableVal 1500.
                                if (!Convert.IsDBNull(dtimps_itemwise.Compute("Sum(F6)", "F5=" + dr2[4].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtimps_itemwise.Compute("Sum(F6)", "F5=" + dr2[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtimps_itemwise.Compute("Sum(F8)", "F5=" + dr2[4].ToString() + "")))
                                {
                                    tivacess = Convert.ToDouble(dtimps_itemwise.Compute("Sum(F8)", "F5=" + dr2[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtimps_itemwise.Compute("Sum(F10)", "F5=" + dr2[4].ToString() + "")))
                                {
                                    taiipamt = Convert.ToDouble(dtimps_itemwise.Compute("Sum(F10)", "F5=" + dr2[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtimps_itemwise.Compute("Sum(F11)", "F5=" + dr2[4].ToString() + "")))
                                {
                                    taiicamt = Convert.ToDouble(dtimps_itemwise.Compute("Sum(F11)", "F5=" + dr2[4].ToString() + ""));
                                }


                                // One row per invoice group and rate. The invoice fields come from
                                // dr2, the first row that carried this rate.
                                cmd = new MySqlCommand("Insert Into formgstr2importservice (Gstr2Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,TaxableValue,Rate,IGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCess) values (@Gstr2Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCess);Select LAST_INSERT_ID()", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr2Id", obj);
                                cmd.Parameters.AddWithValue("@InvoiceNum", dr2[0]);
                                // Text containing / or - is parsed by Convert.ToDateTime using the
                                // current culture, and an empty cell is passed through unchanged.
                                // Anything else is read as an Excel serial number for
                                // DateTime.FromOADate, whose whole part counts days and whose
                                // fraction is the time of day.
                                if (dr2[1].ToString().Contains("/") || dr2[1].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr2[1]));
                                }
                                else if (string.IsNullOrEmpty(dr2[1].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr2[1]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[1].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(dr2[2]));
                                // Keeps the code before the first '-' and pads it to two digits:
                                // "27-..." gives "27", "7" gives "07", and an empty cell gives
                                // "00".
                                cmd.Parameters.AddWithValue("@POS", dr2[3].ToString().Split('-')[0].PadLeft(2, '0'));
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                tiiamt = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                cmd.Parameters.AddWithValue("@IGSTAmt", tiiamt);
                                cmd.Parameters.AddWithValue("@InvCessAmt", tivacess);
                                string models = "";
                                // Maps the F9 eligibility text to a code. In this method "Input
                                // services" gets "is" and "Ineligible" gets "no", while "Inputs",
                                // "Capital goods" and any other text leave the code empty.
                                if (dr2[8].ToString() == "Inputs")
                                {
                                    models = "";
                                }
                                else if (dr2[8].ToString() == "Capital goods")
                                {
                                    models = "";
                                }
                                else if (dr2[8].ToString() == "Input services")
                                {
                                    models = "is";
                                }
                                else if (dr2[8].ToString() == "Ineligible")
                                {
                                    models = "no";
                                }
                                cmd.Parameters.AddWithValue("@ITCEligibilityType", models);
                                // For code "is", the summed F10 and F11 are used when positive,
                                // and otherwise the computed IGST and the summed F8 cess stand in.
                                // For example, an F10 sum of 0 with IGST 270 stores 270 as
                                // TotalITCAvailableIGST.
                                if (models != "" && models != null && models != "cp" && models != "no")
                                {
                                    if (taiipamt > 0)
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", taiipamt);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", tiiamt);
                                    }
                                    if (taiicamt > 0)
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", taiicamt);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", tivacess);
                                    }
                                }
                                else if (models == "cp")
                                {
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", taiipamt);
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableCess", taiicamt);
                                }
                                else if (models == "no")
                                {
                                    // Ineligible rows store zero ITC; the else branch below does
                                    // the same for an empty code.
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                // Each insert runs on its own command; a failure in any of them
                                // jumps to the catch.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Reached only after every group is processed; strError is then left untouched.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Errors from Rollback are swallowed, so the exception that gets logged is the
                // original one.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // The error is logged and reported through strError only. Rows inserted before the
                // failure are rolled back, and so is the delete.
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
        /// <summary>
        /// Same flow as ImpGSTR2imps, writing the "impg" sheet to formgstr2importgoods. It differs
        /// in column layout, in grouping by port, bill of entry and SEZ fields, in checking
        /// duplicates by bill number alone, and in its eligibility codes.
        /// </summary>
        public bool ImpGSTR2impg()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet impsheet = wb.Worksheets["impg"];
                DataTable dtimpg = impsheet.ExportDataTable(impsheet.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtimpg.Columns.Count; i++)
                {
                    // Here F1 is the port code, F2 the bill of entry number, F3 its date, F4 its
                    // value, F5 the SEZ marker and F6 the SEZ GSTIN. F7 is the rate, F8 the
                    // taxable value, F10 the cess, F11 the eligibility, and F12 and F13 the ITC
                    // amounts.
                    dtimpg.Columns[i].ColumnName = "F" + (i + 1).ToString();
                }
                System.Data.DataTable dtTemp = new System.Data.DataTable();
                // Rows need a bill number in F2 and are ordered by the rate in F7. If no such row
                // exists, CopyToDataTable throws and the import ends in the catch.
                dtTemp = dtimpg.Select("F2 is Not NULL", "F7").CopyToDataTable();
                MySqlCommand cmd = new MySqlCommand();
                // There is no Open call before this, so cnGST must already be open.
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                object obj = cmd.ExecuteScalar();
                if (obj == null)
                {
                    // The header is looked up or created as in the services import, and also
                    // before the transaction begins.
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    obj = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Same replace rule as the services table: rows flagged 'U' are kept, and all
                    // others for this header are removed.
                    cmd = new MySqlCommand("Delete from formgstr2importgoods  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", obj);
                    cmd.ExecuteNonQuery();
                }
                string q = "Select * from formgstr2importgoods  where Gstr2Id=@Gstr2Id";
                cmd = new MySqlCommand(q, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(q, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr2Id", obj);
                System.Data.DataTable dt = new System.Data.DataTable("formgstr2importgoods");
                // Snapshot of the rows kept after the delete, used only for the bill-number
                // duplicate check.
                da.Fill(dt);

                // One group per distinct port, bill number, date, value, SEZ marker, SEZ GSTIN and
                // eligibility.
                DataTable dtImpsDistinct = dtTemp.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F11" });
                double tivacess = 0;
                double taiipamt = 0;
                double taiicamt = 0;
                double tiiamt = 0;
                foreach (DataRow dr in dtImpsDistinct.Rows)
                {
                    dblRate = "";
                    tivacess = 0;
                    dblTaxableVal = 0;
                    taiipamt = 0;
                    taiicamt = 0;
                    tiiamt = 0;
                    // Skips the sheet's count and header label rows, and any group without a bill
                    // date in F3.
                    if (dr[1].ToString() != "No. of  Bill of Entry" && dr[1].ToString() != "Bill Of Entry Number" && dr[2].ToString() != "")
                    {
                        DataRow[] drimpg;
                        // F2, F3 and F4 are compared directly. The other columns use
                        // Isnull(...,'') so that empty cells, which ToString turned into empty
                        // strings in dr, still match their null originals.
                        string abc = "Isnull(F1,'')= '" + dr[0] + "' AND F2= '" + dr[1].ToString() + "' AND F3= '" + dr[2].ToString() + "' AND F4= '" + dr[3].ToString() + "' AND Isnull(F5,'')= '" + dr[4].ToString() + "' AND Isnull(F6,'')= '" + dr[5].ToString() + "'  AND Isnull(F11,'')= '" + dr[6].ToString() + "'";
                        drimpg = dtTemp.Select(abc);

                        DataTable dtimpg_itemwise = dtTemp.Clone();
                        // The rate and amount columns become double on the empty clone, so Compute
                        // can sum them per rate.
                        dtimpg_itemwise.Columns["F7"].DataType = typeof(double);
                        dtimpg_itemwise.Columns["F8"].DataType = typeof(double);
                        dtimpg_itemwise.Columns["F10"].DataType = typeof(double);
                        dtimpg_itemwise.Columns["F12"].DataType = typeof(double);
                        dtimpg_itemwise.Columns["F13"].DataType = typeof(double);
                        foreach (DataRow dr1 in drimpg)
                        {
                            dtimpg_itemwise.ImportRow(dr1);
                        }
                        foreach (DataRow dr2 in drimpg)
                        {
                            // Same rate-change rule as the services loop, keyed on F7.
                            if (dblRate != dr2[6].ToString())
                            {
                                // Any existing row with this bill number skips the row, whatever
                                // its port or rate. dblRate stays unchanged, so the rest of the
                                // group is skipped too.
                                if (dt.Select("EntryBillNum= '" + dr2[1].ToString() + "'").Length > 0)
                                { continue; }
                                dblRate = dr2[6].ToString();
                                dblTaxableVal = 0; tivacess = 0; taiipamt = 0; taiicamt = 0;

                                // Sums over this group's rows at rate F7: F8 taxable value, F10
                                // cess, and F12 and F13 ITC amounts. DBNull means no value
                                // matched.
                                if (!Convert.IsDBNull(dtimpg_itemwise.Compute("Sum(F8)", "F7=" + dr2[6].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtimpg_itemwise.Compute("Sum(F8)", "F7=" + dr2[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtimpg_itemwise.Compute("Sum(F10)", "F7=" + dr2[6].ToString() + "")))
                                {
                                    tivacess = Convert.ToDouble(dtimpg_itemwise.Compute("Sum(F10)", "F7=" + dr2[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtimpg_itemwise.Compute("Sum(F12)", "F7=" + dr2[6].ToString() + "")))
                                {
                                    taiipamt = Convert.ToDouble(dtimpg_itemwise.Compute("Sum(F12)", "F7=" + dr2[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtimpg_itemwise.Compute("Sum(F13)", "F7=" + dr2[6].ToString() + "")))
                                {
                                    taiicamt = Convert.ToDouble(dtimpg_itemwise.Compute("Sum(F13)", "F7=" + dr2[6].ToString() + ""));
                                }

                                cmd = new MySqlCommand("Insert Into formgstr2importgoods (Gstr2Id,IsSez,Stin,EntryBillNum,EntryBillDate,EntryBillValue,PortCode,TaxableValue,Rate,IGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCess) values (@Gstr2Id,@IsSez,@Stin,@EntryBillNum,@EntryBillDate,@EntryBillValue,@PortCode,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCess);Select LAST_INSERT_ID()", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr2Id", obj);
                                // Only the exact text "Received from SEZ" marks the bill as SEZ
                                // and carries its GSTIN from F6. Anything else stores 'N' with an
                                // empty Stin.
                                if (dr2[4].ToString() == "Received from SEZ")
                                {
                                    cmd.Parameters.AddWithValue("@IsSez", 'Y');
                                    cmd.Parameters.AddWithValue("@Stin", dr2[5]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IsSez", 'N');
                                    cmd.Parameters.AddWithValue("@Stin", "");
                                }

                                cmd.Parameters.AddWithValue("@EntryBillNum", dr2[1]);
                                // The same three date forms as the services import: text with / or
                                // -, an empty cell, or an Excel serial number.
                                if (dr2[2].ToString().Contains("/") || dr2[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@EntryBillDate", Convert.ToDateTime(dr2[2]));
                                }
                                else if (string.IsNullOrEmpty(dr2[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@EntryBillDate", dr2[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@EntryBillDate", DateTime.FromOADate(Convert.ToDouble(dr2[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@EntryBillValue", Convert.ToDouble(string.IsNullOrEmpty(dr2[3].ToString()) ? 0 : dr2[3]));
                                cmd.Parameters.AddWithValue("@PortCode", dr2[0]);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                // Computed IGST: rate 5 on a taxable value of 2000 gives 5 × 2000
                                // / 100 = 100.
                                tiiamt = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                cmd.Parameters.AddWithValue("@IGSTAmt", tiiamt);
                                cmd.Parameters.AddWithValue("@InvCessAmt", tivacess);
                                string models = "";

                                // Here "Inputs" maps to "ip" and "Capital goods" to "cp", while
                                // "Input services" and unknown text give an empty code.
                                if (dr2[10].ToString() == "Inputs")
                                {
                                    models = "ip";
                                }
                                else if (dr2[10].ToString() == "Capital goods")
                                {
                                    models = "cp";
                                }
                                else if (dr2[10].ToString() == "Input services")
                                {
                                    models = "";
                                }
                                else if (dr2[10].ToString() == "Ineligible")
                                {
                                    models = "no";
                                }

                                cmd.Parameters.AddWithValue("@ITCEligibilityType", models);
                                // For code "ip", positive F12 and F13 sums are used, and otherwise
                                // the computed IGST and the F10 cess. An F12 sum of 0 with IGST
                                // 100 stores 100 as ITC IGST.
                                if (models != "" && models != null && models != "cp" && models != "no")
                                {
                                    if (taiipamt > 0)
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", taiipamt);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", tiiamt);
                                    }
                                    if (taiicamt > 0)
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", taiicamt);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", tivacess);
                                    }
                                }
                                else if (models == "cp")
                                {
                                    // Capital goods take the summed F12 and F13 as they are, with
                                    // no fallback, so zero sums store zero ITC.
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", taiipamt);
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableCess", taiicamt);
                                }
                                else if (models == "no")
                                {
                                    // Ineligible rows store zero ITC, and the else branch does the
                                    // same for an empty code.
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                    cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                }
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits only after every group is processed; an exception before this leaves the
                // open transaction to the catch.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Failures stop the whole sheet import midway. Rows inserted before the exception
                // are rolled back, and so is the delete.
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
        #endregion
    }
}
