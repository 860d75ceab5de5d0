/*
 * Imports GSTR-1A B2CLA and B2CS rows from worksheets, read over the OLE DB connection con, into
 * MySQL tables on cnGST. Each import method reads its sheet and drops header rows. It then finds
 * or creates the 'Saved Data' FormGstr1 header for the client and filing period. Inside a
 * transaction it deletes old rows unless appending, groups the sheet rows, and inserts one row per
 * group with summed taxable value and cess and computed tax amounts. The b2cs and b2csa entry
 * points look for an 'Applicable % of Tax Rate' header to choose the column layout. The class
 * fields da, dbset, dblRate, dblTaxableVal and strError are shared by every method, so calls must
 * not overlap.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using EvviTo.Core;
using System.ComponentModel;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the b2cla layout that has an applicable-percent column. It returns true after
        /// commit, or false after logging. Columns are used as follows: F1 original invoice number,
        /// F2 original date, F3 the value stored as POS, F4 invoice number, F5 invoice date, F6
        /// invoice value, F7 applicable percent, F8 rate, F9 taxable value, F10 cess and F11
        /// e-commerce GSTIN.
        /// </summary>
        public bool ImpGSTR1Ab2claWithDP()
        {
            // tx stays null until BeginTransaction. A failure while reading the sheet or creating
            // the header is logged and reported, but there is nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Ordering by F4 keeps the rows of one invoice number together, and the
                // line-number reset below depends on that order.
                da = new OleDbDataAdapter("select * from [b2cla$] WHERE [F5] IS NOT NULL  order by [F4]", con);
                da.TableMappings.Add("b2cla$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dt = dbset.Tables[0];
                // Removes rows with no F3 and the sheet's own header row, whose F3 cell holds the
                // column caption.
                dt.DefaultView.RowFilter = "F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'";
                DataTable filtereds = dt.DefaultView.ToTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand command = new MySqlCommand();

                // ExecuteScalar returns the first Gstr1Id, which is the lowest because of the
                // ORDER BY. It returns null when no header exists for this client, period and
                // form.
                command = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                command.Parameters.AddWithValue("@ClientId", TPClientID);
                command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = command.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    // The appended SELECT LAST_INSERT_ID() makes ExecuteScalar return the new
                    // header id from the same command. This insert runs before BeginTransaction,
                    // so the header row remains even if the import later rolls back.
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
                    Gstr1Id = command.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // When not appending, this deletes every existing B2CLA row of the header except
                // those whose ctlUploadFlag is 'U'. The rows that are kept later block re-import
                // of the same POS and invoice number.
                if (AppendON == false)
                {
                    command = new MySqlCommand("Delete from formgstr1b2clainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    command.ExecuteNonQuery();
                }

                // formtable is a snapshot taken once, after the delete. Rows inserted during this
                // run are never added to it, so the duplicate check sees only rows that were
                // already stored.
                string query = "Select * from formgstr1b2clainv  where Gstr1Id=@Gstr1Id";
                command = new MySqlCommand(query, cnGST);
                command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter dataAdapter = new MySqlDataAdapter(command);
                DataTable formtable = new DataTable("formgstr1b2clainv");
                dataAdapter.Fill(formtable);

                // Takes distinct combinations of the invoice-level columns, so each combination is
                // one invoice. Rate, taxable value and cess (F8–F10) are left out, so rows that
                // differ only in those values fall into the same group.
                DataTable tempTable = filtereds.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F11" });
                filtereds.DefaultView.Sort = "F8 Asc";
                double intCess = 0;
                string strOrigInvNum = "";
                int lineNo = 1;
                foreach (DataRow dr1 in tempTable.Rows)
                {
                    // dblRate is a class field that holds the rate of the last line inserted.
                    // Clearing it for each invoice group lets that group's first rate pass the
                    // check below.
                    dblRate = "";
                    dblTaxableVal = 0;
                    intCess = 0;
                    if (strOrigInvNum.ToString().Trim() != dr1[3].ToString().Trim())
                    {
                        lineNo = 0;
                    }
                    // The current invoice number is remembered so the next group can tell whether
                    // it starts a new invoice.
                    strOrigInvNum = dr1[3].ToString().Trim();

                    // The key is matched on all seven columns. IsNull maps a null F2, F6 or F11 to
                    // '' so that rows with no original date, value or e-commerce GSTIN still match.
                    DataRow[] data1 = filtereds.Select("F1= '" + dr1[0] + "' AND IsNull(F2,'')= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND F4= '" + dr1[3] + "' AND F5= '" + dr1[4] + "' AND IsNull(F6,'')= '" + dr1[5] + "' AND IsNull(F11,'')= '" + dr1[6] + "'", "F8 Asc");
                    // Clone copies only the schema. Retyping F8, F9 and F10 to double before
                    // ImportRow makes Compute add the values as numbers and lets a filter such as
                    // "F8=18" compare numbers, not text.
                    DataTable filtered = filtereds.Clone();
                    filtered.Columns["F8"].DataType = typeof(double);
                    filtered.Columns["F9"].DataType = typeof(double);
                    filtered.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow drFinal in data1)
                    {
                        filtered.ImportRow(drFinal);
                    }

                    foreach (DataRow dr in data1)
                    {
                        // data1 is sorted by F8, so rows with the same rate are next to each
                        // other. Only the first row of each rate passes, and the sums below cover
                        // every row of that rate. For example, rows 18/1000, 5/400 and 18/200 give
                        // two inserts: rate 5 with taxable 400, and rate 18 with taxable 1200.
                        if (dblRate != dr[7].ToString())
                        {
                            // Inserts only when no stored row has the same two-character POS and
                            // invoice number. This check does not look at the rate, so one kept
                            // row stops every rate line of that invoice.
                            if (formtable.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[3].ToString() + "'").Length == 0)
                            {
                                lineNo = lineNo + 1;
                                dblRate = dr[7].ToString();
                                intCess = 0;
                                dblTaxableVal = 0;
                                // Compute returns DBNull when no row matches or all summed values
                                // are null. In that case the taxable value stays 0.
                                if (!Convert.IsDBNull(filtered.Compute("Sum(F9)", "F8=" + dr[7].ToString() + "")))
                                {
                                    dblTaxableVal = (double)filtered.Compute("Sum(F9)", "F8=" + dr[7].ToString() + "");
                                }
                                if (!Convert.IsDBNull(filtered.Compute("Sum(F10)", "F8=" + dr[7].ToString() + "")))
                                {
                                    intCess = (double)filtered.Compute("Sum(F10)", "F8=" + dr[7].ToString() + "");
                                }
                                command = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                command.Parameters.AddWithValue("@OriginalInvoiceNum", dr[0].ToString().Trim());
                                // Dates containing '/' or '-' are parsed with Convert.ToDateTime.
                                // An empty cell is passed through unchanged. Any other value is
                                // read as a spreadsheet serial day number, for example 45000, and
                                // converted with DateTime.FromOADate.
                                if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                                    command.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[1]));
                                else if (string.IsNullOrEmpty(dr[1].ToString()))
                                    command.Parameters.AddWithValue("@OriginalInvoiceDate", dr[1]);
                                else
                                    command.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));

                                command.Parameters.AddWithValue("@InvoiceNum", dr[3].ToString().Trim());
                                // The invoice date in F5 goes through the same three-way
                                // conversion as the original date.
                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                    command.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[4]));
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                    command.Parameters.AddWithValue("@InvoiceDate", dr[4]);
                                else
                                    command.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));

                                // A blank invoice value is stored as 0. Any other value must
                                // convert to double, or the whole import rolls back.
                                command.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dr[5].ToString())) ? 0 : dr[5]));
                                command.Parameters.AddWithValue("@EcomCTIN", dr[10].ToString().Trim());
                                // POS is trimmed, left-padded with '0' and cut to two characters,
                                // so "9" becomes "09" and "27-xxx" becomes "27". The duplicate
                                // check above builds the key the same way, except that it does not
                                // trim first.
                                if (dr[2].ToString() != "")
                                    command.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                else
                                    command.Parameters.AddWithValue("@POS", "");
                                // A blank rate is stored as "0". dblRate keeps this text, and the
                                // next row's rate is compared against it.
                                if (dr[7].ToString() != "")
                                    dblRate = dr[7].ToString();
                                else
                                    dblRate = "0";
                                command.Parameters.AddWithValue("@LineNo", lineNo);
                                command.Parameters.AddWithValue("@Rate", dblRate);
                                command.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // A blank, single-space or "0" cell gives a factor of 1, which
                                // leaves the tax unscaled. Any other cell value is used as the
                                // multiplier exactly as entered, with no division by 100.
                                double dblApplicablePct = (dr[6].ToString() == "" || dr[6].ToString() == " " || dr[6].ToString() == "0") ? 1 : Convert.ToDouble(dr[6]);
                                // Only IGST is computed here: rate × taxable ÷ 100 × applicable %
                                // (blank = 1). For example, 18 × 1200 ÷ 100 gives 216.
                                command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                command.Parameters.AddWithValue("@InvCessAmt", intCess);
                                // The same blank tests decide whether DifferentialPercent is sent
                                // as null or as the numeric cell value.
                                if (dr[6].ToString() == "" || dr[6].ToString() == " " || dr[6].ToString() == "0")
                                    command.Parameters.AddWithValue("@DifferentialPercent", null);
                                else
                                    command.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble((string.IsNullOrEmpty(dr[6].ToString())) ? 0 : dr[6]));

                                // Each insert runs on cnGST while the transaction started above is
                                // open.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commit makes the delete and all the inserts permanent together.
                tx.Commit();
                return true;
            }
            catch (Exception ext)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error, records the section tag in strError, and returns
                // false. Rows inserted before the failure are rolled back, and so is the delete.
                Logger.DBError(ext, prgBar);
                // strError collects section tags across the imports, and this tag marks a B2CLA
                // failure.
                strError += "B2CLA,";
                return false;
            }
        }

        /// <summary>
        /// Reads the b2cs sheet only to detect its layout. If any F3 cell holds the 'Applicable %
        /// of Tax Rate' caption, the percent layout is imported; otherwise the older layout is. The
        /// chosen method's result is ignored and this method always returns true, so a failure
        /// shows only through strError.
        /// </summary>
        public bool ImpGSTR1Ab2cs()
        {
            // This read is for detection only. The chosen method reads the sheet again with its
            // own filter and replaces da and dbset.
            da = new OleDbDataAdapter("select * from [b2cs$] WHERE [F4] IS NOT NULL", con);
            da.TableMappings.Add("b2cs$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);

            if (dbset.Tables[0].Select("F3 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1Ab2csWithDP();
            }
            else
            {
                ImpGSTR1Ab2csold();
            }
            return true;
        }

        /// <summary>
        /// Imports the older b2cs layout. F2 is the place of supply, F3 the rate, F4 the taxable
        /// value, F5 the cess and F6 the e-commerce GSTIN. At most one row is inserted per distinct
        /// pair of place of supply and rate.
        /// </summary>
        public bool ImpGSTR1Ab2csold()
        {
            MySqlTransaction tx = null;
            try
            {
                // TRIM in the filter also rejects cells that hold only spaces. The LIKE test
                // removes the header row, whose F2 starts with 'Place Of Supply'.
                da = new OleDbDataAdapter("select * from [b2cs$] WHERE TRIM(F4) IS NOT NULL AND (TRIM(F2) IS NOT NULL AND [F2] Not like 'Place Of Supply%')", con);
                da.TableMappings.Add("b2cs$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dtColStr = dbset.Tables[0];
                // F2 is trimmed in place in every row, so the grouping and selects below work with
                // values that have no surrounding spaces. The query has already excluded null F2,
                // so Trim always has a value.
                var stringCols = dtColStr.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                foreach (DataRow dr in dtColStr.Rows)
                {
                    foreach (var sc in stringCols)
                        dr.SetField(sc, dr.Field<string>(sc).Trim());
                }

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand command = new MySqlCommand();

                // The header is looked up or created exactly as in the B2CLA import. Its creation
                // again happens outside the transaction.
                command = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                command.Parameters.AddWithValue("@ClientId", TPClientID);
                command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = command.ExecuteScalar();

                if (Gstr1Id == null)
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
                    Gstr1Id = command.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // When not appending, this clears this header's B2CS rows except those flagged
                    // 'U'. The same table is cleared by the percent-layout import.
                    command = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    command.ExecuteNonQuery();
                }

                // This snapshot of stored rows, taken after the delete, is what the duplicate
                // check below reads.
                string query = "Select * from formgstr1b2csinv  where Gstr1Id=@Gstr1Id";
                command = new MySqlCommand(query, cnGST);
                command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter dataAdapter = new MySqlDataAdapter(command);
                DataTable formtable = new DataTable("formgstr1b2csinv");
                dataAdapter.Fill(formtable);

                // Each distinct pair of place of supply (F2) and rate (F3) becomes at most one
                // inserted row.
                DataTable cdnTable = dbset.Tables[0].DefaultView.ToTable(true, new string[] { "F2", "F3" });
                dbset.Tables[0].DefaultView.Sort = "F3 Asc";
                double intCess = 0;
                int lineNo = 0;
                foreach (DataRow dr in cdnTable.Rows)
                {
                    dblRate = "";
                    intCess = 0;
                    dblTaxableVal = 0;

                    // Selects every sheet row of this pair. IsNull lets a missing F2 match an
                    // empty key.
                    DataRow[] data1 = dbset.Tables[0].Select("Isnull(F2,'')= '" + dr[0].ToString().Trim() + "' AND F3='" + dr[1].ToString().Trim() + "'");
                    DataTable filtered = dbset.Tables[0].Clone();
                    // F3, F4 and F5 are retyped to double so Compute adds the values as numbers
                    // and the rate filter compares numbers.
                    filtered.Columns["F3"].DataType = typeof(double);
                    filtered.Columns["F4"].DataType = typeof(double);
                    filtered.Columns["F5"].DataType = typeof(double);
                    foreach (DataRow drFinal in data1)
                    {
                        filtered.ImportRow(drFinal);
                    }

                    foreach (DataRow dr1 in data1)
                    {
                        // All rows in data1 share one rate, so only the first passes. After it,
                        // dblRate equals the rate and the remaining rows are skipped.
                        if (dblRate != dr1[2].ToString())
                        {
                            if (!string.IsNullOrEmpty(dr1[1].ToString()))
                            {
                                // Skips the pair when a stored row already has this POS and rate.
                                // An exact "28" is looked up as "37", matching the value the
                                // insert stores.
                                if (formtable.Select("POS = '" + (dr1[1].ToString() == "28" ? "37" : dr1[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr1[2].ToString() + "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // With no POS, only stored rows whose POS is an empty string
                                // match.
                                if (formtable.Select("POS = '" + dr1[1].ToString() + "' AND Rate= " + dr1[2].ToString() + "").Length != 0)
                                {
                                    continue;
                                }

                            }

                            lineNo = lineNo + 1;
                            dblRate = dr1[2].ToString();
                            intCess = 0;
                            dblTaxableVal = 0;

                            // The group is summed by rate. For example, two rows at POS 27 and
                            // rate 18 with taxable 1000 and 500 and cess 10 and 0 give taxable
                            // 1500 and cess 10.
                            if (!Convert.IsDBNull(filtered.Compute("Sum(F4)", "F3=" + dr1[2].ToString() + "")))
                            {
                                dblTaxableVal = (double)filtered.Compute("Sum(F4)", "F3=" + dr1[2].ToString() + "");
                            }
                            if (!Convert.IsDBNull(filtered.Compute("Sum(F5)", "F3=" + dr1[2].ToString() + "")))
                            {
                                intCess = (double)filtered.Compute("Sum(F5)", "F3=" + dr1[2].ToString() + "");
                            }

                            command = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS) ", cnGST);
                            command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                            command.Parameters.AddWithValue("@EcomCTIN", dr1[5].ToString().Trim());

                            // EcomType is "E" when an e-commerce GSTIN is present, and "OE" when
                            // it is blank.
                            if (dr1[5].ToString().Trim() != "" && dr1[5].ToString().Trim() != null)
                            {
                                command.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                command.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // An exact "28" is stored as "37". Any other non-empty value is
                            // trimmed, padded and cut to two characters, and an empty value stays
                            // empty.
                            if (dr1[1].ToString() == "28")
                            {
                                command.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(dr1[1].ToString()))
                                command.Parameters.AddWithValue("@POS", dr1[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            else
                                command.Parameters.AddWithValue("@POS", dr1[1].ToString());

                            if (dr1[1].ToString() != "")
                            {
                                // Compares the first two characters of the filer's GSTIN with the
                                // POS code. If they match, the tax is split equally into CGST and
                                // SGST; otherwise it is all IGST. At rate 18 and taxable 1500 that
                                // gives 135 each, or 270 IGST. gstin must have at least two
                                // characters or Substring throws.
                                if (gstin.ToString().Substring(0, 2).Trim() == (dr1[1].ToString() == "28" ? "37" : dr1[1].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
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
                                // A row with an empty place of supply is treated as intra-state.
                                command.Parameters.AddWithValue("@IGSTAmt", 0);
                                command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                command.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            // Rate is passed as the sheet text. TaxableValue and InvCessAmt are
                            // the group sums computed above.
                            command.Parameters.AddWithValue("@Rate", dblRate);
                            command.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            command.Parameters.AddWithValue("@InvCessAmt", intCess);
                            command.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ext)
            {
                // The rollback undoes the delete and the inserts. A rollback error is ignored so
                // that logging still happens.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ext, prgBar);
                strError += "B2CS,";
                return false;
            }
        }

        /// <summary>
        /// Imports the b2cs layout with a percent column. F2 is the place of supply, F3 the
        /// applicable percent, F4 the rate, F5 the taxable value, F6 the cess and F7 the e-commerce
        /// GSTIN. Grouping, duplicate checks and state comparison work as in the older layout.
        /// </summary>
        public bool ImpGSTR1Ab2csWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Requires a taxable value in F5 and drops blank POS cells and the header row.
                da = new OleDbDataAdapter("select * from [b2cs$] WHERE TRIM(F5) IS NOT NULL AND (TRIM(F2) IS NOT NULL AND [F2] Not like 'Place Of Supply%')", con);
                da.TableMappings.Add("b2cs$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dtColStr = dbset.Tables[0];
                // F2 is trimmed here for the same reason as in the older layout, so that grouping
                // sees clean keys.
                var stringCols = dtColStr.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                foreach (DataRow dr in dtColStr.Rows)
                {
                    foreach (var sc in stringCols)
                        dr.SetField(sc, dr.Field<string>(sc).Trim());
                }


                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand command = new MySqlCommand();

                command = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                command.Parameters.AddWithValue("@ClientId", TPClientID);
                command.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = command.ExecuteScalar();

                if (Gstr1Id == null)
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
                    Gstr1Id = command.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    command = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    command.ExecuteNonQuery();
                }

                string query = "Select * from formgstr1b2csinv  where Gstr1Id=@Gstr1Id";
                command = new MySqlCommand(query, cnGST);
                command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter dataAdapter = new MySqlDataAdapter(command);
                DataTable formtable = new DataTable("formgstr1b2csinv");
                dataAdapter.Fill(formtable);

                // Groups on place of supply (F2) and rate (F4). Rows that differ only in their
                // percent fall into one group, and the percent is taken from the first row.
                DataTable cdnTable = dbset.Tables[0].DefaultView.ToTable(true, new string[] { "F2", "F4" });
                dbset.Tables[0].DefaultView.Sort = "F4 Asc";
                double intCess = 0;
                int lineNo = 0;
                foreach (DataRow dr in cdnTable.Rows)
                {
                    dblRate = "";
                    intCess = 0;
                    dblTaxableVal = 0;

                    // Selects every row of this pair. The matching rows are then copied into a
                    // table whose F4–F6 columns are numeric.
                    DataRow[] data1 = dbset.Tables[0].Select("Isnull(F2,'')= '" + dr[0].ToString().Trim() + "' AND F4='" + dr[1].ToString().Trim() + "'");
                    DataTable filtered = dbset.Tables[0].Clone();
                    filtered.Columns["F4"].DataType = typeof(double);
                    filtered.Columns["F5"].DataType = typeof(double);
                    filtered.Columns["F6"].DataType = typeof(double);
                    foreach (DataRow drFinal in data1)
                    {
                        filtered.ImportRow(drFinal);
                    }

                    foreach (DataRow dr1 in data1)
                    {
                        // Because every row of the group has the same rate, only the first row
                        // produces an insert.
                        if (dblRate != dr1[3].ToString())
                        {
                            if (!string.IsNullOrEmpty(dr1[1].ToString()))
                            {
                                // Stored rows with the same POS (an exact "28" read as "37") and
                                // rate stop the insert.
                                if (formtable.Select("POS = '" + (dr1[1].ToString() == "28" ? "37" : dr1[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr1[3].ToString() + "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (formtable.Select("POS = '" + dr1[1].ToString() + "' AND Rate= " + dr1[3].ToString() + "").Length != 0)
                                {
                                    continue;
                                }

                            }

                            lineNo = lineNo + 1;
                            dblRate = dr1[3].ToString();
                            intCess = 0;
                            dblTaxableVal = 0;

                            // Taxable value (F5) and cess (F6) are summed over the group's rows at
                            // this rate.
                            if (!Convert.IsDBNull(filtered.Compute("Sum(F5)", "F4=" + dr1[3].ToString() + "")))
                            {
                                dblTaxableVal = (double)filtered.Compute("Sum(F5)", "F4=" + dr1[3].ToString() + "");
                            }
                            if (!Convert.IsDBNull(filtered.Compute("Sum(F6)", "F4=" + dr1[3].ToString() + "")))
                            {
                                intCess = (double)filtered.Compute("Sum(F6)", "F4=" + dr1[3].ToString() + "");
                            }

                            command = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@DifferentialPercent) ", cnGST);
                            command.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                            // The e-commerce GSTIN comes from F7 in this layout, not F6.
                            command.Parameters.AddWithValue("@EcomCTIN", dr1[6].ToString().Trim());

                            if (dr1[6].ToString().Trim() != "" && dr1[6].ToString().Trim() != null)
                            {
                                command.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                command.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            if (dr1[1].ToString() == "28")
                            {
                                command.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(dr1[1].ToString()))
                                command.Parameters.AddWithValue("@POS", dr1[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            else
                                command.Parameters.AddWithValue("@POS", dr1[1].ToString());

                            // A blank, single-space or "0" percent cell gives a factor of 1. For
                            // example, rate 18 and taxable 1000 inter-state give IGST 180, and a
                            // cell of 0.65 gives 117.
                            double dblApplicablePct = (dr1[2].ToString() == "" || dr1[2].ToString() == " " || dr1[2].ToString() == "0") ? 1 : Convert.ToDouble(dr1[2]);
                            if (dr1[1].ToString() != "")
                            {
                                // This is the same intra/inter decision as the older layout, with
                                // each amount scaled by the factor. For example, rate 18 and
                                // taxable 1000 intra-state with factor 1 give CGST 90 and SGST 90.
                                if (gstin.ToString().Substring(0, 2).Trim() == (dr1[1].ToString() == "28" ? "37" : dr1[1].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    command.Parameters.AddWithValue("@IGSTAmt", 0);
                                    command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    command.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    command.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    command.Parameters.AddWithValue("@CGSTAmt", 0);
                                    command.Parameters.AddWithValue("@SGSTAmt", 0);
                                    command.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                command.Parameters.AddWithValue("@IGSTAmt", 0);
                                command.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                command.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                command.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            command.Parameters.AddWithValue("@Rate", dblRate);
                            command.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            command.Parameters.AddWithValue("@InvCessAmt", intCess);
                            // A blank percent is stored as a null DifferentialPercent; otherwise
                            // the numeric cell value is stored.
                            if (dr1[2].ToString() == "" || dr1[2].ToString() == " " || dr1[2].ToString() == "0")
                                command.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                command.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble((string.IsNullOrEmpty(dr1[2].ToString())) ? 0 : dr1[2]));

                            command.ExecuteNonQuery();
                        }
                    }
                }
                // The delete and the inserts are committed together.
                tx.Commit();
                return true;
            }
            catch (Exception ext)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ext, prgBar);
                // This uses the same "B2CS," tag as the older layout, so strError does not show
                // which layout failed.
                strError += "B2CS,";
                return false;
            }
        }

        /// <summary>
        /// Reads the b2csa sheet to choose a layout. A caption in F5 selects the percent layout.
        /// The called method's result is ignored and this method always returns true.
        /// </summary>
        public bool ImpGSTR1Ab2csa()
        {
            da = new OleDbDataAdapter("select * from [b2csa$] WHERE [F7] IS NOT NULL", con);
            da.TableMappings.Add("b2csa$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);

            // The percent caption is looked for in F5 here, where the b2cs check looks in F3.
            if (dbset.Tables[0].Select("F5 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1Ab2csaWithDP();
            }
            else
            {
                ImpGSTR1Ab2csaold();
            }
            return true;
        }

    }
}
