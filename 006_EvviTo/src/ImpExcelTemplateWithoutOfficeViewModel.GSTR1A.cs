using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EvviTo
{
    // The GSTR-1A B2B and EXPA layouts that ImpGSTR1Ab2b and ImpGSTR1Aexpa choose between: written
    // as their GSTR-1 siblings (ImpGSTR1b2bWithDP/New, ImpGSTR1expaWithoutDP/Old/WithDP), with the
    // rows hung off the GSTR1A header as the other GSTR1A imports do.
    public partial class ImpExcelTemplateWithoutOfficeViewModel
    {
        /// <summary>
        /// Imports the layout with an applicable-percent column. Invoice rows are grouped by their
        /// invoice fields, then collapsed into one stored line per distinct tax rate, with taxable
        /// value and cess summed for that rate.
        /// </summary>
        public bool ImpGSTR1Ab2bWithDP(DataTable b2bMainTable)
        {
            try
            {
                DataTable b2bTempTable = new DataTable();
                // Rows without a recipient GSTIN or a date, and the repeated header row, are
                // dropped. The remaining rows are ordered by invoice number (F3). CopyToDataTable
                // throws on an empty selection, which lands in the catch below.
                b2bTempTable = b2bMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F3").CopyToDataTable();

                // The shared connection may already be open from an earlier sheet import, so it is
                // opened only when closed.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand objCmd = new MySql.Data.MySqlClient.MySqlCommand();
                int i = 0;
                // Only the lowest saved GSTR1A header for this client and period is used, so
                // several saved headers never split one import.
                objCmd = new MySql.Data.MySqlClient.MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objScalar = objCmd.ExecuteScalar();
                if (objScalar == null)
                {
                    // When no header exists yet, one is created and its new id is returned by
                    // LAST_INSERT_ID in the same batch on the same connection.
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver," +
                        "AppVersion,HashCode,AppMode,FormName)" +
                        " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                        "Select LAST_INSERT_ID()", cnGST);

                    objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    objCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    objCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@AppVersion", "");
                    objCmd.Parameters.AddWithValue("@HashCode", "");
                    objCmd.Parameters.AddWithValue("@AppMode", "");
                    objCmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    objScalar = objCmd.ExecuteScalar();
                }
                // Without append mode, earlier B2B rows of this return are replaced. Rows flagged
                // 'U' are kept, so invoices marked uploaded survive a re-import.
                if (!AppendON)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    objCmd.Parameters.AddWithValue("@Gstr1Id", objScalar);
                    objCmd.ExecuteNonQuery();
                }
                // This snapshot is read after the delete. An invoice already present for the same
                // CTIN and invoice number is therefore skipped, whether it came from an uploaded
                // row or an earlier append.
                string strSelQuery = "Select * from formgstr1b2binv  where Gstr1Id=@Gstr1Id";

                objCmd = new MySql.Data.MySqlClient.MySqlCommand(strSelQuery, cnGST);
                MySql.Data.MySqlClient.MySqlDataAdapter mdaPrddGstr1b2bInv = new MySql.Data.MySqlClient.MySqlDataAdapter(strSelQuery, cnGST);
                mdaPrddGstr1b2bInv.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objScalar);
                DataTable dtb2bInv = new DataTable("formgstr1b2binv");
                mdaPrddGstr1b2bInv.Fill(dtb2bInv);

                foreach (DataRow rowupdcate in b2bTempTable.Rows)
                {
                    // E-commerce GSTINs shorter than 10 characters are blanked before grouping.
                    // Rows that differ only in such junk then fall into one invoice group.
                    if (string.IsNullOrEmpty(rowupdcate["F10"].ToString()) || rowupdcate["F10"].ToString().Length < 10)
                    {
                        rowupdcate["F10"] = "";
                    }
                }

                // Each distinct combination of these invoice fields is treated as one invoice.
                // Lines of the same invoice must agree on all of them, or they are stored as
                // separate invoices.
                DataTable dtInvNo = b2bTempTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F9", "F10");
                b2bTempTable.DefaultView.Sort = "F11 Asc";
                double dblInvCessAmt = 0;
                string strInvTypeBefore = "";
                foreach (DataRow rowInv in dtInvNo.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    // Line numbers restart only when the invoice number changes. Two groups
                    // sharing an invoice number but differing in another field continue one
                    // numbering sequence.
                    if (strInvTypeBefore.ToString().Trim() != rowInv[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    strInvTypeBefore = rowInv[1].ToString().Trim();

                    List<DataRow> invDataRow;
                    string strInvSelect = "F1= '" + rowInv[0] + "' AND F3= '" + rowInv[1] + "' AND F4= '" + rowInv[2] + "' AND F5= '" + rowInv[3] + "' " +
                                    "AND F6= '" + rowInv[4] + "' AND Isnull(F7,'')= '" + rowInv[5].ToString() + "' AND IsNull(F9,'')= '" + rowInv[6].ToString() +
                                     "' AND Isnull(F10,'') = '" + rowInv[7].ToString() + "'";

                    invDataRow = b2bTempTable.Select(strInvSelect).ToList<DataRow>();

                    // A typed copy of the group's rows is built because the exported columns are
                    // not numeric. As doubles, Sum works and F11 sorts by value, not as text; for
                    // example 5 then 12 then 18, rather than 12, 18, 5.
                    DataTable tmpdtb2bTempTable = b2bTempTable.Clone();
                    tmpdtb2bTempTable.Columns["F11"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F12"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F13"].DataType = typeof(double);

                    foreach (DataRow row in invDataRow)
                    {
                        tmpdtb2bTempTable.ImportRow(row);
                    }

                    DataView dvtmpdtb2bTempTable = tmpdtb2bTempTable.DefaultView;
                    // Sorting by rate makes equal rates adjacent. The comparison below then emits
                    // each rate of an invoice once.
                    dvtmpdtb2bTempTable.Sort = "F11 Asc";
                    DataTable dtinvDataRowSort = dvtmpdtb2bTempTable.ToTable();

                    foreach (DataRow rowRev in dtinvDataRowSort.Rows)
                    {
                        // A new stored line starts only when the rate differs from the previous
                        // row's rate and the invoice is not already stored. For example, rows at
                        // 5, 5 and 18 percent give two lines.
                        if ((dblRate != rowRev[10].ToString() &&
                            dtb2bInv.Select("CTIN = '" + rowRev[0].ToString() + "' AND InvoiceNum= '" + rowRev[2].ToString() + "'").Length == 0))
                        {
                            i = i + 1;
                            dblRate = rowRev[10].ToString();

                            dblTaxableVal = 0;
                            dblInvCessAmt = 0;
                            if (rowRev[11].ToString() != null && rowRev[11].ToString() != "")
                            {
                                // The taxable value is the total over all rows of the invoice at
                                // this rate. For example, 600 and 400 at 18 percent give 1000.
                                dblTaxableVal = (double)dtinvDataRowSort.Compute("Sum(F12)", "F11=" + rowRev[10].ToString() + "");
                            }
                            if (rowRev[12].ToString() != null && rowRev[12].ToString() != "")
                            {
                                // Cess is summed the same way per rate. When the first row of a
                                // rate has an empty cess cell, cess stays zero for the whole rate.
                                dblInvCessAmt = (double)dtinvDataRowSort.Compute("Sum(F13)", "F11=" + rowRev[10].ToString() + "");
                            }
                            
                            objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN," +
                            "InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate," +
                            "@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);
                            // Summary and header labels in the GSTIN column, and rows without a
                            // date, are not written.
                            if (rowRev[0].ToString() != "GSTIN/UIN of Recipient" && rowRev[0].ToString() != "No. of Recipients" && rowRev[0].ToString() != "Summary For B2B(4)" && rowRev[3].ToString() != "")
                            {
                                objCmd.Parameters.AddWithValue("@Gstr1Id", objScalar);
                                // The recipient GSTIN is upper-cased and cut to 15 characters to
                                // fit the stored identifier.
                                if (rowRev[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim());
                                }

                                objCmd.Parameters.AddWithValue("@InvoiceNum", rowRev[2].ToString().Trim());
                                // A date cell arrives either as text with separators, parsed under
                                // the current culture, or as an Excel serial number, converted
                                // through FromOADate.
                                if (rowRev[3].ToString().Contains("/") || rowRev[3].ToString().Contains("-"))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rowRev[3]));
                                }
                                else if (string.IsNullOrEmpty(rowRev[3].ToString()))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowRev[3].ToString())));

                                }

                                objCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rowRev[4].ToString()) ? 0 : rowRev[4]));
                                // Any value containing Y, such as "Y" or "Yes", counts as reverse
                                // charge. Everything else, including blank, becomes N.
                                string strRevChange = rowRev[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                objCmd.Parameters.AddWithValue("@ReverseCharge", strRevChange);
                                // SEZ supplies are always taxed as integrated tax, never split,
                                // whatever the place of supply.
                                if (rowRev[8].ToString() == "SEZ supplies with payment" || rowRev[8].ToString() == "SEZ supplies without payment")
                                {
                                    // A place of supply of exactly "28" is stored as "37" for SEZ
                                    // invoices.
                                    if (rowRev[5].ToString() == "28")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (rowRev[5].ToString() != "" && rowRev[5].ToString() != null)
                                    {
                                        // The place of supply is reduced to a two-character code.
                                        // "7" becomes "07", and a longer entry keeps only its
                                        // first two characters.
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        // With no place of supply given, the first two characters
                                        // of the recipient GSTIN are used instead.
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (rowRev[8].ToString() == "SEZ supplies with payment")
                                    {
                                        // Integrated tax is rate × taxable ÷ 100. For example, 18
                                        // percent on 1000 gives 180. Without payment, no tax is
                                        // stored.
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else
                                {
                                    if (rowRev[5].ToString() != "")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // When the supplier GSTIN's first two characters equal the
                                        // place-of-supply code, the supply is treated as
                                        // intra-state. A single-character entry never matches
                                        // here.
                                        if (rowRev[5].ToString().Length > 1 && gstin.ToString().Substring(0, 2).Trim() == rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            // Intra-state tax is split evenly between the central
                                            // and state amounts. For example, 18 percent on 1000
                                            // gives 90 each.
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // Without a place of supply, the recipient GSTIN prefix
                                        // serves both as the stored code and for the same-state
                                        // test. This requires at least two characters in the
                                        // GSTIN.
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().Substring(0,2).Trim());
                                        if (rowRev[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                }
                                objCmd.Parameters.AddWithValue("@EcomCTIN", rowRev[9].ToString().Trim());
                                // The sheet's invoice-type text is mapped to the stored codes.
                                // Unrecognised text is stored as an empty type.
                                if (rowRev[8].ToString().Trim() == "Regular" || rowRev[8].ToString().Trim() == "Regular B2B")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (rowRev[8].ToString().Trim() == "SEZ supplies with payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (rowRev[8].ToString().Trim() == "SEZ supplies without payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (rowRev[8].ToString().Trim() == "Deemed Exp")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (rowRev[8].ToString().Trim() == "Sale from Bonded WH")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                // The line number counts rate lines within the current invoice
                                // number. It restarts at 1 for each new invoice number.
                                objCmd.Parameters.AddWithValue("@LineNo", i);
                                objCmd.Parameters.AddWithValue("@Rate", dblRate);
                                objCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                objCmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                // A blank, a single space or "0" means no differential percentage,
                                // stored as null.
                                if (rowRev[7].ToString().Trim() == "" || rowRev[7].ToString() == " " || rowRev[7].ToString() == "0")
                                {
                                    objCmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(rowRev[7].ToString()) ? 0 : rowRev[7]));
                                }
                                objCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported through strError as "B2B,". Rows already
                // inserted stay in place, because no transaction wraps the import.
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }

        /// <summary>
        /// Imports the layout without the applicable-percent column. Rate, taxable value and cess
        /// come from F10–F12, and invoice type and e-commerce GSTIN come from F8 and F9.
        /// </summary>
        public bool ImpGSTR1Ab2bNew(DataTable b2bMainTable)
        {
            try
            {
                DataTable b2bTempTable = new DataTable();
                // The same header and blank-row filtering applies as in the other layout, with
                // rows ordered by invoice number.
                b2bTempTable = b2bMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F3").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand objCmd = new MySql.Data.MySqlClient.MySqlCommand();
                int i = 0;
                objCmd = new MySql.Data.MySqlClient.MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objScalar = objCmd.ExecuteScalar();
                if (objScalar == null)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver," +
                        "AppVersion,HashCode,AppMode,FormName)" +
                        " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                        "Select LAST_INSERT_ID()", cnGST);

                    objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    objCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    objCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@AppVersion", "");
                    objCmd.Parameters.AddWithValue("@HashCode", "");
                    objCmd.Parameters.AddWithValue("@AppMode", "");
                    objCmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    objScalar = objCmd.ExecuteScalar();
                }
                if (!AppendON)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    objCmd.Parameters.AddWithValue("@Gstr1Id", objScalar);
                    objCmd.ExecuteNonQuery();
                }
                string strSelQuery = "Select * from formgstr1b2binv  where Gstr1Id=@Gstr1Id";

                objCmd = new MySql.Data.MySqlClient.MySqlCommand(strSelQuery, cnGST);
                MySql.Data.MySqlClient.MySqlDataAdapter mdaPrddGstr1b2bInv = new MySql.Data.MySqlClient.MySqlDataAdapter(strSelQuery, cnGST);
                mdaPrddGstr1b2bInv.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objScalar);
                DataTable dtb2bInv = new DataTable("formgstr1b2binv");
                mdaPrddGstr1b2bInv.Fill(dtb2bInv);


                // Invoices are grouped by F1 and F3–F9 here, since this layout has one column
                // fewer.
                DataTable dtInvNo = b2bTempTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                b2bTempTable.DefaultView.Sort = "F10 Asc";
                double dblInvCessAmt = 0;
                string strInvTypeBefore = "";
                foreach (DataRow rowInv in dtInvNo.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    if (strInvTypeBefore.ToString().Trim() != rowInv[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    strInvTypeBefore = rowInv[1].ToString().Trim();

                    DataRow[] invDataRow;
                    string strInvSelect = "F1= '" + rowInv[0] + "' AND F3= '" + rowInv[1] + "' AND F4= '" + rowInv[2] + "' AND F5= '" + rowInv[3] + "' " +
                                    "AND F6= '" + rowInv[4] + "' AND Isnull(F7,'')= '" + rowInv[5].ToString() + "' AND IsNull(F8,'')= '" + rowInv[6].ToString() + 
                                    "' AND Isnull(F9,'') = '" + rowInv[7].ToString() + "'";

                    invDataRow = b2bTempTable.Select(strInvSelect);

                    DataTable tmpdtb2bTempTable = b2bTempTable.Clone();
                    // The typed copy lets Sum add the taxable value and cess as numbers. The rows
                    // below are still walked in their selected order, without sorting by rate.
                    tmpdtb2bTempTable.Columns["F10"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F11"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow row in invDataRow)
                    {
                        tmpdtb2bTempTable.ImportRow(row);
                    }


                    foreach (DataRow rowRev in invDataRow)
                    {
                        // A new stored line starts whenever the rate differs from the previous
                        // row's rate. Because rows are not sorted by rate, a rate that recurs
                        // after a different one starts another line with the same summed totals.
                        if ((dblRate != rowRev[9].ToString() &&
                            dtb2bInv.Select("CTIN = '" + rowRev[0].ToString() + "' AND InvoiceNum= '" + rowRev[2].ToString() + "'").Length == 0))
                        {
                            i = i + 1;
                            dblRate = rowRev[9].ToString();

                            dblInvCessAmt = 0;
                            dblTaxableVal = 0;
                            if (rowRev[10].ToString() != null && rowRev[10].ToString() != "")
                            {
                                // The taxable value is summed over every row of the invoice at
                                // this rate, not just the adjacent ones.
                                dblTaxableVal = (double)tmpdtb2bTempTable.Compute("Sum(F11)", "F10=" + rowRev[9].ToString() + "");
                            }
                            if (rowRev[11].ToString() != null && rowRev[11].ToString() != "")
                            {
                                dblInvCessAmt = (double)tmpdtb2bTempTable.Compute("Sum(F12)", "F10=" + rowRev[9].ToString() + "");
                            }
                            objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN," +
                            "InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate," +
                            "@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            if (rowRev[0].ToString() != "GSTIN/UIN of Recipient" && rowRev[0].ToString() != "No. of Recipients" && rowRev[0].ToString() != "Summary For B2B(4)" && rowRev[3].ToString() != "")
                            {
                                objCmd.Parameters.AddWithValue("@Gstr1Id", objScalar);
                                if (rowRev[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim());
                                }

                                objCmd.Parameters.AddWithValue("@InvoiceNum", rowRev[2].ToString().Trim());
                                if (rowRev[3].ToString().Contains("/") || rowRev[3].ToString().Contains("-"))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rowRev[3]));
                                }
                                else if (string.IsNullOrEmpty(rowRev[3].ToString()))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowRev[3].ToString())));

                                }

                                // An empty invoice value is stored as 0.
                                objCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rowRev[4].ToString()) ? 0 : rowRev[4]));
                                string strRevChange = rowRev[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                objCmd.Parameters.AddWithValue("@ReverseCharge", strRevChange);
                                if (rowRev[7].ToString() == "SEZ supplies with payment" || rowRev[7].ToString() == "SEZ supplies without payment")
                                {
                                    if (rowRev[5].ToString() == "28")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (rowRev[5].ToString() != "" && rowRev[5].ToString() != null)
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (rowRev[7].ToString() == "SEZ supplies with payment")
                                    {
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else
                                {
                                    // The place-of-supply and tax-split rules are the same as in
                                    // the applicable-percent layout: same state gives a central
                                    // and state split, otherwise the tax is integrated.
                                    if (rowRev[5].ToString() != "")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        if (rowRev[5].ToString().Length > 1 && gstin.ToString().Substring(0, 2).Trim() == rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().Substring(0,2).Trim());
                                        if (rowRev[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                }
                                objCmd.Parameters.AddWithValue("@EcomCTIN", rowRev[8].ToString().Trim());
                                if (rowRev[7].ToString().Trim() == "Regular" || rowRev[7].ToString().Trim() == "Regular B2B")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (rowRev[7].ToString().Trim() == "SEZ supplies with payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (rowRev[7].ToString().Trim() == "SEZ supplies without payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (rowRev[7].ToString().Trim() == "Deemed Exp")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (rowRev[7].ToString().Trim() == "Sale from Bonded WH")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                // This layout has no differential-percent column, so the insert
                                // leaves that field out.
                                objCmd.Parameters.AddWithValue("@LineNo", i);

                                objCmd.Parameters.AddWithValue("@Rate", dblRate);
                                objCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                objCmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                objCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }

        public bool ImpGSTR1AexpaWithoutDP(DataTable expaMainTable)
        {
            try
            {

                DataTable dtExpa = new DataTable();
                // Drops blank rows, the repeated "Export Type" header rows and the "Summary For
                // EXPA" row so only invoice rows stay. If nothing is left, CopyToDataTable throws,
                // and the catch below turns that into a false return with "EXPA," added to
                // strError.
                dtExpa = expaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type' AND F1 <>'Summary For EXPA')").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // ExecuteScalar returns only the first row's Gstr1Id, so with several saved GSTR1
                // headers for this client and period the lowest id wins. It returns null when none
                // exists, which triggers the insert below.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object out_txnid = cmd.ExecuteScalar();
                if (out_txnid == null)
                {
                    // The insert and LAST_INSERT_ID run as one batch on the same connection, so
                    // out_txnid becomes the id of the header row just created.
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    out_txnid = cmd.ExecuteScalar();
                }
                // Without append mode, earlier rows for this return are cleared first. Rows whose
                // ctlUploadFlag is 'U' are kept; every other value, including NULL, is deleted.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                    cmd.ExecuteNonQuery();
                }
                // This snapshot of stored rows drives the duplicate check in the loop. Rows
                // inserted during this run are not added to it, so the check only sees what
                // existed before the loop.
                string sTableSchema = "Select * from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sTableSchema, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(sTableSchema, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                DataTable affectedrows = new DataTable("formgstr1exportinvamedment");
                da.Fill(affectedrows);
                // One group per distinct invoice header (F1 to F9). Rate, taxable value and cess
                // (F10 to F12) are then handled as detail lines under each group.
                DataTable dt = dtExpa.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dtExpa.DefaultView.Sort = "F10 Asc";
                double dlTax = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dblRate = "";
                    dlTax = 0;
                    dblTaxableVal = 0;
                    string sExpression;
                    // Rebuilds the group's header as a filter. F1, F2, F4, F7, F8 and F9 go
                    // through Isnull so an empty cell matches ''. F3, F5 and F6 are compared
                    // directly.
                    sExpression = "Isnull(F1,'')= '" + dr[0] + "' AND Isnull(F2,'')= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "' AND IsNull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'') = '" + dr[8].ToString() + "'";
                    DataRow[] foundRows1;
                    foundRows1 = dtExpa.Select(sExpression);

                    // A copy of the group with the rate, taxable and cess columns typed as Double.
                    // This lets Compute("Sum") add the values as numbers and lets the "F10="
                    // filter compare rates numerically.
                    DataTable dt1 = dtExpa.Clone();
                    dt1.Columns["F10"].DataType = typeof(Double);
                    dt1.Columns["F11"].DataType = typeof(Double);
                    dt1.Columns["F12"].DataType = typeof(Double);
                    foreach (DataRow dr2 in foundRows1)
                    {
                        dt1.ImportRow(dr2);

                    }
                    foreach (DataRow dr1 in foundRows1)
                    {

                        //Added on 19-01-2019 to skip records for repeated Invoice No. and Export Type
                        if (dblRate != dr1[9].ToString() && affectedrows.Select("ExportType='" + dr1[0].ToString() + "' and InvoiceNo= '" + dr1[3].ToString() + "'").Length == 0)
                        {
                            dblRate = dr1[9].ToString();
                            dlTax = 0;
                            dblTaxableVal = 0;
                            if (dr1[10].ToString() != null && dr1[10].ToString() != "")
                            {
                                // Sums the taxable value of every row in this group with the same
                                // rate, not only consecutive ones. For example, two rows at 18
                                // with 100 and 50 give one stored row with TaxableValue 150.
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F11)", "F10=" + dr1[9].ToString() + ""));

                            }
                            if (dr1[11].ToString() != null && dr1[11].ToString() != "")
                            {
                                // Cess is summed the same way, per rate within the group. The
                                // row's own cell only decides whether the sum is taken at all.
                                dlTax = Convert.ToDouble(dt1.Compute("Sum(F12)", "F10=" + dr1[9].ToString() + ""));

                            }

                            cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                            cmd.Parameters.AddWithValue("@ExportType", dr1[0].ToString().Trim());


                            cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr1[1].ToString().Trim());
                            // A date with '/' or '-' is text and is parsed with Convert.ToDateTime
                            // under the current culture. An empty cell is passed through
                            // unchanged. Anything else is taken as an Excel serial day number and
                            // converted with FromOADate.
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr1[2]);
                            else
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceNo", dr1[3].ToString().Trim());
                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[5].ToString()) ? 0 : dr1[5]));
                            cmd.Parameters.AddWithValue("@ShippingBillNo", dr1[7].ToString().Trim());
                            if (dr1[8].ToString().Contains("/") || dr1[8].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr1[8]));
                            else if (string.IsNullOrEmpty(dr1[8].ToString()))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", dr1[8]);
                            else
                                cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr1[8].ToString())));

                            // The port code is passed as the raw cell value, without trimming.
                            cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr1[6]);

                            // WOPAY exports and a blank rate are stored at rate 0, so IGST becomes
                            // 0. This also sets dblRate to "0", which the next row's
                            // duplicate-rate check compares against.
                            if (dr1[9].ToString() != "" && dr1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = dr1[9].ToString(); }
                            else
                            { dblRate = "0"; }

                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is rate × taxable / 100. For example, rate 18 on 150 gives 27.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dlTax);

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                // The failure is logged and "EXPA," is appended so the caller can list the failed
                // sheets. There is no transaction, so rows inserted before the exception stay in
                // the table.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }

        /// <summary>
        /// Method to import GSTR1A Exports amendment data.
        /// </summary>
        /// <returns>whether import is success or failed.</returns>
        public bool ImpGSTR1AexpaOld(DataTable expaMainTable)
        {
            try
            {

                DataTable dtExpa = new DataTable();
                // Same layout and filtering as the import without a differential percentage, but
                // this variant has no cess column.
                dtExpa = expaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type' AND F1 <>'Summary For EXPA')").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object out_txnid = cmd.ExecuteScalar();
                if (out_txnid == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    out_txnid = cmd.ExecuteScalar();
                }
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                    cmd.ExecuteNonQuery();
                }
                string sTableSchema = "Select * from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sTableSchema, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(sTableSchema, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                DataTable affectedrows = new DataTable("formgstr1exportinvamedment");
                da.Fill(affectedrows);
                DataTable dt = dtExpa.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                // Only the default view is sorted. The Select calls below read the table itself.
                dtExpa.DefaultView.Sort = "F10 Asc";

                foreach (DataRow dr in dt.Rows)
                {
                    dblRate = "";

                    dblTaxableVal = 0;
                    string sExpression;
                    sExpression = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "' AND IsNull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'') = '" + dr[8].ToString() + "'";
                    DataRow[] foundRows1;
                    foundRows1 = dtExpa.Select(sExpression);

                    DataTable dt1 = dtExpa.Clone();
                    dt1.Columns["F10"].DataType = typeof(Double);
                    dt1.Columns["F11"].DataType = typeof(Double);
                    foreach (DataRow dr2 in foundRows1)
                    {
                        dt1.ImportRow(dr2);

                    }
                    foreach (DataRow dr1 in foundRows1)
                    {

                        //Added on 19-01-2019 to skip records for repeated Invoice No. and Export Type
                        if (dblRate != dr1[9].ToString() && affectedrows.Select("ExportType='" + dr1[0].ToString() + "' and InvoiceNo= '" + dr1[3].ToString() + "'").Length == 0)
                        {
                            dblRate = dr1[9].ToString();

                            dblTaxableVal = 0;
                            if (dr1[10].ToString() != null && dr1[10].ToString() != "")
                            {
                                // Taxable value summed over all rows of this group that share the
                                // rate in F10.
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F11)", "F10=" + dr1[9].ToString() + ""));

                            }
                            if (dr1[10].ToString() != null && dr1[10].ToString() != "")
                            {
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F11)", "F10=" + dr1[9].ToString() + ""));

                            }
                            cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                            cmd.Parameters.AddWithValue("@ExportType", dr1[0].ToString().Trim());


                            cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr1[1].ToString().Trim());
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr1[2]);
                            else
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));


                            cmd.Parameters.AddWithValue("@InvoiceNo", dr1[3].ToString().Trim());

                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));



                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[5].ToString()) ? 0 : dr1[5]));
                            cmd.Parameters.AddWithValue("@ShippingBillNo", dr1[7].ToString().Trim());
                            if (dr1[8].ToString().Contains("/") || dr1[8].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr1[8]));
                            else if (string.IsNullOrEmpty(dr1[8].ToString()))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", dr1[8]);
                            else
                                cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr1[8].ToString())));

                            cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr1[6]);

                            if (dr1[9].ToString() != "" && dr1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = dr1[9].ToString(); }
                            else
                            { dblRate = "0"; }

                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is rate × taxable / 100. For example, 12 on 200 gives 24.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                // Logged and marked "EXPA,". Rows already inserted remain.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }

        public bool ImpGSTR1AexpaWithDP(DataTable expaMainTable)
        {
            try
            {

                DataTable dtExpa = new DataTable();
                // The differential-percentage layout has one more column before the rate: F10 is
                // the percentage, F11 the rate, F12 the taxable value and F13 the cess. Every
                // index from here on is shifted by one.
                dtExpa = expaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type' AND F1 <>'Summary For EXPA')").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object out_txnid = cmd.ExecuteScalar();
                if (out_txnid == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    out_txnid = cmd.ExecuteScalar();
                }
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                    cmd.ExecuteNonQuery();
                }
                string sTableSchema = "Select * from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sTableSchema, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(sTableSchema, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                DataTable affectedrows = new DataTable("formgstr1exportinvamedment");
                da.Fill(affectedrows);
                DataTable dt = dtExpa.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                // The default view is sorted on the rate column, which is F11 in this layout.
                dtExpa.DefaultView.Sort = "F11 Asc";
                double dlTax = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dblRate = "";
                    dlTax = 0;
                    dblTaxableVal = 0;
                    string sExpression;
                    sExpression = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "' AND IsNull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'') = '" + dr[8].ToString() + "'";
                    DataRow[] foundRows1;
                    foundRows1 = dtExpa.Select(sExpression);

                    DataTable dt1 = dtExpa.Clone();
                    // The rate, taxable and cess columns are typed as Double so Compute sums them
                    // and the "F11=" filter compares numbers.
                    dt1.Columns["F11"].DataType = typeof(Double);
                    dt1.Columns["F12"].DataType = typeof(Double);
                    dt1.Columns["F13"].DataType = typeof(Double);
                    foreach (DataRow dr2 in foundRows1)
                    {
                        dt1.ImportRow(dr2);

                    }
                    foreach (DataRow dr1 in foundRows1)
                    {

                        //Added on 19-01-2019 to skip records for repeated Invoice No. and Export Type
                        if (dblRate != dr1[10].ToString() && affectedrows.Select("ExportType='" + dr1[0].ToString() + "' and InvoiceNo= '" + dr1[3].ToString() + "'").Length == 0)
                        {
                            dblRate = dr1[10].ToString();
                            dlTax = 0;
                            dblTaxableVal = 0;
                            if (dr1[11].ToString() != null && dr1[11].ToString() != "")
                            {
                                // Taxable value summed over the group's rows with this rate. For
                                // example, 100 and 300 at rate 5 give 400.
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F12)", "F11=" + dr1[10].ToString() + ""));

                            }
                            if (dr1[12].ToString() != null && dr1[12].ToString() != "")
                            {
                                // Cess summed per rate within the group, taken from F13.
                                dlTax = Convert.ToDouble(dt1.Compute("Sum(F13)", "F11=" + dr1[10].ToString() + ""));

                            }

                            cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                            cmd.Parameters.AddWithValue("@ExportType", dr1[0].ToString().Trim());


                            cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr1[1].ToString().Trim());
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr1[2]);
                            else
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceNo", dr1[3].ToString().Trim());
                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[5].ToString()) ? 0 : dr1[5]));
                            cmd.Parameters.AddWithValue("@ShippingBillNo", dr1[7].ToString().Trim());
                            if (dr1[8].ToString().Contains("/") || dr1[8].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr1[8]));
                            else if (string.IsNullOrEmpty(dr1[8].ToString()))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", dr1[8]);
                            else
                                cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr1[8].ToString())));

                            cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr1[6]);

                            // WOPAY or a blank rate is stored as rate 0, so IGST is 0.
                            if (dr1[10].ToString() != "" && dr1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = dr1[10].ToString(); }
                            else
                            { dblRate = "0"; }

                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is rate × taxable / 100. For example, 5 on 400 gives 20.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dlTax);

                            // A blank, single-space or "0" differential percentage is stored as
                            // NULL. Any other value is converted to a number, and non-numeric text
                            // throws.
                            if (dr1[9].ToString() == "" || dr1[9].ToString() == " " || dr1[9].ToString() == "0")
                            { cmd.Parameters.AddWithValue("@DifferentialPercent", null); }
                            else
                            { cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr1[9].ToString()) ? 0 : dr1[9])); }

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                // Logged and marked "EXPA,". There is no rollback of rows already inserted.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }
    }
}
