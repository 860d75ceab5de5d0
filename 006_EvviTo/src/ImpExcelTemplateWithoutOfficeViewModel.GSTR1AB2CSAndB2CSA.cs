/*
 * Imports rows from the GSTR1A B2CS and B2CSA Excel sheets into the MySQL tables formgstr1b2csinv
 * and formgstr1b2csainv. ImpGSTR1Ab2csa exports the "b2csa" worksheet through Syncfusion XlsIO
 * into a DataTable. It renames the columns by position and hands the table to one of two
 * importers, depending on whether an "Applicable % of Tax Rate" column is present. Each importer
 * filters out header rows and finds or creates the FormGstr1 header row for the client and period.
 * Inside a transaction, it then groups sheet rows by place and rate, sums taxable value and cess,
 * splits tax into IGST or CGST/SGST, and inserts one row per group. All of them share the class
 * fields cnGST, dblRate, dblTaxableVal, AppendON and strError.
 */
using System;
using System.Linq;
using System.Data;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using System.Text.RegularExpressions;
using EvviTo.Controls;
using Syncfusion.XlsIO;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the B2CS layout that has an applicable-percentage column, reading columns by
        /// position: F2 place, F3 applicable percent, F4 rate, F5 taxable value, F6 cess and F7
        /// e-commerce GSTIN. It returns true after commit, or false after rollback and logging on
        /// any exception.
        /// </summary>
        public bool ImpGSTR1Ab2csWithDP(DataTable b2csMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtb2cs = new DataTable();
                // Keeps rows with a taxable value and a place, and drops repeated header rows
                // whose place cell starts with "Place Of Supply". If no row passes,
                // CopyToDataTable throws, so an empty sheet ends in the catch block and returns
                // false.
                dtb2cs = b2csMainTable.Select("TRIM(F5) is Not NULL And TRIM(F2) IS NOT NULL AND TRIM(F2) Not like 'Place Of Supply%'").CopyToDataTable();
                // Only the place column is trimmed, because it is later matched by exact string
                // equality in DataTable.Select filters.
                DataColumn[] columns = dtb2cs.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                //Trim the data
                foreach (DataRow dtrow in dtb2cs.Rows)
                {
                    foreach (DataColumn dtcolumn in columns)
                    {
                        // Field<string> needs the column to hold strings; the trimmed value
                        // replaces the cell in place.
                        dtrow.SetField(dtcolumn, dtrow.Field<string>(dtcolumn).Trim());
                    }
                }
                // The shared connection is opened only when closed and is left open afterwards.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                // ExecuteScalar returns the lowest Gstr1Id for this client, period and "Saved
                // Data" GSTR1A form, or null when none exists.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var valueGST = cmdGST.ExecuteScalar();
                // When no header exists, one is inserted with zero turnovers, and the batched
                // LAST_INSERT_ID() gives its new id as the scalar. This runs before the
                // transaction starts, so the header stays even if the later inserts roll back.
                if (valueGST == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    valueGST = cmdGST.ExecuteScalar();
                }
                // From here the deletes and inserts share one transaction, so a failure in any
                // group undoes the whole sheet.
                tx = cnGST.BeginTransaction();
                // In replace mode only rows not flagged 'U' are removed. Rows flagged 'U' survive
                // and, through the duplicate check below, stop a second insert for the same place
                // and rate.
                if (!AppendON)
                {
                    /* Delete only DB Saved Data */
                    cmdGST = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=" + valueGST + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }

                string strSelectSql = "Select * from formgstr1b2csinv  where Gstr1Id=" + valueGST + "";
                cmdGST = new MySqlCommand(strSelectSql, cnGST);
                MySqlDataAdapter adapterGST = new MySqlDataAdapter(strSelectSql, cnGST);
                DataTable b2csTable = new DataTable("formgstr1b2csinv");
                // Loaded after the delete on the same connection, so b2csTable holds only the rows
                // that remain: in replace mode the 'U' rows, in append mode all existing rows.
                adapterGST.Fill(b2csTable);
                //Fetch distinct records from DataRow
                DataTable distinctTable = dtb2cs.DefaultView.ToTable(true, "F2", "F4");
                dtb2cs.DefaultView.Sort = "F4 Asc";
                double taxAmt = 0;
                int recCount = 0;
                foreach (DataRow dr in distinctTable.Rows)
                {
                    // dblRate and dblTaxableVal are shared class fields, so they are reset for
                    // every pair before use.
                    dblRate = "";
                    taxAmt = 0;
                    dblTaxableVal = 0;
                    DataRow[] result;
                    // Isnull(F2,'') lets a pair with an empty place still match its rows; the
                    // values compared are already trimmed.
                    string stringSelect = "Isnull(F2,'')= '" + dr[0].ToString().Trim() + "' AND F4='" + dr[1].ToString().Trim() + "'";
                    result = dtb2cs.Select(stringSelect);
                    DataTable newdt = dtb2cs.Clone();
                    // Retyping the columns on the empty clone makes ImportRow convert the sheet
                    // text to numbers, so Compute sums numerically instead of failing on strings.
                    newdt.Columns["F4"].DataType = typeof(double);
                    newdt.Columns["F5"].DataType = typeof(double);
                    newdt.Columns["F6"].DataType = typeof(double);
                    foreach (DataRow drnew in result)
                    {
                        newdt.ImportRow(drnew);
                    }

                    foreach (DataRow resultrow in result)
                    {
                        // Every row of the pair has the same rate text, so after the first insert
                        // sets dblRate the remaining rows are skipped. If a duplicate skips the
                        // first row, the following rows hit the same duplicate and are skipped
                        // too.
                        if (dblRate != resultrow[3].ToString())
                        {
                            if (!string.IsNullOrEmpty(resultrow[1].ToString()))
                            {
                                // The place is normalised the same way as the inserted POS: "28"
                                // becomes "37", "9" becomes "09", and a longer value keeps only
                                // its first two characters. If a row with that POS and rate
                                // already exists, the pair is not inserted.
                                if (b2csTable.Select("POS = '" + (resultrow[1].ToString() == "28" ? "37" : resultrow[1].ToString().PadLeft(2,'0').Substring(0, 2)) + "' AND Rate= " + resultrow[3].ToString()  + "").Length > 0)
                                    continue;
                            }
                            else
                            {
                                // An empty place is compared unchanged, so it matches existing
                                // rows with an empty POS.
                                if (b2csTable.Select("POS = '" + resultrow[1].ToString() + "' AND Rate= " + resultrow[3].ToString() + "").Length > 0)
                                    continue;
                            }

                            recCount++;
                            dblRate = resultrow[3].ToString();
                            taxAmt = 0;
                            dblTaxableVal = 0;
                            // Sums taxable value over the pair's rows at this rate. For example,
                            // two rows of 600 and 400 at rate 18 give 1000. A DBNull sum leaves
                            // zero.
                            if (!Convert.IsDBNull(newdt.Compute("Sum(F5)", "F4=" + resultrow[3].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(newdt.Compute("Sum(F5)", "F4=" + resultrow[3].ToString() + ""));
                            }

                            // The F6 sum is stored as the cess amount, InvCessAmt.
                            if (!Convert.IsDBNull(newdt.Compute("Sum(F6)", "F4=" + resultrow[3].ToString() + "")))
                            {
                                taxAmt = Convert.ToDouble(newdt.Compute("Sum(F6)", "F4=" + resultrow[3].ToString() + ""));
                            }

                            cmdGST = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@DifferentialPercent) ", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", valueGST);
                            // A non-empty e-commerce GSTIN marks the row as type "E", and an empty
                            // one as "OE".
                            cmdGST.Parameters.AddWithValue("@EcomCTIN", resultrow[6].ToString().Trim());
                            if (resultrow[6].ToString().Trim() != "" && resultrow[6].ToString().Trim() != null)
                            {
                                cmdGST.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // Place "28" is stored as "37"; any other non-empty place is trimmed,
                            // padded to two digits and cut to two characters.
                            if (resultrow[1].ToString() == "28")
                            {
                                cmdGST.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(resultrow[1].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@POS", resultrow[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@POS", resultrow[1].ToString());
                            }
                            // Multiplier applied to every tax amount. A blank, single-space or "0"
                            // cell counts as 1, so tax is unscaled; otherwise the cell's number is
                            // used as it stands.
                            double dblApplicablePct = (resultrow[2].ToString() == "" || resultrow[2].ToString() == " " || resultrow[2].ToString() == "0") ? 1 : Convert.ToDouble(resultrow[2]);
                            if (resultrow[1].ToString() != "")
                            {
                                // The supply is intra-state when the first two GSTIN characters
                                // equal the normalised place code, and inter-state otherwise.
                                if (gstin.ToString().Substring(0, 2).Trim() == (resultrow[1].ToString() == "28" ? "37" : resultrow[1].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    // Half the tax goes to CGST and half to SGST. For example, at
                                    // rate 18, taxable 1000 and multiplier 0.65: (0.18 × 1000 / 2)
                                    // × 0.65 = 58.5 each.
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2) * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2) * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    // The full tax goes to IGST. For example, at rate 18, taxable
                                    // 1000 and multiplier 0.65: 18 × 1000 / 100 × 0.65 = 117.
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * ((dblTaxableVal)) / 100) * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // A row with no place is treated as intra-state, and its tax is
                                // split between CGST and SGST.
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2) * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2) * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", taxAmt);
                            // Uses the same blank, space and "0" test as the multiplier, so only a
                            // real percentage is stored in DifferentialPercent.
                            if (resultrow[2].ToString() == "" || resultrow[2].ToString() == " " || resultrow[2].ToString() == "0")
                            {
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(resultrow[2].ToString()) ? 0 : resultrow[2]));
                            }
                            cmdGST.ExecuteNonQuery();
                        }
                    }
                }
                // Commits only after every pair has been inserted.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the original exception is the one that gets
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError collects the names of the failed sections, each followed by a comma.
                strError = strError + "B2CS,";
                return false;
            }
        }
        /// <summary>
        /// Reads the "b2csa" worksheet and chooses the importer by layout. It returns true whatever
        /// the chosen importer returns.
        /// </summary>
        public bool ImpGSTR1Ab2csa()
        {
            IWorksheet worksheet = wb.Worksheets["b2csa"];
            IRange used = worksheet.UsedRange;
            // The first used row becomes the column names, and the remaining used rows become
            // data.
            DataTable b2csaMainTable = worksheet.ExportDataTable(used, ExcelExportDataTableOptions.ColumnNames);
            for (int i = 0; i < b2csaMainTable.Columns.Count; i++)
            {
                // Renaming to F1..Fn lets both importers address columns by position, whatever the
                // header texts were.
                b2csaMainTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);

            }
            // A data row whose fifth column holds "Applicable % of Tax Rate" marks the layout with
            // the differential-percentage column.
            if (b2csaMainTable.Select("F5 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1Ab2csaWithDP(b2csaMainTable);
            }
            else
            {
                ImpGSTR1Ab2csaold(b2csaMainTable);
            }
            return true;
        }
        /// <summary>
        /// Imports the B2CSA layout without an applicable percentage: F1 year text, F2 month text,
        /// F3 place, F5 rate, F6 taxable value, F7 cess and F8 e-commerce GSTIN. Each inserted row
        /// also carries an OriginalMonth code.
        /// </summary>
        public bool ImpGSTR1Ab2csaold(DataTable b2csaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtb2csa = new DataTable();
                // Keeps rows with a taxable value and a place, and drops header rows whose place
                // contains "Place Of Supply" or whose rate cell contains "Rate". An empty result
                // throws in CopyToDataTable and returns false.
                dtb2csa = b2csaMainTable.Select("F6 is Not NULL And Trim(F3) IS NOT NULL AND TRIM(F3) Not like '%Place Of Supply%' AND F5 NOT like '%Rate%'").CopyToDataTable();
                DataColumn[] columns = dtb2csa.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                //Trim the data
                foreach (DataRow dtrow in dtb2csa.Rows)
                {
                    foreach (DataColumn dtcolumn in columns)
                    {
                        // The place is trimmed because it is matched by exact string equality in
                        // the group filter.
                        dtrow.SetField(dtcolumn, dtrow.Field<string>(dtcolumn).Trim());
                    }
                }
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var valueGST = cmdGST.ExecuteScalar();
                // The header lookup and creation match the B2CS importer: the same form name
                // "GSTR1A", done outside the transaction.
                if (valueGST == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    valueGST = cmdGST.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Rows flagged 'U' survive the delete and later block duplicate inserts for the
                // same month, place and rate.
                if (!AppendON)
                {
                    /* Delete only DB Saved Data */
                    cmdGST = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=" + valueGST + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }

                /* ---- Below Code added to avoid duplicate record insertion and to consolidate record for each POS---- */
                string strSelectSql = "Select * from formgstr1b2csainv  where Gstr1Id=" + valueGST + "";
                cmdGST = new MySqlCommand(strSelectSql, cnGST);
                MySqlDataAdapter adapterGST = new MySqlDataAdapter(strSelectSql, cnGST);
                DataTable b2csaTable = new DataTable("formgstr1b2csainv");
                // Existing amendment rows are reloaded after the delete for the duplicate check
                // below.
                adapterGST.Fill(b2csaTable);
                //Fetch distinct records from DataRow
                DataTable distinctTable = dtb2csa.DefaultView.ToTable(true, "F1", "F2", "F3", "F5");
                dtb2csa.DefaultView.Sort = "F5 Asc";
                double taxAmt = 0;
                int recCount = 0;
                foreach (DataRow dr in distinctTable.Rows)
                {
                    dblRate = "";
                    taxAmt = 0;
                    dblTaxableVal = 0;
                    // Reset per group, so a row with an empty F1 gets an empty year in its
                    // OriginalMonth.
                    string newInvoiceYear = "";
                    DataRow[] result;
                    // Isnull on the text columns lets groups with empty year, month or place still
                    // find their rows.
                    string stringSelect = "Isnull(F1,'')= '" + dr[0].ToString().Trim() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + dr[2].ToString().Trim() + "' AND F5='" + dr[3].ToString().Trim() + "'";
                    result = dtb2csa.Select(stringSelect);
                    DataTable newdt = dtb2csa.Clone();
                    // Numeric retyping on the empty clone lets Compute sum rate-matched taxable
                    // value and cess as numbers.
                    newdt.Columns["F5"].DataType = typeof(double);
                    newdt.Columns["F6"].DataType = typeof(double);
                    newdt.Columns["F7"].DataType = typeof(double);
                    foreach (DataRow drnew in result)
                    {
                        newdt.ImportRow(drnew);
                    }

                    foreach (DataRow resultrow in result)
                    {
                        // As in the B2CS importer, all rows of a group share the rate text, so at
                        // most one row per group is inserted.
                        if (dblRate != resultrow[4].ToString())
                        {
                            // Detects month texts starting with jan, feb or mar, in any case.
                            MatchCollection matchMonth = Regex.Matches(resultrow[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(resultrow[0].ToString()))
                            {
                                if (matchMonth.Count > 0)
                                {
                                    // For January to March the year is "20" plus the part after
                                    // the dash, so "2017-18" gives "2018".
                                    newInvoiceYear = "20" + ((resultrow[0].ToString().Split('-'))[1]);
                                }
                                else
                                {
                                    // For any other month the part before the dash is used, so
                                    // "2017-18" gives "2017".
                                    newInvoiceYear = ((resultrow[0].ToString().Split('-'))[0]);
                                }

                            }
                            string originalMonth = "";
                            // Compares the month text with each abbreviated month name from the
                            // current culture's "MMM" format. If none is a prefix, originalMonth
                            // stays empty.
                            DateTime dt = new DateTime(2017, 1, 1);
                            for (int j = 1; j <= 12; j++)
                            {
                                dt = new DateTime(2017, j, 1);
                                if (resultrow[1].ToString().ToUpper().StartsWith(dt.ToString("MMM").ToUpper()))
                                {
                                    // The code is the two-digit month followed by the year, so
                                    // "January" with year "2018" gives "012018".
                                    originalMonth = j.ToString().PadLeft(2, '0') + newInvoiceYear;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(resultrow[1].ToString()))
                            {
                                // Duplicates in the amendment table also match on OriginalMonth,
                                // so the same place and rate may be stored once per month. Place
                                // 28 is looked for as the 37 it is stored as.
                                if (b2csaTable.Select("OriginalMonth ='" + originalMonth + "' AND POS = '" + (resultrow[2].ToString() == "28" ? "37" : resultrow[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + resultrow[4].ToString() + "").Length > 0)
                                    continue;
                            }
                            else
                            {
                                // With no month text, the raw POS is compared without padding
                                // (28 again as 37).
                                if (b2csaTable.Select("POS = '" + (resultrow[2].ToString() == "28" ? "37" : resultrow[2].ToString()) + "' AND Rate= " + resultrow[4].ToString() + "").Length > 0)
                                    continue;
                            }

                            recCount++;
                            dblRate = resultrow[4].ToString();
                            taxAmt = 0;
                            dblTaxableVal = 0;
                            // The taxable value and cess are the sums of F6 and F7 over the
                            // group's rows at this rate; a DBNull sum leaves zero.
                            if (!Convert.IsDBNull(newdt.Compute("Sum(F6)", "F5=" + resultrow[4].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(newdt.Compute("Sum(F6)", "F5=" + resultrow[4].ToString() + ""));
                            }

                            if (!Convert.IsDBNull(newdt.Compute("Sum(F7)", "F5=" + resultrow[4].ToString() + "")))
                            {
                                taxAmt = Convert.ToDouble(newdt.Compute("Sum(F7)", "F5=" + resultrow[4].ToString() + ""));
                            }

                            cmdGST = new MySqlCommand("Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth) ", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", valueGST);
                            // The OriginalMonth stored here is the same code used in the duplicate
                            // check, so a re-import of the same month is skipped.
                            cmdGST.Parameters.AddWithValue("@OriginalMonth", originalMonth);
                            cmdGST.Parameters.AddWithValue("@EcomCTIN", resultrow[7].ToString().Trim());
                            if (resultrow[7].ToString().Trim() != "" && resultrow[7].ToString().Trim() != null)
                            {
                                cmdGST.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // The POS normalisation matches the duplicate check: "28" becomes
                            // "37", and other places are padded and cut to two characters.
                            if (resultrow[2].ToString() == "28")
                            {
                                cmdGST.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(resultrow[2].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@POS", resultrow[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@POS", resultrow[2].ToString().Trim());
                            }
                            // Same intra/inter split as B2CS but with no multiplier. For example,
                            // rate 18 on 1000 gives 90 each for CGST and SGST, or 180 IGST.
                            if (resultrow[2].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == (resultrow[2].ToString() == "28" ? "37" : resultrow[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2));
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2));
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * ((dblTaxableVal)) / 100));
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2));
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * ((dblTaxableVal)) / 2));
                                cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", taxAmt);
                            cmdGST.ExecuteNonQuery();
                        }
                    }
                }
                // Commits all groups together, after the last insert.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back if a transaction was started, logs the error, and records "B2CSA," in
                // strError before returning false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "B2CSA,";
                return false;
            }
        }
    }
}
