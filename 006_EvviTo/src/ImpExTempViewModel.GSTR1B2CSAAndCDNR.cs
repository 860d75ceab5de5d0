using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using EvviTo.Controls;
using System.Text.RegularExpressions;


namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace
    {
        public bool ImpGSTR1b2csaWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Header rows are dropped by excluding the column captions "Place Of Supply" and
                // "Rate", and rows with no taxable value are dropped.
                da = new OleDbDataAdapter("select * from [b2csa$] WHERE F7 IS NOT NULL AND (TRIM(F3) IS NOT NULL AND [F3] Not like '%Place Of Supply%') AND [F6] NOT like '%Rate%'", con);
                da.TableMappings.Add("b2csa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                var Inv = dbset.Tables[0];
                var cols = Inv.Columns.Cast<System.Data.DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                foreach (var row in Inv.Rows.Cast<DataRow>())
                {
                    foreach (var col in cols)
                    {
                        // Place-of-supply cells are trimmed in place, so that the later equality
                        // filters and the distinct grouping match cells that differ only by
                        // spaces. A null cell in F3 would throw here, but the query above excludes
                        // those.
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmd = new MySqlCommand();
                // The existing saved GSTR1 header for this client and period is reused. The lowest
                // id is taken when there are several.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Id = cmd.ExecuteScalar();

                if (Id == null)
                {
                    // A GSTR1 header is created when none exists. LAST_INSERT_ID gives back the
                    // new id for the detail rows.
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
                    Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // In replace mode, only rows not yet uploaded are removed. Uploaded rows ('U')
                    // stay and are later matched as duplicates.
                    cmd = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST); cmd.Parameters.AddWithValue("@Gstr1Id", Id); cmd.ExecuteNonQuery();
                }


                string query = "Select * from formgstr1b2csainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(query, cnGST);
                var daB2CSAINV = new MySqlDataAdapter(query, cnGST);
                daB2CSAINV.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Id);
                var dtInv = new DataTable("formgstr1b2csainv");
                daB2CSAINV.Fill(dtInv);

                // One output row is made for each distinct financial year, month, place of supply
                // and rate taken from the sheet.
                var B2CSAINV = Inv.DefaultView.ToTable(true, "F1", "F2", "F3", "F6");

                Inv.DefaultView.Sort = "F6 Asc";
                double dblIgstAmt = 0;
                int lineno = 0;

                foreach (DataRow InvData in B2CSAINV.Rows)
                {
                    dblRate = "";
                    dblIgstAmt = 0;
                    dblTaxableVal = 0;
                    string invmonth = "";

                    DataRow[] dr;
                    string findB2CSAINV = "Isnull(F1,'')= '" + @InvData[0].ToString() + "' AND Isnull(F2,'')= '" + @InvData[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + @InvData[2].ToString().Trim() + "' AND F6='" + @InvData[3].ToString().Trim() + "'";

                    dr = Inv.Select(findB2CSAINV);
                    DataTable NewIInv = Inv.Clone();
                    // The rate, taxable value and cess columns are retyped to double before rows
                    // are imported, so that Compute("Sum") and the numeric rate filter work on
                    // numbers rather than text.
                    NewIInv.Columns["F6"].DataType = typeof(double);
                    NewIInv.Columns["F7"].DataType = typeof(double);
                    NewIInv.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dataRow in dr)
                        NewIInv.ImportRow(dataRow);

                    foreach (DataRow row in dr)
                    {
                        // Only the first row of each rate in the group makes an insert. The
                        // following rows with the same rate are already included in the sums
                        // computed below.
                        if (dblRate != @row[5].ToString())
                        {
                            Regex Month = new Regex("^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)");
                            MatchCollection matchesMonth = Month.Matches(@row[1].ToString());
                            if (!string.IsNullOrEmpty(@row[0].ToString()))
                            {
                                // January to March belong to the second calendar year of the
                                // financial year, so the year becomes "20" plus the part after the
                                // dash. For example, "2017-18" gives "2018". Other months take the
                                // part before the dash, "2017". The year text must contain a dash
                                // when a January to March month is given, or the split index
                                // fails.
                                if (matchesMonth.Count > 0)
                                {
                                    invmonth = "20" + @row[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    invmonth = @row[0].ToString().Split('-')[0];
                                }
                            }

                            string strOrm = "";

                            DateTime date = new DateTime(2017, 1, 1);
                            for (int i = 1; i <= 12; i++)
                            {
                                date = new DateTime(2017, i, 1);
                                if (@row[1].ToString().ToUpper().StartsWith(date.ToString("MMM").ToUpper()))
                                {
                                    // OriginalMonth is the two-digit month number followed by the
                                    // year part from column F1. For example, month "Feb" with year
                                    // text "2017-18" gives "02" + "2018" = "022018".
                                    strOrm = i.ToString().PadLeft(2, '0') + invmonth;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(@row[1].ToString()))
                            {
                                // Skips a group that already exists in the saved table with the
                                // same original month, place of supply and rate. This keeps rows
                                // kept from an earlier import, or left behind because they were
                                // uploaded, from being inserted a second time.
                                if (dtInv.Select("OriginalMonth ='" + strOrm + "' AND POS = '" + (@row[2].ToString() == "28" ? "37" : @row[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + @row[5].ToString() ?? "") != null && dtInv.Select("OriginalMonth ='" + strOrm + "' AND POS = '" + (@row[2].ToString() == "28" ? "37" : @row[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + @row[5].ToString() ?? "").Length > 0)
                                {

                                    continue;
                                }
                            }
                            else
                            {
                                // When there is no month text, duplicates are matched on place of
                                // supply and rate only, and the place is compared unpadded (28 as
                                // the stored 37).
                                if (dtInv.Select("POS = '" + (@row[2].ToString() == "28" ? "37" : @row[2].ToString()) + "' AND Rate= " + @row[5].ToString() ?? "") != null && dtInv.Select("POS = '" + (@row[2].ToString() == "28" ? "37" : @row[2].ToString()) + "' AND Rate= " + @row[5].ToString() ?? "").Length > 0)
                                {
                                    continue;
                                }
                            }


                            lineno = lineno + 1;
                            dblRate = @row[5].ToString();
                            dblIgstAmt = 0;
                            dblTaxableVal = 0;
                            if (!Convert.IsDBNull(NewIInv.Compute("Sum(F7)", "F6=" + @row[5].ToString() ?? "")))
                            {
                                // The sum covers only the rows of this month, place and rate
                                // group, because NewIInv holds just those rows. The numeric column
                                // type set above is what makes Sum work.
                                dblTaxableVal = Convert.ToDouble(NewIInv.Compute("Sum(F7)", "F6=" + @row[5].ToString() ?? ""));
                            }
                            if (!Convert.IsDBNull(NewIInv.Compute("Sum(F8)", "F6=" + @row[5].ToString() ?? "")))
                            {
                                dblIgstAmt = Convert.ToDouble(NewIInv.Compute("Sum(F8)", "F6=" + @row[5].ToString() ?? ""));
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth,@DifferentialPercent) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Id);
                            cmd.Parameters.AddWithValue("@OriginalMonth", strOrm);
                            cmd.Parameters.AddWithValue("@EcomCTIN", @row[8].ToString().Trim());
                            if (@row[8].ToString().Trim() != "" && @row[8].ToString().Trim() != null)
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // A place-of-supply code of 28 is always stored as 37.
                            if (row[2].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(row[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@POS", row[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", row[2].ToString().Trim());
                            }

                            double dblApplicablePct = (@row[4].ToString() == "" || @row[4].ToString() == " " || @row[4].ToString() == "0") ? 1 : Convert.ToDouble(@row[4]);
                            if (@row[2].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == (@row[2].ToString() == "28" ? "37" : @row[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    // Intra-state supply (first two characters of the seller GSTIN
                                    // equal the place of supply): the tax is split evenly between
                                    // CGST and SGST with no IGST. For example, rate 18 on a
                                    // taxable value of 1000 gives 90 CGST and 90 SGST.
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    // Inter-state supply: the whole tax goes to IGST. For example,
                                    // rate 18 on 1000 gives IGST 180.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");

                                }
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }


                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // The cess sum is stored as InvCessAmt even though the variable is
                            // named for IGST.
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblIgstAmt);

                            // A blank, single-space or zero differential percent is stored as
                            // null.
                            if (@row[4].ToString() == "" || @row[4].ToString() == " " || @row[4].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(@row[4].ToString()) ? 0 : @row[4]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex1)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error, adds "B2CSA," to the error list and returns false.
                // The delete and the inserts made before the failure are rolled back.
                Logger.DBError(ex1, prgBar);
                strError += "B2CSA,";
                return false;
            }
        }

        public bool ImpGSTR1cdnr()
        {

            da = new OleDbDataAdapter("select * from [cdnr$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnr$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            var Inv = dbset.Tables[0];
            // The template layout is chosen from header captions found in the sheet. A
            // differential-rate column plus a reverse-charge column selects the fullest layout.
            // Otherwise the "Receiver Name" caption marks the new layout, and anything else is
            // treated as the old layout. The result of the chosen importer is ignored, and this
            // method always returns true.
            var CheckB2Aforwith = Inv.Select("F10 = 'Applicable % of Tax Rate'");
            var CheckB2Reverse = Inv.Select("F7 = 'Reverse Charge'");
            var CheckB2CDNRNEW = Inv.Select("F2 = 'Receiver Name'");
            if (CheckB2Aforwith.Length > 0)
            {

                if (CheckB2Reverse.Length > 0)
                {
                    ImpGSTR1cdnrWithPosAndReverseCharge();
                }
                else
                {
                    ImpGSTR1cdnrWithDP();
                }
            }
            else if (CheckB2CDNRNEW.Length > 0)
            {
                ImpGSTR1cdnrNew();
            }
            else
            {
                ImpGSTR1cdnrOld();
            }
            return true;
        }

        public bool ImpGSTR1cdnrWithPosAndReverseCharge()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows are limited to data rows that have a note number (F4), and the header
                // caption row is skipped. Ordering by F3 is meant to keep notes with the same
                // value together for line numbering.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F4] IS NOT NULL) order by [F3]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                var Inv = dbset.Tables[0];
                Inv.DefaultView.Sort = "F11 Asc";

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Id = cmd.ExecuteScalar();
                string strInvNoTemp = "";
                int lineno = 1;
                if (Id == null)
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
                    Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST); cmd.Parameters.AddWithValue("@Gstr1Id", Id); cmd.ExecuteNonQuery();
                }


                string query = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(query, cnGST);
                var daB2CSAINV = new MySqlDataAdapter(query, cnGST);
                daB2CSAINV.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Id);
                var dtInv = new DataTable("formgstr1cdnr");
                daB2CSAINV.Fill(dtInv);

                var CDNR = Inv.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                double dblIgstAmt = 0;
                foreach (DataRow InvData in CDNR.Rows)
                {
                    dblRate = "";
                    dblIgstAmt = 0;
                    dblTaxableVal = 0;
                    // The line number restarts when the note number (F3) changes from one distinct
                    // row to the next, so numbering counts within each note.
                    if (strInvNoTemp.ToString().Trim() != InvData[1].ToString().Trim())
                    {
                        lineno = 0;
                    }
                    strInvNoTemp = InvData[1].ToString().Trim();
                    DataRow[] dr;
                    string finddata = "Isnull(F1,'')= '" + @InvData[0].ToString() + "' AND Isnull(F3,'')= '" + @InvData[1].ToString() + "'  AND F4= '" + InvData[2] + "' AND Isnull(F5,'')= '" + InvData[3] + "' AND Isnull(F6,'')= '" + InvData[4] + "' AND Isnull(F7,'')= '" + InvData[5] + "' AND Isnull(F8,'')= '" + InvData[6] + "' AND Isnull(F9,'')= '" + InvData[7] + "' ";


                    dr = Inv.Select(finddata);


                    DataTable NewInv = Inv.Clone();
                    NewInv.Columns["F11"].DataType = typeof(double);
                    NewInv.Columns["F12"].DataType = typeof(double);
                    NewInv.Columns["F13"].DataType = typeof(double);
                    foreach (DataRow dataRow in dr)
                        NewInv.ImportRow(dataRow);

                    foreach (DataRow row in dr.OrderBy(r => r[10].ToString()))
                    {
                        // A note is skipped entirely when the same buyer GSTIN and note number
                        // already exist in the saved table. Only the first row of each rate in a
                        // group inserts.
                        if (dblRate != @row[10].ToString() && dtInv.Select("CGSTIN = '" + @row[0].ToString() + "' AND NoteNum= '" + (@row[2].ToString() + "'")).Length == 0)
                        {
                            lineno = lineno + 1;
                            dblRate = @row[10].ToString();
                            dblIgstAmt = 0;
                            dblTaxableVal = 0;
                            if (!Convert.IsDBNull(NewInv.Compute("Sum(F12)", "F11=" + row[10].ToString() ?? "")))
                            {
                                dblTaxableVal = Convert.ToDouble(NewInv.Compute("Sum(F12)", "F11=" + row[10].ToString() ?? ""));
                            }
                            if (!Convert.IsDBNull(NewInv.Compute("Sum(F13)", "F11=" + row[10].ToString() ?? "")))
                            {
                                dblIgstAmt = Convert.ToDouble(NewInv.Compute("Sum(F13)", "F11=" + row[10].ToString() ?? ""));
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Id);
                            // GSTINs are 15 characters long, so longer cell text is cut to 15
                            // characters after uppercasing.
                            if (row[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", row[0].ToString().ToUpper().Trim());
                            }
                            cmd.Parameters.AddWithValue("@NoteNum", row[2]);
                            // Note dates with separators are parsed as date text. Blank cells are
                            // passed through unchanged. Anything else is read as an OLE Automation
                            // serial number, which is how the spreadsheet driver returns a numeric
                            // date cell.
                            if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-"))
                            {

                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(row[3]));
                            }
                            else if (string.IsNullOrEmpty(row[3].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", row[3]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString())));
                            }



                            cmd.Parameters.AddWithValue("@NoteType", row[4]);
                            // Any value containing "Y" counts as reverse charge. Everything else
                            // is stored as "N".
                            var varREv = row[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                            cmd.Parameters.AddWithValue("@ReverseCharge", varREv);
                            double dblApplicablePct = (row[9].ToString() == "" || row[9].ToString() == " " || row[9].ToString() == "0") ? 1 : Convert.ToDouble(row[9]);
                            // For these supply types, IGST applies only to SEZ supplies with
                            // payment and intra-state supplies attracting IGST, and CGST and SGST
                            // are always zero. The place of supply falls back to the state code at
                            // the start of the buyer GSTIN.
                            if (row[7].ToString() == "Intra-State supplies attracting IGST" || row[7].ToString() == "SEZ supplies with payment" || row[7].ToString() == "SEZ supplies without payment")
                            {
                                if (row[5].ToString() == "28")
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if ((row[5].ToString() != "") && (row[5].ToString() != null))
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                
                                if (row[7].ToString() == "SEZ supplies with payment" || row[7].ToString() == "Intra-State supplies attracting IGST")
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                else
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                            }
                            else if (row[5].ToString() != "")
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                // Intra-state supply needs a place code, padded to two characters,
                                // that matches the seller's state prefix.
                                if (gstin.ToString().Substring(0, 2).Trim() == row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // With no place of supply given, the buyer's GSTIN state code is
                                // used, and it also decides how the tax is split.
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", @row[0].ToString().Trim().Substring(0, 2).Trim());
                                if (@row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }

                            }


                            if (!string.IsNullOrEmpty(@row[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }

                            // Rate is stored as "0" when the sheet leaves it blank.
                            if (@row[10].ToString() != "")
                            {
                                dblRate = @row[10].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            if (row[7].ToString() == "Regular" || row[7].ToString() == "Regular B2B")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "R");
                            }
                            else if (row[7].ToString() == "SEZ supplies with payment")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                            }
                            else if (row[7].ToString() == "SEZ supplies without payment")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                            }
                            else if (row[7].ToString() == "Deemed Exp")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                            }
                            else if (row[7].ToString() == "Sale from Bonded WH" || row[7].ToString() == "Intra-State supplies attracting IGST")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "CBW");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "");
                            }

                            // A blank invoice value is stored as 0.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[8].ToString()) ? 0 : row[8]));

                            cmd.Parameters.AddWithValue("@LineNo", lineno);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblIgstAmt);

                            if (row[9].ToString() == "" || row[9].ToString() == " " || row[9].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[9].ToString()) ? 0 : row[9]));
                            }

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex1)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // A failure here adds "CDNR," to the error list. Rows inserted before the failure
                // are rolled back, and so is the delete.
                Logger.DBError(ex1, prgBar);
                strError += "CDNR,";
                return false;
            }
        }


    }
}
