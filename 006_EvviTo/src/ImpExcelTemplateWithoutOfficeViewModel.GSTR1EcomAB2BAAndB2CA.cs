/*
 * Reads GSTR-1 e-commerce amendment worksheets and writes their rows into MySQL detail tables
 * under one FormGstr1 header per client and filing period. The worksheet readers export a sheet
 * from `wb` into a DataTable and rename its columns F1, F2, … by position, because the import
 * methods address cells only by those names. Each import method first finds the header id or
 * inserts a new header, then opens a transaction on `cnGST`. When `AppendON` is false it deletes
 * earlier detail rows that are not flagged 'U'. It then groups the sheet rows and inserts one
 * detail row per distinct rate in a group, holding the summed taxable value and cess, with the tax
 * split into IGST or equal CGST and SGST halves. The class fields `dblRate` and `dblTaxableVal`
 * carry the current group's state between steps, and `strError` records which import failed. The
 * header row is written before the transaction begins, so a rollback leaves it in place.
 */
using System.Linq;
using System;
using System.Windows;
using Syncfusion.XlsIO;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using System.ComponentModel.DataAnnotations;
using System.Data;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace , System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the B2BA amendment rows from a table whose columns are already named F1…Fn. In
        /// each row, F1 and F3 are the two identifiers, F5 and F6 the original invoice number and
        /// date, F7 and F8 the revised number and date, F9 the invoice value, F10 the place of
        /// supply, F11 the invoice type, F12 the rate, and F13 and F14 the taxable value and cess.
        /// Returns true after the commit, and false after a rollback and a logged error.
        /// </summary>
        public bool ImpGSTR1EcomAB2BA(DataTable ecoab2bMainTable)
        {

            String strqry = "";

            MySqlTransaction tx = null;
            try
            {
                DataTable dt = new DataTable();

                // Keeps only data rows: F1 must be present and must not be one of the two header
                // labels, and both F7 and F8 must be present. The result is ordered by F7. When no
                // row qualifies, CopyToDataTable throws, and the catch block returns false.
                dt = ecoab2bMainTable.Select("F1 is Not NULL AND F1 <> 'Supplier GSTIN/UIN' And F1 <> 'Summary For Supplies U/s 9(5) - 15A-B2B' and F7 IS NOT NULL and F8 IS NOT NULL", "F7").CopyToDataTable();
               

                // The connection is opened only if it is closed, and this method does not close it
                // again.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                int intSrNo = 0;

                // ExecuteScalar returns the first column of the first row, so when several saved
                // headers match, the lowest Gstr1Id is used. It returns null when none exists.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", this.TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod);
                object gstr1Id = cmdGST.ExecuteScalar();
                if (gstr1Id == null)
                {
                    // Creates a header with zero turnover and blank version, hash and mode fields.
                    // The trailing LAST_INSERT_ID select makes ExecuteScalar return the new id.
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
                    gstr1Id = cmdGST.ExecuteScalar();
                }


                // The transaction starts only after the header id is known, so the delete and
                // every detail insert below are committed or rolled back together.
                tx = cnGST.BeginTransaction();
                // In replace mode, previous detail rows for this header are removed. Rows whose
                // ctlUploadFlag is 'U' are kept.
                if (!AppendON)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1ecomb2badetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmdGST.ExecuteNonQuery();
                }

                // Whatever survives the delete is loaded once into db2batable, which serves only
                // as the duplicate lookup. Rows inserted later in this run are not added to it.
                strqry = "Select * from formgstr1ecomb2badetail  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(strqry, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strqry, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                DataTable db2batable = new DataTable("formgstr1ecomb2badetail");

                da.Fill(db2batable);
                // Each distinct combination of F1, F3 and F5–F11 is one invoice group. In this
                // table the indexes map as dr[0]=F1, dr[1]=F3, dr[2]=F5, dr[3]=F6, dr[4]=F7,
                // dr[5]=F8, dr[6]=F9, dr[7]=F10, dr[8]=F11. The rows arrive in F7 order because dt
                // was copied from a sort on F7.
                DataTable dtInvNo = dt.DefaultView.ToTable(true, "F1", "F3", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                dt.DefaultView.Sort = "F12 Asc";
                double dblCessAmt = 0;
                String oldInvRefNo = "";

                // Rate, cess and taxable value are reset for every group, so the first row of each
                // group always differs from dblRate and gets a chance to insert.
                foreach (DataRow dr in dtInvNo.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // The serial number restarts only when the revised invoice number changes. For
                    // example, two groups that share F7 'A1' but differ in F11 are numbered 1 and
                    // then 2, and the next invoice starts again at 1.
                    if (oldInvRefNo.ToString().Trim() != dr[4].ToString().Trim())
                    {
                        intSrNo = 0;
                    }

                    oldInvRefNo = dr[4].ToString().Trim();
                    // Matches every sheet row that belongs to this group. F9–F11 go through Isnull
                    // so that blank cells compare as '' and match the blank key values.
                    string strcondition = "F1= '" + dr[0] + "' AND F3= '" + dr[1] + "' AND F5= '" + dr[2] + "' AND F6= '" + dr[3] + "' AND F7= '" + dr[4] + "' AND F8= '" + dr[5] + "' AND Isnull(F9,'')= '" + dr[6].ToString() + "' AND IsNull(F10,'')= '" + dr[7].ToString() + "' AND Isnull(F11,'') = '" + dr[8].ToString() + "'";
                    // Rows come back ordered by rate, F12, so rows with equal rates sit next to
                    // each other. This is what lets the dblRate comparison below see each rate
                    // only once.
                    DataRow[] drrate = dt.Select(strcondition, "F12 Asc");
                    // The group's rows are copied into a clone whose rate, taxable value and cess
                    // columns are typed double. This lets Compute sum them as numbers and compare
                    // F12 numerically in the filter.
                    DataTable dtrate = dt.Clone();
                    dtrate.Columns["F12"].DataType = typeof(double);
                    dtrate.Columns["F13"].DataType = typeof(double);
                    dtrate.Columns["F14"].DataType = typeof(double);
                    foreach (DataRow drrt in drrate)
                    {
                        dtrate.ImportRow(drrt);
                    }
                    // Only the first row of each run of equal rates writes a row. For rates 5, 5
                    // and 12, inserts happen at the first 5, with both 5-rows summed, and at 12.
                    foreach (DataRow drd in drrate)
                    {
                        // A row is also skipped when db2batable already holds the same STIN, RTIN
                        // and revised invoice number (drd[0]=F1, drd[2]=F3, drd[6]=F7). In that
                        // case dblRate is not updated, so every remaining row of the invoice is
                        // checked and skipped in the same way.
                        if (dblRate != drd[11].ToString() && db2batable.Select("STIN = '" + drd[0].ToString() + "' And RTIN ='" + drd[2].ToString() + "' AND InvNo= '" + drd[6].ToString() + "'").Length == 0)
                        {
                            intSrNo = intSrNo + 1;
                            dblRate = drd[11].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;
                            // Sum over all rows of the group at this rate. For example, F13 values
                            // of 100 and 200 at rate 18 give dblTaxableVal 300. Compute returns
                            // DBNull when no value is present, and the value then stays 0.
                            if (!Convert.IsDBNull(dtrate.Compute("Sum(F13)", "F12=" + drd[11].ToString())))
                            {
                                dblTaxableVal = (double)dtrate.Compute("Sum(F13)", "F12=" + drd[11].ToString());
                            }
                            if (!Convert.IsDBNull(dtrate.Compute("Sum(F14)", "F12=" + drd[11].ToString())))
                            {
                                dblCessAmt = (double)dtrate.Compute("Sum(F14)", "F12=" + drd[11].ToString());
                            }

                            cmdGST = new MySqlCommand("Insert Into formgstr1ecomb2badetail (Gstr1Id,STIN,RTIN,OriginalInvNo,OriginalInvoiceDate,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@STIN,@RTIN,@OriginalInvNo,@OriginalInvoiceDate,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);


                            // No row is written for the header labels or for a blank revised
                            // invoice number. By this point intSrNo and dblRate have already been
                            // updated above.
                            if (drd[0].ToString() != "Supplier GSTIN/UIN" && drd[0].ToString() != "No. of Supplier" && drd[0].ToString() != "Summary For Supplies U/s 9(5) - 15A-B2B" && drd[6].ToString() != "")
                            {
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                // Identifiers are stored upper-cased and trimmed, and are cut to
                                // their first 15 characters when longer.
                                if (drd[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmdGST.Parameters.AddWithValue("@STIN", drd[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@STIN", drd[0].ToString().ToUpper().Trim());
                                }
                                if (drd[2].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmdGST.Parameters.AddWithValue("@RTIN", drd[2].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@RTIN", drd[2].ToString().ToUpper().Trim());
                                }
                                cmdGST.Parameters.AddWithValue("@OriginalInvNo", drd[4].ToString().Trim());
                                // Text dates containing '/' or '-' are parsed with
                                // Convert.ToDateTime under the current culture. Empty cells pass
                                // null. Any other value, such as 45000, is read as an OLE
                                // Automation date serial number.
                                if (drd[5].ToString().Contains("/") || drd[5].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(drd[5]));
                                }
                                else if (string.IsNullOrEmpty(drd[5].ToString()))
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drd[5].ToString())));
                                }


                                cmdGST.Parameters.AddWithValue("@InvNo", drd[6].ToString().Trim());
                                // The revised invoice date uses the same three-way parsing as the
                                // original date.
                                if (drd[7].ToString().Contains("/") || drd[7].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drd[7]));
                                }
                                else if (string.IsNullOrEmpty(drd[7].ToString()))
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drd[7].ToString())));
                                }
                                cmdGST.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(String.IsNullOrEmpty(drd[8].ToString()) ? 0 : drd[8]));

                                // SEZ supplies are always INTER, with no CGST or SGST. A place of
                                // supply of 28 is stored as 37. A given place is padded to two
                                // digits, so "7" becomes "07". A blank place is taken from the
                                // first two characters of the recipient identifier, F3.
                                if (drd[10].ToString() == "SEZ supplies with payment" || drd[10].ToString() == "SEZ supplies without payment")
                                {
                                    if (drd[9].ToString() == "28")
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (drd[9].ToString() != "" && drd[9].ToString() != null)
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", drd[9].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", drd[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    // Only SEZ with payment carries IGST, computed as rate ×
                                    // taxable / 100. For example, 18 on 1000 gives 180. SEZ
                                    // without payment stores 0.
                                    if (drd[10].ToString() == "SEZ supplies with payment")
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                else if (drd[9].ToString() != "")
                                {

                                    // For other types, the padded place of supply is compared with
                                    // the first two characters of the class field gstin. If they
                                    // are equal the supply is INTRA and the tax is halved: 18 on
                                    // 1000 gives CGST 90 and SGST 90. Otherwise IGST takes the
                                    // full 180.
                                    cmdGST.Parameters.AddWithValue("@POS", drd[9].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    if (gstin.ToString().Substring(0, 2).Trim() == drd[9].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }
                                else
                                {

                                    // With no place of supply, the first two characters of F3 are
                                    // used, both as POS and for the intra/inter test. F3 must
                                    // therefore hold at least two characters, or Substring throws
                                    // and the import rolls back.
                                    cmdGST.Parameters.AddWithValue("@POS", drd[2].ToString().Substring(0, 2).Trim());
                                    if (drd[2].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }

                                // Maps the F11 type text to a stored code. Any text not listed
                                // here, including a blank, is stored as an empty type.
                                if (drd[10].ToString() == "Regular" || drd[10].ToString() == "Regular B2B")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (drd[10].ToString() == "SEZ supplies with payment")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (drd[10].ToString() == "SEZ supplies without payment")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (drd[10].ToString() == "Deemed Exp")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (drd[10].ToString() == "Sale from Bonded WH")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "");
                                }

                                // Rate is passed as the string taken from F12, while the taxable
                                // value and cess are the summed doubles.
                                cmdGST.Parameters.AddWithValue("@SrNo", intSrNo);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                cmdGST.ExecuteNonQuery();
                            }
                        }

                    }

                }

                // The commit is reached only after every group has been processed, so a single
                // failing row leaves none of this run's deletes or inserts applied.
                tx.Commit();
                return true;

            }
            catch (Exception Ex)
            {
                // Errors thrown by the rollback itself are swallowed, so the original exception is
                // the one that gets logged. This method overwrites strError, whereas
                // ImpGSTR1EcomAB2CA appends to it.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(Ex,prgBar);
                strError = "ECOMAB2BA,";
                return false;
            }
        }

        /// <summary>
        /// Exports the used range of the "ecoab2c" sheet with formulas replaced by their computed
        /// values. The import's boolean result is discarded, so this method returns true whether or
        /// not the import succeeded; failure shows only in strError.
        /// </summary>
        public bool ImpGSTR1ecoab2c()
        {
            IWorksheet wseAB2C = wb.Worksheets["ecoab2c"];
            DataTable dtAB2FAE1 = wseAB2C.ExportDataTable(wseAB2C.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            for (int count = 0; count < dtAB2FAE1.Columns.Count; count++)
            {
                // Renaming by position makes the first sheet column F1, the second F2 and so on.
                // The import filters and index lookups depend on exactly these names.
                dtAB2FAE1.Columns[count].ColumnName = string.Format("F{0}", count + 1);
            }
            ImpGSTR1EcomAB2CA(dtAB2FAE1);
            return true;
        }



        /// <summary>
        /// Imports B2CA amendment rows from a table with columns F1…Fn. F1 holds a hyphen-separated
        /// period, F2 a month name, F3 the identifier, F5 the place of supply, F6 the rate, and F7
        /// and F8 the taxable value and cess. One row is written per distinct rate within each
        /// group of F1, F2, F3 and F5. Returns false after a rollback on any exception.
        /// </summary>
        public bool ImpGSTR1EcomAB2CA(DataTable ecoab2cMainTable)
        {
            string strqry = "";

            MySqlTransaction tx = null;
            try
            {
              
                DataTable dtso = new DataTable();
                // Keeps rows that have a rate and a place of supply, and drops the header rows
                // whose F5 contains 'Place Of Supply' or equals 'Revised details'. If nothing
                // remains, CopyToDataTable throws, and the method returns false.
                dtso = ecoab2cMainTable.Select("F6 is Not NULL And Trim(F5) IS NOT NULL AND TRIM(F5) Not like '%Place Of Supply%' And TRIM(F5) <> 'Revised details'").CopyToDataTable();
                // F3 values are trimmed in place, so the grouping and the lookups against
                // db2catable compare identifiers without surrounding spaces.
                DataColumn[] AsteriskColumns = dtso.Columns.Cast<DataColumn>()
                                .Where(c => c.ColumnName == "F3")
                                .ToArray();
                foreach (DataRow dr in dtso.Rows)
                {
                    foreach (var AsteriskColumn in AsteriskColumns)
                    {

                        dr.SetField(AsteriskColumn, dr.Field<string>(AsteriskColumn).Trim());
                    }
                }


                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                // Finds or creates the FormGstr1 header in the same way as ImpGSTR1EcomAB2BA,
                // before any transaction is open.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", this.TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod);
                object gstr1Id = cmdGST.ExecuteScalar();
                if (gstr1Id == null)
                {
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
                    gstr1Id = cmdGST.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // In replace mode, previous B2CA detail rows are deleted except those flagged
                    // 'U'.
                    cmdGST = new MySqlCommand("Delete from formgstr1ecomb2cadetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmdGST.ExecuteNonQuery();
                }

                strqry = "Select * from formgstr1ecomb2cadetail  where Gstr1Id=@Gstr1Id";

                cmdGST = new MySqlCommand(strqry, cnGST);
                // Existing rows are loaded once for the duplicate checks below. Rows inserted
                // during this run are not added to db2catable.
                MySqlDataAdapter da = new MySqlDataAdapter(strqry, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                DataTable db2catable = new DataTable("formgstr1ecomb2cadetail");

                da.Fill(db2catable);
                // A group is each distinct period, month, identifier and place of supply. Here
                // dr[0]=F1, dr[1]=F2, dr[2]=F3 and dr[3]=F5.
                DataTable dtinvno = dtso.DefaultView.ToTable(true, "F1", "F2", "F3", "F5");
                dtso.DefaultView.Sort = "F6 Asc";
                double dblCessAmt = 0;
                int intSrNo = 0;

                foreach (DataRow dr in dtinvno.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // The year code is reset for every group, because all rows of a group share
                    // the same F1 and F2.
                    string strMonthCode = "";
                    // All four key columns go through Isnull with trimmed values, so blank cells
                    // match blank keys.
                    string strcondition = "Isnull(F1,'')= '" + dr[0].ToString().Trim() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + dr[2].ToString().Trim() + "' AND Isnull(F5,'')= '" + dr[3].ToString().Trim() + "'";
                    DataRow[] drrate = dtso.Select(strcondition, "F6 Asc");
                    DataTable dtrate = dtso.Clone();
                    // Rate, taxable value and cess are retyped to double so that Compute can sum
                    // them and filter on the rate as a number.
                    dtrate.Columns["F6"].DataType = typeof(double);
                    dtrate.Columns["F7"].DataType = typeof(double);
                    dtrate.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow drrt in drrate)
                    {
                        dtrate.ImportRow(drrt);
                    }
                    foreach (DataRow drd in drrate)
                    {


                        // Equal rates are adjacent because of the F6 sort, so only the first row
                        // of each rate is considered.
                        if (dblRate != drd[5].ToString())
                        {
                            // Detects a month name starting with jan, feb or mar, in any letter
                            // case.
                            MatchCollection mcLastQuarter = Regex.Matches(drd[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);

                            if (!string.IsNullOrEmpty(drd[0].ToString()))
                            {
                                if (mcLastQuarter.Count > 0)
                                {
                                    // For F1 written as "P-Q", a January–March month takes "20"
                                    // followed by Q as its year code, and any other month takes P.
                                    // A non-empty F1 without a hyphen makes Split(...)[1] throw
                                    // for those three months.
                                    strMonthCode = "20" + drd[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    strMonthCode = drd[0].ToString().Split('-')[0];
                                }
                            }

                            // Builds the original-month code: the two-digit month number followed
                            // by the year code. The month is found by testing whether F2 starts
                            // with a current-culture three-letter month abbreviation. The fixed
                            // year only serves to produce those abbreviations. For example, F2
                            // "February" with year code Y gives "02" followed by Y. US stays empty
                            // when no abbreviation matches.
                            string US = "";
                            DateTime dtp = new DateTime(2017, 01, 01);
                            for (int i = 1; i <= 12; i++)
                            {
                                dtp = new DateTime(2017, i, 01);
                                if (drd[1].ToString().ToUpper().StartsWith(dtp.ToString("MMM").ToUpper()))
                                {
                                    US = i.ToString().PadLeft(2, '0') + strMonthCode;
                                    break;
                                }
                            }


                            if (!string.IsNullOrEmpty(drd[1].ToString()))
                            {
                                // Skips a rate that is already stored for this identifier,
                                // original month and place of supply (28 as the 37 it is stored
                                // as). The rate is joined into the filter as a number, so a blank
                                // rate makes the filter invalid.
                                if ((db2catable.Select("STIN ='" + drd[2].ToString() + "' And OriginalMonth ='" + US + "' AND POS = '" + (drd[4].ToString() == "28" ? "37" : drd[4].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + drd[5].ToString() + "").Length == 0))
                                {
                                    // intSrNo counts inserted rates, but no serial number column
                                    // appears in this insert.
                                    intSrNo = intSrNo + 1;
                                    dblRate = drd[5].ToString();
                                    dblCessAmt = 0;
                                    dblTaxableVal = 0;
                                    // Sums taxable value and cess over every row of the group at
                                    // this rate, with DBNull leaving them at 0.
                                    if (!Convert.IsDBNull(dtrate.Compute("Sum(F7)", "F6=" + drd[5].ToString() + "")))
                                    {
                                        dblTaxableVal = (double)dtrate.Compute("Sum(F7)", "F6=" + drd[5].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtrate.Compute("Sum(F8)", "F6=" + drd[5].ToString() + "")))
                                    {
                                        dblCessAmt = (double)dtrate.Compute("Sum(F8)", "F6=" + drd[5].ToString() + "");
                                    }


                                    // The trimmed identifier from F3 is written to both STIN and
                                    // OriginalSTIN.
                                    cmdGST = new MySqlCommand("Insert Into formgstr1ecomb2cadetail (Gstr1Id,STIN,OriginalSTIN,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@STIN,@OriginalSTIN,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", cnGST);
                                    cmdGST.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                    cmdGST.Parameters.AddWithValue("@OriginalMonth", US);
                                    cmdGST.Parameters.AddWithValue("@STIN", drd[2].ToString().Trim());
                                    cmdGST.Parameters.AddWithValue("@OriginalSTIN", drd[2].ToString().Trim());

                                    // A place of supply of 28 is stored as 37, and other values
                                    // are padded to two digits. A blank place stays blank.
                                    if (drd[4].ToString() == "28")
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (!string.IsNullOrEmpty(drd[4].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", drd[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", drd[4].ToString().Trim());
                                    }


                                    if (drd[4].ToString() != "")
                                    {


                                        // The comparison uses the same 28-to-37 mapping as the
                                        // stored POS, so INTRA or INTER agrees with what is saved.
                                        // Equal state prefixes split the tax into two halves;
                                        // otherwise it all goes to IGST.
                                        if (gstin.ToString().Substring(0, 2).Trim() == (drd[4].ToString() == "28" ? "37" : drd[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                            cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");

                                        }
                                    }
                                    else
                                    {
                                        // A blank place of supply is treated as intra-state, and
                                        // the tax is halved between CGST and SGST.
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }

                                    cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    cmdGST.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                // Rows without a month are checked on identifier, place of supply
                                // and rate only. The raw place of supply is used here, without the
                                // two-digit padding; 28 is looked for as the 37 it is stored as.
                                if ((db2catable.Select("STIN ='" + drd[2].ToString() + "' And POS = '" + (drd[4].ToString() == "28" ? "37" : drd[4].ToString()) + "' AND Rate= " + drd[5].ToString() + "").Length == 0))
                                {
                                    // Same accumulation and insert as in the month branch above.
                                    // Here US is empty, because an empty F2 matches no month
                                    // abbreviation.
                                    intSrNo = intSrNo + 1;
                                    dblRate = drd[5].ToString();
                                    dblCessAmt = 0;
                                    dblTaxableVal = 0;
                                    if (!Convert.IsDBNull(dtrate.Compute("Sum(F7)", "F6=" + drd[5].ToString() + "")))
                                    {
                                        dblTaxableVal = (double)dtrate.Compute("Sum(F7)", "F6=" + drd[5].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtrate.Compute("Sum(F8)", "F6=" + drd[5].ToString() + "")))
                                    {
                                        dblCessAmt = (double)dtrate.Compute("Sum(F8)", "F6=" + drd[5].ToString() + "");
                                    }
                                    cmdGST = new MySqlCommand("Insert Into formgstr1ecomb2cadetail (Gstr1Id,STIN,OriginalSTIN,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@STIN,@OriginalSTIN,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", cnGST);
                                    cmdGST.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                    cmdGST.Parameters.AddWithValue("@OriginalMonth", US);
                                    cmdGST.Parameters.AddWithValue("@STIN", drd[2].ToString().Trim());
                                    cmdGST.Parameters.AddWithValue("@OriginalSTIN", drd[2].ToString().Trim());

                                    if (drd[4].ToString() == "28")
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (!string.IsNullOrEmpty(drd[4].ToString()))
                                    {
                                        // POS is stored with the same mapping as in the month
                                        // branch, even though the duplicate check above compared
                                        // the raw value.
                                        cmdGST.Parameters.AddWithValue("@POS", drd[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@POS", drd[4].ToString().Trim());
                                    }


                                    if (drd[4].ToString() != "")
                                    {


                                        // Same intra/inter decision as in the month branch, with a
                                        // blank place treated as INTRA.
                                        if (gstin.ToString().Substring(0, 2).Trim() == (drd[4].ToString() == "28" ? "37" : drd[4].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                            cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");

                                        }
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }

                                    cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    cmdGST.ExecuteNonQuery();
                                }
                            }
                        }

                    }

                }

                // The delete and all inserts of this run become visible together here.
                tx.Commit();
                return true;

            }
            catch (Exception Ex)
            {
                // The rollback is attempted only if the transaction was started. "ECOMAB2CA," is
                // appended to strError, so errors from earlier imports are kept.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(Ex,prgBar);
                strError += "ECOMAB2CA,";
                return false;
            }
        }

        /// <summary>
        /// Exports the used range of the "ecoaurp2b" sheet with no export options, unlike ecoab2c,
        /// which asks for computed formula values. Columns are renamed F1…Fn before the table is
        /// handed to ImpGSTR1EcomAURP2BA. The import's result is discarded, so this method returns
        /// true whatever happens inside it.
        /// </summary>
        public bool ImpGSTR1ecoaurp2b()
        {
            IWorksheet wseAB2C = wb.Worksheets["ecoaurp2b"];
            DataTable dtAB2FAE1 = wseAB2C.ExportDataTable(wseAB2C.UsedRange, ExcelExportDataTableOptions.None);
            for (int count = 0; count < dtAB2FAE1.Columns.Count; count++)
            {
                dtAB2FAE1.Columns[count].ColumnName = string.Format("F{0}", count + 1);
            }
            this.ImpGSTR1EcomAURP2BA(dtAB2FAE1);
            return true;
        }

    }
}
