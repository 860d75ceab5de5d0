/*
 * Imports the B2BA, B2CL and B2CLA sheets of an Excel workbook into MySQL invoice-line tables. The
 * sheet readers rename the exported columns to F1, F2 and so on, then pick a layout by whether an
 * "Applicable % of Tax Rate" caption is present. Each import method finds or creates the FormGstr1
 * header row for the client and period, then opens a transaction. Inside it, unless appending, it
 * deletes existing lines. It then groups sheet rows per invoice and writes one line per tax rate
 * with summed taxable value, cess and computed tax. The methods share class state: the cnGST
 * connection, TPClientID, filingPeriod, gstin, AppendON, the dblRate and dblTaxableVal fields, and
 * strError.
 */
using System;
using System.ComponentModel;
using System.Data;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region Import GSTR1 b2ba Formate
        //B2BA
        public bool ImpGSTR1b2baWithDP(System.Data.DataTable b2baMainTable)
        {
            // Starts null so the catch block can tell whether a failure came before or after the
            // transaction was begun.
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable dtResult = new DataTable();
                // Keeps only rows with a recipient value and a non-null F4, dropping repeated
                // caption rows, and orders them by F5. If no row qualifies, CopyToDataTable
                // throws, and the catch block turns that into a false result.
                dtResult = b2baMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F5").CopyToDataTable();
                // The shared connection is opened only when closed and is not closed here, so
                // later imports reuse it.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmd = new MySqlCommand();
                int iRow = 0;

                // Looks for the saved header of this client and period, excluding GSTR1A forms.
                // ExecuteScalar returns the first Gstr1Id in ascending order, so the lowest id
                // wins when several match.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object result = cmd.ExecuteScalar();
                // No header exists yet. The insert creates one with zero turnovers and empty
                // version fields, and LAST_INSERT_ID hands the new id back as result. This runs
                // before the transaction starts, so a later rollback leaves the header in place.
                if (result == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    result = cmd.ExecuteScalar();
                }
                // The transaction covers the delete and every line insert that follows, but not
                // the header lookup or creation above.
                tx = cnGST.BeginTransaction();
                // In replace mode, lines of this header are removed unless their ctlUploadFlag is
                // 'U'. The IS NULL test is needed because "<> 'U'" alone does not match NULL
                // flags.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2bainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", result);
                    cmd.ExecuteNonQuery();
                }


                // Loads the lines that survived the delete, or all lines in append mode, once
                // before the loop. Invoices found here are skipped below.
                string query = "Select * from formgstr1b2bainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(query, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", result);
                MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                System.Data.DataTable dtdata = new System.Data.DataTable("formgstr1b2bainv");
                adap.Fill(dtdata);

                // One distinct row per combination of the invoice-level columns gives one heading
                // per invoice. F2, F10 and the per-line columns from F13 on are left out. Because
                // dtResult is already ordered by F5, headings with the same invoice number come
                // out adjacent.
                System.Data.DataTable dtResultDistinct = dtResult.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F11", "F12");
                dtResult.DefaultView.Sort = "F13 Asc";
                // Holds the previous heading's invoice number (F5), so line numbering restarts
                // only when the invoice number changes.
                string strInvoiceNo = "";
                foreach (DataRow rowHeading in dtResultDistinct.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, reset per heading. Starting
                    // dblRate at "" makes the first row of the heading always count as a new rate.
                    dblRate = "";
                    dblTaxableVal = 0;
                    double dblCessAmt = 0;
                    // A new invoice number sets iRow back to 0, so its first rate line becomes 1.
                    // Headings that share an invoice number keep counting on from the previous
                    // one.
                    if (strInvoiceNo.ToString().Trim() != rowHeading[3].ToString().Trim())
                    {
                        iRow = 0;
                    }
                    strInvoiceNo = rowHeading[3].ToString().Trim();

                    // Rebuilds the heading as a filter. F8, F9, F11 and F12 go through IsNull so
                    // that empty cells, which appear as "" when concatenated, still match. The
                    // other columns are compared directly.
                    string filter = "F1= '" + (rowHeading[0]) + "' AND F3= '" + (rowHeading[1]) + "' AND F4= '" + (rowHeading[2]) + "' AND F5= '" + (rowHeading[3]) + "' AND F6= '" + (rowHeading[4]) + "' AND F7= '" + (rowHeading[5]) + "' AND Isnull(F8,'')= '" + (rowHeading[6]) + "' AND IsNull(F9,'')= '" + (rowHeading[7]) + "' AND Isnull(F11,'') = '" + (rowHeading[8]) + "' AND Isnull(F12,'') = '" + (rowHeading[9]) + "'";

                    // The heading's rows are sorted by rate (F13), so rows of equal rate sit next
                    // to each other.
                    DataRow[] resultSet = dtResult.Select(filter, "F13");

                    // The copy retypes rate, taxable value and cess as double, so Compute sums
                    // numbers and the "F13=rate" filter compares numerically. ImportRow converts
                    // the cell values on the way in.
                    System.Data.DataTable dtCopy = dtResult.Clone();
                    dtCopy.Columns["F13"].DataType = typeof(double);
                    dtCopy.Columns["F14"].DataType = typeof(double);
                    dtCopy.Columns["F15"].DataType = typeof(double);

                    foreach (DataRow dr in resultSet)
                    {
                        dtCopy.ImportRow(dr);
                    }

                    foreach (DataRow row in resultSet)
                    {
                        // Only the first row of each run of equal rates produces an insert; the
                        // rest of the run is folded into its sums. For example, rates 5, 18, 18
                        // give two lines, numbered 1 and 2.
                        if (dblRate != row[12].ToString())
                        {
                            // Skips rows whose recipient and invoice number already exist in the
                            // loaded lines. dblRate is not updated on a skip, so each row of such
                            // an invoice is checked again.
                            if (dtdata.Select("CTIN = '" + row[0].ToString() + "' AND InvoiceNum= '" + row[4].ToString() + "'").Length == 0)
                            {
                                // Advances the line number and records this rate, so the following
                                // rows with the same rate are not inserted again.
                                iRow += 1;
                                dblRate = row[12].ToString();
                                dblTaxableVal = 0;
                                dblCessAmt = 0;

                                // Compute returns DBNull when no row matches, and the sums then
                                // stay 0. Example: rate 18 rows with taxable values 600 and 400
                                // give dblTaxableVal 1000.
                                if (!Convert.IsDBNull(dtCopy.Compute("Sum(F14)", "F13=" + row[12].ToString() + "")))
                                { dblTaxableVal = ((Double)dtCopy.Compute("Sum(F14)", "F13=" + row[12].ToString() + "")); }
                                if (!Convert.IsDBNull(dtCopy.Compute("Sum(F15)", "F13=" + row[12].ToString() + "")))
                                { dblCessAmt = ((Double)dtCopy.Compute("Sum(F15)", "F13=" + row[12].ToString() + "")); }

                                cmd = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);

                                // Rows whose recipient cell holds a sheet caption, or whose
                                // original invoice date (F4) is empty, are not written. iRow and
                                // dblRate were already advanced above.
                                if (row[0].ToString() != "GSTIN/UIN of Recipient" && row[0].ToString() != "No. of Recipients" && row[0].ToString() != "Summary For B2BA" && row[3].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", result);
                                    // The applicable percentage from F10 is a multiplier on every
                                    // tax amount. Blank, a single space or "0" mean 1; any other
                                    // value is converted and used as is.
                                    double dblApplicablePct = (row[9].ToString() == "" || row[9].ToString() == " " || row[9].ToString() == "0") ? 1 : Convert.ToDouble(row[9]);
                                    // The recipient GSTIN is upper-cased, trimmed and cut to its
                                    // first 15 characters.
                                    if (row[0].ToString().ToUpper().Trim().Length > 15) { cmd.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15)); }
                                    else { cmd.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim()); }
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceNum", row[2].ToString().Trim());
                                    // Text containing "/" or "-" is parsed by Convert.ToDateTime
                                    // under the current culture. Anything else non-empty is read
                                    // as an Excel serial number through FromOADate, and an empty
                                    // cell passes null.
                                    if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-")) { cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(row[3])); }
                                    else
                                    {
                                        if (String.IsNullOrEmpty(row[3].ToString())) { cmd.Parameters.AddWithValue("@OriginalInvoiceDate", null); }
                                        else { cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString()))); }
                                    }

                                    // The invoice number is trimmed. It is the same value the
                                    // duplicate check above compares against InvoiceNum.
                                    cmd.Parameters.AddWithValue("@InvoiceNum", row[4].ToString().Trim());
                                    // The invoice date in F6 uses the same text, serial number or
                                    // empty rules as the original date.
                                    if (row[5].ToString().Contains("/") || row[5].ToString().Contains("-")) { cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[5])); }
                                    else
                                    {
                                        if (String.IsNullOrEmpty(row[5].ToString())) { cmd.Parameters.AddWithValue("@InvoiceDate", null); }
                                        else { cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[5].ToString()))); }
                                    }

                                    // An empty invoice value is stored as 0; otherwise the cell is
                                    // converted to double.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[6].ToString()) ? 0 : row[6]));
                                    // Any "Y" in F9, after upper-casing, marks reverse charge as
                                    // "Y"; everything else, including empty, becomes "N".
                                    string revc = row[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@ReverseCharge", revc.ToString());

                                    // SEZ supply types are taxed only as IGST, whatever the place
                                    // of supply.
                                    if (row[10].ToString() == "SEZ supplies with payment" || row[10].ToString() == "SEZ supplies without payment")
                                    {
                                        // A place of supply of exactly "28" is stored as "37".
                                        if (row[7].ToString() == "28") { cmd.Parameters.AddWithValue("@POS", "37"); }
                                        else
                                        {
                                            // Otherwise F8 is trimmed, left-padded to two
                                            // characters and cut to two, so "7" becomes "07" and
                                            // "27-Name" becomes "27". Without F8, the first two
                                            // characters of the recipient GSTIN are used.
                                            if (row[7].ToString() != "" && row[7].ToString() != null) { cmd.Parameters.AddWithValue("@POS", row[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                            else { cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                        }
                                        // IGST is rate × taxable / 100 × percentage. For example,
                                        // 18 × 1000 / 100 × 1 = 180. SEZ supplies without payment
                                        // carry no IGST.
                                        if (row[10].ToString() == "SEZ supplies with payment") { cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct); }
                                        else { cmd.Parameters.AddWithValue("@IGSTAmt", 0); }
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else
                                    {
                                        // For other supply types, the place of supply decides
                                        // between IGST and a CGST/SGST split.
                                        if (row[7].ToString() != "")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", row[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                            // Intra-state when the supplier GSTIN's first two
                                            // characters equal the place of supply. The tax is
                                            // then split in half: 18% of 1000 is 180, so CGST and
                                            // SGST are 90 each. A one-character POS is padded to
                                            // two digits first.
                                            if (gstin.ToString().Substring(0, 2).Trim() == row[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                            }
                                            else
                                            {
                                                // Inter-state: all tax is IGST, for example 12 ×
                                                // 2500 / 100 = 300, and CGST and SGST are 0.
                                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            }
                                        }
                                        else
                                        {
                                            // Without F8, the first two characters of the
                                            // recipient GSTIN become the place of supply. They are
                                            // compared with the supplier GSTIN to choose the
                                            // split.
                                            cmd.Parameters.AddWithValue("@POS", row[0].ToString().Substring(0, 2).Trim());
                                            if (row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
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
                                    }

                                    // The e-commerce GSTIN comes from F12 and is stored trimmed,
                                    // possibly empty.
                                    cmd.Parameters.AddWithValue("@EcomCTIN", row[11].ToString().Trim());

                                    // Maps the sheet's invoice type text to a short code. Text
                                    // that matches none of the listed values is stored as an empty
                                    // string.
                                    if (row[10].ToString() == "Regular" || row[10].ToString() == "Regular B2B") { cmd.Parameters.AddWithValue("@InvoiceType", "R"); }
                                    else if (row[10].ToString() == "SEZ supplies with payment") { cmd.Parameters.AddWithValue("@InvoiceType", "SEWP"); }
                                    else if (row[10].ToString() == "SEZ supplies without payment") { cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP"); }
                                    else if (row[10].ToString() == "Deemed Exp") { cmd.Parameters.AddWithValue("@InvoiceType", "DE"); }
                                    else if (row[10].ToString() == "Sale from Bonded WH") { cmd.Parameters.AddWithValue("@InvoiceType", "CWB"); }
                                    else { cmd.Parameters.AddWithValue("@InvoiceType", ""); }

                                    // The line number counts the rate lines within the current
                                    // invoice number, starting at 1.
                                    cmd.Parameters.AddWithValue("@LineNo", iRow);
                                    // The rate is stored as the sheet's text, while the tax
                                    // amounts above use its numeric value.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                                    // The differential percentage is stored as NULL under the same
                                    // blank, space or "0" rule that gave the multiplier 1.
                                    if (row[9].ToString() == "" || row[9].ToString() == " " || row[9].ToString() == "0")
                                    {
                                        cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[9].ToString()) ? 0 : row[9]));
                                    }
                                    // Runs inside the open transaction, one insert per rate of
                                    // each invoice.
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                // Commits only after every heading is processed, so a sheet is stored either
                // wholly or not at all.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed, so the original exception is the
                // one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the whole sheet, rolling back the delete and the lines inserted
                // so far. The method then reports false with the sheet tag in strError.
                Logger.DBError(ex, prgBar);
                // Assigns the tag, replacing anything already in strError; the B2CL methods append
                // theirs instead.
                strError = "B2BA" + ",";
                return false;
            }
        }



        #endregion

        #region Import GSTR1 b2cl Formate
        //B2CL

        public bool ImpGSTR1b2cl()
        {
            // Reads the whole used range of the "b2cl" sheet from the shared workbook into a
            // DataTable.
            IWorksheet wsheet = wb.Worksheets["b2cl"];
            System.Data.DataTable dtData = new System.Data.DataTable();
            dtData = wsheet.ExportDataTable(wsheet.UsedRange, ExcelExportDataTableOptions.None);
            // Renames columns by position to F1..Fn, so later filters depend on column order
            // rather than header text. The third column becomes F3.
            for (int j = 0; j < dtData.Columns.Count; j++)
            {
                dtData.Columns[j].ColumnName = string.Format("F{0}", j + 1);
            }

            // A caption "Applicable % of Tax Rate" in any F5 cell marks the layout with a
            // percentage column. Whichever method runs, its return value is not used and this
            // method always returns true; failures show up only through strError and the log.
            if (dtData.Select("F5 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1b2clWithDP(dtData);
            }
            else
            {
                ImpGSTR1b2clold(dtData);
            }
            return true;
        }

        /// <summary>
        /// Handles the layout without a percentage column: F1 invoice number, F2 date, F3 value, F4
        /// place of supply, F5 rate, F6 taxable value, F7 cess and F8 e-commerce GSTIN, as the
        /// inserts below read them.
        /// </summary>
        public bool ImpGSTR1b2clold(System.Data.DataTable b2clMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable dtResult = new DataTable();
                // Drops rows with an empty F1 or F4 and caption rows showing "Place Of Supply".
                // Sorting by invoice number keeps each invoice's rows adjacent; an empty result
                // makes CopyToDataTable throw into the catch block.
                dtResult = b2clMainTable.Select("F1 is Not NULL and F4 IS NOT NULL AND F4 <> 'Place Of Supply'", "F1").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                object result;
                string strInvoiceNo = "";

                // Although iRow starts at 1, the first heading resets it to 0 whenever its invoice
                // number is non-empty.
                int iRow = 1;//InvoiceCount

                // Same lookup of the saved header as in the B2BA import, creating one outside the
                // transaction when missing.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = cmd.ExecuteScalar();
                if (result == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    result = cmd.ExecuteScalar();
                }
                // From here the delete and inserts form one unit that commits or rolls back
                // together.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {

                    // Replace mode keeps only lines whose ctlUploadFlag is 'U'; NULL flags are
                    // deleted explicitly.
                    cmd = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", result);
                    cmd.ExecuteNonQuery();
                }

                // Existing lines, loaded once, serve as the duplicate check keyed on place of
                // supply and invoice number.
                string query = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(query, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", result);
                MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                System.Data.DataTable dtdata = new System.Data.DataTable("formgstr1b2clinv");
                adap.Fill(dtdata);


                // One heading per distinct invoice number, date, value, place of supply and
                // e-commerce GSTIN. Rate, taxable value and cess vary per line and are left out.
                System.Data.DataTable dtResultDistinct = dtResult.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F8");
                dtResult.DefaultView.Sort = "F5 Asc";
                // The cess total is local, while the rate and taxable value reuse the shared class
                // fields.
                double dbCessAmt = 0;
                foreach (DataRow rowH in dtResultDistinct.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    dbCessAmt = 0;

                    // Line numbers restart when the invoice number differs from the previous
                    // heading's.
                    if (strInvoiceNo.ToString().Trim() != rowH[0].ToString().Trim())
                    {
                        iRow = 0;
                    }
                    strInvoiceNo = rowH[0].ToString().Trim();

                    // F8 goes through IsNull so headings with no e-commerce GSTIN, concatenated as
                    // "", still match their rows.
                    string filter = "F1= '" + (rowH[0]) + "' AND F2= '" + (rowH[1]) + "' AND F3= '" + (rowH[2]) + "' AND F4= '" + (rowH[3]) + "'  AND IsNull(F8,'')= '" + (rowH[4]) + "'";

                    // Sorting the heading's rows by rate (F5) makes rows of equal rate adjacent
                    // for the run test below.
                    DataRow[] resultSet = dtResult.Select(filter, "F5");

                    // Rate, taxable value and cess are retyped as double in the copy, so the
                    // Compute calls sum numerically.
                    System.Data.DataTable dtCopy = dtResult.Clone();
                    dtCopy.Columns["F5"].DataType = typeof(double);
                    dtCopy.Columns["F6"].DataType = typeof(double);
                    dtCopy.Columns["F7"].DataType = typeof(double);
                    foreach (DataRow dr in resultSet)
                    {
                        dtCopy.ImportRow(dr);
                    }

                    foreach (DataRow row in resultSet)
                    {
                        // Only the first row of each rate run is written; later rows of the same
                        // rate are already inside the sums.
                        if (dblRate != row[4].ToString())
                        {
                            // The place of supply is left-padded the same way it is stored, so "7"
                            // is compared as "07". A match means the invoice is already saved and
                            // is skipped.
                            if (dtdata.Select("POS = '" + row[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + row[0].ToString().Trim() + "'").Length == 0)
                            {
                                iRow += 1;
                                dblRate = row[4].ToString();
                                dblTaxableVal = 0;
                                dbCessAmt = 0;
                                // Sums taxable value (F6) and cess (F7) over this heading's rows
                                // at the current rate. DBNull, meaning no match, leaves them at 0.
                                if (!Convert.IsDBNull(dtCopy.Compute("Sum(F6)", "F5=" + row[4].ToString() + "")))
                                { dblTaxableVal = ((Double)dtCopy.Compute("Sum(F6)", "F5=" + row[4].ToString() + "")); }
                                if (!Convert.IsDBNull(dtCopy.Compute("Sum(F7)", "F5=" + row[4].ToString() + "")))
                                { dbCessAmt = ((Double)dtCopy.Compute("Sum(F7)", "F5=" + row[4].ToString() + "")); }

                                cmd = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", result);
                                cmd.Parameters.AddWithValue("@InvoiceNum", row[0].ToString().Trim());
                                // Dates follow the same rules as in B2BA, except that an empty
                                // cell passes the cell value itself rather than null.
                                if (row[1].ToString().Contains("/") || row[1].ToString().Contains("-")) { cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[1])); }
                                else
                                {
                                    if (String.IsNullOrEmpty(row[1].ToString())) { cmd.Parameters.AddWithValue("@InvoiceDate", row[1]); }
                                    else { cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[1].ToString()))); }
                                }
                                // An empty invoice value becomes 0 before conversion.
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]));
                                cmd.Parameters.AddWithValue("@EcomCTIN", row[7].ToString().Trim());
                                // The place of supply is trimmed, padded to two characters and cut
                                // to two; an empty cell stores "".
                                if (row[3].ToString() != "")
                                { cmd.Parameters.AddWithValue("@POS", row[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                else { cmd.Parameters.AddWithValue("@POS", ""); }
                                // An empty rate is stored as "0" so the tax computation below
                                // converts it cleanly.
                                if (row[4].ToString() != "")
                                { dblRate = row[4].ToString(); }
                                else { dblRate = "0"; }
                                cmd.Parameters.AddWithValue("@LineNo", iRow);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // B2CL lines carry only IGST: rate × taxable / 100, for example 12
                                // × 5000 / 100 = 600. No percentage multiplier applies in this
                                // layout.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dbCessAmt);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits after all headings; any exception before this point rolls back every
                // delete and insert.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back if it was begun, the error is logged
                // and "B2CL" is appended to strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "B2CL" + ",";
                return false;
            }
        }
        /// <summary>
        /// Handles the layout with the percentage column. F5 is the applicable percentage, F6 the
        /// rate, F7 the taxable value, F8 the cess and F9 the e-commerce GSTIN; F1 to F4 are as in
        /// the older layout.
        /// </summary>
        public bool ImpGSTR1b2clWithDP(System.Data.DataTable b2clMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable dtResult = new DataTable();
                // Same row filter and invoice-number ordering as the older layout, with the same
                // throw on an empty result.
                dtResult = b2clMainTable.Select("F1 is Not NULL and F4 IS NOT NULL AND F4 <> 'Place Of Supply'", "F1").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                object result;
                string strInvoiceNo = "";

                // As in the older layout, the first heading resets this to 0 when its invoice
                // number is non-empty.
                int iRow = 1;//InvoiceCount

                // Finds or creates the saved header the same way as the other importers.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = cmd.ExecuteScalar();
                if (result == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    result = cmd.ExecuteScalar();
                }
                // The transaction again covers only the delete and the line inserts.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {

                    // Replace mode deletes every line of the header except those flagged 'U'.
                    cmd = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", result);
                    cmd.ExecuteNonQuery();
                }

                // Loads the existing lines once for the place-of-supply and invoice-number
                // duplicate check.
                string query = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(query, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", result);
                MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                System.Data.DataTable dtdata = new System.Data.DataTable("formgstr1b2clinv");
                adap.Fill(dtdata);


                // Headings use F9 for the e-commerce GSTIN, since the percentage column shifts the
                // later columns right by one.
                System.Data.DataTable dtResultDistinct = dtResult.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F9");
                dtResult.DefaultView.Sort = "F6 Asc";
                double dbCessAmt = 0;
                foreach (DataRow rowH in dtResultDistinct.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    dbCessAmt = 0;

                    if (strInvoiceNo.ToString().Trim() != rowH[0].ToString().Trim())
                    {
                        iRow = 0;
                    }
                    strInvoiceNo = rowH[0].ToString().Trim();

                    string filter = "F1= '" + (rowH[0]) + "' AND F2= '" + (rowH[1]) + "' AND F3= '" + (rowH[2]) + "' AND F4= '" + (rowH[3]) + "'  AND IsNull(F9,'')= '" + (rowH[4]) + "'";

                    // The heading's rows are ordered by rate, now in F6.
                    DataRow[] resultSet = dtResult.Select(filter, "F6");

                    // Retypes rate (F6), taxable value (F7) and cess (F8) as double for the
                    // numeric Compute calls.
                    System.Data.DataTable dtCopy = dtResult.Clone();
                    dtCopy.Columns["F6"].DataType = typeof(double);
                    dtCopy.Columns["F7"].DataType = typeof(double);
                    dtCopy.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dr in resultSet)
                    {
                        dtCopy.ImportRow(dr);
                    }

                    foreach (DataRow row in resultSet)
                    {
                        // A new rate value starts a new line; repeated rates are covered by the
                        // sums.
                        if (dblRate != row[5].ToString())
                        {
                            // Skips invoices already stored under the same padded place of supply
                            // and invoice number.
                            if (dtdata.Select("POS = '" + row[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + row[0].ToString().Trim() + "'").Length == 0)
                            {
                                iRow += 1;
                                dblRate = row[5].ToString();
                                dblTaxableVal = 0;
                                dbCessAmt = 0;
                                // Sums taxable value and cess for the current rate; DBNull leaves
                                // them at 0.
                                if (!Convert.IsDBNull(dtCopy.Compute("Sum(F7)", "F6=" + row[5].ToString() + "")))
                                { dblTaxableVal = ((Double)dtCopy.Compute("Sum(F7)", "F6=" + row[5].ToString() + "")); }
                                if (!Convert.IsDBNull(dtCopy.Compute("Sum(F8)", "F6=" + row[5].ToString() + "")))
                                { dbCessAmt = ((Double)dtCopy.Compute("Sum(F8)", "F6=" + row[5].ToString() + "")); }

                                // Blank, a single space or "0" in F5 give a multiplier of 1;
                                // otherwise the converted cell value multiplies the IGST.
                                double dblApplicablePct = (row[4].ToString() == "" || row[4].ToString() == " " || row[4].ToString() == "0") ? 1 : Convert.ToDouble(row[4]);
                                cmd = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", result);
                                cmd.Parameters.AddWithValue("@InvoiceNum", row[0].ToString().Trim());
                                if (row[1].ToString().Contains("/") || row[1].ToString().Contains("-")) { cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[1])); }
                                else
                                {
                                    // An empty date cell passes its own value; other dates are
                                    // parsed as text or as an Excel serial number.
                                    if (String.IsNullOrEmpty(row[1].ToString())) { cmd.Parameters.AddWithValue("@InvoiceDate", row[1]); }
                                    else { cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[1].ToString()))); }
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]));
                                cmd.Parameters.AddWithValue("@EcomCTIN", row[8].ToString().Trim());
                                // Same two-character place-of-supply normalisation as the older
                                // layout.
                                if (row[3].ToString() != "")
                                { cmd.Parameters.AddWithValue("@POS", row[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                else { cmd.Parameters.AddWithValue("@POS", ""); }
                                if (row[5].ToString() != "")
                                { dblRate = row[5].ToString(); }
                                else { dblRate = "0"; }
                                cmd.Parameters.AddWithValue("@LineNo", iRow);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // IGST is rate × taxable / 100 × multiplier. With an empty
                                // percentage, 18 × 2000 / 100 × 1 = 360.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dbCessAmt);
                                // NULL is stored for the differential percentage exactly when the
                                // multiplier above defaulted to 1.
                                if (row[4].ToString() == "" || row[4].ToString() == " " || row[4].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]));
                                }

                                // One insert per rate line, inside the transaction.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commit happens only once every heading has been written.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored, so the logged exception is the one that stopped the
                // import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "B2CLA" + ",";
                return false;
            }
        }
        #endregion

        #region Import GSTR1 B2CLA Formate
        /// <summary>
        /// Reads the "b2cla" sheet the same way as the b2cl reader and renames its columns to
        /// F1..Fn.
        /// </summary>
        public bool ImpGSTR1b2cla()
        {
            IWorksheet wsheet = wb.Worksheets["b2cla"];
            System.Data.DataTable dtData = new System.Data.DataTable();
            dtData = wsheet.ExportDataTable(wsheet.UsedRange, ExcelExportDataTableOptions.None);
            for (int j = 0; j < dtData.Columns.Count; j++)
            {
                dtData.Columns[j].ColumnName = string.Format("F{0}", j + 1);
            }

            // Here the percentage caption is looked for in F7 rather than F5. Its presence routes
            // to the import that handles the percentage column.
            if (dtData.Select("F7 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1b2claWithDP(dtData);
            }
            else
            {
                ImpGSTR1b2claold(dtData);
            }
            // Always returns true; the chosen import reports its own failure through strError and
            // the log.
            return true;
        }

        #endregion
    }
}
