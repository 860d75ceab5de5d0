/*
 * Reads the "b2b" and "b2bur" sheets of the workbook in wb and stores their invoice lines in
 * formgstr2b2binv and formgstr2b2bur, under a formgstr2 row for TPClientID and filingPeriod that
 * is found or created first. Both methods take the same path: export the sheet's used range to a
 * DataTable, rename its columns by position, drop rows with an empty key cell, group the rest by
 * the invoice columns, sum each group's amount columns per tax rate, and insert one row per
 * invoice and rate. They share the cnGST connection, which they open if it is closed but do not
 * close. They also write the class members dblRate, dblTaxableVal and strError. wb, TPClientID,
 * filingPeriod, gstin and AppendON are only read here, so they need values before either method
 * runs.
 */
using System;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Windows;
using Caliburn.Micro;
using System.ComponentModel;
using EvviTo;
using EvviTo.Controls;
using System.Xml.Serialization;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System.Windows.Interop;


namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the "b2b" sheet as one formgstr2b2binv row per supplier invoice and tax rate. By
        /// the mapping in the insert below, F1 is the supplier GSTIN and F2–F7 are invoice number,
        /// date, value, place of supply, reverse charge and invoice type. F8 is the rate, F9 the
        /// taxable value, F10–F13 IGST, CGST, SGST and cess, F14 the ITC eligibility, and F15–F18
        /// the four available-ITC amounts.
        /// </summary>
        public bool ImpGSTR2b2b()
        {
            // Declared outside the try so the catch can roll back; it stays null when the failure
            // happens before BeginTransaction.
            MySqlTransaction tx = null;
            try
            {
                IWorksheet workSheet = wb.Worksheets["b2b"];
                DataTable dtExcel = workSheet.ExportDataTable(workSheet.UsedRange, ExcelExportDataTableOptions.None);

                DataTable dtExcel1 = new DataTable();
                // Renames every column to F1, F2, … by position, so the filters and Compute
                // expressions below address cells by column number whatever the header text says.
                for (int i = 0; i < dtExcel.Columns.Count; i++)
                    dtExcel.Columns[i].ColumnName = String.Format("F{0}", i + 1);

                // Keeps rows with a supplier GSTIN cell and sorts them by the rate column F8, so
                // rows of equal rate sit together. CopyToDataTable throws when no row qualifies,
                // so a sheet with no such rows lands in the catch and sets strError.
                dtExcel1 = dtExcel.Select("F1 is Not NULL", "F8").CopyToDataTable();

                // Only a closed connection is opened here; it is not closed anywhere in this
                // method.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                // ExecuteScalar returns the first column of the first row, so with this ordering
                // it yields the lowest saved Gstr2Id for the client and period, or null when there
                // is none.
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object intGstr2Id = cmd.ExecuteScalar();

                if (intGstr2Id == null)
                {
                    // Creates the return header and reads its new id in one batch. This runs
                    // before BeginTransaction, so it is not part of the transaction begun below.
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);" + "Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    intGstr2Id = cmd.ExecuteScalar();
                }

                // Commit is reached only after every group of the sheet has been processed.
                tx = cnGST.BeginTransaction();
                // In replace mode the period's rows are cleared first, but rows flagged 'U'
                // survive. The explicit IS NULL test is needed because in SQL NULL <> 'U' is not
                // true, so rows with no flag would otherwise be kept.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr2b2binv " + " where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", intGstr2Id);
                    cmd.ExecuteNonQuery();
                }
                string strcmd = "Select * from formgstr2b2binv " + " where Gstr2Id=@Gstr2Id";

                cmd = new MySqlCommand(strcmd, cnGST);
                // Loads the rows left for this return after the optional delete, for the duplicate
                // check. It is read once, so rows inserted during this run never appear in it.
                MySqlDataAdapter da = new MySqlDataAdapter(strcmd, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr2Id", intGstr2Id);
                DataTable dtb2bcheck = new DataTable("formgstr2b2binv");
                da.Fill(dtb2bcheck);

                // Takes the distinct combinations of GSTIN, invoice number, date, value, place of
                // supply, reverse charge, invoice type and ITC eligibility, and treats each
                // combination as one invoice group. Lines of one invoice that differ in any of
                // these columns, such as two ITC types, form separate groups.
                DataTable dtCTIN = dtExcel1.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F14" });
                // These totals are reset for every invoice group and again for every rate, so a
                // rate with no value in a column in any of its rows stores 0 for it.
                double cessAmt = 0.0, igstAmt_ITC = 0.0, cgstAmt_ITC = 0.0, sgstAmt_ITC = 0.0, cessAmt_ITC = 0.0, igstAmt = 0.0, cgstAmt = 0.0, sgstAmt = 0.0;
                foreach (DataRow dr_CTIN in dtCTIN.Rows)
                {
                    // With dblRate empty, a group's first row always differs from it unless that
                    // row's own rate cell is empty. Such a row compares equal and is never
                    // inserted.
                    dblRate = "";
                    cessAmt = 0.0;
                    dblTaxableVal = 0.0;
                    igstAmt_ITC = 0.0;
                    cgstAmt_ITC = 0.0;
                    sgstAmt_ITC = 0.0;
                    cessAmt_ITC = 0.0;
                    igstAmt = 0.0;
                    cgstAmt = 0.0;
                    sgstAmt = 0.0;
                    // Skips the sheet's title and heading rows, which pass the F1 filter because
                    // they have text in the first column. It also skips any group whose date cell
                    // (F3) is empty.
                    if (dr_CTIN[0].ToString() != "Summary Of Supplies From Registered Suppliers B2B(3)" && dr_CTIN[0].ToString() != "No. of Suppliers" && dr_CTIN[0].ToString() != "GSTIN of Supplier" && dr_CTIN[2].ToString() != "")

                    {
                        // Matches every sheet row of this group. Empty cells are DBNull, whose
                        // ToString is "", so Isnull(F5,'') lets an empty POS, reverse charge, type
                        // or ITC cell match its "" key. F2 and F4 have no Isnull, so a group with
                        // an empty invoice number or value matches no row and inserts nothing.
                        string filter = "F1= '" + dr_CTIN[0] + "' AND F2= '" + dr_CTIN[1] + "' AND "
                                                     + "F3= '" + dr_CTIN[2] + "' AND F4= '" + dr_CTIN[3] + "' AND "
                                                     + "Isnull(F5,'')= '" + dr_CTIN[4].ToString() + "' AND Isnull(F6,'')= '" + dr_CTIN[5].ToString() + "' AND "
                                                     + "Isnull(F7,'')= '" + dr_CTIN[6].ToString() + "' AND Isnull(F14,'')= '" + dr_CTIN[7].ToString() + "'";

                        DataRow[] dr = dtExcel1.Select(filter);

                        // A typed copy of only this group's rows. Because the clone has no rows,
                        // its amount columns can be switched to double. ImportRow then converts
                        // the cells on the way in, and Sum returns a double that the casts below
                        // can unbox.
                        DataTable drCopy = dtExcel1.Clone();
                        drCopy.Columns["F8"].DataType = typeof(double);
                        drCopy.Columns["F9"].DataType = typeof(double);
                        drCopy.Columns["F10"].DataType = typeof(double);
                        drCopy.Columns["F11"].DataType = typeof(double);
                        drCopy.Columns["F12"].DataType = typeof(double);
                        drCopy.Columns["F13"].DataType = typeof(double);
                        drCopy.Columns["F15"].DataType = typeof(double);
                        drCopy.Columns["F16"].DataType = typeof(double);
                        drCopy.Columns["F17"].DataType = typeof(double);
                        drCopy.Columns["F18"].DataType = typeof(double);
                        foreach (DataRow row in dr)
                        {
                            drCopy.ImportRow(row);
                        }

                        // dtExcel1 was copied in F8 order, so a change of rate from the last
                        // inserted row marks a new rate run. Only the first row of a run inserts,
                        // carrying totals over all rows of that rate. For example, rows at rates
                        // 5, 5 and 18 give two inserts.
                        foreach (DataRow dr_rate in dr)
                        {
                            if (dblRate == dr_rate[7].ToString())
                            {
                            }
                            else
                            {
                                // Skips the row when the supplier and invoice number already exist
                                // for this return. Because the key ignores rate, every rate row of
                                // such an invoice is skipped, and dblRate is left unchanged, so
                                // each later row is checked again.
                                if (dtb2bcheck.Select("CTIN = '" + dr_rate[0].ToString() + "' AND InvoiceNum= '" + dr_rate[1].ToString() + "'").Length != 0)
                                {
                                }
                                else
                                {
                                    // Records the rate now being written, so later rows of the
                                    // same rate in this group are passed over.
                                    dblRate = dr_rate[7].ToString();
                                    dblTaxableVal = 0; cessAmt = 0; igstAmt_ITC = 0; cgstAmt_ITC = 0; sgstAmt_ITC = 0; cessAmt_ITC = 0; igstAmt = 0; cgstAmt = 0; sgstAmt = 0;


                                    // Sums this group's rows at this rate; for example, taxable
                                    // values 600 and 400 at rate 18 give 1000. Compute returns
                                    // DBNull when none of those cells holds a value, so the total
                                    // stays 0. Each expression is evaluated twice, once for the
                                    // test and once for the value.
                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F9)", "F8=" + dr_rate[7])))
                                        dblTaxableVal = (double)drCopy.Compute("Sum(F9)", "F8=" + dr_rate[7]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F13)", "F8=" + dr_rate[7])))
                                        cessAmt = (double)drCopy.Compute("Sum(F13)", "F8=" + dr_rate[7]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F15)", "F8=" + dr_rate[7])))
                                        igstAmt_ITC = (double)drCopy.Compute("Sum(F15)", "F8=" + dr_rate[7]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F16)", "F8=" + dr_rate[7])))
                                        cgstAmt_ITC = (double)drCopy.Compute("Sum(F16)", "F8=" + dr_rate[7]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F17)", "F8=" + dr_rate[7])))
                                        sgstAmt_ITC = (double)drCopy.Compute("Sum(F17)", "F8=" + dr_rate[7]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F18)", "F8=" + dr_rate[7])))
                                        cessAmt_ITC = (double)drCopy.Compute("Sum(F18)", "F8=" + dr_rate[7]);


                                    // One insert per invoice group and rate; the parameters below
                                    // fill it in.
                                    cmd = new MySqlCommand("Insert Into formgstr2b2binv " +
                                                                        "(Gstr2Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,InvoiceType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,ITCEligibilityType,InvCessAmt,TotalITCAvailableIGST,TotalITCAvailableCGST," +
                                                                        "TotalITCAvailableSGST,TotalITCAvailableCess) " +
                                                                        "values (@Gstr2Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@InvoiceType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt," +
                                                                        "@ITCEligibilityType,@InvCessAmt,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST,@TotalITCAvailableCess)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr2Id", intGstr2Id);
                                    // A supplier value longer than 15 characters after trimming is
                                    // cut to its first 15 and upper-cased. A shorter one is only
                                    // trimmed and keeps its case.
                                    if (dr_CTIN[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr_CTIN[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr_CTIN[0].ToString().Trim());
                                    }

                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr_rate[1].ToString().Trim());
                                    // A date cell holding '/' or '-' is parsed as text with the
                                    // current culture, and an empty cell passes its own value
                                    // through unchanged. Anything else is read as an Excel serial
                                    // day number through FromOADate.
                                    if (dr_rate[2].ToString().Contains("/") || (dr_rate[2].ToString().Contains("-")))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr_rate[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr_rate[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr_rate[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr_rate[2].ToString())));

                                    }

                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr_rate[3].ToString()) ? 0 : dr_rate[3]));

                                    // Any cell containing Y in any case, such as "Yes" or "y",
                                    // stores "Y". Everything else, including an empty cell, stores
                                    // "N".
                                    string rchrg = dr_rate[5].ToString().ToUpper().Contains("Y") == true ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@ReverseCharge", rchrg);

                                    // Only these exact labels map to a type code. Any other text,
                                    // including a different case or spacing, stores an empty type.
                                    if (dr_rate[6].ToString() == "Regular" || dr_rate[6].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }

                                    else if (dr_rate[6].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }

                                    else if (dr_rate[6].ToString() == "SEZ supplies without payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }

                                    else if (dr_rate[6].ToString() == "Deemed Exp")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }

                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }

                                    // The tax amounts are summed per rate in the same way. These
                                    // values also feed the available-ITC fallbacks below.
                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F10)", "F8=" + dr_rate[7])))
                                        igstAmt = (double)drCopy.Compute("Sum(F10)", "F8=" + dr_rate[7]);
                                    cmd.Parameters.AddWithValue("@IGSTAmt", igstAmt);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F11)", "F8=" + dr_rate[7])))
                                        cgstAmt = (double)drCopy.Compute("Sum(F11)", "F8=" + dr_rate[7]);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", cgstAmt);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F12)", "F8=" + dr_rate[7])))
                                        sgstAmt = (double)drCopy.Compute("Sum(F12)", "F8=" + dr_rate[7]);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", sgstAmt);

                                    // Keeps the part of the place-of-supply cell before the first
                                    // '-', left-padded to two characters, so "7-StateName" becomes
                                    // "07". An empty cell falls back to the first two characters
                                    // of gstin.
                                    if (dr_rate[4].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr_rate[4].ToString().Split('-')[0].PadLeft(2, '0'));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", gstin.ToString().Substring(0, 2));
                                    }
                                    // The rate is stored as the text of the sheet cell, not as a
                                    // number.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", cessAmt);
                                    string itcType = "";

                                    // Exact-match labels only. Any other ITC text leaves itcType
                                    // empty, which stores an empty type and zero available ITC.
                                    if (dr_rate[13].ToString() == "Inputs")
                                        itcType = "ip";
                                    else if (dr_rate[13].ToString() == "Capital goods")
                                        itcType = "cp";
                                    else if (dr_rate[13].ToString() == "Input services")
                                        itcType = "is";
                                    else if (dr_rate[13].ToString() == "Ineligible")
                                        itcType = "no";
                                    cmd.Parameters.AddWithValue("@ITCEligibilityType", itcType);
                                    // For inputs and input services, each available-ITC column
                                    // takes the sheet's ITC total when it is positive and
                                    // otherwise falls back to the tax amount. For example, ITC
                                    // IGST 0 with IGST 180 stores 180, while ITC IGST 150 stores
                                    // 150.
                                    if (itcType != "" && itcType != null && itcType != "cp" && itcType != "no")
                                    {
                                        if (igstAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", igstAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", igstAmt);
                                        if (cgstAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", cgstAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", cgstAmt);
                                        if (sgstAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", sgstAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", sgstAmt);
                                        if (cessAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", cessAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", cessAmt);
                                    }
                                    else if (itcType == "cp")
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", igstAmt_ITC);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", cgstAmt_ITC);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", sgstAmt_ITC);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", cessAmt_ITC);


                                    }
                                    else if (itcType == "no")
                                    {
                                        // Ineligible lines store zero in all four available-ITC
                                        // columns.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        // An unrecognised or empty ITC type also stores zero
                                        // available ITC.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    cmd.ExecuteNonQuery();

                                }
                            }
                        }
                    }
                }
                // Commits the delete and all inserts of this sheet together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed, so the error below is still logged and strError
                // still set.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the rest of the sheet. The delete and the rows already inserted
                // are rolled back.
                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";
            }

            // True is returned after success and after a caught failure alike; a failure shows
            // only in strError and the log.
            return true;
        }

        /// <summary>
        /// Imports the "b2bur" sheet into formgstr2b2bur along the same path as ImpGSTR2b2b, but
        /// with no supplier GSTIN column. Here F2–F6 hold invoice number, date, value, place of
        /// supply and supply type, F7 the rate, F8 the taxable value, F12 cess, F13 ITC eligibility
        /// and F14–F17 the available-ITC amounts. IGST, CGST and SGST are computed from rate and
        /// taxable value rather than read from the sheet.
        /// </summary>
        public bool ImpGSTR2b2bur()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet workSheet = wb.Worksheets["b2bur"];
                DataTable dtExcel = workSheet.ExportDataTable(workSheet.UsedRange, ExcelExportDataTableOptions.None);

                DataTable dtExcel1 = new DataTable();
                for (int i = 0; i < dtExcel.Columns.Count; i++)
                    dtExcel.Columns[i].ColumnName = String.Format("F{0}", i + 1);

                // Keeps rows with an invoice number (F2) and sorts them by the rate column F7. As
                // in the b2b import, CopyToDataTable throws on a sheet with no such rows.
                dtExcel1 = dtExcel.Select("F2 is Not NULL", "F7").CopyToDataTable();

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object intGstr2Id = cmd.ExecuteScalar();

                if (intGstr2Id == null)
                {
                    // As in the b2b import, the header is created outside the transaction begun
                    // below.
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);" + "Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    intGstr2Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Same replace-mode delete as the b2b import, on this sheet's table; rows flagged
                // 'U' are kept.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr2b2bur " + " where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", intGstr2Id);
                    cmd.ExecuteNonQuery();
                }
                string strcmd = "Select * from formgstr2b2bur " + " where Gstr2Id=@Gstr2Id";

                cmd = new MySqlCommand(strcmd, cnGST);
                // Existing rows for this return, read once after the optional delete, feed the
                // duplicate check below.
                MySqlDataAdapter da = new MySqlDataAdapter(strcmd, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr2Id", intGstr2Id);
                DataTable dtb2burcheck = new DataTable("formgstr2b2bur");
                da.Fill(dtb2burcheck);

                // Distinct combinations of invoice number, date, value, place of supply, supply
                // type and ITC eligibility; each combination is one invoice group.
                DataTable dtCTIN = dtExcel1.DefaultView.ToTable(true, new string[] { "F2", "F3", "F4", "F5", "F6", "F13" });
                double cessAmt = 0.0, igstAmt_ITC = 0.0, cgstAmt_ITC = 0.0, sgstAmt_ITC = 0.0, cessAmt_ITC = 0.0, igstAmt = 0.0, cgstAmt = 0.0, sgstAmt = 0.0;
                foreach (DataRow dr_CTIN in dtCTIN.Rows)
                {
                    // Starting each group with an empty rate means a row with an empty rate cell
                    // compares equal and is never inserted.
                    dblRate = "";
                    cessAmt = 0.0;
                    dblTaxableVal = 0.0;
                    igstAmt_ITC = 0.0;
                    cgstAmt_ITC = 0.0;
                    sgstAmt_ITC = 0.0;
                    cessAmt_ITC = 0.0;
                    igstAmt = 0.0;
                    cgstAmt = 0.0;
                    sgstAmt = 0.0;

                    // Skips the title and heading rows, and groups whose date (F3) or value (F4)
                    // cell is empty.
                    if (dr_CTIN[0].ToString() != "Summary Of Supplies From Unregistered Suppliers B2BUR(4B)" && dr_CTIN[0].ToString() != "Supplier Name" && dr_CTIN[0].ToString() != "Invoice Number" && dr_CTIN[1].ToString() != "No. of Invoices (Of Reg Recipient)" && dr_CTIN[2].ToString() != "" && dr_CTIN[1].ToString() != "")
                    {
                        // Matches this group's rows. Isnull maps DBNull to "", so empty POS,
                        // supply type or ITC cells match their "" key.
                        string filter = "F2= '" + dr_CTIN[0].ToString() + "' AND F3= '" + dr_CTIN[1].ToString() + "' AND F4= '" + dr_CTIN[2].ToString() + "' AND Isnull(F5,'')= '" + dr_CTIN[3].ToString() + "' AND Isnull(F6,'')= '" + dr_CTIN[4].ToString() + "' AND Isnull(F13,'')= '" + dr_CTIN[5].ToString() + "'";
                        DataRow[] dr = dtExcel1.Select(filter);
                        DataTable drCopy = dtExcel1.Clone();

                        // The clone is retyped before any rows are imported, so the summed columns
                        // hold doubles and Sum returns a double. F9 to F11 stay untyped because
                        // they are never summed.
                        drCopy.Columns["F7"].DataType = typeof(double);
                        drCopy.Columns["F8"].DataType = typeof(double);
                        drCopy.Columns["F12"].DataType = typeof(double);
                        drCopy.Columns["F14"].DataType = typeof(double);
                        drCopy.Columns["F15"].DataType = typeof(double);
                        drCopy.Columns["F16"].DataType = typeof(double);
                        drCopy.Columns["F17"].DataType = typeof(double);

                        foreach (DataRow row in dr)
                        {
                            drCopy.ImportRow(row);
                        }

                        foreach (DataRow dr_rate in dr)
                        {

                            // Only a change of rate from the last inserted row starts a new
                            // insert, with totals over every row of that rate in the group.
                            if (dblRate == dr_rate[6].ToString())
                            {
                            }

                            else
                            {

                                // The duplicate key here is the invoice number plus the part of
                                // the place-of-supply cell before the first '-', padded to two
                                // digits as it is stored. It is compared as text, so "7-StateName"
                                // matches a stored POS of 07.
                                if (dtb2burcheck.Select("InvoiceNum= '" + dr_rate[1] + "' AND POS= '" + (dr_rate[4]).ToString().Split('-')[0].PadLeft(2, '0') + "'").Length != 0)
                                {
                                }
                                else
                                {
                                    // Remembers the rate being written, so the rest of its run is
                                    // passed over.
                                    dblRate = dr_rate[6].ToString();
                                    dblTaxableVal = 0; cessAmt = 0; igstAmt_ITC = 0; cgstAmt_ITC = 0; sgstAmt_ITC = 0; cessAmt_ITC = 0; igstAmt = 0; cgstAmt = 0; sgstAmt = 0;

                                    // Per-rate totals; for example, taxable values 600 and 400 at
                                    // rate 12 give 1000. Compute gives DBNull when no cell in the
                                    // run holds a value, which leaves the total at 0.
                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F8)", "F7=" + dr_rate[6])))
                                        dblTaxableVal = (double)drCopy.Compute("Sum(F8)", "F7=" + dr_rate[6]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F12)", "F7=" + dr_rate[6])))
                                        cessAmt = (double)drCopy.Compute("Sum(F12)", "F7=" + dr_rate[6]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F14)", "F7=" + dr_rate[6])))
                                        igstAmt_ITC = (double)drCopy.Compute("Sum(F14)", "F7=" + dr_rate[6]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F15)", "F7=" + dr_rate[6])))
                                        cgstAmt_ITC = (double)drCopy.Compute("Sum(F15)", "F7=" + dr_rate[6]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F16)", "F7=" + dr_rate[6])))
                                        sgstAmt_ITC = (double)drCopy.Compute("Sum(F16)", "F7=" + dr_rate[6]);

                                    if (!Convert.IsDBNull(drCopy.Compute("Sum(F17)", "F7=" + dr_rate[6])))
                                        cessAmt_ITC = (double)drCopy.Compute("Sum(F17)", "F7=" + dr_rate[6]);

                                    cmd = new MySqlCommand("Insert Into formgstr2b2bur " +
                                                                        "(Gstr2Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,ITCEligibilityType,InvCessAmt,TotalITCAvailableIGST,TotalITCAvailableCGST," +
                                                                        "TotalITCAvailableSGST,TotalITCAvailableCess) " +
                                                                        "values (@Gstr2Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt," +
                                                                        "@ITCEligibilityType,@InvCessAmt,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST,@TotalITCAvailableCess)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr2Id", intGstr2Id);
                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr_rate[1].ToString().Trim());

                                    // Same date handling as the b2b import: text with '/' or '-'
                                    // is parsed, an empty cell passes through, and anything else
                                    // is an Excel serial day number.
                                    if (dr_rate[2].ToString().Contains("/") || (dr_rate[2].ToString().Contains("-")))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr_rate[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr_rate[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr_rate[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr_rate[2].ToString())));

                                    }

                                    // An empty value stores 0; any other text must parse as a
                                    // double.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr_rate[3].ToString()) ? 0 : dr_rate[3]));


                                    if (dr_rate[5].ToString().Replace(" ", "").ToUpper() == "INTERSTATE")
                                    {
                                        igstAmt = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                        cmd.Parameters.AddWithValue("@IGSTAmt", igstAmt);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    // Intra-state tax is split evenly. For example, rate 18 on
                                    // 1000 gives CGST 90 and SGST 90. Both labels match in any
                                    // case and spacing, e.g. "inter state". A supply type that is
                                    // neither label stores zero IGST/CGST/SGST and an empty
                                    // SupplyType.
                                    else if (dr_rate[5].ToString().Replace(" ", "").ToUpper() == "INTRASTATE")
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cgstAmt = (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2;
                                        sgstAmt = (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2;
                                        cmd.Parameters.AddWithValue("@CGSTAmt", cgstAmt);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", sgstAmt);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }

                                    // Same POS rule as the b2b import; the padded value is also
                                    // what the duplicate check compared against.
                                    if (dr_rate[4].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr_rate[4].ToString().Split('-')[0].PadLeft(2, '0'));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", gstin.ToString().Substring(0, 2));
                                    }

                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", cessAmt);
                                    string itcType = "";

                                    // Same ITC type mapping as the b2b import, read from F13.
                                    if (dr_rate[12].ToString() == "Inputs")
                                        itcType = "ip";
                                    else if (dr_rate[12].ToString() == "Capital goods")
                                        itcType = "cp";
                                    else if (dr_rate[12].ToString() == "Input services")
                                        itcType = "is";
                                    else if (dr_rate[12].ToString() == "Ineligible")
                                        itcType = "no";
                                    cmd.Parameters.AddWithValue("@ITCEligibilityType", itcType);
                                    // Same available-ITC rules as the b2b import, except that the
                                    // fallbacks use the computed taxes. For an inter-state line at
                                    // rate 18 on 1000 with no ITC figures, ITC IGST stores 180 and
                                    // ITC CGST and SGST store 0.
                                    if (itcType != "" && itcType != null && itcType != "cp" && itcType != "no")
                                    {
                                        if (igstAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", igstAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", igstAmt);
                                        if (cgstAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", cgstAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", cgstAmt);
                                        if (sgstAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", sgstAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", sgstAmt);
                                        if (cessAmt_ITC > 0)
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", cessAmt_ITC);
                                        else
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", cessAmt);
                                    }
                                    else if (itcType == "cp")
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", igstAmt_ITC);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", cgstAmt_ITC);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", sgstAmt_ITC);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", cessAmt_ITC);


                                    }
                                    else if (itcType == "no")
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    cmd.ExecuteNonQuery();

                                }
                            }
                        }
                    }
                }
                // Commits the delete and every insert of this sheet together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the delete and the inserts made since BeginTransaction. A failure in
                // the rollback itself is swallowed, so the error is still logged and strError
                // still set.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";
            }

            // Returns true even after a caught failure; strError is the only signal of one.
            return true;
        }
    }
}
