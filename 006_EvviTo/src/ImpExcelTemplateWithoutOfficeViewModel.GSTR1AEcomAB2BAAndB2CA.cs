/*
 * Imports GSTR1A e-commerce amendment rows from spreadsheet tables into MySQL detail tables. The
 * two import methods share one pattern. First they drop header and summary rows and find the
 * lowest saved GSTR1A FormGstr1 id for TPClientID and filingPeriod, inserting a FormGstr1 row when
 * none exists. Inside a transaction they delete old detail rows unless AppendON is set and load
 * the remaining rows for duplicate checks. Each group of rows then yields one insert per change of
 * tax rate, with taxable value and cess summed per rate and tax split into IGST or CGST/SGST by
 * comparing place of supply with the first two characters of gstin. The worksheet wrappers read a
 * named sheet from wb, rename its columns to F1, F2 and so on by position, and hand the table to
 * an import method.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32.TaskScheduler;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using System.Data.SqlClient;
using System.Windows.Threading;
using MySql.Data.MySqlClient;
using EvviTo.API;
using System.Security.Cryptography;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region GST1A
        /// <summary>
        /// Writes B2BA detail rows for the GSTR1A record of the current client and period. It
        /// returns true after the commit. On any exception it rolls back, logs and returns false.
        /// </summary>
        public bool ImpGSTR1AEcomAB2BA(DataTable ecoab2bMainTable)
        {
            // Starts as null so the catch block can tell whether the transaction was ever begun
            // before trying a rollback.
            MySqlTransaction tx = null;
            try
            {
                DataTable _import = new DataTable();
                // Keeps only data rows: F1 must be present and not one of the two header or
                // summary texts, and F7 and F8 must be present. Results come sorted by F7. If
                // nothing survives the filter, CopyToDataTable throws, and the method ends in the
                // catch and returns false.
                _import = ecoab2bMainTable.Select("F1 is Not NULL AND F1 <> 'Supplier GSTIN/UIN' And F1 <> 'Summary For Supplies U/s 9(5) - 15A-B2B' and F7 IS NOT NULL and F8 IS NOT NULL", "F7").CopyToDataTable();

                // Opens the shared connection only when it is closed, so a connection already
                // opened by another import is reused. The method does not close it.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand command = new MySqlCommand();
                // Serial number written to SrNo. It is reset whenever the F7 value changes from
                // one group to the next.
                int srno = 0;

                // Takes the lowest Gstr1Id among saved GSTR1A records for this client and filing
                // period. ExecuteScalar yields null when there is none.
                command = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                command.Parameters.AddWithValue("@ClientId", TPClientID);
                command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1ID = command.ExecuteScalar();
                if (Gstr1ID == null)
                {
                    // Creates the FormGstr1 header with zero turnovers and empty version, hash and
                    // mode text, and reads the new id back through LAST_INSERT_ID in the same
                    // command. This runs before the transaction begins, so a later rollback leaves
                    // the header row in place.
                    command = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    command.Parameters.AddWithValue("@ClientId", TPClientID);
                    command.Parameters.AddWithValue("@GSTIN", gstin);
                    command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    command.Parameters.AddWithValue("@GrossTurnOver", 0);
                    command.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    command.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    command.Parameters.AddWithValue("@AppVersion", "");
                    command.Parameters.AddWithValue("@HashCode", "");
                    command.Parameters.AddWithValue("@AppMode", "");
                    command.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1ID = command.ExecuteScalar();
                }

                // The delete and every insert below run between here and the commit, so one
                // failing row undoes all detail changes made by this call.
                tx = cnGST.BeginTransaction();
                // In replace mode the old B2BA detail rows of this record are removed, except
                // those whose ctlUploadFlag is 'U'. The explicit IS NULL test is needed because a
                // NULL flag does not satisfy <> 'U' in SQL and would otherwise survive.
                if (!AppendON)
                {
                    command = new MySqlCommand("Delete from formgstr1ecomb2badetail  where Gstr1Id=" + Gstr1ID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    command.ExecuteNonQuery();
                }

                // Loads the detail rows still present after the delete once, as an in-memory table
                // for duplicate checks. In append mode this holds every earlier row; in replace
                // mode only the 'U' rows.
                string sql = "Select * from formgstr1ecomb2badetail  where Gstr1Id=" + Gstr1ID + "" ?? "";
                command = new MySqlCommand(sql, cnGST);
                MySqlDataAdapter adpt = new MySqlDataAdapter(sql, cnGST);
                DataTable dtformgstr1b2bdetail = new DataTable("formgstr1ecomb2badetail");
                adpt.Fill(dtformgstr1b2bdetail);

                // Builds one row per distinct combination of F1, F3, F5, F6, F7, F8, F9, F10 and
                // F11. Each combination is one invoice group, and indexes 0 to 8 of these rows
                // refer to those columns in that order. Rate, taxable value and cess (F12 to F14)
                // are not part of the key, so lines of one invoice at different rates fall into
                // the same group.
                DataTable dtSTINRTIN = _import.DefaultView.ToTable(true, new string[] { "F1", "F3", "F5", "F6", "F7", "F8", "F9", "F10", "F11" });
                _import.DefaultView.Sort = "F12 Asc";

                // Cess total for the rate being written. strSTIN remembers the F7 value of the
                // previous group so srno can be restarted.
                double dblInvCessAmt = 0;
                string strSTIN = "";
                // Loop thru Sale Records
                foreach (DataRow drSTINRTIN in dtSTINRTIN.Rows)
                {
                    // dblRate and dblTaxableVal are members outside this method. Clearing them per
                    // group keeps a rate from the previous group from being taken as a repeat of
                    // the first rate here.
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;

                    // Compares the trimmed F7 of this group with the previous one. For groups
                    // whose F7 values run A, A, B, srno keeps counting across both A groups and
                    // starts again at B.
                    if (strSTIN.ToString().Trim() != drSTINRTIN[4].ToString().Trim())
                    {
                        srno = 0;
                    }

                    strSTIN = drSTINRTIN[4].ToString().Trim();
                    DataRow[] foundRows;
                    string strexpression;

                    // Matches the group's rows on all nine key columns. F9 to F11 go through
                    // IsNull so that empty cells compare equal to the empty text that ToString
                    // gives for DBNull.
                    strexpression = "F1= '" + drSTINRTIN[0] + "' AND F3= '" + drSTINRTIN[1] + "' AND F5= '" + drSTINRTIN[2] + "' AND F6= '" + drSTINRTIN[3] + "' AND F7= '" + drSTINRTIN[4] + "' AND F8= '" + drSTINRTIN[5] + "' AND Isnull(F9,'')= '" + drSTINRTIN[6].ToString() + "' AND IsNull(F10,'')= '" + drSTINRTIN[7].ToString() + "' AND Isnull(F11,'') = '" + drSTINRTIN[8].ToString() + "'";

                    // Sorting the group's rows by F12 places equal rates next to each other. The
                    // dblRate comparison below depends on that to write each rate once.
                    foundRows = _import.Select(strexpression, "F12 Asc");
                    // Clone copies only the schema. Retyping F12, F13 and F14 as double before any
                    // rows are imported lets ImportRow convert the values, so that Sum and the
                    // numeric filter F12=rate work on numbers rather than text.
                    DataTable _importRate = _import.Clone();
                    _importRate.Columns["F12"].DataType = typeof(double);
                    _importRate.Columns["F13"].DataType = typeof(double);
                    _importRate.Columns["F14"].DataType = typeof(double);

                    foreach (DataRow drrows in foundRows)
                    {
                        _importRate.ImportRow(drrows);
                    }

                    // Loop thru Supplier Records
                    foreach (DataRow drsale in foundRows)
                    {
                        {
                            // At most one row is written per tax rate within a group, and only
                            // when the rate differs from the last one written; the rows come
                            // sorted by rate. The existing-detail
                            // table was loaded once before the loop, so rows inserted during this
                            // run are not seen by this check. An invoice already stored for the
                            // same supplier and recipient is skipped entirely.
                            if (dblRate != drsale[11].ToString() && dtformgstr1b2bdetail.Select("STIN = '" + drsale[0].ToString() + "' And RTIN ='" + drsale[2].ToString() + "' AND InvNo= '" + drsale[6].ToString() + "'").Length == 0)
                            {
                                srno = srno + 1;
                                dblRate = drsale[11].ToString();
                                dblInvCessAmt = 0;
                                dblTaxableVal = 0;

                                // The filter text is built from the row's rate, so a rate of 18
                                // gives F12=18. Compute returns DBNull when no matching row
                                // carries a value, which is why the result is tested before the
                                // cast.
                                if (!Convert.IsDBNull(_importRate.Compute("Sum(F13)", "F12=" + drsale[11].ToString() ?? "")))
                                {
                                    // This sums the taxable value of every row in the group that
                                    // has this rate. For example, two 18% lines of 600 and 400
                                    // give 1000. The total stays 0 only when no row of the rate has
                                    // a value in F13.
                                    dblTaxableVal = (double)_importRate.Compute("Sum(F13)", "F12=" + drsale[11].ToString() ?? "");
                                }

                                if (!Convert.IsDBNull(_importRate.Compute("Sum(F14)", "F12=" + drsale[11].ToString() ?? "")))
                                {
                                    // Cess is totalled per rate in the same way as the taxable
                                    // value. A Sum over only nulls yields DBNull, and cess then
                                    // stays 0.
                                    dblInvCessAmt = (double)_importRate.Compute("Sum(F14)", "F12=" + drsale[11].ToString() ?? "");
                                }

                                // The insert command is created for every new rate, but its
                                // parameters are added and it runs only when the guard below
                                // passes.
                                command = new MySqlCommand("Insert Into formgstr1ecomb2badetail (Gstr1Id,STIN,RTIN,OriginalInvNo,OriginalInvoiceDate,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@STIN,@RTIN,@OriginalInvNo,@OriginalInvoiceDate,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                                // Repeats the header-text checks on F1 and also needs a non-empty
                                // F7, which is stored as InvNo. A row that fails here writes
                                // nothing, though srno and dblRate have already moved on.
                                if (drsale[0].ToString() != "Supplier GSTIN/UIN" && drsale[0].ToString() != "No. of Supplier" && drsale[0].ToString() != "Summary For Supplies U/s 9(5) - 15A-B2B" && drsale[6].ToString() != "")
                                {
                                    command.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                                    // Supplier GSTIN is upper-cased, trimmed and cut to its first
                                    // 15 characters. A 17-character value keeps its first 15
                                    // characters, and shorter values are stored whole.
                                    if (drsale[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        command.Parameters.AddWithValue("@STIN", drsale[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        command.Parameters.AddWithValue("@STIN", drsale[0].ToString().ToUpper().Trim());
                                    }
                                    // Recipient GSTIN from F3 gets the same upper-casing, trimming
                                    // and 15-character limit.
                                    if (drsale[2].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        command.Parameters.AddWithValue("@RTIN", drsale[2].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        command.Parameters.AddWithValue("@RTIN", drsale[2].ToString().ToUpper().Trim());
                                    }
                                    // F5 becomes the original invoice number and F6, below, its
                                    // date.
                                    command.Parameters.AddWithValue("@OriginalInvNo", drsale[4].ToString().Trim());
                                    // Date cells come in three forms. Text with a slash or hyphen
                                    // is parsed by Convert.ToDateTime under the current culture.
                                    // An empty cell becomes a null parameter. Anything else is
                                    // read as an Excel serial number and converted through
                                    // DateTime.FromOADate. Non-numeric text that has no slash or
                                    // hyphen throws and ends in the catch.
                                    if (drsale[5].ToString().Contains("/") || drsale[5].ToString().Contains("-"))
                                    {
                                        command.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(drsale[5]));
                                    }
                                    else if (string.IsNullOrEmpty(drsale[5].ToString()))
                                        command.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    else
                                    {
                                        command.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drsale[5].ToString())));
                                    }
                                    // F7 is the invoice number, which the duplicate check also
                                    // uses. F8 is its date, parsed by the same three rules as the
                                    // original date.
                                    command.Parameters.AddWithValue("@InvNo", drsale[6].ToString().Trim());
                                    if (drsale[7].ToString().Contains("/") || drsale[7].ToString().Contains("-"))
                                    {
                                        command.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drsale[7]));
                                    }
                                    else if (string.IsNullOrEmpty(drsale[7].ToString()))
                                        command.Parameters.AddWithValue("@InvoiceDate", null);
                                    else
                                    {
                                        command.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drsale[7].ToString())));
                                    }
                                    command.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(string.IsNullOrEmpty(drsale[8].ToString()) ? 0 : drsale[8]));

                                    // The two SEZ supply types in F11 are always stored as INTER
                                    // with zero CGST and SGST. The place of supply is taken from
                                    // F10, where "28" becomes "37", or from the first two
                                    // characters of the recipient GSTIN when F10 is empty.
                                    if (drsale[10].ToString() == "SEZ supplies with payment" || drsale[10].ToString() == "SEZ supplies without payment")
                                    {
                                        if (drsale[9].ToString() == "28")
                                        {
                                            command.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (drsale[9].ToString() != "" && drsale[9].ToString() != null)
                                        {
                                            // PadLeft then Substring keeps a two-character code:
                                            // "7" becomes "07", and "27-Name" becomes "27".
                                            command.Parameters.AddWithValue("@POS", drsale[9].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else
                                        {
                                            command.Parameters.AddWithValue("@POS", drsale[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }

                                        // Only SEZ with payment carries IGST, at rate times
                                        // taxable over 100. For example, 18 on 1000 gives 180. SEZ
                                        // without payment stores 0.
                                        if (drsale[10].ToString() == "SEZ supplies with payment")
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        command.Parameters.AddWithValue("@CGSTAmt", 0);
                                        command.Parameters.AddWithValue("@SGSTAmt", 0);
                                        command.Parameters.AddWithValue("@SupplyType", "INTER");

                                    }
                                    else if (drsale[9].ToString() != "")
                                    {
                                        command.Parameters.AddWithValue("@POS", drsale[9].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // Intra-state applies when the first two characters of the
                                        // client GSTIN match the padded place of supply. The tax
                                        // is then split evenly: rate 18 on 1000 gives CGST 90 and
                                        // SGST 90.
                                        if (gstin.ToString().Substring(0, 2).Trim() == drsale[9].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", 0);
                                            command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            // Inter-state rows carry the whole tax as IGST. Rate 5
                                            // on 2000 gives 100, with CGST and SGST 0.
                                            command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            command.Parameters.AddWithValue("@CGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply, the first two characters of the
                                        // recipient GSTIN stand in for it and drive the same intra
                                        // or inter test. A recipient value shorter than two
                                        // characters makes Substring throw, which ends in the
                                        // catch.
                                        command.Parameters.AddWithValue("@POS", drsale[2].ToString().Substring(0, 2).Trim());
                                        if (drsale[2].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", 0);
                                            command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            command.Parameters.AddWithValue("@CGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }

                                    // Maps the F11 supply description to a short invoice-type
                                    // code. Any description not listed is stored as an empty
                                    // string.
                                    if (drsale[10].ToString() == "Regular" || drsale[10].ToString() == "Regular B2B")
                                    {
                                        command.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (drsale[10].ToString() == "SEZ supplies with payment")
                                    {
                                        command.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (drsale[10].ToString() == "SEZ supplies without payment")
                                    {
                                        command.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (drsale[10].ToString() == "Deemed Exp")
                                    {
                                        command.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (drsale[10].ToString() == "Sale from Bonded WH")
                                    {
                                        command.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        command.Parameters.AddWithValue("@InvoiceType", "");
                                    }

                                    // Rate is stored as the text held in dblRate. TaxableValue and
                                    // InvCessAmt are the per-rate sums computed above.
                                    command.Parameters.AddWithValue("@SrNo", srno);
                                    command.Parameters.AddWithValue("@Rate", dblRate);
                                    command.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    command.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Commits only after every group has been processed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed so the original exception is the
                // one passed to Logger.DBError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Replaces strError with this tag, whereas the B2CA import appends its tag to the
                // existing text.
                strError = "ECOMAB2BA,";
                return false;
            }
        }

        #region GSTR1A EcomB2C
        /// <summary>
        /// Reads the ecoab2c sheet of wb with computed formula values, so formula cells arrive as
        /// their results. It returns true whatever the import reports, and because there is no try
        /// here, a failure while reading the sheet propagates to the caller.
        /// </summary>
        public bool ImpGSTR1Aecoab2c()
        {
            Syncfusion.XlsIO.IWorksheet worksheet;
            worksheet = wb.Worksheets["ecoab2c"];

            DataTable sheetTable = worksheet.ExportDataTable(worksheet.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.ComputedFormulaValues);

            for (int i = 0; i < sheetTable.Columns.Count; i++)
            {
                // Renames columns by position, so the first column becomes F1 and the fifth F5,
                // whatever the sheet headers say. The import filters depend on those names.
                sheetTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            ImpGSTR1AEcomAB2CA(sheetTable);
            return true;
        }

        /// <summary>
        /// Writes B2CA detail rows for the same GSTR1A record, following the B2BA flow. It groups
        /// rows by F1, F2, F3 and F5, and F6 holds the rate, F7 the taxable value and F8 the cess.
        /// </summary>
        public bool ImpGSTR1AEcomAB2CA(DataTable ecoab2cMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable _import = new DataTable();
                // Keeps rows that have a rate in F6 and a place of supply in F5, and drops header
                // lines containing "Place Of Supply" and "Revised details" rows. An empty result
                // throws from CopyToDataTable and ends in the catch.
                _import = ecoab2cMainTable.Select("F6 is Not NULL And Trim(F5) IS NOT NULL AND TRIM(F5) Not like '%Place Of Supply%' And TRIM(F5) <> 'Revised details'").CopyToDataTable();
                // Only F3 is selected. Trimming it in every row makes grouping, matching and the
                // stored STIN ignore surrounding spaces, and a null F3 stays null.
                DataColumn[] stringCols = _import.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                foreach (DataRow row in _import.Rows)
                {
                    foreach (DataColumn col in stringCols)
                    {
                        row.SetField(col, row.Field<string>(col)?.Trim());
                    }
                }

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand command = new MySqlCommand();

                // Finds or creates the FormGstr1 record exactly as the B2BA import does, again
                // before the transaction begins.
                command = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                command.Parameters.AddWithValue("@ClientId", TPClientID);
                command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1ID = command.ExecuteScalar();
                if (Gstr1ID == null)
                {
                    command = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    command.Parameters.AddWithValue("@ClientId", TPClientID);
                    command.Parameters.AddWithValue("@GSTIN", gstin);
                    command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    command.Parameters.AddWithValue("@GrossTurnOver", 0);
                    command.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    command.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    command.Parameters.AddWithValue("@AppVersion", "");
                    command.Parameters.AddWithValue("@HashCode", "");
                    command.Parameters.AddWithValue("@AppMode", "");
                    command.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1ID = command.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // In replace mode this clears the B2CA detail rows of this record except those
                    // flagged 'U'. Rows with a NULL flag are deleted too.
                    command = new MySqlCommand("Delete from formgstr1ecomb2cadetail  where Gstr1Id=" + Gstr1ID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    command.ExecuteNonQuery();
                }

                // Existing B2CA rows are loaded once for the duplicate checks further down. Rows
                // inserted during this call are not added to this table.
                string sql = "Select * from formgstr1ecomb2cadetail  where Gstr1Id=" + Gstr1ID + "" ?? "";
                command = new MySqlCommand(sql, cnGST);
                MySqlDataAdapter adpt = new MySqlDataAdapter(sql, cnGST);
                DataTable dtformgstr1ecomb2cadetail = new DataTable("formgstr1ecomb2cadetail");
                adpt.Fill(dtformgstr1ecomb2cadetail);

                // One row per distinct F1, F2, F3 and F5 combination, so indexes 0 to 3 of each
                // group row refer to those four columns.
                DataTable dtSTINRTIN = _import.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F5" });
                _import.DefaultView.Sort = "F6 Asc";

                double dblInvCessAmt = 0;
                int srno = 0;

                // Loop thru Sale Records
                foreach (DataRow drSTINRTIN in dtSTINRTIN.Rows)
                {
                    // Clears the shared rate and taxable value for each group so the first rate of
                    // a group is always written.
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;

                    // strYear is reset per group but not per rate. Within one group, a row with an
                    // empty F1 keeps the year found for the group's previous rate.
                    string strYear = "";
                    // Trimmed group values are compared with IsNull of each column, so empty cells
                    // match a group whose value is empty.
                    string expression = "Isnull(F1,'')= '" + drSTINRTIN[0].ToString().Trim() + "' AND Isnull(F2,'')= '" + drSTINRTIN[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + drSTINRTIN[2].ToString().Trim() + "' AND Isnull(F5,'')= '" + drSTINRTIN[3].ToString().Trim() + "'";
                    DataRow[] foundRows;

                    foundRows = _import.Select(expression, "F6 Asc");
                    DataTable _importRate = _import.Clone();
                    // Retypes rate, taxable value and cess as double in the empty clone before
                    // importing, so the Sum and F6=rate filters work on numbers.
                    _importRate.Columns["F6"].DataType = typeof(double);
                    _importRate.Columns["F7"].DataType = typeof(double);
                    _importRate.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow drrows in foundRows)
                    {
                        _importRate.ImportRow(drrows);
                    }

                    foreach (DataRow drsale in foundRows)
                    {
                        // Because rows are sorted by F6, this test passes once for each distinct
                        // rate in the group.
                        if (dblRate != drsale[5].ToString())
                        {
                            // Tests whether F2 starts with January, February or March, written out
                            // or abbreviated, in any case.
                            MatchCollection rmatch = Regex.Matches(drsale[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);

                            // Takes the year from F1 split on '-'. For F1 "ABCD-EF", a January to
                            // March month gives "20EF" and any other month gives "ABCD". If F1 has
                            // no hyphen, the January to March case fails with an index error and
                            // the import ends in the catch.
                            if (!string.IsNullOrEmpty(drsale[0].ToString()))
                            {
                                if (rmatch.Count > 0)
                                {
                                    strYear = "20" + drsale[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    strYear = drsale[0].ToString().Split('-')[0];
                                }                                
                            }

                            // Builds OriginalMonth by matching the start of the upper-cased F2
                            // against the upper-cased three-letter month names of the current
                            // culture. The fixed year only serves to produce those names. "March"
                            // with strYear "ABCD" gives "03ABCD". With no match, the value stays
                            // empty.
                            String OriginalMonth = "";
                            for (int month = 1; month <= 12; month++)
                            {
                                DateTime mon = new DateTime(2017, month, 1);
                                if (drsale[1].ToString().ToUpper().StartsWith(mon.ToString("MMM").ToUpper()))
                                {
                                    OriginalMonth = month.ToString().PadLeft(2, '0') + strYear;
                                    break;
                                }
                            }
                            // The duplicate check and the stored OriginalMonth depend on whether
                            // F2 has any text.
                            if (!string.IsNullOrEmpty(drsale[1].ToString()))
                            {
                                // When a month is present, a duplicate means the same GSTIN,
                                // original month, padded place of supply (28 as the 37 it is
                                // stored as) and rate. Such rows are
                                // not inserted again.
                                if (dtformgstr1ecomb2cadetail.Select("STIN ='" + drsale[2].ToString() + "' And OriginalMonth ='" + OriginalMonth + "' AND POS = '" + (drsale[4].ToString() == "28" ? "37" : drsale[4].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + drsale[5].ToString() ?? "").Length == 0)
                                {
                                    srno = srno + 1;
                                    dblRate = drsale[5].ToString();
                                    dblInvCessAmt = 0;
                                    dblTaxableVal = 0;

                                    // Sums the taxable value and cess of every row in the group
                                    // that has this rate, keeping 0 when the Sum is DBNull because
                                    // no row has a value.
                                    if (!Convert.IsDBNull(_importRate.Compute("Sum(F7)", "F6=" + drsale[5].ToString() ?? "")))
                                    {
                                        dblTaxableVal = (double)_importRate.Compute("Sum(F7)", "F6=" + drsale[5].ToString() ?? "");
                                    }

                                    if (!Convert.IsDBNull(_importRate.Compute("Sum(F8)", "F6=" + drsale[5].ToString() ?? "")))
                                    {
                                        dblInvCessAmt = (double)_importRate.Compute("Sum(F8)", "F6=" + drsale[5].ToString() ?? "");
                                    }

                                    // STIN and OriginalSTIN both receive the trimmed F3, so the
                                    // two columns hold the same value for every row this import
                                    // writes.
                                    command = new MySqlCommand("Insert Into formgstr1ecomb2cadetail (Gstr1Id,STIN,OriginalSTIN,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@STIN,@OriginalSTIN,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", cnGST);
                                    command.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                                    command.Parameters.AddWithValue("@OriginalMonth", OriginalMonth);
                                    command.Parameters.AddWithValue("@STIN", drsale[2].ToString().Trim());
                                    command.Parameters.AddWithValue("@OriginalSTIN", drsale[2].ToString().Trim());
                                    // Place of supply "28" is stored as "37", other values as
                                    // their padded first two characters, and an empty value as an
                                    // empty string.
                                    if (drsale[4].ToString() == "28")
                                    {
                                        command.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else  if (!string.IsNullOrEmpty(drsale[4].ToString()))
                                    {
                                        command.Parameters.AddWithValue("@POS", drsale[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                                    }
                                    else
                                    {
                                        command.Parameters.AddWithValue("@POS", drsale[4].ToString().Trim());
                                    }
                                    // The intra or inter test uses the stored place-of-supply
                                    // form, including the 28-to-37 mapping, against the first two
                                    // characters of gstin. A matching prefix splits the tax
                                    // evenly: rate 12 on 500 gives CGST 30 and SGST 30.
                                    if (drsale[4].ToString() != "")
                                    {
                                        if (gstin.ToString().Substring(0, 2).Trim() == (drsale[4].ToString() == "28" ? "37" : drsale[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", 0);
                                            command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            command.Parameters.AddWithValue("@CGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }
                                    else
                                    {
                                        // An empty place of supply is always treated as
                                        // intra-state, with the tax split evenly between CGST and
                                        // SGST and IGST 0.
                                        command.Parameters.AddWithValue("@IGSTAmt", 0);
                                        command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    command.Parameters.AddWithValue("@Rate", dblRate);
                                    command.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    command.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                    command.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                // Without a month, the duplicate check uses the raw
                                // place-of-supply text (28 again as 37) and ignores OriginalMonth. OriginalMonth is
                                // then stored as an empty string.
                                if (dtformgstr1ecomb2cadetail.Select("STIN ='" + drsale[2].ToString() + "' And POS = '" + (drsale[4].ToString() == "28" ? "37" : drsale[4].ToString()) + "' AND Rate= " + drsale[5].ToString() ?? "").Length == 0)
                                {
                                    srno = srno + 1;
                                    dblRate = drsale[5].ToString();
                                    dblInvCessAmt = 0;
                                    dblTaxableVal = 0;

                                    if (!Convert.IsDBNull(_importRate.Compute("Sum(F7)", "F6=" + drsale[5].ToString() ?? "")))
                                    {
                                        dblTaxableVal = (double)_importRate.Compute("Sum(F7)", "F6=" + drsale[5].ToString() ?? "");
                                    }

                                    if (!Convert.IsDBNull(_importRate.Compute("Sum(F8)", "F6=" + drsale[5].ToString() ?? "")))
                                    {
                                        dblInvCessAmt = (double)_importRate.Compute("Sum(F8)", "F6=" + drsale[5].ToString() ?? "");
                                    }

                                    // The row written without a month goes through the same POS
                                    // mapping and tax split as the branch above. Only the
                                    // duplicate check differs, and OriginalMonth is stored empty.
                                    command = new MySqlCommand("Insert Into formgstr1ecomb2cadetail (Gstr1Id,STIN,OriginalSTIN,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@STIN,@OriginalSTIN,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", cnGST);
                                    command.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                                    command.Parameters.AddWithValue("@OriginalMonth", OriginalMonth);
                                    command.Parameters.AddWithValue("@STIN", drsale[2].ToString().Trim());
                                    command.Parameters.AddWithValue("@OriginalSTIN", drsale[2].ToString().Trim());
                                    if (drsale[4].ToString() == "28")
                                    {
                                        command.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (!string.IsNullOrEmpty(drsale[4].ToString()))
                                    {
                                        command.Parameters.AddWithValue("@POS", drsale[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                                    }
                                    else
                                    {
                                        command.Parameters.AddWithValue("@POS", drsale[4].ToString().Trim());
                                    }
                                    if (drsale[4].ToString() != "")
                                    {
                                        if (gstin.ToString().Substring(0, 2).Trim() == (drsale[4].ToString() == "28" ? "37" : drsale[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", 0);
                                            command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            command.Parameters.AddWithValue("@CGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SGSTAmt", 0);
                                            command.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }
                                    else
                                    {
                                        command.Parameters.AddWithValue("@IGSTAmt", 0);
                                        command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    command.Parameters.AddWithValue("@Rate", dblRate);
                                    command.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    command.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Commits every delete and insert of this call together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed so the original exception reaches
                // Logger.DBError. A failed call leaves no B2CA detail changes behind.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Appends this tag to strError, so the tags of several failed imports accumulate
                // in one string.
                strError = strError + "ECOMAB2CA,";
                return false;
            }
        }
        #endregion

        #region GSTR1A
        /// <summary>
        /// Reads the ecoaurp2b sheet of wb and passes ExcelExportDataTableOptions.None, where the
        /// ecoab2c reader asks for computed formula values. Its columns are renamed to F1, F2 and
        /// so on before the table goes to ImpGSTR1AEcomAURP2BA.
        /// </summary>
        public bool ImpGSTR1Aecoaurp2b()
        {
            Syncfusion.XlsIO.IWorksheet worksheet;
            worksheet = wb.Worksheets["ecoaurp2b"];

            DataTable sheetTable = worksheet.ExportDataTable(worksheet.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.None);

            for (int i = 0; i < sheetTable.Columns.Count; i++)
            {
                sheetTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // The import's return value is ignored, so this method returns true once the call
            // completes.
            ImpGSTR1AEcomAURP2BA(sheetTable);
            return true;
        }
        #endregion
        #endregion
    }
}
