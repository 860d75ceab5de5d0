/*
 * Imports GST return worksheets from a spreadsheet into MySQL, one method per sheet, for GSTR-8,
 * GSTR-10 and GSTR-11. Every method follows the same path. It reads the sheet through `con` into
 * the shared `da` and `dbset` fields and finds or creates the 'Saved Data' header row for
 * `TPClientID` and `filingPeriod` on `cnGST`. Then, inside one transaction, it optionally clears
 * old detail rows and inserts one row per filled data row. On any exception the method rolls back,
 * logs through `Logger.DBError`, writes the sheet's label to `strError` and returns false.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows;
using MySql.Data.MySqlClient;
using EvviTo.Controls;

#endregion

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR8 Import

        /// <summary>
        /// Imports the "4 Amend" sheet into formgstr8tcsa under this client and period's saved
        /// GSTR-8 header. Returns false and sets strError to the sheet name if anything throws. The
        /// delete and the rows inserted before the failure are rolled back.
        /// </summary>
        public bool ImpGSTR84Amend()
        {
            // Declared outside the try so the catch can see it. It stays null when the failure
            // happens before `BeginTransaction`, such as while reading the sheet or finding the
            // header, and then nothing is rolled back.
            MySqlTransaction tx = null;
            try
            {
                // `da` and `dbset` are class fields that each import overwrites, so after any
                // import they hold only the last sheet read. The `$` suffix in brackets is how OLE
                // DB names a worksheet.
                da = new OleDbDataAdapter("select * from [4 Amend$]", con);
                // The code below reads the filled data by position through `Tables[0]`, not by
                // this mapped name.
                da.TableMappings.Add("4 Amend$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                // `cnGST` is shared by all imports. It is opened only when it is closed and is
                // never closed here, so it stays open for the next import.
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();
                var id = new object();
                // `month` is declared outside the row loop, so its value carries from one row to
                // the next when a row's column 1 is blank.
                var month = "";

                // `ExecuteScalar` returns the first column of the first row. The `order by` makes
                // this the lowest `Gstr8Id` when several saved headers exist for the client and
                // period. It returns null when there is none.
                cmd = new MySqlCommand(
                    "Select Gstr8Id from formgstr8 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr8Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                id = cmd.ExecuteScalar();

                // The header is looked up and created before the transaction starts. A header
                // inserted here therefore stays in place even when the row import later fails and
                // is rolled back.
                if (id == null)
                {
                    // Both statements are sent as one command. The INSERT returns no result set,
                    // so `ExecuteScalar` returns the value of `LAST_INSERT_ID()`, which is the key
                    // of the new header.
                    cmd = new MySqlCommand(
                        "Insert Into formgstr8 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }

                // The transaction covers only the optional delete and the row inserts, so a failed
                // sheet leaves the earlier detail rows as they were.
                tx = cnGST.BeginTransaction();
                // When `AppendON` is false the sheet replaces the existing rows. When it is true,
                // existing rows are kept and the sheet's rows are added beside them.
                if (AppendON == false)
                {
                    // Rows flagged 'U' in `ctlUploadFlag` are kept. The explicit `IS NULL` test is
                    // needed because `NULL <> 'U'` is not true in SQL, so rows with no flag would
                    // otherwise survive the delete.
                    cmd = new MySqlCommand(
                        "Delete from formgstr8tcsa  where Gstr8Id=@Gstr8Id" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr8Id", id);
                    cmd.ExecuteNonQuery();
                }


                // `IndexOf > 4` skips the first five rows of the `DataTable` (positions 0 to 4),
                // so data is read from position 5 onward.
                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 4)
                    {
                        // A fresh command is built for every row, and it is built before the
                        // blank-row check below.
                        cmd = new MySqlCommand(
                            "Insert Into formgstr8tcsa(Gstr8Id,OriginalRetPeriodTCS,OriginalGSTIN,RevisedGSTIN,SupplierGrossValueMade,SupplierGrossValueReturn,SupplierGrossValueMadeToUR,SupplierGrossValueReturnByUR,NetAmountForTCS,IGSTAmt,CGSTAmt,SGSTAmt,ActionTaken) values (@Gstr8Id,@OriginalRetPeriodTCS,@OriginalGSTIN,@RevisedGSTIN,@SupplierGrossValueMade,@SupplierGrossValueReturn,@SupplierGrossValueMadeToUR,@SupplierGrossValueReturnByUR,@NetAmountForTCS,@IGSTAmt,@CGSTAmt,@SGSTAmt,@ActionTaken);",
                            cnGST);
                        // A blank or DBNull cell in column 2 gives "" from `ToString`, so rows
                        // with no month text insert nothing.
                        if (r[2].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr8Id", id);

                            // This is true when column 2 begins with January, February or March,
                            // written in full or as the three-letter form, in any letter case.
                            var re = Regex.Matches(r[2].ToString(),
                                "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)",
                                RegexOptions.IgnoreCase);
                            // Picks the year part. For January to March rows it takes "20" plus
                            // the third '-' piece of column 1; for other months it takes the first
                            // piece. For example, "2018-01-19" with "February" gives "2019", and
                            // "2018-19" with "April" gives "2018". A January to March row whose
                            // column 1 has fewer than three pieces throws
                            // `IndexOutOfRangeException` and aborts the sheet.
                            if (!string.IsNullOrEmpty(r[1].ToString()))
                            {
                                if (re.Count > 0)
                                    month = "20" + r[1].ToString().Split('-')[2];
                                else
                                    month = r[1].ToString().Split('-')[0];
                            }

                            // Builds an MMYYYY period. Each month's abbreviated name under the
                            // current culture is upper-cased and tested as a prefix of column 2;
                            // the year 2017 only serves to make a valid `DateTime`. For example,
                            // "FEBRUARY" matches "FEB" at i = 2, giving "02" + "2019" = "022019".
                            // If no month matches, `mt` stays "" and an empty period is stored.
                            var mt = "";
                            var month_list = new DateTime(2017, 1, 1);
                            for (var i = 1; i <= 12; i++)
                            {
                                month_list = new DateTime(2017, i, 1);
                                if (r[2].ToString().ToUpper().StartsWith(month_list.ToString("MMM").ToUpper()))
                                {
                                    mt = i.ToString().PadLeft(2, '0') + month;
                                    break;
                                }
                            }

                            cmd.Parameters.AddWithValue("@OriginalRetPeriodTCS", mt);
                            // Both GSTINs are upper-cased and trimmed so that case and stray
                            // spaces in the sheet do not reach the table.
                            cmd.Parameters.AddWithValue("@OriginalGSTIN", r[3].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@RevisedGSTIN", r[4].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@SupplierGrossValueMade",
                                Convert.ToDouble(string.IsNullOrEmpty(r[5].ToString()) ? 0 : r[5]));
                            cmd.Parameters.AddWithValue("@SupplierGrossValueReturn",
                                Convert.ToDouble(string.IsNullOrEmpty(r[6].ToString()) ? 0 : r[6]));
                            cmd.Parameters.AddWithValue("@SupplierGrossValueMadeToUR",
                                Convert.ToDouble(string.IsNullOrEmpty(r[7].ToString()) ? 0 : r[7]));
                            cmd.Parameters.AddWithValue("@SupplierGrossValueReturnByUR",
                                Convert.ToDouble(string.IsNullOrEmpty(r[8].ToString()) ? 0 : r[8]));
                            cmd.Parameters.AddWithValue("@NetAmountForTCS",
                                Convert.ToDouble(string.IsNullOrEmpty(r[9].ToString()) ? 0 : r[9]));
                            cmd.Parameters.AddWithValue("@IGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[10].ToString()) ? 0 : r[10]));
                            cmd.Parameters.AddWithValue("@CGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[11].ToString()) ? 0 : r[11]));
                            cmd.Parameters.AddWithValue("@SGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[12].ToString()) ? 0 : r[12]));
                            // Column 13 is stored as upper-cased, trimmed text, and "" when the
                            // cell is blank.
                            cmd.Parameters.AddWithValue("@ActionTaken", r[13].ToString().ToUpper().Trim());

                            cmd.ExecuteNonQuery();
                        }
                    }
                // The commit is reached only when the delete and every insert succeeded.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from `Rollback` itself are swallowed, so logging, setting `strError` and
                // returning false still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // `strError` is overwritten, not appended to. It holds the label of this sheet,
                // followed by a comma.
                strError = "4 Amend,";
                return false;
            }
        }

        /// <summary>
        /// Imports the "Suppliers Master" sheet by writing client-and-GSTIN rows straight into the
        /// `formgstr8` header table, under the `Gstr8Id` found or created below. It returns false
        /// and sets `strError` on any exception.
        /// </summary>
        public bool ImpGSTR8SuppliersMaster()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [Suppliers Master$]", con);
                da.TableMappings.Add("Suppliers Master$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();

                cmd = new MySqlCommand(
                    "Select Gstr8Id from formgstr8 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr8Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var id = cmd.ExecuteScalar();

                if (id == null)
                {
                    cmd = new MySqlCommand(
                        "Insert Into formgstr8 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }

                // The header lookup or insert above runs before this transaction, as in the other
                // imports.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Unlike the other deletes, this one has no `ctlUploadFlag` filter. It removes
                    // every `formgstr8` row carrying this id, including the header row found or
                    // created above. The inserts that follow add rows with that same `Gstr8Id`.
                    cmd = new MySqlCommand("Delete from formgstr8  where Gstr8Id=@Gstr8Id", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr8Id", id);
                    cmd.ExecuteNonQuery();
                }

                // `> 3` skips four leading rows, one fewer than the other sheets in this file.
                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 3)
                    {
                        cmd =
                            new MySqlCommand(
                                "Insert Into formgstr8 (Gstr8Id,ClientId,GSTIN) values (@Gstr8Id,@ClientId,@GSTIN);",
                                cnGST);
                        // Rows with a blank column 1 are skipped, which ends the import quietly at
                        // trailing empty rows.
                        if (r[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr8Id", id);
                            // `Convert.ToInt32` parses the cell's text. "12" gives 12, while text
                            // such as "12.5" or a name throws `FormatException` and rolls back the
                            // sheet.
                            cmd.Parameters.AddWithValue("@ClientId", Convert.ToInt32(r[1].ToString()));
                            cmd.Parameters.AddWithValue("@GSTIN", r[2].ToString().ToUpper().Trim());

                            cmd.ExecuteNonQuery();
                        }
                    }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Suppliers Master,";
                return false;
            }
        }

        #endregion

        #region GSTR10 Import

        /// <summary>
        /// Imports the "Invoice_Available" sheet into `formgstr10invoice` under this client and
        /// period's saved GSTR-10 header, creating the header if none exists. It returns false and
        /// sets `strError` on any exception.
        /// </summary>
        public bool ImpGSTR10Invoice_Available()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [Invoice_Available$]", con);
                da.TableMappings.Add("Invoice_Available$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();

                // The same find-or-create header step as in the GSTR-8 imports, here against
                // `formgstr10` and `Gstr10Id`. The lowest matching id wins.
                cmd = new MySqlCommand(
                    "Select Gstr10Id from formgstr10 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr10Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var id = cmd.ExecuteScalar();

                if (id == null)
                {
                    cmd = new MySqlCommand(
                        "Insert Into formgstr10 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // This replace-mode delete keeps rows flagged 'U' and deletes rows whose flag
                    // is NULL.
                    cmd = new MySqlCommand(
                        "Delete from formgstr10invoice where Gstr10Id=@Gstr10Id" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr10Id", id);
                    cmd.ExecuteNonQuery();
                }

                // Data starts at position 5 of the `DataTable`, as in "4 Amend".
                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 4)
                    {
                        cmd = new MySqlCommand(
                            "Insert Into formgstr10invoice (Gstr10Id,GstinDeductor,SupInvNum,SupInvDate,GoodsType,Description,UQC,Qty,Value,Cgst,Sgst,Igst,CessTax) values (@Gstr10Id,@GstinDeductor,@SupInvNum,@SupInvDate,@GoodsType,@Description,@UQC,@Qty,@Value,@Cgst,@Sgst,@Igst,@CessTax);",
                            cnGST);
                        // A row is taken only when column 1 is filled and columns 2 and 3 do not
                        // hold the caption text. This skips a caption row that repeats inside the
                        // data area.
                        if (r[1].ToString() != "" &&
                            r[2].ToString() != "Registration Number under CX/VAT of Supplier" &&
                            r[3].ToString() != "Trade Name/Legal Name")
                        {
                            cmd.Parameters.AddWithValue("@Gstr10Id", id);
                            cmd.Parameters.AddWithValue("@GstinDeductor", r[1].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@SupInvNum", r[4].ToString().ToUpper().Trim());
                            // The date is read in one of three ways. Text containing '/' or '-'
                            // goes through `Convert.ToDateTime` under the current culture, so
                            // "05/03/2019" is 5 March or 3 May depending on that culture. A blank
                            // cell passes null as the value. Anything else is taken as an OLE
                            // Automation serial day, so 43466 gives 1 January 2019. Text that fits
                            // none of these throws and rolls back the sheet.
                            if (r[5].ToString().Contains("/") || r[5].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@SupInvDate", Convert.ToDateTime(r[5]));
                            else if (string.IsNullOrEmpty(r[5].ToString()))
                                cmd.Parameters.AddWithValue("@SupInvDate", null);
                            else
                                cmd.Parameters.AddWithValue("@SupInvDate",
                                    DateTime.FromOADate(Convert.ToDouble(r[5].ToString())));
                            cmd.Parameters.AddWithValue("@GoodsType", r[6].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@Description", r[7].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@UQC", r[8].ToString().ToUpper().Trim());
                            // `Qty` through `CessTax` are passed as the raw cell object, or as int
                            // 0 for a blank cell, with no conversion. The parameter type is
                            // whatever the sheet reader produced for that cell.
                            cmd.Parameters.AddWithValue("@Qty", string.IsNullOrEmpty(r[9].ToString()) ? 0 : r[9]);
                            cmd.Parameters.AddWithValue("@Value", string.IsNullOrEmpty(r[10].ToString()) ? 0 : r[10]);
                            cmd.Parameters.AddWithValue("@Cgst", string.IsNullOrEmpty(r[11].ToString()) ? 0 : r[11]);
                            cmd.Parameters.AddWithValue("@Sgst", string.IsNullOrEmpty(r[12].ToString()) ? 0 : r[12]);
                            cmd.Parameters.AddWithValue("@Igst", string.IsNullOrEmpty(r[13].ToString()) ? 0 : r[13]);
                            cmd.Parameters.AddWithValue("@CessTax", string.IsNullOrEmpty(r[14].ToString()) ? 0 : r[14]);
                            cmd.ExecuteNonQuery();
                        }
                    }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Invoice Available,";
                return false;
            }
        }


        /// <summary>
        /// Imports the "Inv_ Not_Avail (with GSTIN)" sheet into `formgstr10document` under the
        /// saved GSTR-10 header, creating the header if needed. It returns false and sets
        /// `strError` on any exception.
        /// </summary>
        public bool ImpGSTR10Inv_Not_AvailwithGSTIN()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [Inv_ Not_Avail (with GSTIN)$]", con);
                da.TableMappings.Add("Inv_ Not_Avail (with GSTIN)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();

                cmd = new MySqlCommand(
                    "Select Gstr10Id from formgstr10 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr10Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var id = cmd.ExecuteScalar();

                if (id == null)
                {
                    cmd = new MySqlCommand(
                        "Insert Into formgstr10 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Clears this header's document rows in replace mode, except rows flagged 'U'.
                    cmd = new MySqlCommand(
                        "Delete from formgstr10document  where Gstr10Id=@Gstr10Id" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr10Id", id);
                    cmd.ExecuteNonQuery();
                }

                // The blank test on column 1 is part of the loop condition here, so a blank row
                // does not even build a command.
                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 4 && r[1].ToString() != "")
                    {
                        cmd = new MySqlCommand(
                            "Insert Into formgstr10document (Gstr10Id,GstinDeductor,CEVat,GoodsType,Description,UQC,Qty,Value,CGSTTax,SGSTTax,IGSTTax,CessTax) values (@Gstr10Id,@GstinDeductor,@CEVat,@GoodsType,@Description,@UQC,@Qty,@Value,@CGSTTax,@SGSTTax,@IGSTTax,@CessTax);",
                            cnGST);
                        // Skips a repeated caption row, recognised by the caption text in column
                        // 3.
                        if (r[3].ToString() != "Trade Name/Legal Name")
                        {
                            cmd.Parameters.AddWithValue("@Gstr10Id", id);
                            cmd.Parameters.AddWithValue("@GstinDeductor", r[1].ToString().ToUpper().Trim());
                            // A blank cell gives 0. A fractional number is rounded to the nearest
                            // whole value, with ties going to the even value, so 12.5 becomes 12
                            // and 13.5 becomes 14. Text with letters throws `FormatException`.
                            cmd.Parameters.AddWithValue("@CEVat",
                                Convert.ToInt64(string.IsNullOrEmpty(r[2].ToString()) ? 0 : r[2]));
                            cmd.Parameters.AddWithValue("@GoodsType", r[4].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@Description", r[5].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@UQC", r[6].ToString().ToUpper().Trim());
                            // As in the invoice sheet, the amounts pass through as raw cell
                            // objects, with 0 for blank cells.
                            cmd.Parameters.AddWithValue("@Qty", string.IsNullOrEmpty(r[7].ToString()) ? 0 : r[7]);
                            cmd.Parameters.AddWithValue("@Value", string.IsNullOrEmpty(r[8].ToString()) ? 0 : r[8]);
                            cmd.Parameters.AddWithValue("@CGSTTax", string.IsNullOrEmpty(r[9].ToString()) ? 0 : r[9]);
                            cmd.Parameters.AddWithValue("@SGSTTax", string.IsNullOrEmpty(r[10].ToString()) ? 0 : r[10]);
                            cmd.Parameters.AddWithValue("@IGSTTax", string.IsNullOrEmpty(r[11].ToString()) ? 0 : r[11]);
                            cmd.Parameters.AddWithValue("@CessTax", string.IsNullOrEmpty(r[12].ToString()) ? 0 : r[12]);
                            cmd.ExecuteNonQuery();
                        }
                    }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Invoice Not Available With GSTIN,";
                return false;
            }
        }


        /// <summary>
        /// Imports the "Inv_Not_Avail (Without GSTIN)" sheet into `formgstr10itemsummary` under the
        /// saved GSTR-10 header, creating the header if needed. It returns false and sets
        /// `strError` on any exception.
        /// </summary>
        public bool ImpGSTR10Inv_Not_AvailWithoutGSTIN()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [Inv_Not_Avail (Without GSTIN)$]", con);
                da.TableMappings.Add("Inv_Not_Avail (Without GSTIN)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();

                cmd = new MySqlCommand(
                    "Select Gstr10Id from formgstr10 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr10Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var id = cmd.ExecuteScalar();

                if (id == null)
                {
                    cmd = new MySqlCommand(
                        "Insert Into formgstr10 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // The replace-mode delete keeps rows flagged 'U', matching the other GSTR-10
                    // sheets.
                    cmd = new MySqlCommand(
                        "Delete from formgstr10itemsummary  where Gstr10Id=@Gstr10Id" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr10Id", id);
                    cmd.ExecuteNonQuery();
                }

                // There is no caption-text check on this sheet. Every row past position 4 with
                // column 1 filled is inserted.
                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 4 && r[1].ToString() != "")
                    {
                        cmd = new MySqlCommand(
                            "Insert Into formgstr10itemsummary (Gstr10Id,SerialNo,GoodsType,Description,UQC,Qty,Value,CGSTTax,SGSTTax,IGSTTax,CessTax) values (@Gstr10Id,@SerialNo,@GoodsType,@Description,@UQC,@Qty,@Value,@CGSTTax,@SGSTTax,@IGSTTax,@CessTax);",
                            cnGST);

                        cmd.Parameters.AddWithValue("@Gstr10Id", id);
                        // Column 1 becomes the serial number through `Convert.ToInt64`, so it must
                        // hold a whole number or numeric text. Otherwise the sheet is rolled back.
                        cmd.Parameters.AddWithValue("@SerialNo",
                            Convert.ToInt64(string.IsNullOrEmpty(r[1].ToString()) ? 0 : r[1]));
                        // Columns 2 to 4 hold the text fields. They are upper-cased and trimmed
                        // like the other text columns in this file.
                        cmd.Parameters.AddWithValue("@GoodsType", r[2].ToString().ToUpper().Trim());
                        cmd.Parameters.AddWithValue("@Description", r[3].ToString().ToUpper().Trim());
                        cmd.Parameters.AddWithValue("@UQC", r[4].ToString().ToUpper().Trim());
                        cmd.Parameters.AddWithValue("@Qty", string.IsNullOrEmpty(r[5].ToString()) ? 0 : r[5]);
                        cmd.Parameters.AddWithValue("@Value", string.IsNullOrEmpty(r[6].ToString()) ? 0 : r[6]);
                        cmd.Parameters.AddWithValue("@CGSTTax", string.IsNullOrEmpty(r[7].ToString()) ? 0 : r[7]);
                        cmd.Parameters.AddWithValue("@SGSTTax", string.IsNullOrEmpty(r[8].ToString()) ? 0 : r[8]);
                        cmd.Parameters.AddWithValue("@IGSTTax", string.IsNullOrEmpty(r[9].ToString()) ? 0 : r[9]);
                        cmd.Parameters.AddWithValue("@CessTax", string.IsNullOrEmpty(r[10].ToString()) ? 0 : r[10]);
                        cmd.ExecuteNonQuery();
                    }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Invoice Not Available Without GSTIN,";
                return false;
            }
        }

        #endregion

        #region GSTR11 Import

        /// <summary>
        /// Imports sheet "3A" into `formgstr113A` under this client and period's saved GSTR-11
        /// header, creating the header if none exists. It returns false and sets `strError` on any
        /// exception.
        /// </summary>
        public bool ImpGSTR113A()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [3A$]", con);
                da.TableMappings.Add("3A$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();

                // The same find-or-create step against `formgstr11`. The lowest `Gstr11Id` for the
                // client, period and 'Saved Data' is used.
                cmd = new MySqlCommand(
                    "Select Gstr11Id from formgstr11 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr11Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var id = cmd.ExecuteScalar();

                if (id == null)
                {
                    cmd = new MySqlCommand(
                        "Insert Into formgstr11 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode clears this header's 3A rows, except those flagged 'U'.
                    cmd = new MySqlCommand(
                        "Delete from formgstr113A  where Gstr11Id=@Gstr11Id" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr11Id", id);
                    cmd.ExecuteNonQuery();
                }

                // Data starts at position 5 of the `DataTable`.
                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 4)
                    {
                        cmd = new MySqlCommand(
                            "Insert Into formgstr113A (Gstr11Id,Originalmonth,OriginalGSTIN,OriginalAmountDeducted,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt) values (@Gstr11Id,@Originalmonth,@OriginalGSTIN,@OriginalAmountDeducted,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt);",
                            cnGST);
                        // Column 1 decides whether the row is imported, but its value is not
                        // stored.
                        if (r[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr11Id", id);
                            // The original month is stored as trimmed text as it appears in the
                            // sheet, with no month-name parsing as in "4 Amend".
                            cmd.Parameters.AddWithValue("@Originalmonth", r[2].ToString().Trim());
                            cmd.Parameters.AddWithValue("@OriginalGSTIN", r[3].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@OriginalAmountDeducted",
                                Convert.ToDouble(string.IsNullOrEmpty(r[4].ToString()) ? 0 : r[4]));
                            cmd.Parameters.AddWithValue("@GSTIN", r[5].ToString().ToUpper().Trim());
                            // The amounts come from columns 4 and 7 through 10. Column 6 is not
                            // read by this mapping.
                            cmd.Parameters.AddWithValue("@AmountDeducted",
                                Convert.ToDouble(string.IsNullOrEmpty(r[7].ToString()) ? 0 : r[7]));
                            cmd.Parameters.AddWithValue("@IGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[8].ToString()) ? 0 : r[8]));
                            cmd.Parameters.AddWithValue("@CGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[9].ToString()) ? 0 : r[9]));
                            cmd.Parameters.AddWithValue("@SGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[10].ToString()) ? 0 : r[10]));

                            // One insert per qualifying row, all inside the transaction begun
                            // above.
                            cmd.ExecuteNonQuery();
                        }
                    }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "3A,";
                return false;
            }
        }

        /// <summary>
        /// Imports sheet "3B" into `formgstr113B`. It uses the same column layout, filters and
        /// find-or-create header step as "3A", but a different target table and error label. It
        /// returns false and sets `strError` on any exception.
        /// </summary>
        public bool ImpGSTR113B()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [3B$]", con);
                da.TableMappings.Add("3B$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                var dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                var cmd = new MySqlCommand();

                cmd = new MySqlCommand(
                    "Select Gstr11Id from formgstr11 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr11Id",
                    cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var id = cmd.ExecuteScalar();

                if (id == null)
                {
                    cmd = new MySqlCommand(
                        "Insert Into formgstr11 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()",
                        cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode clears this header's 3B rows, except those flagged 'U'.
                    cmd = new MySqlCommand(
                        "Delete from formgstr113B  where Gstr11Id=@Gstr11Id" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr11Id", id);
                    cmd.ExecuteNonQuery();
                }


                foreach (DataRow r in dt.Rows)
                    if (dt.Rows.IndexOf(r) > 4)
                    {
                        cmd = new MySqlCommand(
                            "Insert Into formgstr113B (Gstr11Id,Originalmonth,OriginalGSTIN,OriginalAmountDeducted,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt) values (@Gstr11Id,@Originalmonth,@OriginalGSTIN,@OriginalAmountDeducted,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt);",
                            cnGST);
                        // As in 3A, a blank column 1 skips the row, and the column itself is not
                        // stored.
                        if (r[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr11Id", id);
                            cmd.Parameters.AddWithValue("@Originalmonth", r[2].ToString().Trim());
                            cmd.Parameters.AddWithValue("@OriginalGSTIN", r[3].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@OriginalAmountDeducted",
                                Convert.ToDouble(string.IsNullOrEmpty(r[4].ToString()) ? 0 : r[4]));
                            cmd.Parameters.AddWithValue("@GSTIN", r[5].ToString().ToUpper().Trim());
                            // `AmountDeducted` is read from column 7, and column 6 is not read,
                            // the same mapping as in 3A.
                            cmd.Parameters.AddWithValue("@AmountDeducted",
                                Convert.ToDouble(string.IsNullOrEmpty(r[7].ToString()) ? 0 : r[7]));
                            cmd.Parameters.AddWithValue("@IGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[8].ToString()) ? 0 : r[8]));
                            cmd.Parameters.AddWithValue("@CGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[9].ToString()) ? 0 : r[9]));
                            cmd.Parameters.AddWithValue("@SGSTAmt",
                                Convert.ToDouble(string.IsNullOrEmpty(r[10].ToString()) ? 0 : r[10]));

                            cmd.ExecuteNonQuery();
                        }
                    }

                // All 3B rows become visible together only when this commit is reached.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "3B,";
                return false;
            }
        }


        #endregion
    }
}
