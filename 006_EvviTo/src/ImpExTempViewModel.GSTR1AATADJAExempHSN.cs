/*
 * Imports four GSTR1A sheets from an Excel workbook, read through the OleDb connection con, into
 * MySQL tables on cnGST: amended advance adjustments, nil-rated/exempt/non-GST supplies, and the
 * HSN summary in two column layouts. Each importer loads its sheet into the shared da and dbset
 * fields and finds the client's saved GSTR1A header in FormGstr1 for filingPeriod, inserting one
 * if none exists. It then opens a transaction, clears old rows unless AppendON is set, and inserts
 * rows built from the sheet. ImpGSTR1Ahsn picks the HSN importer from the sheet's header row and
 * the filing period. Because each call overwrites da and dbset, the importers must run one at a
 * time.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Windows;
using EvviTo.Controls;
using System.Text.RegularExpressions;

#endregion

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region---GSTR1 Import---
        /// <summary>
        /// Imports the amended advance-adjustment sheet into formgstr1taxpaidamedment for the
        /// client's GSTR1A return. Returns false and appends "ATADJA," to strError on any
        /// exception. Rows inserted before the failure are rolled back, and so is the delete.
        /// </summary>
        public bool ImpGSTR1AatadjaWithDP()
        {
            // tx stays null until the header lookup is done, so a failure while reading the sheet
            // or opening cnGST reaches the catch block with nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Cells come back in columns named F1, F2 and so on. The query drops rows whose
                // third column (POS, index 2) is empty, and whatever its name, the result lands at
                // Tables[0].
                this.da = new OleDbDataAdapter("select * from [atadja$] Where [F3] IS NOT NULL", con);
                this.da.TableMappings.Add("atadja$", "TestTable");
                this.dbset = new DataSet();
                this.da.Fill(dbset);
                DataTable dt = this.dbset.Tables[0];

                // cnGST is opened only when closed and is not closed here; the other importers
                // reuse the same connection.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open(); ;
                }

                MySqlCommand mysqlcmd = new MySqlCommand();

                object gstr1Id;
                string strOriginalMonth = "";
                string strFinYear = "";

                // ExecuteScalar returns Gstr1Id from the first row, and the ascending order means
                // the lowest id wins when several saved GSTR1A headers match the client and
                // period. A null filingPeriod is sent as an empty string.
                mysqlcmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mysqlcmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                mysqlcmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod ?? "");
                gstr1Id = mysqlcmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    // A new header gets zero turnovers and empty version, hash and mode fields,
                    // and the trailing LAST_INSERT_ID in the same batch returns its id. This
                    // insert runs before BeginTransaction, so the header row remains even when the
                    // import later fails.
                    mysqlcmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mysqlcmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mysqlcmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mysqlcmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mysqlcmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mysqlcmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@AppVersion", "");
                    mysqlcmd.Parameters.AddWithValue("@HashCode", "");
                    mysqlcmd.Parameters.AddWithValue("@AppMode", "");
                    mysqlcmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    gstr1Id = mysqlcmd.ExecuteScalar();

                }
                tx = cnGST.BeginTransaction();
                // Rows whose ctlUploadFlag is 'U' survive the delete. Because they are still in
                // the snapshot loaded below, sheet rows that match them are skipped rather than
                // inserted twice.
                if (AppendON == false)
                {
                    //Delete formgstr1taxpaidamedment
                    mysqlcmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mysqlcmd.ExecuteNonQuery();
                }

                // The existing rows are read once, after the delete, and serve only the duplicate
                // check. The snapshot is not updated as rows are inserted, so two identical sheet
                // rows are both inserted.
                string strQry = "Select * from formgstr1taxpaidamedment  where Gstr1Id=" + gstr1Id + "";
                mysqlcmd = new MySqlCommand(strQry, cnGST);
                MySqlDataAdapter mysqlda = new MySqlDataAdapter(strQry, cnGST);
                DataTable dtExcelData = new DataTable("formgstr1taxpaidamedment");
                mysqlda.Fill(dtExcelData);

                foreach (DataRow dr in dt.Rows)
                {
                    // Row index 0 is always skipped. So are repeated summary title rows and the
                    // column header row whose third cell reads "Original Place Of Supply".
                    if (dt.Rows.IndexOf(dr) >= 1 && dr[0].ToString().StartsWith("Summary For Amendement Of Adjustment Advances") == false && dr[2].ToString() != "Original Place Of Supply")
                    {
                            // Detects January, February or March, short or full and in any case,
                            // at the start of the month cell. These months belong to the second
                            // calendar year of the financial year.
                            MatchCollection matchesEng = Regex.Matches(dr[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);

                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                strFinYear = dr[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (matchesEng.Count > 0)
                                {
                                    // With "2017-18" in column 0, a "February" row gives "20" +
                                    // "18" = "2018" and an "October" row gives "2017". If the year
                                    // text has no hyphen, Split('-')[1] throws and the whole
                                    // import fails and rolls back.
                                    strOriginalMonth = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    strOriginalMonth = strFinYear.Split('-')[0];
                                }
                            }

                            
                            // strFinYear is declared outside the loop, so a row with an empty
                            // column 0 reuses the financial year from the previous row.
                            string numMonth = "";
                            DateTime monthName = new DateTime(2017, 1, 1);

                            // The month cell's first three letters are matched against the current
                            // culture's abbreviated month names; the year 2017 only makes a valid
                            // date. "Feb" with "2018" gives numMonth "022018". When no name
                            // matches, numMonth stays "".
                            for (int i = 1; i <= 12; i++)
                            {
                                monthName = new DateTime(2017, i, 1);
                                if (dr[1].ToString().ToUpper().StartsWith(monthName.ToString("MMM").ToUpper()))
                                {
                                    numMonth = i.ToString().PadLeft(2, '0') + strOriginalMonth;
                                    break;
                                }
                            }

                        // POS is reduced to its first two characters after left-padding with '0',
                        // so "7" and "07-Delhi" both become "07". A row with the same POS, rate
                        // and original month as an existing row is not inserted.
                        if(dtExcelData.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[4].ToString() != "" ? dr[4].ToString() : "0") + " AND OriginalMonth = '" + numMonth + "'").Length == 0)
                        {
                            // Sheet columns: 0 financial year, 1 month, 2 POS, 3 differential
                            // percent, 4 rate, 5 advance adjusted amount, 6 cess.
                            mysqlcmd = new MySqlCommand("Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount," +
                                                        "IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values " +
                                                        "(@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount," +
                                                        "@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                            mysqlcmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            mysqlcmd.Parameters.AddWithValue("@OriginalMonth", numMonth);
                            // dblRate and dblTaxableVal are class fields, not locals, so they keep
                            // the last row's values after the loop. A blank rate is stored and
                            // used as "0".
                            if (dr[4].ToString() != "")
                            {
                                dblRate = dr[4].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]);
                            // A blank, single-space or "0" cell in column 3 gives a factor of 1.
                            // Any other value there is converted and multiplied, as read, into
                            // each tax amount below.
                            double dblApplicablePct = (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0") ? 1 : Convert.ToDouble(dr[3]);

                            mysqlcmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // Compares the state code, the first two characters of the client's
                            // GSTIN, with the padded POS. When they are equal the supply is
                            // intra-state and the tax is split evenly: rate 18, amount 1000 and
                            // factor 1 give CGST 18/100*1000/2 = 90, SGST 90 and IGST 0.
                            if (this.gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                mysqlcmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                mysqlcmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                mysqlcmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                mysqlcmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // A different state makes the whole tax IGST: the same row gives
                                // 18 * 1000 / 100 * 1 = 180, with CGST and SGST both zero.
                                mysqlcmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * (dblTaxableVal) / 100 * dblApplicablePct);
                                mysqlcmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                mysqlcmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                mysqlcmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }


                            mysqlcmd.Parameters.AddWithValue("@Rate", dblRate);
                            mysqlcmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Blank cess becomes 0; non-numeric text throws and fails the import.
                            mysqlcmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));

                        // Uses the same blank, space or "0" test as the factor above. Those rows
                        // pass null for DifferentialPercent, so a zero is never stored as a value.
                        if (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0")
                            {
                                mysqlcmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                mysqlcmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            }

                            mysqlcmd.ExecuteNonQuery();
                        }
                    }
                }

                // The commit runs only after every sheet row has been handled, so one bad cell
                // anywhere discards all inserts and the delete.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // An exception from Rollback is swallowed so that the original exception is the
                // one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is only appended to, never reset here, so it gathers the tags of every
                // sheet that failed across successive import calls.
                strError = strError + "ATADJA,";
                return false;
            }
        }

        /// <summary>
        /// Imports the exemp sheet into formgstr1nilsupply as one row per supply label, with
        /// nil-rated, exempted and non-GST amounts. It uses the same header lookup, transaction and
        /// error handling as the advance-adjustment import, and appends "EXEMP," to strError on
        /// failure.
        /// </summary>
        public bool ImpGSTR1Aexemp()
        {
            MySqlTransaction tx = null;
            try
            {
                // Only rows with something in the first column are read; the label in that column
                // decides both whether a row is data and which supply type it gets.
                this.da = new OleDbDataAdapter("select * from [exemp$] Where [F1] IS NOT NULL", con);
                this.da.TableMappings.Add("exemp$", "TestTable");
                this.dbset = new DataSet();
                this.da.Fill(dbset);
                DataTable dt = this.dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open(); ;
                }

                MySqlCommand mysqlcmd = new MySqlCommand();


                mysqlcmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mysqlcmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                mysqlcmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod ?? "");
                object gstr1Id = mysqlcmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    mysqlcmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mysqlcmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mysqlcmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mysqlcmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mysqlcmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mysqlcmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@AppVersion", "");
                    mysqlcmd.Parameters.AddWithValue("@HashCode", "");
                    mysqlcmd.Parameters.AddWithValue("@AppMode", "");
                    mysqlcmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    gstr1Id = mysqlcmd.ExecuteScalar();

                }
                tx = cnGST.BeginTransaction();
                // Without AppendON, every row for this header is deleted, with no ctlUploadFlag
                // exemption. There is no duplicate check, so with AppendON set the same lines are
                // added again on each import.
                if (AppendON == false)
                {
                    //Delete formgstr1nilsupply
                    mysqlcmd = new MySqlCommand("Delete from formgstr1nilsupply  where Gstr1Id=" + gstr1Id + "", cnGST);
                    mysqlcmd.ExecuteNonQuery();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // Only rows whose label starts with "INT", in any case, are treated as data;
                    // title and header rows fall through.
                    if (dr[0].ToString().ToUpper().StartsWith("INT"))
                    {
                        // A row is skipped when its nil-rated, exempted and non-GST amounts are
                        // all blank, zero or negative.
                        if (Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]) <= 0 && Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]) <= 0 && Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]) <= 0)
                        {
                            continue;
                        }
                        mysqlcmd = new MySqlCommand("Insert Into formgstr1nilsupply (Gstr1Id,SupplyType,NilRatedOutSuppAmount,ExemptedOutSuppAmount,NonGstOutSuppAmount) values (@Gstr1Id,@SupplyType,@NilRatedOutSuppAmount,@ExemptedOutSuppAmount,@NonGstOutSuppAmount)", cnGST);
                        mysqlcmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                        // This matching is case-sensitive and on the full label prefix. A row that
                        // passed the "INT" test but has a different label, for example one in
                        // capitals, is still inserted, with an empty SupplyType.
                        if (dr[0].ToString().StartsWith("Inter-State supplies to registered persons"))
                        {
                            mysqlcmd.Parameters.AddWithValue("@SupplyType", "INTRB2B");
                        }
                        else if (dr[0].ToString().StartsWith("Intra-State supplies to registered persons"))
                        {
                            mysqlcmd.Parameters.AddWithValue("@SupplyType", "INTRAB2B");
                        }
                        else if (dr[0].ToString().StartsWith("Inter-State supplies to unregistered persons"))
                        {
                            mysqlcmd.Parameters.AddWithValue("@SupplyType", "INTRB2C");
                        }
                        else if (dr[0].ToString().StartsWith("Intra-State supplies to unregistered persons"))
                        {
                            mysqlcmd.Parameters.AddWithValue("@SupplyType", "INTRAB2C");
                        }
                        else
                        {
                            mysqlcmd.Parameters.AddWithValue("@SupplyType", "");
                        }

                        // Columns 1, 2 and 3 hold the nil-rated, exempted and non-GST amounts;
                        // blanks become 0.
                        mysqlcmd.Parameters.AddWithValue("@NilRatedOutSuppAmount", Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]));
                        mysqlcmd.Parameters.AddWithValue("@ExemptedOutSuppAmount", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                        mysqlcmd.Parameters.AddWithValue("@NonGstOutSuppAmount", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                        mysqlcmd.ExecuteNonQuery();
                    }

                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "EXEMP,";
                return false;
            }

        }

        /// <summary>
        /// Chooses the HSN importer from the sheet layout and the filing period: a "Rate" cell in
        /// column F6 marks the layout that has a rate column. There is no try/catch here, so a
        /// failure while reading the sheet or parsing filingPeriod reaches the caller. The chosen
        /// importer reports its own failure only through strError.
        /// </summary>
        public bool ImpGSTR1Ahsn()
        {
            // The whole sheet is read unfiltered only to look for the header cell; each importer
            // then reads the sheet again with its own filter.
            this.da = new OleDbDataAdapter("select * from [hsn$]", con);
            this.da.TableMappings.Add("hsn$", "TestTable");
            this.dbset = new DataSet();
            this.da.Fill(dbset);

            if (dbset.Tables[0].Select("F6 = 'Rate'").Length != 0)
            {
                if (!string.IsNullOrEmpty(this.filingPeriod))
                {
                    // filingPeriod is read as MMYYYY. "052021" has month 5 > 4 in 2021, so it
                    // takes the from-May path; "042021" takes the earlier one; "012022" has year >
                    // 2021. Text that is shorter than two characters or non-numeric makes
                    // Substring or Convert.ToInt16 throw.
                    if ((Convert.ToInt16(filingPeriod.Substring(0,2)) > 4 && Convert.ToInt16(filingPeriod.Substring(2)) == 2021)  || Convert.ToInt16(filingPeriod.Substring(2)) > 2021)
                    {
                        ImpGSTR1AhsnWithRateFromMay2021();
                    }
                    else
                    {
                        //Before May 2021
                        ImpGSTR1AhsnWithRateBeforeMay2021();
                    }
                }
                else
                {
                    //Before May 2021
                    ImpGSTR1AhsnWithRateBeforeMay2021();
                }

            }
            else
            {
                // Without a Rate header, the amount columns sit one position to the left of the
                // rate layout.
                ImpGSTR1AhsnWithoutRate();
            }
            return true;
        }


        //BEFORE MAY 2021
        public bool ImpGSTR1AhsnWithRateBeforeMay2021()
        {
            // Builds one formgstr1hsnsummary row per distinct HSN, description and UQC group in
            // the rate layout, and appends "HSN," to strError on failure.
            MySqlTransaction tx = null;
            try
            {

                // F3 holds the UQC. Dropping rows where it is empty or the literal "UQC" removes
                // title and header rows.
                this.da = new OleDbDataAdapter("select * from [hsn$] Where ([F3] IS NOT NULL AND [F3] <> 'UQC')", con);
                this.da.TableMappings.Add("hsn$", "TestTable");
                this.dbset = new DataSet();
                this.da.Fill(dbset);
                DataTable dt = this.dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open(); ;
                }

                MySqlCommand mysqlcmd = new MySqlCommand();


                object gstr1Id;
                // rowCount becomes SNo and counts every distinct group, including groups skipped
                // as already present. So SNo can have gaps: if the second of three groups exists,
                // the new rows get 1 and 3.
                int rowCount = 0;

                double totQty = 0;
                double totValue = 0;
                double taxableValue = 0;
                double igstAmt = 0;
                double cgstAmt = 0;
                double sgstAmt = 0;
                double cessAmt = 0;


                mysqlcmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mysqlcmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                mysqlcmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod ?? "");
                gstr1Id = mysqlcmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    mysqlcmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mysqlcmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mysqlcmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mysqlcmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mysqlcmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mysqlcmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@AppVersion", "");
                    mysqlcmd.Parameters.AddWithValue("@HashCode", "");
                    mysqlcmd.Parameters.AddWithValue("@AppMode", "");
                    mysqlcmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    gstr1Id = mysqlcmd.ExecuteScalar();

                }
                tx = cnGST.BeginTransaction();
                // As with the advance adjustments, rows flagged 'U' survive the delete and then
                // block re-import of their HSN or description through the snapshot below.
                if (AppendON == false)
                {
                    //Delete formgstr1hsnsummary
                    mysqlcmd = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mysqlcmd.ExecuteNonQuery();
                }

                // This snapshot is read once, before the loop, and is used only for the duplicate
                // checks.
                string strQry = "Select * from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + "";
                mysqlcmd = new MySqlCommand(strQry, cnGST);
                MySqlDataAdapter mysqlda = new MySqlDataAdapter(strQry, cnGST);
                DataTable dtExcelData = new DataTable("formgstr1hsnsummary");
                mysqlda.Fill(dtExcelData);


                // Trims HSN and description in place so the distinct groups and the filter below
                // compare trimmed text. Empty cells become "" rather than DBNull. F3 is not
                // trimmed.
                foreach (DataRow dr in dt.Rows)
                {
                    dr[0] = dr[0].ToString().Trim();
                    dr[1] = dr[1].ToString().Trim();
                }

                // ToTable with distinct set to true yields one row per HSN, description and UQC
                // combination, in order of first appearance.
                foreach (DataRow dr in dt.DefaultView.ToTable(true, "F1", "F2", "F3").Rows)
                {
                    // The totals are reset for each group before its matching sheet rows are
                    // summed.
                    totQty = 0;
                    totValue = 0;
                    taxableValue = 0;
                    igstAmt = 0;
                    cgstAmt = 0;
                    sgstAmt = 0;
                    cessAmt = 0;
                    rowCount = rowCount + 1;

                    // Duplicate rule: a blank HSN matches on description and UQC code, while a
                    // filled HSN matches on HsnSac alone, so a new description under an HSN
                    // already saved is skipped. A UQC such as "NOS-NUMBERS" is compared as "NOS".
                    if (string.IsNullOrEmpty(dr[0].ToString()))
                    {

                        if (dr[2].ToString().Contains("-"))
                        {
                            if (dtExcelData.Select("Description = '" + dr[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr[2].ToString().Split('-')[0] + "'").Length != 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (dtExcelData.Select("Description = '" + dr[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr[2].ToString() + "'").Length != 0)
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        if (dtExcelData.Select("HsnSac = '" + dr[0].ToString() + "'").Length != 0)
                        {
                            continue;
                        }
                    }
                    // Groups by the trimmed HSN, description and UQC key from the previous loop,
                    // and sums the quantities and amounts of every sheet row that shares it.
                    // Isnull maps empty cells to '' so a blank HSN still matches. A quote inside a
                    // description is doubled so the filter expression stays valid.
                    foreach (var row in dt.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dr[2].ToString() + "'"))
                    {
                        // Rate layout columns: F4 quantity, F5 total value, F6 rate (not summed),
                        // F7 taxable value, and F8 to F11 for IGST, CGST, SGST and cess. Blank
                        // cells count as 0; non-numeric text throws.
                        totQty = totQty + Convert.ToDouble(string.IsNullOrEmpty(row["F4"].ToString()) ? 0 : row["F4"]);
                        totValue = totValue + Convert.ToDouble(string.IsNullOrEmpty(row["F5"].ToString()) ? 0 : row["F5"]);
                        taxableValue = taxableValue + Convert.ToDouble(string.IsNullOrEmpty(row["F7"].ToString()) ? 0 : row["F7"]);
                        igstAmt = igstAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F8"].ToString()) ? 0 : row["F8"]);
                        cgstAmt = cgstAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F9"].ToString()) ? 0 : row["F9"]);
                        sgstAmt = sgstAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F10"].ToString()) ? 0 : row["F10"]);
                        cessAmt = cessAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F11"].ToString()) ? 0 : row["F11"]);
                    }

                    // Each group is inserted as one row carrying the summed amounts, not the
                    // individual sheet lines.
                    mysqlcmd = new MySqlCommand("Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                    mysqlcmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    // HsnSac is passed as the cell value, which is "" for a blank HSN after the
                    // trim above.
                    mysqlcmd.Parameters.AddWithValue("@HsnSac", dr[0]);
                    mysqlcmd.Parameters.AddWithValue("@SNo", rowCount);
                    // The stored description is cut to its first 30 characters.
                    if (dr[1].ToString().Length > 30)
                    {
                        mysqlcmd.Parameters.AddWithValue("@Description", dr[1].ToString().Substring(0, 30));
                    }
                    else
                    {
                        mysqlcmd.Parameters.AddWithValue("@Description", dr[1].ToString());
                    }
                    // The UQC is stored as the text before the first hyphen, so "NOS-NUMBERS"
                    // becomes "NOS"; a UQC without a hyphen is stored whole.
                    mysqlcmd.Parameters.AddWithValue("@UnitOfMeasure", dr[2].ToString().Split('-')[0]);
                    mysqlcmd.Parameters.AddWithValue("@Quantity", totQty);
                    mysqlcmd.Parameters.AddWithValue("@TotalValue", totValue);
                    mysqlcmd.Parameters.AddWithValue("@TaxableValue", taxableValue);
                    mysqlcmd.Parameters.AddWithValue("@IGSTAmt", igstAmt);
                    mysqlcmd.Parameters.AddWithValue("@CGSTAmt", cgstAmt);
                    mysqlcmd.Parameters.AddWithValue("@SGSTAmt", sgstAmt);
                    mysqlcmd.Parameters.AddWithValue("@InvCessAmt", cessAmt);
                    mysqlcmd.ExecuteNonQuery();

                }

                // The commit covers the delete and every group insert together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Both HSN layouts use the same tag, so strError does not show which layout
                // failed.
                strError = strError + "HSN,";
                return false;
            }
        }



        //NO RATE

        public bool ImpGSTR1AhsnWithoutRate()
        {
            // Imports the HSN sheet laid out without a rate column, with the same grouping,
            // duplicate rules, SNo numbering and error handling as the rate layout.
            MySqlTransaction tx = null;
            try
            {

                // Uses the same filter as the rate layout: rows with an empty UQC, or the literal
                // "UQC" header, are dropped.
                this.da = new OleDbDataAdapter("select * from [hsn$] Where ([F3] IS NOT NULL AND [F3] <> 'UQC')", con);
                this.da.TableMappings.Add("hsn$", "TestTable");
                this.dbset = new DataSet();
                this.da.Fill(dbset);
                DataTable dt = this.dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open(); ;
                }

                MySqlCommand mysqlcmd = new MySqlCommand();


                object gstr1Id;
                int rowCount = 0;

                double totQty = 0;
                double totValue = 0;
                double taxableValue = 0;
                double igstAmt = 0;
                double cgstAmt = 0;
                double sgstAmt = 0;
                double cessAmt = 0;

                mysqlcmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mysqlcmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                mysqlcmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod ?? "");
                gstr1Id = mysqlcmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    mysqlcmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mysqlcmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mysqlcmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mysqlcmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mysqlcmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mysqlcmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mysqlcmd.Parameters.AddWithValue("@AppVersion", "");
                    mysqlcmd.Parameters.AddWithValue("@HashCode", "");
                    mysqlcmd.Parameters.AddWithValue("@AppMode", "");
                    mysqlcmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    gstr1Id = mysqlcmd.ExecuteScalar();

                }
                tx = cnGST.BeginTransaction();
                // Rows whose ctlUploadFlag is 'U' are kept, as in the other HSN import.
                if (AppendON == false)
                {
                    //Delete formgstr1hsnsummary
                    mysqlcmd = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mysqlcmd.ExecuteNonQuery();
                }

                string strQry = "Select * from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + "";
                mysqlcmd = new MySqlCommand(strQry, cnGST);
                MySqlDataAdapter mysqlda = new MySqlDataAdapter(strQry, cnGST);

                DataTable dtExcelData = new DataTable("formgstr1hsnsummary");
                mysqlda.Fill(dtExcelData);

                // No trimming pass runs here, so groups and filters use HSN and description
                // exactly as read; " 1001" and "1001" form separate groups.
                foreach (DataRow dr in dt.DefaultView.ToTable(true, "F1", "F2", "F3").Rows)
                {
                    totQty = 0;
                    totValue = 0;
                    taxableValue = 0;
                    igstAmt = 0;
                    cgstAmt = 0;
                    sgstAmt = 0;
                    cessAmt = 0;
                    rowCount = rowCount + 1;

                    // A blank HSN matches existing rows on description plus the UQC code before
                    // any hyphen; a filled HSN matches on HsnSac alone.
                    if (string.IsNullOrEmpty(dr[0].ToString()))
                    {

                        if (dr[2].ToString().Contains("-"))
                        {
                            if (dtExcelData.Select("Description = '" + dr[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr[2].ToString().Split('-')[0] + "'").Length != 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (dtExcelData.Select("Description = '" + dr[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr[2].ToString() + "'").Length != 0)
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        if (dtExcelData.Select("HsnSac = '" + dr[0].ToString() + "'").Length != 0)
                        {
                            continue;
                        }
                    }

                    foreach (var row in dt.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dr[2].ToString() + "'"))
                    {
                        // Columns without a rate: F4 quantity, F5 total value, F6 taxable value,
                        // and F7 to F10 for IGST, CGST, SGST and cess, each one column left of the
                        // rate layout.
                        totQty = totQty + Convert.ToDouble(string.IsNullOrEmpty(row["F4"].ToString()) ? 0 : row["F4"]);
                        totValue = totValue + Convert.ToDouble(string.IsNullOrEmpty(row["F5"].ToString()) ? 0 : row["F5"]);
                        taxableValue = taxableValue + Convert.ToDouble(string.IsNullOrEmpty(row["F6"].ToString()) ? 0 : row["F6"]);
                        igstAmt = igstAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F7"].ToString()) ? 0 : row["F7"]);
                        cgstAmt = cgstAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F8"].ToString()) ? 0 : row["F8"]);
                        sgstAmt = sgstAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F9"].ToString()) ? 0 : row["F9"]);
                        cessAmt = cessAmt + Convert.ToDouble(string.IsNullOrEmpty(row["F10"].ToString()) ? 0 : row["F10"]);
                    }

                    // One summary row per group; the description is cut to 30 characters and the
                    // UQC to its code before the hyphen, as in the rate layout.
                    mysqlcmd = new MySqlCommand("Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                    mysqlcmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    mysqlcmd.Parameters.AddWithValue("@HsnSac", dr[0]);
                    mysqlcmd.Parameters.AddWithValue("@SNo", rowCount);
                    if (dr[1].ToString().Length > 30)
                    {
                        mysqlcmd.Parameters.AddWithValue("@Description", dr[1].ToString().Substring(0, 30));
                    }
                    else
                    {
                        mysqlcmd.Parameters.AddWithValue("@Description", dr[1].ToString());
                    }
                    mysqlcmd.Parameters.AddWithValue("@UnitOfMeasure", dr[2].ToString().Split('-')[0]);
                    mysqlcmd.Parameters.AddWithValue("@Quantity", totQty);
                    mysqlcmd.Parameters.AddWithValue("@TotalValue", totValue);
                    mysqlcmd.Parameters.AddWithValue("@TaxableValue", taxableValue);
                    mysqlcmd.Parameters.AddWithValue("@IGSTAmt", igstAmt);
                    mysqlcmd.Parameters.AddWithValue("@CGSTAmt", cgstAmt);
                    mysqlcmd.Parameters.AddWithValue("@SGSTAmt", sgstAmt);
                    mysqlcmd.Parameters.AddWithValue("@InvCessAmt", cessAmt);
                    mysqlcmd.ExecuteNonQuery();

                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed; tx is null, and nothing is rolled back, when the
                // failure came before BeginTransaction.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "HSN,";
                return false;
            }
        }

        #endregion

    }
}
