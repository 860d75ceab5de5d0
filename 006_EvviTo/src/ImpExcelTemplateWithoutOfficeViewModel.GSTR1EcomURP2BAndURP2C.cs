/*
 * Loads two kinds of e-commerce GSTR-1 sheet data from DataTables with columns named F1, F2 and so
 * on into the MySQL tables formgstr1ecomurptobdetail and formgstr1ecomurptocdetail. Each import
 * method first drops header and summary rows, then finds the client's FormGstr1 row for the filing
 * period, creating one if none exists. Inside a transaction it clears earlier rows when AppendON
 * is false, groups the sheet rows, sums taxable value and cess per rate, and inserts one detail
 * row per group and rate. It picks IGST or an even CGST/SGST split by comparing the place of
 * supply with the first two characters of gstin. The small wrapper methods read a named worksheet
 * from wb, rename its columns to F1..Fn and pass it to the matching import. All of them share the
 * class state cnGST, TPClientID, filingPeriod, gstin, AppendON, dblRate, dblTaxableVal and
 * strError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using System.Windows.Threading;
using System.Data.SqlClient;
using EvviTo;
using IWorkbook = Syncfusion.XlsIO.IWorkbook;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using EvviTo.Controls.GSTR;


namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Writes one row per invoice and rate. The columns are read by position: F1 recipient, F3
        /// invoice number, F4 date, F5 invoice value, F6 place of supply, F7 invoice type, F8 rate,
        /// F9 taxable value and F10 cess. It returns false, after rolling back, if any step throws.
        /// </summary>
        public bool ImpGSTR1EcomURP2B(DataTable ecomurp2bMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtecomurp2b = new DataTable();
                // Keeps only rows that have a recipient, are not the repeated header row and have
                // a date, sorted by invoice number (F3). CopyToDataTable throws when nothing
                // matches, so an empty sheet ends in the catch block and returns false.
                dtecomurp2b = ecomurp2bMainTable.Select("F1 is Not NULL AND F1 <> 'Recipient GSTIN/UIN' and F4 IS NOT NULL", "F3").CopyToDataTable(); //Select Is Not NULL

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                int slno = 0;

                // ExecuteScalar returns the first Gstr1Id in ascending order, or null when the
                // client has no saved GSTR1 header for this period.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var exeScal = cmd.ExecuteScalar();

                if (exeScal == null)
                {
                    // Creates a header with zero turnover and blank version fields. LAST_INSERT_ID
                    // makes exeScal hold the new id, so the code below works the same whichever
                    // branch ran.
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

                    exeScal = cmd.ExecuteScalar();
                }

                // The transaction starts only after the header lookup and insert, so a later
                // rollback leaves a newly created header row in place.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // In replace mode this deletes every earlier detail row for this header except
                    // those whose ctlUploadFlag is 'U'.
                    cmd = new MySqlCommand("Delete from formgstr1ecomurptobdetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", exeScal);
                    cmd.ExecuteNonQuery();
                }

                // Takes one snapshot of the rows that exist before the loop, used for duplicate
                // checks. Rows inserted later in this run are not added to it.
                string strMySqlQuery1 = "Select * from formgstr1ecomurptobdetail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strMySqlQuery1, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", exeScal);
                MySqlDataAdapter dataAdapter2 = new MySqlDataAdapter
                (cmd);
                DataTable dtbl = new DataTable("formgstr1ecomurptobdetail");

                dataAdapter2.Fill(dtbl);

                // ToTable(true, ...) yields each distinct combination of recipient, invoice
                // number, date, value, place of supply and type. Each combination is one invoice
                // group, and the groups keep the F3 order set by the Select above.
                DataTable dtItm = dtecomurp2b.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7");

                dtecomurp2b.DefaultView.Sort = "F8 Asc";

                double dblCessAmt = 0;
                string strConcat = "";
                foreach (DataRow rItm in dtItm.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, so they are reset for every
                    // group before use.
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;

                    // Line numbers restart at zero each time the invoice number changes. Groups
                    // for the same invoice are adjacent, so they share one running count.
                    if (strConcat.ToString().Trim() != rItm[1].ToString().Trim()) { slno = 0; }
                    strConcat = rItm[1].ToString().Trim();

                    List<DataRow> rL;
                    // The filter matches every sheet row of this group. Isnull(F7,'') lets a blank
                    // invoice type match the empty string that the distinct table holds for it.
                    string strFilter = "F1= '" + rItm[0] + "' AND F3= '" + rItm[1] + "' AND F4= '" + rItm[2] + "' AND F5= '" + rItm[3] + "' AND F6= '" + rItm[4] + "' AND Isnull(F7,'')= '" + rItm[5].ToString() + "'";
                    rL = dtecomurp2b.Select(strFilter).ToList();
                    // The clone is empty, so its column types can still be changed. Turning rate,
                    // taxable value and cess into doubles makes the sort and the Sum below
                    // numeric, and ImportRow converts each value as it copies.
                    DataTable temp = dtecomurp2b.Clone();
                    temp.Columns["F8"].DataType = typeof(double);
                    temp.Columns["F9"].DataType = typeof(double);
                    temp.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow r in rL)
                    {
                        temp.ImportRow(r);
                    }

                    DataView dw = temp.DefaultView;
                    // Sorting by rate puts equal rates next to each other, so the rate-change test
                    // below fires once per rate.
                    dw.Sort = "F8 Asc";
                    DataTable sortedDt = dw.ToTable();

                    foreach (DataRow rL1 in sortedDt.Rows)
                    {
                        // A row is written only when its rate differs from the last one handled
                        // and the snapshot holds no row with this recipient and invoice number.
                        // For example, rates 5, 5 and 12 give two inserts, numbered 1 and 2.
                        if (dblRate != rL1[7].ToString() && dtbl.Select("RTIN = '" + rL1[0].ToString() + "' AND InvNo= '" + rL1[2].ToString() +"'").Count() == 0)
                        {
                            slno++;
                            dblRate = rL1[7].ToString();
                            dblTaxableVal = 0;
                            dblCessAmt = 0;

                            // Compute sums F9 over this group's rows that have the same rate. It
                            // returns DBNull when every value is null, and then the total stays 0.
                            // For example, taxable values 100 and 50 at rate 18 give 150.
                            if (!Convert.IsDBNull(sortedDt.Compute("Sum(F9)", "F8=" + rL1[7].ToString()))) { dblTaxableVal = Convert.ToDouble(sortedDt.Compute("Sum(F9)", "F8=" + rL1[7].ToString())); }

                            if (!Convert.IsDBNull(sortedDt.Compute("Sum(F10)", "F8=" + rL1[7].ToString()))) { dblCessAmt = Convert.ToDouble(sortedDt.Compute("Sum(F10)", "F8=" + rL1[7].ToString())); }

                            cmd = new MySqlCommand("Insert Into formgstr1ecomurptobdetail (Gstr1Id,RTIN,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@RTIN,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);

                            // slno and dblRate have already moved on before this test, so a
                            // header-like or undated row still uses up a line number.
                            if (rL1[0].ToString() != "Recipient GSTIN/UIN" && rL1[0].ToString() != "No. of Recipients" && rL1[0].ToString() != "Summary For Supplies U/s 9(5)-15-URP2B" && rL1[3].ToString() != "")
                            {

                                cmd.Parameters.AddWithValue("@Gstr1Id", exeScal);

                                // The recipient is trimmed, upper-cased and cut to at most 15
                                // characters.
                                if (rL1[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@RTIN", rL1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@RTIN", rL1[0].ToString().ToUpper().Trim());
                                }

                                cmd.Parameters.AddWithValue("@InvNo", rL1[2].ToString().Trim());

                                // Text that contains '/' or '-' is parsed with Convert.ToDateTime.
                                // Any other non-empty value is read as an OLE Automation date
                                // serial number.
                                if (rL1[3].ToString().Contains('/')||rL1[3].ToString().Contains('-'))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rL1[3]));
                                }
                                else if (string.IsNullOrEmpty(rL1[3].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rL1[3].ToString())));
                                }

                                // A blank invoice value is stored as 0.
                                cmd.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(string.IsNullOrEmpty(rL1[4].ToString()) ? 0 : rL1[4]));

                                // Both SEZ types are always stored as INTER with no CGST or SGST.
                                // Only the "with payment" type carries IGST.
                                if (rL1[6].ToString() == "SEZ supplies with payment" || rL1[6].ToString() == "SEZ supplies without payment")
                                {
                                    if (rL1[5].ToString() == "28")//Stupid logic by Govt, converting 28 to 37 as no saparate state code, done independently
                                    {
                                        cmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (rL1[5].ToString() != "" && rL1[5].ToString() != null)
                                    {
                                        // The place of supply is left-padded to two characters and
                                        // cut to two, so "7" becomes "07" and "123" becomes "12".
                                        // With no place of supply, the first two characters of the
                                        // recipient are used instead.
                                        cmd.Parameters.AddWithValue("@POS", rL1[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", rL1[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (rL1[6].ToString() == "SEZ supplies with payment")
                                    {
                                        // IGST is rate × taxable / 100; for example, 18 on 1000
                                        // gives 180.
                                        cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    }
                                    else { cmd.Parameters.AddWithValue("@IGSTAmt", 0); }

                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                else
                                {
                                    if (rL1[5].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", rL1[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                        // When the place of supply matches the state prefix of
                                        // gstin, the tax is split evenly. For example, 18 on 1000
                                        // gives CGST 90 and SGST 90.
                                        if (gstin.ToString().Substring(0, 2).Trim() == rL1[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply, the first two characters of the
                                        // recipient are used without padding. A recipient shorter
                                        // than two characters makes Substring throw.
                                        cmd.Parameters.AddWithValue("@POS", rL1[0].ToString().Trim().Substring(0, 2).Trim());

                                        if (rL1[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }
                                }

                                // Maps the sheet's invoice-type text to a stored code. Any text
                                // not listed is stored as an empty string.
                                if (rL1[6].ToString() == "Regular" || rL1[6].ToString() == "Regular B2B")
                                { cmd.Parameters.AddWithValue("@InvoiceType", "R"); }
                                else if (rL1[6].ToString() == "SEZ supplies with payment"
                                   )
                                { cmd.Parameters.AddWithValue("@InvoiceType", "SEWP"); }
                                else if (rL1[6].ToString() == "SEZ supplies without payment")
                                { cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP"); }
                                else if (rL1[6].ToString() == "Deemed Exp")
                                { cmd.Parameters.AddWithValue("@InvoiceType", "DE"); }
                                else if (rL1[6].ToString() == "Sale from Bonded WH")
                                { cmd.Parameters.AddWithValue("@InvoiceType", "CWB"); }
                                else { cmd.Parameters.AddWithValue("@InvoiceType", ""); }

                                cmd.Parameters.AddWithValue("@SrNo", slno);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                                cmd.ExecuteNonQuery();
                            }
                        }

                    }

                }

                // All deletes and inserts become visible together only here. Any exception before
                // this point undoes them all.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed, so the original exception is the
                // one that gets logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex,prgBar);
                // This method assigns the marker, replacing any earlier content of strError, while
                // the URP2C import appends its marker.
                strError = "ECOMURP2B,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "ecourp2c" sheet with formula results taken as computed values. It always
        /// returns true, whatever the import reports.
        /// </summary>
        public bool ImpGSTR1ecourp2c()
        {
            IWorksheet worksheet = wb.Worksheets["ecourp2c"];
            DataTable dataTable = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);

            // Renames the columns to F1, F2 and so on by position, because the import's filters
            // refer to those names.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                dataTable.Columns[i].ColumnName = string.Format("F{0}", (i + 1).ToString());
            }
            ImpGSTR1EcomURP2C(dataTable);
            return true;
        }

        /// <summary>
        /// Writes one row per place of supply and rate. The columns are read by position: F1 place
        /// of supply, F2 taxable value, F3 rate and F4 cess.
        /// </summary>
        public bool ImpGSTR1EcomURP2C(DataTable urp2cMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtb2c = new DataTable();

                // Drops rows with no place of supply or rate, and drops header and summary lines,
                // which both start with known text in F1.
                dtb2c = urp2cMainTable.Select("TRIM(F1) is Not NULL And TRIM(F3) IS NOT NULL AND TRIM(F1) Not like 'Place Of Supply%' AND TRIM(F1) Not like 'Summary For Supplies U/s 9(5)-15-URP2C%'").CopyToDataTable();

                // Only F1 is trimmed. The filter above has already removed rows with a null F1, so
                // Trim always has a string to work on.
                DataColumn[] stringColumns = (from c in dtb2c.Columns.Cast<DataColumn>() where c.ColumnName == "F1" select c).ToArray();

                foreach (DataRow row in dtb2c.Rows)
                {
                    foreach (DataColumn col in stringColumns)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }

                // The header lookup and creation below follow the same steps as the URP2B import.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var exeScal = cmd.ExecuteScalar();
                if (exeScal == null)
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

                    exeScal = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // In replace mode this clears earlier rows for the header, keeping any whose
                    // ctlUploadFlag is 'U'.
                    cmd = new MySqlCommand("Delete from formgstr1ecomurptocdetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", exeScal);
                    cmd.ExecuteNonQuery();
                }

                string strMySqlQuery1 = "Select * from formgstr1ecomurptocdetail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strMySqlQuery1, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", exeScal);
                MySqlDataAdapter dataAdapter2 = new MySqlDataAdapter(cmd);
                DataTable dtbl = new DataTable("formgstr1ecomurptocdetail");
                dataAdapter2.Fill(dtbl);

                // Each distinct pair of place of supply and rate forms one group.
                DataTable dtItm = dtb2c.DefaultView.ToTable(true, "F1", "F3");

                dtb2c.DefaultView.Sort = "F3 Asc";


                double dblCessAmt = 0; int slno = 0;
                foreach (DataRow rItm in dtItm.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;

                    DataRow[] result;
                    // Selects every sheet row of this group. Since all of them share one rate, the
                    // inner loop inserts at most once per group.
                    string strFilter = "Isnull(F1,'')= '" + rItm[0].ToString().Trim() + "' AND F3='" + rItm[1].ToString().Trim() + "'";
                    result = dtb2c.Select(strFilter);
                    // temp holds only this group's rows, with numeric types, so the Compute calls
                    // below sum the whole group.
                    DataTable temp = dtb2c.Clone();
                    temp.Columns["F2"].DataType = typeof(double);
                    temp.Columns["F3"].DataType = typeof(double);
                    temp.Columns["F4"].DataType = typeof(double);
                    foreach (DataRow r in result)
                    {
                        temp.ImportRow(r);
                    }

                    foreach (DataRow rL1 in result)
                    {
                        if (dblRate != rL1[2].ToString())
                        {
                            if (!string.IsNullOrEmpty(rL1[0].ToString()))
                            {
                                // The duplicate check maps the place of supply the same way the
                                // insert does ("28" becomes "37", others are padded to two
                                // characters). If a match exists, continue skips the row, and
                                // dblRate is left unchanged, so later rows of the group are also
                                // checked and skipped.
                                if (dtbl.Select("POS = '" + (rL1[0].ToString() == "28" ? "37" : rL1[0].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + rL1[2].ToString()).Count() == 0)
                                {
                                    slno++;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // An empty place of supply is matched as an empty string.
                                if (dtbl.Select("POS = '" + rL1[0].ToString() + "' AND Rate= " + rL1[2].ToString()).Count() == 0)
                                {
                                    slno++;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            dblRate = rL1[2].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;

                            // Sums taxable value and cess for the group. For example, rows with
                            // 100 and 200 at rate 18 give 300.
                            if (!Convert.IsDBNull(temp.Compute("Sum(F2)", "F3=" + rL1[2].ToString()))) { dblTaxableVal = Convert.ToDouble(temp.Compute("Sum(F2)", "F3=" + rL1[2].ToString())); }

                            if (!Convert.IsDBNull(temp.Compute("Sum(F4)", "F3=" + rL1[2].ToString()))) { dblCessAmt = Convert.ToDouble(temp.Compute("Sum(F4)", "F3=" + rL1[2].ToString())); }

                            cmd = new MySqlCommand("Insert Into formgstr1ecomurptocdetail (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS) ", cnGST);

                            cmd.Parameters.AddWithValue("@Gstr1Id", exeScal);

                            if (rL1[0].ToString() == "28") { cmd.Parameters.AddWithValue("@POS", "37"); } //Stupid logic by Govt, converting 28 to 37 as no saparate state code, done independently by Govt
                            else if (!string.IsNullOrEmpty(rL1[0].ToString())) { cmd.Parameters.AddWithValue("@POS", rL1[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                            else { cmd.Parameters.AddWithValue("@POS", rL1[0].ToString()); }
                            
                            // An empty place of supply is always treated as INTRA and split into
                            // CGST and SGST.
                            if (rL1[0].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == rL1[0].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    // An interstate row carries the full tax as IGST; for example,
                                    // rate 12 on 500 gives 60.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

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
                // Appends its marker, so a failure here keeps any marker already stored in
                // strError.
                strError += "ECOMURP2C,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "ecoab2b" sheet with ExcelExportDataTableOptions.None, renames its columns to
        /// F1..Fn and passes the table to ImpGSTR1EcomAB2BA. It returns true whatever that call
        /// reports.
        /// </summary>
        public bool ImpGSTR1ecoab2b()
        {
            IWorksheet worksheet = wb.Worksheets["ecoab2b"];
            DataTable dataTable = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                dataTable.Columns[i].ColumnName = string.Format("F{0}", (i + 1).ToString());
            }
            ImpGSTR1EcomAB2BA(dataTable);
            return true;
        }
    }
}
