/*
 * Imports the b2cla and b2cs sheets of a workbook, read through the OleDb connection con, into the
 * formgstr1b2clainv and formgstr1b2csinv tables over the MySQL connection cnGST. It groups the
 * sheet rows and writes one summed row per group. Each import method finds or creates the
 * FormGstr1 header row for TPClientID and filingPeriod, then opens a transaction, clears earlier
 * rows unless AppendON is set, and reloads what remains so that groups already covered are
 * skipped. Taxable value and cess are summed per rate from a typed copy of each group's rows, and
 * tax amounts are derived from that rate. The instance members da, dbset, dblRate and
 * dblTaxableVal are overwritten by every call, so calls must not overlap.
 */
using System;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Windows;
using System.Data;
using System.Linq;
using System.ComponentModel;
using EvviTo.Controls;
using System.Security.Cryptography;
using Syncfusion.XlsIO;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the B2CLA sheet in the layout without a differential-percent column: F7 is the
        /// rate, F8 the taxable value, F9 the cess and F10 the e-commerce GSTIN. It returns false
        /// and appends "B2CLA," to strError on any exception, and rows inserted before the failure
        /// are rolled back, as is the delete.
        /// </summary>
        public bool ImpGSTR1b2claold()
        {
           

            // tx stays null until the transaction begins, so the catch block rolls back only when
            // there is a transaction. A failure while reading the sheet or finding the header row
            // reaches the catch with nothing to undo.
            MySqlTransaction tx = null;
            try
            {
                // The sheet is read with positional column names F1, F2 and so on. Rows with an
                // empty F5 are dropped, and the rest come ordered by F4, the invoice number. The
                // line numbering below relies on that order.
                da = new OleDbDataAdapter("select * from [b2cla$] WHERE [F5] IS NOT NULL  order by [F4]", con);
               
                da.TableMappings.Add("b2cla$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                DataTable Tsum = dbset.Tables[0];
                // Drops rows with no F3 and the caption row whose F3 holds the column title, so
                // neither reaches the grouping below.
                Tsum.DefaultView.RowFilter = "F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'";
                DataTable Foundtbl = Tsum.DefaultView.ToTable();


                // cnGST is opened only when it is closed, and it is left open after the import.
                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

              
                object Gstr1Id;
                string Old_InvoiceNum = "";
                int ldblLineNo = 1;

                // ExecuteScalar returns the first column of the first row, so when several saved
                // non-GSTR1A rows exist for the client and period, the lowest Gstr1Id is used. It
                // returns null when none match.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    // When no header row exists, one is created with zero turnovers and blank
                    // version, hash and mode. The trailing LAST_INSERT_ID makes ExecuteScalar
                    // return the new key. This insert runs before the transaction begins, so a
                    // later rollback does not remove it.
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

                    Gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append, earlier B2CLA rows of this return are removed, except those
                // whose ctlUploadFlag is 'U'. Those kept rows then appear in obj and stop the
                // sheet from inserting the same POS and invoice number again.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2clainv " +
                      " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                // The existing rows are read after the delete. In replace mode obj therefore holds
                // only the kept 'U' rows, and in append mode every earlier row. It serves only the
                // duplicate check below.
                string qry = "Select * from formgstr1b2clainv " +

                              " where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(qry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                DataTable obj = new DataTable("formgstr1b2clainv");

                adp.Fill(obj);
                DataView vw = Foundtbl.DefaultView;

                // Produces one distinct row per combination of original invoice number and date,
                // POS, invoice number, invoice date, invoice value and e-commerce GSTIN. Rate,
                // taxable value and cess are left out, so all rate lines of one invoice fall into
                // one group. ToTable keeps the first-seen order, which follows the F4 order of the
                // query.
                DataTable Foundview = Foundtbl.DefaultView.ToTable(true, new string[] { "F1", "F2","F3", "F4", "F5", "F6", "F10" ,  });

                vw.Sort = "F7 Asc";
                double Cess = 0;
                foreach (DataRow drow in Foundview.Rows)
                {

                    dblRate = "";
                    dblTaxableVal = 0;
                    Cess = 0;

                    if (Old_InvoiceNum.ToString().Trim() != drow[3].ToString().Trim())
                    {
                        ldblLineNo = 0;
                    }

                    Old_InvoiceNum = drow[3].ToString().Trim();
                    DataRow[] dr1;
                    DataRow[] Invdr;
                    // Text columns are compared as quoted strings. IsNull on F6 and F10 makes an
                    // empty invoice value or e-commerce GSTIN match the blank value coming from
                    // the distinct row.
                    string filter = "F1= '" + drow[0] + "' AND F2= '" + drow[1] + "' AND F3= '" + drow[2] + "' AND F4= '" + drow[3] + "' AND F5= '" + drow[4] + "' AND Isnull(F6,'')= '" + drow[5] + "' AND IsNull(F10,'')= '" + drow[6].ToString() + "'";
                    dr1 = Foundtbl.Select(filter, "F7 Asc");

                    // Clone copies only the schema. F7 to F9 are retyped to Double before any row
                    // is imported, so Compute can sum them and a filter such as F7=18 compares
                    // numbers rather than text. Cell values are converted as each row is imported.
                    var test = Foundtbl.Clone();
                    test.Columns["F7"].DataType = typeof(Double);
                    test.Columns["F8"].DataType = typeof(Double);
                    test.Columns["F9"].DataType = typeof(Double);

                    foreach (DataRow dr in dr1)
                        test.ImportRow(dr);
                    foreach (DataRow dr in dr1)
                    {
                        // Only the first row of each run of equal rates is inserted. dr1 is
                        // selected in F7 order, so all rows of one rate form a single run.
                        if (dblRate != dr[6].ToString())
                        {
                            // The POS text is left-padded to two characters and cut to its first
                            // two, so "7" becomes "07", and is matched together with the invoice
                            // number. The check ignores rate, so one existing row blocks every
                            // rate line of that invoice. dblRate is then left unchanged, and each
                            // further row repeats the lookup.
                            Invdr = obj.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[3].ToString() + "'");

                            if (Invdr.Length == 0)
                            {

                                ldblLineNo++;
                                dblRate = dr[6].ToString();
                                Cess = 0;
                                dblTaxableVal = 0;

                                // Compute sums F8 over the rows of this group whose rate equals
                                // the current one, and returns DBNull when there is no value,
                                // which leaves the total at 0. Example: two rows at rate 18 with
                                // taxable values 100 and 50 and cess 1 and 2 give a taxable value
                                // of 150 and a cess of 3.
                                if (!Convert.IsDBNull(test.Compute("Sum(F8)", "F7=" + dr[6].ToString())))
                                {
                                    dblTaxableVal = (double)test.Compute("Sum(F8)", "F7=" + dr[6].ToString());
                                }
                                if (!Convert.IsDBNull(test.Compute("Sum(F9)", "F7=" + dr[6].ToString())))
                                {
                                    Cess = (double)test.Compute("Sum(F9)", "F7=" + dr[6].ToString());
                                }

                                cmd = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                //------InvoiceNumber----//
                                cmd.Parameters.AddWithValue("@OriginalInvoiceNum", dr[0].ToString().Trim());
                                //------Date----//
                                if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[1]));
                                }
                                else if (string.IsNullOrEmpty(dr[1].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr[1]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));
                                }

                                //------InvoiceNumber----//
                                cmd.Parameters.AddWithValue("@InvoiceNum", dr[3].ToString().Trim());

                                //-------InvoiceDate----//

                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    // The invoice date follows the same three cases as the
                                    // original date.
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr[4]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }

                                //--------InvoiceValue---//
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                                cmd.Parameters.AddWithValue("@EcomCTIN", dr[9].ToString().Trim());
                                //----------POS-------//
                                if (dr[2].ToString() != "")
                                {
                                    // Only the part before the first hyphen is kept and padded to
                                    // two characters, so "7-Name" is stored as "07".
                                    cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Split('-')[0].PadLeft(2, '0').Trim());
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@POS", "");
                                }

                                // A rate cell that reads as empty is stored as "0". The rate is
                                // sent as text and converted to a number only for the tax amount.
                                if (dr[6].ToString() != "")
                                {
                                    dblRate = dr[6].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@LineNo", ldblLineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // B2CLA rows carry integrated tax only: rate 18 on a taxable value
                                // of 150 gives 18 × 150 / 100 = 27.
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate)) * dblTaxableVal / 100);
                                cmd.Parameters.AddWithValue("@InvCessAmt", Cess);
                                cmd.ExecuteNonQuery();

                            }
                        }
                    }
                }
                // True is returned only after every group has been written and committed.
                tx.Commit();
                return true;
            }
            catch (Exception sErr)
            {
                // An error during rollback is swallowed, so the original error is still logged and
                // recorded in strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(sErr, prgBar);
                strError = strError + "B2CLA,";
                return false;
            }
        }
        /// <summary>
        /// Imports the B2CLA sheet in the layout with a differential-percent column: F7 holds the
        /// percent, F8 the rate, F9 the taxable value, F10 the cess and F11 the e-commerce GSTIN.
        /// Reading, header lookup, grouping, line numbering, duplicate checks and failure handling
        /// work as in ImpGSTR1b2claold, with every column index after F6 shifted by one. Each
        /// inserted row also stores the percent and scales its integrated tax by it. On failure it
        /// returns false and appends "B2CLA,", as the other layout does.
        /// </summary>
        public bool ImpGSTR1b2claWithDP()
        {


            MySqlTransaction tx = null;
            try
            {
                // Reads the same sheet with the same F5 filter and F4 ordering as the layout
                // without a percent column.
                da = new OleDbDataAdapter("select * from [b2cla$] WHERE [F5] IS NOT NULL  order by [F4]", con);
                da.TableMappings.Add("b2cla$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                DataTable Tsum = dbset.Tables[0];
                Tsum.DefaultView.RowFilter = "F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'";
                DataTable Foundtbl = Tsum.DefaultView.ToTable();


                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();


                object Gstr1Id;
                string Old_InvoiceNum = "";
                int ldblLineNo = 1;

                // Finds or creates the FormGstr1 header row exactly as the other layout does,
                // outside the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();

                if (Gstr1Id == null)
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

                    Gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append, rows not flagged 'U' are deleted inside the transaction, so a
                // failure later in the import restores them.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2clainv " +
                      " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string qry = "Select * from formgstr1b2clainv " +

                              " where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(qry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                DataTable obj = new DataTable("formgstr1b2clainv");

                adp.Fill(obj);
                DataView vw = Foundtbl.DefaultView;
                // The percent column F7 is not part of the key. Rows of one invoice that differ
                // only in percent therefore share a group, and each inserted rate line takes the
                // percent of the first row met for that rate.
                DataTable Foundview = Foundtbl.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F11" });
                vw.Sort = "F8 Asc";
                double Cess = 0;
                foreach (DataRow drow in Foundview.Rows)
                {

                    dblRate = "";
                    dblTaxableVal = 0;
                    Cess = 0;

                    if (Old_InvoiceNum.ToString().Trim() != drow[3].ToString().Trim())
                    {
                        ldblLineNo = 0;
                    }

                    Old_InvoiceNum = drow[3].ToString().Trim();
                    DataRow[] dr1;
                    DataRow[] Invdr;
                    string filter = "F1= '" + drow[0] + "' AND F2= '" + drow[1] + "' AND F3= '" + drow[2] + "' AND F4= '" + drow[3] + "' AND F5= '" + drow[4] + "' AND Isnull(F6,'')= '" + drow[5] + "' AND IsNull(F11,'')= '" + drow[6].ToString() + "'";
                    // The group's rows are taken in F8 order so that equal rates form one run,
                    // which the test on dblRate below needs.
                    dr1 = Foundtbl.Select(filter, "F8 Asc");
                    // F8 to F10 are retyped to Double so that rate filters compare numbers and
                    // Compute can add the taxable values and cess.
                    var test = Foundtbl.Clone();
                    test.Columns["F8"].DataType = typeof(Double);
                    test.Columns["F9"].DataType = typeof(Double);
                    test.Columns["F10"].DataType = typeof(Double);
                    foreach (DataRow dr in dr1)
                        test.ImportRow(dr);
                    foreach (DataRow dr in dr1)
                    {

                        // Only the first row of each run of equal rates leads to an insert; dr[7]
                        // is the rate in this layout.
                        if (dblRate != dr[7].ToString())
                        {
                            Invdr = obj.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[3].ToString() + "'");
                            if (Invdr.Length == 0)
                            {
                                ldblLineNo++;
                                dblRate = dr[7].ToString();
                                dblTaxableVal = 0;
                                Cess = 0;
                                // Sums F9 as the taxable value and F10 as the cess over the
                                // group's rows whose F8 equals the current rate. DBNull leaves
                                // each total at 0.
                                if (!Convert.IsDBNull(test.Compute("Sum(F9)", "F8=" + dr[7].ToString())))
                                {
                                    dblTaxableVal = (double)test.Compute("Sum(F9)", "F8=" + dr[7].ToString());
                                }
                                if (!Convert.IsDBNull(test.Compute("Sum(F10)", "F8=" + dr[7].ToString())))
                                {
                                    Cess = (double)test.Compute("Sum(F10)", "F8=" + dr[7].ToString());
                                }

                                cmd = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                //------InvoiceNumber----//
                                cmd.Parameters.AddWithValue("@OriginalInvoiceNum", dr[0].ToString().Trim());
                                //------Date----//
                                if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[1]));
                                }
                                else if (string.IsNullOrEmpty(dr[1].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr[1]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));
                                }

                                //------InvoiceNumber----//
                                cmd.Parameters.AddWithValue("@InvoiceNum", dr[3].ToString().Trim());

                                //-------InvoiceDate----//

                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr[4]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }

                                //--------InvoiceValue---//
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                                // In this layout the e-commerce GSTIN comes from F11.
                                cmd.Parameters.AddWithValue("@EcomCTIN", dr[10].ToString().Trim());
                                //----------POS-------//
                                if (dr[2].ToString() != "")
                                {
                                    // POS is not split on the hyphen here. The trimmed text is
                                    // padded and its first two characters are kept, so "7" becomes
                                    // "07" and "07-Name" becomes "07".
                                    cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@POS", "");
                                }


                                if (dr[7].ToString() != "")
                                {
                                    dblRate = dr[7].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@LineNo", ldblLineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                              
                                // A percent that is blank, a single space or "0" counts as a
                                // factor of 1; any other value multiplies the tax as given.
                                // Example: rate 18, taxable value 1000 and percent 0.65 give 18 ×
                                // 1000 / 100 × 0.65 = 117.
                                double dblApplicablePct = (dr[6].ToString() == "" || dr[6].ToString() == " " || dr[6].ToString() == "0") ? 1 : Convert.ToDouble(dr[6]);
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate)) * dblTaxableVal / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@InvCessAmt", Cess);

                                // The same three blank forms store null in DifferentialPercent;
                                // otherwise the cell is stored as a number.
                                if (dr[6].ToString() == "" || dr[6].ToString() == " " || dr[6].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                                }
                                
                                cmd.ExecuteNonQuery();


                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception sErr)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(sErr, prgBar);
                strError = strError + "B2CLA,";
                return false;
            }
        }

        /// <summary>
        /// Chooses the B2CS import by layout. When any row with a non-null F4 has the caption
        /// 'Applicable % of Tax Rate' in F3, the differential-percent import runs; otherwise
        /// ImpGSTR1b2csold runs. The chosen method's result is not passed on: true is returned in
        /// every case, and a failed import shows only in strError. An error while reading the sheet
        /// here is not caught and reaches the caller.
        /// </summary>
        public bool ImpGSTR1b2cs()
        {
            

            da = new OleDbDataAdapter("select * from [b2cs$] WHERE [F4] IS NOT NULL", con);
           
            da.TableMappings.Add("b2cs$", "TestTable");
            dbset = new System.Data.DataSet();
            da.Fill(dbset);
            DataTable dt = dbset.Tables[0];
            DataRow[] firsttask = dt.Select("F3 = 'Applicable % of Tax Rate'");
            if (firsttask.Length != 0)
            {
                ImpGSTR1b2csWithDP();
            }
            else
            {
                ImpGSTR1b2csold();
            }

            return true;
        }
        /// <summary>
        /// Imports the B2CS sheet in the layout without a percent column: F2 is the place of
        /// supply, F3 the rate, F4 the taxable value, F5 the cess and F6 the e-commerce GSTIN. One
        /// row is written per distinct place of supply and rate. It carries the summed taxable
        /// value and cess, and the tax is split into central and state halves or kept as integrated
        /// tax by comparing the POS with the filer's GSTIN. On failure it returns false and appends
        /// "B2CS,".
        /// </summary>
        public bool ImpGSTR1b2csold()
        {
            MySqlTransaction tx = null;
            try
            {

                // Rows need a non-blank taxable value and POS. The caption row is excluded by the
                // prefix of its F2 text.
                da = new OleDbDataAdapter("select * from [b2cs$] WHERE TRIM(F4) IS NOT NULL AND (TRIM(F2) IS NOT NULL AND [F2] Not like 'Place Of Supply%')", con);

                da.TableMappings.Add("b2cs$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);

                DataTable dtb2csdata = dbset.Tables[0];

                // Only F2 is trimmed, in place, so that the grouping filter below, which trims its
                // key values, also matches cells typed with surrounding spaces.
                var columnnames = (from c in dtb2csdata.Columns.Cast<DataColumn>()
                                   where c.ColumnName == "F2"
                                   select c).ToArray();

                
              




                foreach (DataRow darow in dtb2csdata.Rows)
                {
                    foreach (DataColumn dacol in columnnames)
                    {
                        darow.SetField(dacol, darow.Field<string>(dacol).Trim());
                    }
                }

                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();

                // Finds or creates the FormGstr1 header row the same way as the B2CLA imports,
                // outside the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();

                if (Gstr1Id == null)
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

                    Gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append, B2CS rows not flagged 'U' are deleted, and the reload below then
                // holds only the flagged rows.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2csinv " +
                      " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }


                string qry = "Select * from formgstr1b2csinv " +

                             " where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(qry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                DataTable dtformB2CSinv = new DataTable("formgstr1b2csinv");

                adp.Fill(dtformB2CSinv);
                // Produces one group per distinct place of supply and rate. F6 is not in the key,
                // so rows with the same POS and rate but different e-commerce GSTINs are summed
                // into one row that carries the GSTIN and e-commerce type of its first row.
                DataTable total = dtb2csdata.DefaultView.ToTable(true, new string[] { "F2", "F3" });
                dtb2csdata.DefaultView.Sort = "F3 Asc";
                double Cess = 0;

                int ldblLineNo = 0;
                foreach (DataRow drow in total.Rows)
                {

                    dblRate = "";

                    Cess = 0;
                    dblTaxableVal = 0;
                    DataRow[] dr1;
                    // Both key values are compared as quoted text, and IsNull lets an empty POS
                    // key match null cells.
                    string filter = "Isnull(F2,'')= '" + drow[0].ToString().Trim() + "' AND F3='" + drow[1].ToString().Trim() + "'";

                    dr1 = dtb2csdata.Select(filter);
                    // F3 to F5 are retyped to Double on an empty clone so that the rate filter is
                    // numeric and Compute adds the values.
                    var test = dtb2csdata.Clone();
                    test.Columns["F3"].DataType = typeof(Double);
                    test.Columns["F4"].DataType = typeof(Double);
                    test.Columns["F5"].DataType = typeof(Double);
                    foreach (DataRow dr in dr1)
                        test.ImportRow(dr);

                    // Each group has a single rate, so at most one row is inserted per group. The
                    // first row sets dblRate, and later rows with the same rate text are passed
                    // over.
                    foreach (DataRow dr in dr1)
                    {
                        if (dblRate != dr[2].ToString())
                        {
                            if (!String.IsNullOrEmpty(dr[1].ToString()))
                            {
                                // The group is skipped when the table already holds a row with the
                                // same POS and a numerically equal rate. POS "28" is looked up as
                                // "37", and other values are padded and cut to two characters, so
                                // "9" becomes "09". A skip leaves dblRate empty, so each further
                                // row of the group repeats the check.
                                if (dtformB2CSinv.Select("POS = '" + (dr[1].ToString() == "28" ? "37" : dr[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr[2].ToString()).Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (dtformB2CSinv.Select("POS = '" + dr[1].ToString() + "' AND Rate= " + dr[2].ToString()).Length != 0)
                                {
                                    continue;
                                }
                            }

                            ldblLineNo++;
                            dblRate = dr[2].ToString();
                            Cess = 0;
                            dblTaxableVal = 0;
                            // The taxable value and cess are summed over all rows of the group.
                            // Example: rows of 1000 and 500 at rate 18 give 1500, and DBNull
                            // leaves a total at 0.
                            if (!Convert.IsDBNull(test.Compute("Sum(F4)", "F3=" + dr[2].ToString())))
                            {
                                dblTaxableVal = (double)test.Compute("Sum(F4)", "F3=" + dr[2].ToString());
                            }
                            if (!Convert.IsDBNull(test.Compute("Sum(F5)", "F3=" + dr[2].ToString())))
                            {
                                Cess = (double)test.Compute("Sum(F5)", "F3=" + dr[2].ToString());
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS) ", cnGST);

                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            cmd.Parameters.AddWithValue("@EcomCTIN", dr[5].ToString().Trim());
                            // EcomType is "E" when the row has an e-commerce GSTIN and "OE" when
                            // it does not.
                            if (dr[5].ToString().Trim() != "" && dr[5].ToString().Trim() != null)
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // POS is stored with the same mapping used by the duplicate check, so
                            // a later import finds this row: "28" becomes "37" and other values
                            // are padded to two characters.
                            if (dr[1].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");

                            }
                            else if (!String.IsNullOrEmpty(dr[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[1].ToString());

                            }

                            // The first two characters of the filer's GSTIN are compared with the
                            // mapped POS. When they are equal, the supply is intra-state and the
                            // tax is halved: rate 18 on 1000 gives 90 central and 90 state tax.
                            // When they differ, the supply is inter-state with 180 integrated tax.
                            if (dr[1].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == (dr[1].ToString() == "28" ? "37" : dr[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // An empty POS is treated as intra-state, with the tax split
                                // evenly between central and state amounts.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");



                            }
                            // The rate is stored as the cell's text. The taxable value and cess
                            // are the group totals computed above.
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", Cess);
                            cmd.ExecuteNonQuery();


                        }
                    }
                }
                // True is returned only after every group has been inserted and the transaction
                // committed.
                tx.Commit();
                return true;

            }
            catch (Exception sErr)
            {
                // An error during rollback is swallowed so that the failure is still logged and
                // "B2CS," is added to strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(sErr, prgBar);
                strError = strError + "B2CS,";
                return false;
            }  
          
      



        }
       
    }
}
