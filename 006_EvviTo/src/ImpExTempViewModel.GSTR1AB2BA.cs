/*
 * Imports the b2ba and b2cl sheets of a GSTR1A Excel workbook into MySQL. Both b2ba importers read
 * the sheet through the shared OleDb connection and find or create the FormGstr1 header for the
 * client and filing period. Then, inside one transaction, they clear the unlocked amendment rows,
 * group the sheet rows by invoice and tax rate, and insert one formgstr1b2bainv row per group,
 * with IGST or CGST and SGST worked out from the place of supply. The two importers differ only in
 * column positions and in the differential percent column that ImpGSTR1Ab2baWithDP reads, applies
 * and stores. The running rate, taxable value and error text live in class fields that each import
 * resets or sets. ImpGSTR1Ab2cl only inspects its sheet's captions to choose between two layouts.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using System.Windows;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using System.Data;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Controls;
using EvviTo.Controls.GSTR;
using System.Data.OleDb;


namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace,INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the b2ba sheet in the layout without a differential percent column. It writes
        /// one formgstr1b2bainv row per invoice and tax rate, with taxable value and cess summed
        /// over that rate. Returns false and sets strError to "B2BA," on any exception. The delete
        /// and the rows inserted before the failure are rolled back.
        /// </summary>
        public bool ImpGSTR1Ab2baold()
        {
            // Declared outside the try so the catch can tell whether a transaction was begun. It
            // is still null if reading the sheet or the header lookup fails, and then nothing is
            // rolled back.
            MySqlTransaction tx = null;
            try
            {
                // Reads the b2ba sheet with positional column names F1, F2 and so on. Blank
                // recipient cells, the caption row and rows with no original invoice date in F4
                // are dropped. The rows come back ordered by the invoice number in F5, so the rows
                // of one invoice sit together.
                da = new OleDbDataAdapter("select * from [b2ba$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL  order by [F5]", con);

                da.TableMappings.Add("b2ba$", "TestTable");

                dbset = new DataSet();

                da.Fill(dbset);
                var DTExl = dbset.Tables[0];

                // The MySQL connection is opened only when it is closed, and nothing here closes
                // it again afterwards.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand myCmd = new MySqlCommand();
                int lno = 0;
                // Finds the saved GSTR1A header for this client and period. With several matches
                // ExecuteScalar returns the first row, so the lowest Gstr1Id is used. With no
                // match it returns null.
                myCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Object vGstr1Id = null;
                vGstr1Id = myCmd.ExecuteScalar();

                if (vGstr1Id == null)
                {
                    // No header exists yet, so one is created with zero turnover and empty
                    // version, hash and mode. LAST_INSERT_ID in the same command returns the new
                    // id. This insert runs before the transaction begins, so the header stays even
                    // when the import later rolls back.
                    myCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@AppVersion", "");
                    myCmd.Parameters.AddWithValue("@HashCode", "");
                    myCmd.Parameters.AddWithValue("@AppMode", "");
                    myCmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    vGstr1Id = myCmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Unless appending, the stored rows of this return are removed, except those
                    // flagged 'U', which survive every import. The IS NULL test is needed because
                    // a NULL flag never satisfies <> 'U' in SQL.
                    myCmd = new MySqlCommand("Delete from formgstr1b2bainv  where Gstr1Id=@vGstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCmd.Parameters.AddWithValue("@vGstr1Id", vGstr1Id);
                    myCmd.ExecuteNonQuery();

                }
                // Loaded after the delete, so dt1 holds only the rows that survived it, or all
                // rows when appending. It is not refreshed while importing, so it lists only what
                // was stored before this run.
                string strsql1 = "Select * from formgstr1b2bainv  where Gstr1Id=@Gstr1Id";
                myCmd = new MySqlCommand(strsql1, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strsql1, cnGST);
                da1.SelectCommand.Parameters.AddWithValue("@Gstr1Id", vGstr1Id);
                DataTable dt1;
                dt1 = new DataTable("formgstr1b2bainv");
                da1.Fill(dt1);
                // One row per distinct invoice. Every listed column forms the key, leaving out F2
                // and the rate, taxable value and cess columns, so the rate lines of one invoice
                // fold into one group. ToTable keeps first-seen order, which follows the ORDER BY
                // on F5.
                DataTable dt = DTExl.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                DTExl.DefaultView.Sort = "F12 Asc";
                // d carries the cess for the current line and inv carries the invoice number of
                // the previous group.
                double d = 0;
                string inv = "";
                foreach (DataRow dr in dt.Rows)
                {
                    // The running rate, cess and taxable value are reset for each group, so the
                    // last rate of the previous invoice cannot suppress the first line of this
                    // one.
                    dblRate = "";
                    d = 0;
                    dblTaxableVal = 0;
                    // Line numbers restart when the invoice number differs from the previous
                    // group's. Two adjacent groups with the same invoice number, such as the same
                    // number under different recipients, keep counting on.
                    if (inv.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lno = 0;
                    }
                    inv = dr[3].ToString().Trim();
                    DataRow[] rows;
                    string rowcriteria;
                    // Matches every sheet row of this group. F1 and F4 cannot be null after the
                    // sheet query, so they are compared directly. The other columns go through
                    // Isnull, so a null cell, which became an empty string in the key, still
                    // matches. Each value passes through QuoteFilterValue, so an apostrophe in a
                    // cell does not end the literal.
                    rowcriteria = "F1= '" + QuoteFilterValue(dr[0]) + "' AND Isnull(F3,'')= '" + QuoteFilterValue(dr[1]) + "' AND F4= '" + QuoteFilterValue(dr[2]) + "' AND Isnull(F5,'')= '" + QuoteFilterValue(dr[3]) + "' AND Isnull(F6,'')= '" + QuoteFilterValue(dr[4]) + "' AND Isnull(F7,'')= '" + QuoteFilterValue(dr[5]) + "' AND Isnull(F8,'')= '" + QuoteFilterValue(dr[6]) + "' AND IsNull(F9,'')= '" + QuoteFilterValue(dr[7]) + "' AND Isnull(F10,'') = '" + QuoteFilterValue(dr[8]) + "' AND Isnull(F11,'') = '" + QuoteFilterValue(dr[9]) + "'";

                    // Select returns the group's rows sorted by rate, so equal rates sit next to
                    // each other, which the rate-change test below relies on.
                    rows = DTExl.Select(rowcriteria, "F12 Asc");
                    // An empty copy of the sheet's schema whose rate, taxable and cess columns are
                    // retyped to double before any row is added. Compute then sums numbers and the
                    // rate filter compares numbers. ImportRow converts each cell, and a cell that
                    // cannot convert throws into the catch.
                    DataTable subDt = DTExl.Clone();
                    subDt.Columns["F12"].DataType = typeof(double);
                    subDt.Columns["F13"].DataType = typeof(double);
                    subDt.Columns["F14"].DataType = typeof(double);
                    foreach (DataRow str in rows)
                    {
                        subDt.ImportRow(str);
                    }
                    foreach (DataRow dtrow in rows)
                    {
                        // A new line starts only when the rate differs from the previous row's
                        // rate, and only when the recipient and invoice number are not already
                        // stored. Rows of the same rate that follow each other collapse into one
                        // line. The rows are sorted by rate, so each rate gives a single line.
                        if (dblRate != dtrow[11].ToString() && dt1.Select("CTIN = '" + QuoteFilterValue(dtrow[0]) + "' AND InvoiceNum= '" + QuoteFilterValue(dtrow[4]) + "'").Length == 0)
                        {
                            // For example, an invoice with rows at rates 18, 18 and 5 and taxable
                            // values 200, 300 and 100 gives two lines: one at rate 18 with taxable
                            // 500 and one at rate 5 with taxable 100, numbered 1 and 2 in sorted
                            // order.
                            lno = lno + 1;
                            dblRate = dtrow[11].ToString();
                            d = 0;
                            dblTaxableVal = 0;

                            // Sums the taxable column over the group's rows at this rate. Compute
                            // returns DBNull when no row has a value, and then the taxable value
                            // stays 0.
                            if (!Convert.IsDBNull(subDt.Compute("Sum(F13)", ("F12=" + dtrow[11].ToString()) ?? "")))
                            {
                                dblTaxableVal = Convert.ToDouble(subDt.Compute("Sum(F13)", ("F12=" + dtrow[11].ToString()) ?? ""));
                            }
                            // Cess for the line is summed the same way from F14. It stays 0 only
                            // when no row of the rate has a cess value.
                            if (!Convert.IsDBNull(subDt.Compute("Sum(F14)", ("F12=" + dtrow[11].ToString()) ?? "")))
                            {
                                d = Convert.ToDouble(subDt.Compute("Sum(F14)", ("F12=" + dtrow[11].ToString()) ?? ""));
                            }
                            // Positions in dtrow follow the sheet: 0 is the recipient, 2 and 3 the
                            // original invoice number and date, 4 and 5 the revised number and
                            // date, 6 the value, 7 the place of supply, 8 reverse charge, 9
                            // invoice type, 10 the e-commerce id and 11 the rate.
                            myCmd = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            // Caption and summary rows are not inserted, and neither is a row
                            // whose original date cell reads as empty.
                            if (dtrow[0].ToString() != "GSTIN/UIN of Recipient" && dtrow[0].ToString() != "No. of Recipients" && dtrow[0].ToString() != "Summary For B2BA" && dtrow[3].ToString() != "")
                            {
                                myCmd.Parameters.AddWithValue("@Gstr1Id", vGstr1Id);
                                // Recipient ids are stored in upper case and cut to 15 characters,
                                // the length of a GSTIN. Shorter text is stored as it is.
                                if (dtrow[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    myCmd.Parameters.AddWithValue("@CTIN", dtrow[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    myCmd.Parameters.AddWithValue("@CTIN", dtrow[0].ToString().ToUpper().Trim());
                                }
                                myCmd.Parameters.AddWithValue("@OriginalInvoiceNum", dtrow[2].ToString().Trim());
                                // Text holding a slash or dash goes through Convert.ToDateTime
                                // under the current culture. Any other non-empty cell is taken as
                                // an Excel serial day count, so 2 becomes 1 January 1900. An empty
                                // cell stores NULL.
                                if (dtrow[3].ToString().Contains("/") || dtrow[3].ToString().Contains("-"))
                                {
                                    myCmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dtrow[3]));
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(dtrow[3].ToString()))
                                    {
                                        myCmd.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dtrow[3].ToString())));
                                    }
                                }
                                myCmd.Parameters.AddWithValue("@InvoiceNum", dtrow[4].ToString().Trim());
                                // The revised invoice date follows the same three cases as the
                                // original date.
                                if (dtrow[5].ToString().Contains("/") || dtrow[5].ToString().Contains("-"))
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dtrow[5]));

                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(dtrow[5].ToString()))
                                    {
                                        myCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dtrow[5].ToString())));
                                    }
                                }
                                // An empty value cell counts as 0. Any other content must convert
                                // to a number, or the import fails.
                                myCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dtrow[6].ToString()) ? 0 : dtrow[6])));
                                // A 'Y' anywhere in the cell, in either case, marks reverse
                                // charge, so "yes" and "Y" give Y, while "No" or a blank give N.
                                string s1 = (dtrow[8].ToString().ToUpper().Contains("Y") ? "Y" : "N");
                                myCmd.Parameters.AddWithValue("@ReverseCharge", s1);
                                // SEZ supplies never carry CGST or SGST. With payment the whole
                                // tax is IGST; without payment all three amounts are 0.
                                if (dtrow[9].ToString() == "SEZ supplies with payment" || dtrow[9].ToString() == "SEZ supplies without payment")
                                {
                                    // A place of supply of exactly "28" is stored as "37". Other
                                    // values are padded and cut to two characters.
                                    if (dtrow[7].ToString() == "28")
                                    {
                                        myCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (dtrow[7].ToString() != "" && dtrow[7].ToString() != null)
                                    {
                                        // For example, "7" becomes "07" and "27 xyz" becomes "27".
                                        myCmd.Parameters.AddWithValue("@POS", dtrow[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        // With no place of supply, the first two characters of the
                                        // recipient id, the state digits of a GSTIN, are used
                                        // instead.
                                        myCmd.Parameters.AddWithValue("@POS", dtrow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    if (dtrow[9].ToString() == "SEZ supplies with payment")
                                    {
                                        // IGST is the rate times the taxable value over 100, so
                                        // rate 18 on 1000 gives 180.
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (dtrow[7].ToString() != "")
                                {
                                    // For rows that are not SEZ, a filled place of supply decides
                                    // both the stored code and whether the tax is split.
                                    myCmd.Parameters.AddWithValue("@POS", dtrow[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // Same state as the filer's own id means intra-state, so the
                                    // tax is split evenly. For example, rate 18 on 1000 gives CGST
                                    // 90 and SGST 90. A one-digit state code is padded first, so
                                    // "7" matches "07".
                                    if (gstin.ToString().Substring(0, 2).Trim() == dtrow[7].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With a blank place of supply, both the stored code and the
                                    // intra-state test fall back to the first two characters of
                                    // the recipient id. A recipient cell shorter than two
                                    // characters throws here.
                                    myCmd.Parameters.AddWithValue("@POS", dtrow[0].ToString().Substring(0, 2).Trim());
                                    if (dtrow[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                myCmd.Parameters.AddWithValue("@EcomCTIN", dtrow[10].ToString().Trim());
                                // Sheet type labels map to short codes by exact match, so a label
                                // spelled differently or carrying extra spaces stores an empty
                                // type.
                                if (dtrow[9].ToString() == "Regular" || dtrow[9].ToString() == "Regular B2B")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (dtrow[9].ToString() == "SEZ supplies with payment")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (dtrow[9].ToString() == "SEZ supplies without payment")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (dtrow[9].ToString() == "Deemed Exp")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (dtrow[9].ToString() == "Sale from Bonded WH")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                // LineNo counts rate lines within the invoice starting at 1. Rate
                                // is stored as the cell's text.
                                myCmd.Parameters.AddWithValue("@LineNo", lno);
                                myCmd.Parameters.AddWithValue("@Rate", dblRate);
                                myCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                myCmd.Parameters.AddWithValue("@InvCessAmt", d);
                                myCmd.ExecuteNonQuery();

                            }

                        }

                    }


                }
                // Commit is reached only when every group was processed without an exception.
                tx.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // The rollback sits in its own try, so a failed rollback cannot replace the
                // original exception, which is then logged. strError is overwritten, not appended
                // to.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(Ex, prgBar);
                strError = "B2BA,";
                return false;
            }
        }
        /// <summary>
        /// Imports the b2ba sheet in the layout with a differential percent column at position 9,
        /// which shifts invoice type, e-commerce id, rate, taxable value and cess one place right.
        /// The steps otherwise match ImpGSTR1Ab2baold, including the header lookup, the delete that
        /// spares rows flagged 'U', and the skipping of invoices already stored. In addition, every
        /// tax amount is multiplied by the percent cell's factor, and the cell is stored as
        /// DifferentialPercent. Returns false and sets strError to "B2BA," on any exception, after
        /// rolling back.
        /// </summary>
        public bool ImpGSTR1Ab2baWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [b2ba$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL  order by [F5]", con);

                da.TableMappings.Add("b2ba$", "TestTable");

                dbset = new DataSet();

                da.Fill(dbset);
                var DTExl = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand myCmd = new MySqlCommand();
                int lno = 0;
                myCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Object vGstr1Id = null;
                vGstr1Id = myCmd.ExecuteScalar();

                if (vGstr1Id == null)
                {
                    myCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@AppVersion", "");
                    myCmd.Parameters.AddWithValue("@HashCode", "");
                    myCmd.Parameters.AddWithValue("@AppMode", "");
                    myCmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    vGstr1Id = myCmd.ExecuteScalar();
                }
                // The delete and all inserts share this transaction. The header inserted above is
                // outside it and stays after a rollback.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    myCmd = new MySqlCommand("Delete from formgstr1b2bainv  where Gstr1Id=@vGstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCmd.Parameters.AddWithValue("@vGstr1Id", vGstr1Id);
                    myCmd.ExecuteNonQuery();
                }
                string strsql1 = "Select * from formgstr1b2bainv  where Gstr1Id=@Gstr1Id";
                myCmd = new MySqlCommand(strsql1, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strsql1, cnGST);
                da1.SelectCommand.Parameters.AddWithValue("@Gstr1Id", vGstr1Id);
                DataTable dt1;
                dt1 = new DataTable("formgstr1b2bainv");
                da1.Fill(dt1);
                // The key leaves out F2 and the differential percent in F10, so rows of one
                // invoice that differ only in that cell fall into one group. The first row of each
                // rate then supplies the percent for that line.
                DataTable dt = DTExl.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F11", "F12");
                DTExl.DefaultView.Sort = "F13 Asc";
                double d = 0;
                string inv = "";
                foreach (DataRow dr in dt.Rows)
                {
                    dblRate = "";
                    d = 0;
                    dblTaxableVal = 0;
                    if (inv.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lno = 0;
                    }
                    inv = dr[3].ToString().Trim();
                    DataRow[] rows;
                    string rowcriteria;
                    rowcriteria = "F1= '" + QuoteFilterValue(dr[0]) + "' AND Isnull(F3,'')= '" + QuoteFilterValue(dr[1]) + "' AND F4= '" + QuoteFilterValue(dr[2]) + "' AND Isnull(F5,'')= '" + QuoteFilterValue(dr[3]) + "' AND Isnull(F6,'')= '" + QuoteFilterValue(dr[4]) + "' AND Isnull(F7,'')= '" + QuoteFilterValue(dr[5]) + "' AND Isnull(F8,'')= '" + QuoteFilterValue(dr[6]) + "' AND IsNull(F9,'')= '" + QuoteFilterValue(dr[7]) + "' AND Isnull(F11,'') = '" + QuoteFilterValue(dr[8]) + "' AND Isnull(F12,'') = '" + QuoteFilterValue(dr[9]) + "'";

                    rows = DTExl.Select(rowcriteria, "F13 Asc");
                    DataTable subDt = DTExl.Clone();
                    // In this layout F13 is the rate, F14 the taxable value and F15 the cess.
                    subDt.Columns["F13"].DataType = typeof(double);
                    subDt.Columns["F14"].DataType = typeof(double);
                    subDt.Columns["F15"].DataType = typeof(double);
                    foreach (DataRow str in rows)
                    {
                        subDt.ImportRow(str);
                    }
                    foreach (DataRow dtrow in rows)
                    {
                        // Same rate-change and already-stored test as the other layout, with the
                        // rate read from position 12.
                        if (dblRate != dtrow[12].ToString() && dt1.Select("CTIN = '" + QuoteFilterValue(dtrow[0]) + "' AND InvoiceNum= '" + QuoteFilterValue(dtrow[4]) + "'").Length == 0)
                        {
                            lno = lno + 1;
                            dblRate = dtrow[12].ToString();
                            d = 0;
                            dblTaxableVal = 0;

                            if (!Convert.IsDBNull(subDt.Compute("Sum(F14)", ("F13=" + dtrow[12].ToString()) ?? "")))
                            {
                                dblTaxableVal = Convert.ToDouble(subDt.Compute("Sum(F14)", ("F13=" + dtrow[12].ToString()) ?? ""));
                            }
                            // Cess for the line is the sum of F15 over the rows of this rate, and
                            // it stays 0 when none has a value.
                            if (!Convert.IsDBNull(subDt.Compute("Sum(F15)", ("F13=" + dtrow[12].ToString() ?? ""))))
                            {
                                d = Convert.ToDouble(subDt.Compute("Sum(F15)", ("F13=" + dtrow[12].ToString() ?? "")));
                            }
                            myCmd = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);
                            if (dtrow[0].ToString() != "GSTIN/UIN of Recipient" && dtrow[0].ToString() != "No. of Recipients" && dtrow[0].ToString() != "Summary For B2BA" && dtrow[3].ToString() != "")
                            {
                                myCmd.Parameters.AddWithValue("@Gstr1Id", vGstr1Id);
                                if (dtrow[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    myCmd.Parameters.AddWithValue("@CTIN", dtrow[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    myCmd.Parameters.AddWithValue("@CTIN", dtrow[0].ToString().ToUpper().Trim());
                                }
                                myCmd.Parameters.AddWithValue("@OriginalInvoiceNum", dtrow[2].ToString().Trim());
                                if (dtrow[3].ToString().Contains("/") || dtrow[3].ToString().Contains("-"))
                                {
                                    myCmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dtrow[3]));
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(dtrow[3].ToString()))
                                    {
                                        myCmd.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dtrow[3].ToString())));
                                    }
                                }
                                myCmd.Parameters.AddWithValue("@InvoiceNum", dtrow[4].ToString().Trim());
                                if (dtrow[5].ToString().Contains("/") || dtrow[5].ToString().Contains("-"))
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dtrow[5]));

                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(dtrow[5].ToString()))
                                    {
                                        myCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dtrow[5].ToString())));
                                    }
                                }
                                myCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dtrow[6].ToString()) ? 0 : dtrow[6])));
                                string s1 = (dtrow[8].ToString().ToUpper().Contains("Y") ? "Y" : "N");
                                myCmd.Parameters.AddWithValue("@ReverseCharge", s1);
                                // A blank cell, a single space or "0" means no differential
                                // percent and gives a factor of 1, leaving the tax unchanged.
                                // Anything else is used as read, so a cell of 0.65 turns IGST of
                                // 180 into 117. A value that does not convert to a number throws
                                // into the catch.
                                double dblApplicablePct = (dtrow[9].ToString() == "" || dtrow[9].ToString() == " " || dtrow[9].ToString() == "0") ? 1 : Convert.ToDouble(dtrow[9]);
                                if (dtrow[10].ToString() == "SEZ supplies with payment" || dtrow[10].ToString() == "SEZ supplies without payment")
                                {
                                    if (dtrow[7].ToString() == "28")
                                    {
                                        myCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (dtrow[7].ToString() != "" && dtrow[7].ToString() != null)
                                    {
                                        myCmd.Parameters.AddWithValue("@POS", dtrow[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@POS", dtrow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    if (dtrow[10].ToString() == "SEZ supplies with payment")
                                    {
                                        // SEZ with payment is scaled by the same factor. SEZ
                                        // without payment stays at 0 whatever the factor.
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (dtrow[7].ToString() != "")
                                {
                                    myCmd.Parameters.AddWithValue("@POS", dtrow[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // Intra-state halves are scaled too, so rate 18 on 1000 with a
                                    // factor of 0.5 gives CGST 45 and SGST 45.
                                    if (gstin.ToString().Substring(0, 2).Trim() == dtrow[7].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // A blank place of supply falls back to the recipient id's
                                    // first two characters, as in the other layout, with the
                                    // factor applied to whichever tax results.
                                    myCmd.Parameters.AddWithValue("@POS", dtrow[0].ToString().Substring(0, 2).Trim());
                                    if (dtrow[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // The e-commerce id sits at position 11 and the invoice type at
                                // position 10 in this layout.
                                myCmd.Parameters.AddWithValue("@EcomCTIN", dtrow[11].ToString().Trim());
                                if (dtrow[10].ToString() == "Regular" || dtrow[10].ToString() == "Regular B2B")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (dtrow[10].ToString() == "SEZ supplies with payment")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (dtrow[10].ToString() == "SEZ supplies without payment")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (dtrow[10].ToString() == "Deemed Exp")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (dtrow[10].ToString() == "Sale from Bonded WH")
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    myCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                myCmd.Parameters.AddWithValue("@LineNo", lno);
                                myCmd.Parameters.AddWithValue("@Rate", dblRate);
                                myCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                myCmd.Parameters.AddWithValue("@InvCessAmt", d);
                                // The same three blank forms that gave a factor of 1 store NULL,
                                // so a line without a differential percent has no value rather
                                // than 1.
                                if(dtrow[9].ToString() == "" || dtrow[9].ToString() == " " || dtrow[9].ToString() == "0")
                                {
                                    myCmd.Parameters.AddWithValue("@DifferentialPercent", null);

                                }
                                else
                                {

                                    myCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble((string.IsNullOrEmpty(dtrow[9].ToString()) ? 0 : dtrow[9])));
                                }

                                myCmd.ExecuteNonQuery();

                            }

                        }

                    }


                }
                tx.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(Ex, prgBar);
                strError = "B2BA,";
                return false;
            }
        }
        /// <summary>
        /// Doubles each single quote, so a value can sit inside a quoted DataTable.Select literal;
        /// A'B becomes A''B. DBNull yields an empty string, which matches the Isnull(...,'') terms.
        /// A null reference throws.
        /// </summary>
        private static string QuoteFilterValue(object value)
        {
            return value.ToString().Replace("'", "''");
        }
        /// <summary>
        /// Reads the b2cl sheet once to find its layout. If any F5 cell holds the caption
        /// 'Applicable % of Tax Rate', the sheet has the differential percent column and
        /// ImpGSTR1Ab2clWithDP is called; otherwise ImpGSTR1Ab2clold is called. The method returns
        /// true after the chosen call returns, whatever that call returned. An exception while
        /// reading the sheet is not caught here.
        /// </summary>
        public bool ImpGSTR1Ab2cl()
        {
            // Only rows with an empty F1 are left out. The caption row stays in, which is what
            // lets the layout check below find the header text.
            da = new OleDbDataAdapter("select * from [b2cl$] WHERE [F1] IS NOT NULL", con);

            da.TableMappings.Add("b2cl$", "TestTable");

            dbset = new DataSet();

            da.Fill(dbset);

            // Select returns the matching rows, and a non-zero count picks the layout with the
            // percent column.
            if (dbset.Tables[0].Select("F5 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1Ab2clWithDP();
            }
            else
            {
                ImpGSTR1Ab2clold();
            }
            return true;
        }
    }
}
