/*
 * Imports three worksheets of an Excel workbook into MySQL detail tables of the formgstr4 header
 * kept for TPClientID and filingPeriod. Each method reads one sheet through the OLE DB connection
 * con and finds or creates the header row. Inside a transaction on cnGST, it then optionally
 * clears earlier detail rows and inserts one row per invoice and tax rate, summing the amount
 * columns over the sheet lines that share that invoice and rate. The methods share the fields da,
 * dbset, dblRate and dblTaxableVal, and each call overwrites them. They also read the settings
 * AppendON, gstin, TPClientID and filingPeriod, which must be set before a call, and report
 * failure through strError.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using Caliburn.Micro;
using System.ComponentModel;
using MySql.Data.MySqlClient;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;
using Syncfusion.XlsIO;
using NLog;


namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the 4-A&amp;B(B2B) sheet into formgstr4b2binv. Sheet lines with equal F1 to F7
        /// make up one invoice; their amounts in F9 to F13 are totalled per rate in F8, giving one
        /// stored row per invoice and rate.
        /// </summary>
        public bool ImpGSTR44ABB2B()
        {
            MySqlTransaction tx = null;
            try
            {
                // Only lines with a value in F1 are read. Sorting by the rate column F8 keeps the
                // lines of one rate next to each other, which the rate test in the inner loop
                // needs so that each rate is inserted only once.
                da = new OleDbDataAdapter("select * from [4-A&B(B2B)$] WHERE [F1] IS NOT NULL order by [F8]", con);
                da.TableMappings.Add("4-A&B(B2B)$", "TestTable");  
                dbset = new DataSet();
                // Fill opens con itself if it is closed and returns it to its earlier state; the
                // sheet lands in dbset.Tables[0], which is what the code reads.
                da.Fill(dbset);

                DataTable dtB2BDetails = dbset.Tables[0];

                // cnGST is opened here when needed and is not closed by this method.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so with several
                // matching headers the lowest Gstr4Id is used; null means there is no header yet.
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rawGstr4Id = cmd.ExecuteScalar();
                if (rawGstr4Id == null)
                {
                
                    // Creates the header with zero turnover figures; LAST_INSERT_ID() in the same
                    // batch returns the new id, so rawGstr4Id is set on both paths. This runs
                    // before BeginTransaction, so the new header stays even if the import below is
                    // rolled back.
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    rawGstr4Id = cmd.ExecuteScalar();  
                }

                // The delete and every insert below run on cnGST after this call, so the final
                // Commit or Rollback covers them together.
                tx = cnGST.BeginTransaction();
                // In replace mode, earlier rows of this header are removed unless ctlUploadFlag is
                // 'U'. The separate IS NULL test is needed because NULL <> 'U' is not true in SQL,
                // and without it unflagged rows would be kept.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr4b2binv  where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);

                    cmd.ExecuteNonQuery();
                }

                string strGstr4SelectQry = "Select * from formgstr4b2binv  where Gstr4Id=@Gstr4Id";
                cmd = new MySqlCommand(strGstr4SelectQry, cnGST);
                // Loads the rows left after the delete (every row in append mode, only 'U' rows
                // otherwise) once. The duplicate test below reads only this snapshot, so rows
                // inserted during this run are never in it.
                MySqlDataAdapter DA = new MySqlDataAdapter(strGstr4SelectQry, cnGST);
                DA.SelectCommand.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);
                DataTable dtB2BInvDetails = new DataTable("formgstr4b2binv");
                DA.Fill(dtB2BInvDetails);
              
                // ToTable(true, ...) keeps one row per distinct F1 to F7 combination, so an
                // invoice spread over several rate lines is visited once. Blank cells are DBNull
                // here and become "" when joined into the filter text.
                DataTable D1 = dtB2BDetails.DefaultView.ToTable(true,"F1","F2","F3","F4","F5","F6","F7");

                // Per-invoice totals, reset at the start of every distinct row together with the
                // shared fields dblRate and dblTaxableVal.
                double dblCess = 0.00;
                double dblIGST = 0.00;
                double dblCGST = 0.00;
                double dblSGST = 0.00;
             
                foreach (DataRow dr1 in D1.Rows)
                {
                    // dblRate holds, as text, the last rate inserted for the current invoice;
                    // starting from "" makes the first rate always differ.
                    dblRate = "";
                    dblCess = 0.00;
                    dblTaxableVal = 0.00;
                    dblIGST = 0.00;
                    dblCGST = 0.00;
                    dblSGST = 0.00;
                    //GSTIN = 0,Invoice No = 1,Invoice Date = 2,Invoice Value = 3,POS = 4,RCM = 5,Taxt-Rate = 7
                    if (dr1[0].ToString() != "GSTIN of Supplier *" && dr1[0].ToString() != "ctin" && dr1[1].ToString() != "")
                    {
                        // Selects every sheet line of this invoice. Values are placed between
                        // single quotes as text. Isnull(...,'') on F5 to F7 lets a blank cell,
                        // which is "" in dr1, match the DBNull stored in the sheet lines.
                        string strFilter = "F1= '" + dr1[0] + "' AND F2= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND F4= '" + dr1[3] + "' AND Isnull(F5,'')= '" + dr1[4] + "' AND Isnull(F6,'')= '" + dr1[5] + "' AND Isnull(F7,'')= '" + dr1[6] + "'";

                        DataRow[] foundRows = dtB2BDetails.Select(strFilter);

                        // Clone copies the columns without rows. A column's DataType can only
                        // change while the table is empty, so the retyping must come before
                        // ImportRow. With F8 to F13 as double, Sum adds numbers and a filter such
                        // as F8=18 compares numerically.
                        DataTable dtTemp = dtB2BDetails.Clone();

                        dtTemp.Columns["F8"].DataType = typeof(double);
                        dtTemp.Columns["F9"].DataType = typeof(double);
                        dtTemp.Columns["F10"].DataType = typeof(double);
                        dtTemp.Columns["F11"].DataType = typeof(double);
                        dtTemp.Columns["F12"].DataType = typeof(double);
                        dtTemp.Columns["F13"].DataType = typeof(double);
                    
                        foreach (DataRow dr in foundRows)
                        {
                            // Each matching line is copied into dtTemp, where F8 to F13 are held
                            // as double.
                            dtTemp.ImportRow(dr);
                        }

                        // Example: an invoice with lines at rate 5 (taxable 100), 18 (200) and 18
                        // (50) arrives in that order. The first line inserts rate 5 with taxable
                        // 100, the second inserts rate 18 with taxable 250, and the third is
                        // skipped because dblRate is already "18".
                        foreach (DataRow dr in foundRows)
                        {
                            if (dblRate != dr[7].ToString())
                            {
                                // Skips the line when the snapshot already holds this CTIN and
                                // invoice number. The raw cell text is compared, before the trim
                                // and 15-character cap used on insert.
                                if (dtB2BInvDetails.Select("CTIN = '" + dr[0].ToString() + "' AND InvoiceNum= '" + dr[1].ToString() + "'").Length == 0)
                                {
                                    // dblRate changes only when a row is inserted, so for an
                                    // invoice that is already stored every line is tested and
                                    // skipped.
                                    dblRate = dr[7].ToString();
                                    
                                    // Each Compute totals one amount column over the dtTemp lines
                                    // with the current rate. When no such line has a value the
                                    // result is DBNull, and the variable keeps its current value,
                                    // which is 0 at the start of an invoice.
                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F9)", "F8=" + dr[7].ToString() + "")))
                                    {
                                        dblTaxableVal = Convert.ToDouble(dtTemp.Compute("Sum(F9)", "F8=" + dr[7].ToString() + "")); 
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F10)", "F8=" + dr[7].ToString() + "")))
                                    {
                                        dblIGST = Convert.ToDouble(dtTemp.Compute("Sum(F10)", "F8=" + dr[7].ToString() + ""));
                                    }
                               
                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F11)", "F8=" + dr[7].ToString() + "")))
                                    {
                                        dblCGST = Convert.ToDouble(dtTemp.Compute("Sum(F11)", "F8=" + dr[7].ToString() + ""));
                                    }
                                 
                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F12)", "F8=" + dr[7].ToString() + "")))
                                    {
                                        dblSGST = Convert.ToDouble(dtTemp.Compute("Sum(F12)", "F8=" + dr[7].ToString() + ""));
                                    }
                                 
                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F13)", "F8=" + dr[7].ToString() + "")))
                                    {
                                        dblCess = Convert.ToDouble(dtTemp.Compute("Sum(F13)", "F8=" + dr[7].ToString() + ""));
                                    }


                                    // The invoice-level fields come from the current line dr,
                                    // which shares F1 to F7 with every other line of the group.
                                    cmd = new MySqlCommand("Insert Into formgstr4b2binv (Gstr4Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,InvoiceType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@InvoiceType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                  
                                    cmd.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);

                                    // CTIN is capped at 15 characters.
                                    if (dr[0].ToString().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr[0].ToString().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr[0].ToString().Trim());
                                    }

                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr[1].ToString().Trim());
                                
                                    // Text containing '/' or '-' is parsed by Convert.ToDateTime
                                    // under the current culture, and a blank cell is passed on
                                    // unchanged. Any other value is read as an OLE Automation day
                                    // number, so 43466 becomes 1 January 2019.
                                    if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate",DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                    }

                                    // A blank invoice value is stored as 0; any other value is
                                    // converted to double.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));

                                    string strRev;

                                    // Any text containing Y in either case counts as reverse
                                    // charge: "Yes" or "y" gives "Y", while "No" or a blank cell
                                    // gives "N".
                                    if (dr[5].ToString().ToUpper().Contains("Y"))
                                    {
                                        strRev = "Y";
                                    }
                                    else
                                    {
                                        strRev = "N";
                                    }

                                    cmd.Parameters.AddWithValue("@ReverseCharge", strRev);

                                    // Every row from this sheet is stored with invoice type "R".
                                    cmd.Parameters.AddWithValue("@InvoiceType", "R");
                           
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCGST);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSGST);

                                    // The place-of-supply cell is trimmed, left-padded with '0' to
                                    // two characters and cut to two, so "7" gives "07" and
                                    // "29-State" gives "29". A blank cell falls back to the first
                                    // two characters of gstin, the value stored as GSTIN in the
                                    // header.
                                    if (dr[4].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", gstin.ToString().Substring(0, 2).Trim());
                                    }

                                    // The rate is passed as the cell text held in dblRate, not as
                                    // a number.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);
                                  
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }//foreach (DataRow dr1 in D1.Rows)   
                // Commit runs only after every distinct invoice has been handled, so any exception
                // leaves none of this sheet's changes in place.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Errors from Rollback itself are swallowed so that the original exception is the
                // one passed on to Logger.DBError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the import of this sheet, and the delete and the rows already
                // inserted are rolled back. The caller learns of the failure only through strError,
                // because true is always returned.
                Logger.DBError(ex, prgBar);
                // strError gets fixed text; the exception details go only to Logger.DBError
                // together with prgBar.
                strError = "Error in Importing the excel file.";
            }

            return true;
        }

        /// <summary>
        /// Imports the 5A(B2BA) sheet of amended invoices into formgstr4b2bainv in the same steps
        /// as ImpGSTR44ABB2B. The invoice key is F1 to F9, and it holds both the original and the
        /// revised invoice number and date. F10 is the rate and F11 to F15 hold the amounts.
        /// </summary>
        public bool ImpGSTR45AB2BA()
        {
            MySqlTransaction tx = null;
            try
            {
                // Lines with no original invoice number in F2 are left out; ordering by the rate
                // F10 keeps the lines of one rate together for the rate test below.
                da = new OleDbDataAdapter("select * from [5A(B2BA)$] WHERE [F2] IS NOT NULL order by [F10]", con);
                da.TableMappings.Add("5A(B2BA)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dtB2BDetails = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                // Uses the same formgstr4 header lookup as the other two imports, so all three
                // sheets attach their rows to one header per client and period.
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rawGstr4Id = cmd.ExecuteScalar();
                if (rawGstr4Id == null)
                {

                    // Runs outside the transaction, so a header created here outlives a failed
                    // import.
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    rawGstr4Id = cmd.ExecuteScalar();
                }

                // Every delete and insert that follows belongs to tx until the Commit or Rollback
                // at the end.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Clears this header's amended rows unless they are flagged 'U', but only when
                    // AppendON is false.
                    cmd = new MySqlCommand("Delete from formgstr4b2bainv  where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);

                    cmd.ExecuteNonQuery();
                }

                string strGstr4SelectQry = "Select * from formgstr4b2bainv  where Gstr4Id=@Gstr4Id";
                cmd = new MySqlCommand(strGstr4SelectQry, cnGST);
                MySqlDataAdapter DA = new MySqlDataAdapter(strGstr4SelectQry, cnGST);
                DA.SelectCommand.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);
                // A snapshot of the existing amended rows, read once and used only for the
                // duplicate test.
                DataTable dtB2BInvDetails = new DataTable("formgstr4b2bainv");
                DA.Fill(dtB2BInvDetails);

                // One row per distinct F1 to F9 combination, so each amended invoice is visited
                // once whatever its number of rate lines.
                DataTable D1 = dtB2BDetails.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");

                double dblCess = 0.00;
                double dblIGST = 0.00;
                double dblCGST = 0.00;
                double dblSGST = 0.00;

                foreach (DataRow dr1 in D1.Rows)
                {
                    dblRate = "";
                    dblCess = 0.00;
                    dblTaxableVal = 0.00;
                    dblIGST = 0.00;
                    dblCGST = 0.00;
                    dblSGST = 0.00;
                    // Skips the heading lines. No blank-invoice test is needed here because the
                    // WHERE clause already drops lines without F2.
                    if (dr1[0].ToString() != "Original GSTIN of Supplier *" && dr1[0].ToString() != "ctin")
                    {
                        // F1 and F7 to F9 are wrapped in Isnull so that blank cells, seen as "" in
                        // dr1, match the DBNull values in the sheet lines.
                        string strFilter = "Isnull(F1,'')= '" + dr1[0] + "' AND F2= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND F4= '" + dr1[3] + "' AND F5= '" + dr1[4] + "' AND F6= '" + dr1[5] + "' AND Isnull(F7,'')= '" + dr1[6] + "' AND Isnull(F8,'')= '" + dr1[7] + "' AND Isnull(F9,'')= '" + dr1[8] + "'";

                        DataRow[] foundRows = dtB2BDetails.Select(strFilter);

                        DataTable dtTemp = dtB2BDetails.Clone();

                        // F10 (the rate) and F11 to F15 (the amounts) become double before any row
                        // is imported, so the sums and the rate filter work on numbers.
                        dtTemp.Columns["F10"].DataType = typeof(double);
                        dtTemp.Columns["F11"].DataType = typeof(double);
                        dtTemp.Columns["F12"].DataType = typeof(double);
                        dtTemp.Columns["F13"].DataType = typeof(double);
                        dtTemp.Columns["F14"].DataType = typeof(double);
                        dtTemp.Columns["F15"].DataType = typeof(double);

                        foreach (DataRow dr in foundRows)
                        {
                            dtTemp.ImportRow(dr);
                        }

                        foreach (DataRow dr in foundRows)
                        {
                            // Compares each line's rate in F10 with the last rate inserted for
                            // this invoice; the sorted order makes repeats of one rate
                            // consecutive.
                            if (dblRate != dr[9].ToString())
                            {
                                // The duplicate test uses the CTIN and the revised invoice number
                                // in F4, not the original number in F2.
                                if (dtB2BInvDetails.Select("CTIN = '" + dr[0].ToString() + "' AND InvoiceNum= '" + dr[3].ToString() + "'").Length == 0)
                                {
                                    dblRate = dr[9].ToString();

                                    // Sums F11 to F15 over the invoice's lines carrying the
                                    // current rate in F10.
                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F11)", "F10=" + dr[9].ToString() + "")))
                                    {
                                        dblTaxableVal = Convert.ToDouble(dtTemp.Compute("Sum(F11)", "F10=" + dr[9].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F12)", "F10=" + dr[9].ToString() + "")))
                                    {
                                        dblIGST = Convert.ToDouble(dtTemp.Compute("Sum(F12)", "F10=" + dr[9].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F13)", "F10=" + dr[9].ToString() + "")))
                                    {
                                        dblCGST = Convert.ToDouble(dtTemp.Compute("Sum(F13)", "F10=" + dr[9].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F14)", "F10=" + dr[9].ToString() + "")))
                                    {
                                        dblSGST = Convert.ToDouble(dtTemp.Compute("Sum(F14)", "F10=" + dr[9].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F15)", "F10=" + dr[9].ToString() + "")))
                                    {
                                        dblCess = Convert.ToDouble(dtTemp.Compute("Sum(F15)", "F10=" + dr[9].ToString() + ""));
                                    }


                                    // One row per amended invoice and rate, holding both the
                                    // original and the revised invoice fields.
                                    cmd = new MySqlCommand("Insert Into formgstr4b2bainv (Gstr4Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,InvoiceType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@InvoiceType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                  
                                    cmd.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);

                                    if (dr[0].ToString().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr[0].ToString().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr[0].ToString().Trim());
                                    }

                                    // The original invoice number comes from F2, and its date in
                                    // F3 goes through the same three-way date handling as the
                                    // revised date.
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceNum", dr[1].ToString().Trim());

                                    if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                    }
                           
                                    // The revised invoice number comes from F4 and its date from
                                    // F5.
                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr[3].ToString().Trim());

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

                                    // The invoice value is in F6; a blank cell is stored as 0.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));

                                    string strRev;

                                    // The reverse-charge flag is read from F8, so any text
                                    // containing Y gives "Y".
                                    if (dr[7].ToString().ToUpper().Contains("Y"))
                                    {
                                        strRev = "Y";
                                    }
                                    else
                                    {
                                        strRev = "N";
                                    }

                                    cmd.Parameters.AddWithValue("@ReverseCharge", strRev);

                                    cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCGST);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSGST);

                                    // The place of supply comes from F7; a blank cell falls back
                                    // to the first two characters of gstin.
                                    if (dr[6].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr[6].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", gstin.ToString().Substring(0, 2).Trim());
                                    }

                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);

                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }//foreach (DataRow dr1 in D1.Rows)   
                // Makes the delete and all inserts of this sheet permanent together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes the delete and any inserts already made; a failing Rollback is
                // ignored.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }

            return true;
        }

        /// <summary>
        /// Imports the 4C(B2BUR) sheet into formgstr4b2bur. These lines carry no supplier GSTIN,
        /// and the invoice key is F1 to F5. F6 is the rate and F7 to F11 hold the taxable value and
        /// tax amounts, totalled per invoice and rate.
        /// </summary>
        public bool ImpGSTR44CB2BUR()
        {
            MySqlTransaction tx = null;
            try
            {
                // Lines without an invoice date in F2 are dropped; sorting by the rate F6 keeps
                // each rate's lines adjacent.
                da = new OleDbDataAdapter("select * from [4C(B2BUR)$] WHERE [F2] IS NOT NULL order by [F6]", con);
                da.TableMappings.Add("4C(B2BUR)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dtB2BURDetails = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rawGstr4Id = cmd.ExecuteScalar();
                if (rawGstr4Id == null)
                {

                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    rawGstr4Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr4b2bur  where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);

                    cmd.ExecuteNonQuery();
                }

                string strGstr4SelectQry = "Select * from formgstr4b2bur  where Gstr4Id=@Gstr4Id";
                cmd = new MySqlCommand(strGstr4SelectQry, cnGST);
                MySqlDataAdapter DA = new MySqlDataAdapter(strGstr4SelectQry, cnGST);
                DA.SelectCommand.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);
                DataTable dtB2BURInvDetails = new DataTable("formgstr4b2bur");
                DA.Fill(dtB2BURInvDetails);

                // One row per distinct invoice number, date, value, place of supply and supply
                // type.
                DataTable D1 = dtB2BURDetails.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5");

                double dblCess = 0.00;
                double dblIGST = 0.00;
                double dblCGST = 0.00;
                double dblSGST = 0.00;

                foreach (DataRow dr1 in D1.Rows)
                {
                    dblRate = "";
                    dblCess = 0.00;
                    dblTaxableVal = 0.00;
                    dblIGST = 0.00;
                    dblCGST = 0.00;
                    dblSGST = 0.00;
                    //Invoice No = 0,Invoice Date = 1,Invoice Value = 2,POS = 3,Supply Tyoe = 4
                    if (dr1[0].ToString() != "Invoice Number *" && dr1[0].ToString() != "inum")
                    {
                        // F1 to F3 must match exactly; F4 and F5 are wrapped in Isnull so that
                        // blank cells still match.
                        string strFilter = "F1= '" + dr1[0] + "' AND F2= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND Isnull(F4,'')= '" + dr1[3] + "' AND Isnull(F5,'')= '" + dr1[4] + "'";
                        
                        DataRow[] foundRows = dtB2BURDetails.Select(strFilter);

                        DataTable dtTemp = dtB2BURDetails.Clone();

                        // The rate F6 and the amounts F7 to F11 become double before rows are
                        // imported, as the column type cannot change afterwards.
                        dtTemp.Columns["F6"].DataType = typeof(double);
                        dtTemp.Columns["F7"].DataType = typeof(double);
                        dtTemp.Columns["F8"].DataType = typeof(double);
                        dtTemp.Columns["F9"].DataType = typeof(double);
                        dtTemp.Columns["F10"].DataType = typeof(double);
                        dtTemp.Columns["F11"].DataType = typeof(double);

                        foreach (DataRow dr in foundRows)
                        {
                            dtTemp.ImportRow(dr);
                        }

                        foreach (DataRow dr in foundRows)
                        {
                            // Repeated lines of one rate are skipped because the sorted order puts
                            // them next to each other.
                            if (dblRate != dr[5].ToString())
                            {
                                // With no CTIN, duplicates are matched on invoice number and place
                                // of supply. The POS value is the first two characters of the
                                // cell, written without quotes so it is compared as a number, so
                                // "29-State" gives POS = 29.
                                if (dtB2BURInvDetails.Select("InvoiceNum= '" + dr[0].ToString() + "' AND POS = " + (dr[3]).ToString().Substring(0, 2) + "").Length == 0)
                                {
                                    // dblRate is updated only when a row is inserted.
                                    dblRate = dr[5].ToString();

                                    // Totals of F7 to F11 over this invoice's lines with the
                                    // current rate; a DBNull sum leaves the variable unchanged.
                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F7)", "F6=" + dr[5].ToString() + "")))
                                    {
                                        dblTaxableVal = Convert.ToDouble(dtTemp.Compute("Sum(F7)", "F6=" + dr[5].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F8)", "F6=" + dr[5].ToString() + "")))
                                    {
                                        dblIGST = Convert.ToDouble(dtTemp.Compute("Sum(F8)", "F6=" + dr[5].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F9)", "F6=" + dr[5].ToString() + "")))
                                    {
                                        dblCGST = Convert.ToDouble(dtTemp.Compute("Sum(F9)", "F6=" + dr[5].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F10)", "F6=" + dr[5].ToString() + "")))
                                    {
                                        dblSGST = Convert.ToDouble(dtTemp.Compute("Sum(F10)", "F6=" + dr[5].ToString() + ""));
                                    }

                                    if (!Convert.IsDBNull(dtTemp.Compute("Sum(F11)", "F6=" + dr[5].ToString() + "")))
                                    {
                                        dblCess = Convert.ToDouble(dtTemp.Compute("Sum(F11)", "F6=" + dr[5].ToString() + ""));
                                    }

                                    // Unlike the other two tables, this one stores SupplyType and
                                    // has no CTIN, ReverseCharge or InvoiceType.
                                    cmd = new MySqlCommand("Insert Into formgstr4b2bur (Gstr4Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);

                                    cmd.Parameters.AddWithValue("@Gstr4Id", rawGstr4Id);

                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr[0].ToString().Trim());

                                    // Same date handling: text with '/' or '-' is parsed, a blank
                                    // cell is passed on, and anything else is read as an OLE
                                    // Automation day number.
                                    if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[1]));
                                    }
                                    else if (string.IsNullOrEmpty(dr[1].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr[1]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));
                                    }

                                    // A blank invoice value in F3 is stored as 0.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));

                                    // Only the exact texts "Inter State" and "Intra State" set the
                                    // supply type; any other value is stored empty.
                                    if (dr[4].ToString() == "Inter State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else if (dr[4].ToString() == "Intra State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }
                                    
                                    // Place of supply always comes from the cell here, padded and
                                    // cut to two characters, and there is no fallback to gstin.
                                    cmd.Parameters.AddWithValue("@POS", dr[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                              
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCGST);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSGST);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);

                                    // The insert runs on cnGST inside tx, so the Rollback in the
                                    // catch block undoes it as well.
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }//foreach (DataRow dr1 in D1.Rows)      
                // Commits the whole sheet at once after every distinct invoice is processed.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // On any failure the delete and the inserts of this sheet are undone, and the
                // caller sees only strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }

            return true;
        }
    }

}
