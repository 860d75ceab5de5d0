/*
 * Imports four sheets of a GSTR-2 Excel workbook (cdnur, exemp, hsnsum and at) from the OleDb
 * connection con into MySQL tables over cnGST. Each method follows the same sequence: fill a
 * DataTable from one sheet, find the formgstr2 header row for TPClientID and filingPeriod with
 * ViewMode 'Saved Data' or insert one, begin a transaction, delete old child rows unless AppendON
 * is set, insert rows keyed by that header id, and commit. The methods share fields of the partial
 * class: dblRate and dblTaxableVal serve as scratch values, and strError is written on failure.
 * Any exception rolls back, is logged with prgBar and sets strError; every method returns true on
 * both paths, so strError is the only failure signal a caller gets.
 */
using System;
using System.ComponentModel;
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.OleDb;
using EvviTo;
using static EvviTo.Controls.NLogLogger;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the cdnur sheet into formgstr2cdnur, one row per note group and tax rate. Sheet
        /// rows are grouped on their distinct note columns. For each change of rate within a group,
        /// the taxable value, cess and ITC columns are summed over that rate, and one row is
        /// inserted with IGST or CGST/SGST derived from the rate and the taxable value.
        /// </summary>
        public bool ImpGSTR2cdnur()
        {
            // Declared outside the try so the catch block can roll back. It stays null if the
            // failure happens before BeginTransaction, and then there is nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Drops rows with no note number in F1 and orders the sheet by F10, the rate
                // column. The sheet's columns are addressed as F1, F2 and so on throughout.
                da = new OleDbDataAdapter("select * from [cdnur$] Where[F1] IS NOT NULL order by [F10]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                // Here da and dbset are class fields, while the other three imports use locals.
                // This import also leaves con open, where the others close it after Fill.
                da.Fill(dbset);

                DataTable dtExcelData = dbset.Tables[0];
                // cnGST is opened only when it is closed and is never closed in this file, so it
                // stays open for the caller and for later imports.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                // When several Saved Data headers exist for the client and period, ExecuteScalar
                // takes the first row of the ordered result, so the lowest Gstr2Id wins. It
                // returns null when there is none.
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var SaveID = cmd.ExecuteScalar();

                // When no header exists, one is inserted, and LAST_INSERT_ID() in the same batch
                // returns its new id. SaveID therefore holds a header id before any child row is
                // touched. Lookup and insert both run before BeginTransaction, so a newly created
                // header remains even if the import later rolls back.
                if (SaveID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    SaveID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // Replace mode deletes this header's cdnur rows except those flagged 'U'. NULL
                // needs its own test because NULL <> 'U' is not true in SQL. With AppendON set
                // nothing is deleted, and the note-number check below keeps stored notes from
                // being inserted again.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr2cdnur  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                    cmd.ExecuteNonQuery();
                }
                // Loads the rows left after the delete: the 'U' rows in replace mode, everything
                // in append mode. The note-number check runs against this snapshot, which is not
                // refreshed as rows are inserted.
                string strSelUserDetails = ("Select * from formgstr2cdnur  where Gstr2Id=@Gstr2Id");
                cmd = new MySqlCommand(strSelUserDetails, cnGST);
                cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                MySqlDataAdapter dtCDNUR = new MySqlDataAdapter(cmd);
                System.Data.DataTable dtUserDetails = new DataTable("formgstr2cdnur");
                dtCDNUR.Fill(dtUserDetails);

                // Distinct projection over the grouping key. Each distinct combination of F1 note
                // number, F2 note date, F3 invoice number, F4 invoice date, F5 pre-GST flag, F6
                // note type, F7 reason, F9 note value and F16 ITC eligibility is one group.
                DataTable dt = dtExcelData.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F9", "F16");

                // Per-group accumulators. They are reset at the top of each group and again at
                // each rate change.
                double Cess_Amt = 0;
                double dTotalItcavailable_IGST = 0;
                double dTotalItcavailable_CGST = 0;
                double dTotalItcavailable_SGST = 0;
                double dTotalItcavailable_Cess = 0;
                double IGST_Amt = 0;
                double CGST_Amt = 0;
                double SGST_Amt = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    // dblRate is a class field holding the last handled rate as text. Clearing it
                    // makes the first row of every group count as a rate change.
                    dblRate = "";
                    Cess_Amt = 0;
                    dblTaxableVal = 0;
                    dTotalItcavailable_IGST = 0;
                    dTotalItcavailable_CGST = 0;
                    dTotalItcavailable_SGST = 0;
                    dTotalItcavailable_Cess = 0;
                    IGST_Amt = 0;
                    CGST_Amt = 0;
                    SGST_Amt = 0;

                    // Skips the heading and summary rows repeated in the sheet, and any group
                    // whose F2 note date is empty.
                    if (dr[0].ToString() != "No of Notes/Vouchers" && dr[0].ToString() != "Summary For CDNUR(6C)" && dr[0].ToString() != "Note/Voucher Number" && dr[1].ToString() != "")
                    {
                        // Isnull is used on F5, F7, F9 and F16 so that blank cells in those columns
                        // still match their group.
                        string sfilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6] + "' AND Isnull(F9,'')= '" + dr[7] + "' AND Isnull(F16,'')= '" + dr[8] + "'";
                        // Every sheet row of this group, one per line item. The rows can carry
                        // different rates.
                        var foundRows = dtExcelData.Select(sfilter);

                        // The clone keeps the sheet's schema, but the amount columns are retyped
                        // to double before any row is imported. This lets Compute sum them and
                        // compare F10 as a number.
                        DataTable dtnew = dtExcelData.Clone();
                        dtnew.Columns["F10"].DataType = typeof(double);
                        dtnew.Columns["F11"].DataType = typeof(double);
                        dtnew.Columns["F15"].DataType = typeof(double);
                        dtnew.Columns["F17"].DataType = typeof(double);
                        dtnew.Columns["F18"].DataType = typeof(double);
                        dtnew.Columns["F19"].DataType = typeof(double);
                        dtnew.Columns["F20"].DataType = typeof(double);
                        foreach (DataRow ai in foundRows)
                        {
                            dtnew.ImportRow(ai);
                        }
                        // Walks the group's rows and inserts only when a row's rate differs from
                        // the previous handled rate and its note number is not already stored.
                        // Example: rates 5, 5, 12 give two inserts, one for 5 and one for 12, each
                        // carrying sums over all the group's rows at that rate.
                        foreach (DataRow dr3 in foundRows)
                        {
                            if (dblRate != dr3[9].ToString())
                            {
                                // The snapshot predates this loop, so once a note's first rate is
                                // inserted, its later rates in the same run still pass this test.
                                if (dtUserDetails.Select("NoteNum= '" + dr3[0].ToString() + "'").Length == 0)
                                {
                                    dblRate = dr3[9].ToString();
                                    dblTaxableVal = 0;
                                    Cess_Amt = 0;
                                    dTotalItcavailable_IGST = 0;
                                    dTotalItcavailable_CGST = 0;
                                    dTotalItcavailable_SGST = 0;
                                    dTotalItcavailable_Cess = 0;
                                    // Each Compute sums one column over the group's rows whose F10
                                    // equals this rate. When there is nothing to sum it returns
                                    // DBNull, and the zero from the reset above is kept. Example:
                                    // two rows at rate 18 with F11 of 600 and 400 give
                                    // dblTaxableVal 1000.
                                    if (!Convert.IsDBNull(dtnew.Compute("Sum(F11)", "F10=" + dr3[9].ToString())))
                                    {
                                        dblTaxableVal = (double)dtnew.Compute("Sum(F11)", "F10=" + dr3[9].ToString());
                                    }
                                    if (!Convert.IsDBNull(dtnew.Compute("Sum(F15)", "F10=" + dr3[9].ToString())))
                                    {
                                        Cess_Amt = (double)dtnew.Compute("Sum(F15)", "F10=" + dr3[9].ToString());
                                    }
                                    if (!Convert.IsDBNull(dtnew.Compute("Sum(F17)", "F10=" + dr3[9].ToString())))
                                    {
                                        dTotalItcavailable_IGST = (double)dtnew.Compute("Sum(F17)", "F10=" + dr3[9].ToString());
                                    }

                                    if (!Convert.IsDBNull(dtnew.Compute("Sum(F18)", "F10=" + dr3[9].ToString())))
                                    {
                                        dTotalItcavailable_CGST = (double)dtnew.Compute("Sum(F18)", "F10=" + dr3[9].ToString());
                                    }

                                    if (!Convert.IsDBNull(dtnew.Compute("Sum(F19)", "F10=" + dr3[9].ToString())))
                                    {
                                        dTotalItcavailable_SGST = (double)dtnew.Compute("Sum(F19)", "F10=" + dr3[9].ToString());
                                    }

                                    if (!Convert.IsDBNull(dtnew.Compute("Sum(F20)", "F10=" + dr3[9].ToString())))
                                    {
                                        dTotalItcavailable_Cess = (double)dtnew.Compute("Sum(F20)", "F10=" + dr3[9].ToString());
                                    }
                                    // Column positions used below: 0 note number, 1 note date, 2
                                    // invoice number, 3 invoice date, 4 pre-GST flag, 5 note type,
                                    // 6 reason, 7 supply type, 8 note value, 9 rate, 15 ITC
                                    // eligibility. These match the F1 to F16 names, as the F10
                                    // rate filter shows.
                                    cmd = new MySqlCommand("Insert Into formgstr2cdnur (Gstr2Id,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,Reason,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCGST,TotalITCAvailableSGST,TotalITCAvailableCess,PreGSTRegime,InvoiceType) values (@Gstr2Id,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@Reason,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST,@TotalITCAvailableCess,@PreGSTRegime,@InvoiceType)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                                    cmd.Parameters.AddWithValue("@NoteType", dr3[5]);
                                    cmd.Parameters.AddWithValue("@NoteNum", dr3[0]);// NoteNum
                                    if (dr3[1].ToString().Contains("/") || dr3[1].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr3[1]));
                                    }
                                    else if (string.IsNullOrEmpty(dr3[1].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@NoteDate", dr3[1]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr3[1].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr3[2]);
                                    // Same three-way handling for the invoice date.
                                    if (dr3[3].ToString().Contains("/") || dr3[3].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr3[3]));
                                    }
                                    else if (string.IsNullOrEmpty(dr3[3].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr3[3]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr3[3].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@Reason", dr3[6]);
                                    // A blank note value becomes 0. Otherwise the cell must
                                    // convert to double.
                                    cmd.Parameters.AddWithValue("@NoteValue", (Convert.ToDouble(string.IsNullOrEmpty(dr3[8].ToString()) ? 0 : dr3[8])));
                                    // The supply type comes from column 7 (F8), which is not part
                                    // of the grouping key, so it is read from the row that starts
                                    // this rate. Both taxes below use the per-rate taxable sum.
                                    if (dr3[7].ToString().Replace(" ", "").ToUpper() == "INTRASTATE")
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        // Half of rate percent of the taxable value goes to each
                                        // of CGST and SGST. Example: rate 18 on 1000 gives 18 /
                                        // 100 * 1000 / 2 = 90 each. These locals also serve as the
                                        // ITC fallback below.
                                        CGST_Amt = ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2;
                                        SGST_Amt = ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2;
                                        cmd.Parameters.AddWithValue("@CGSTAmt", CGST_Amt);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", SGST_Amt);
                                    }
                                    else if (dr3[7].ToString().Replace(" ", "").ToUpper() == "INTERSTATE")
                                    {
                                        // The whole tax goes to IGST. Example: 18 * 1000 / 100 =
                                        // 180.
                                        IGST_Amt = (Convert.ToDouble(dblRate) * dblTaxableVal) / 100;
                                        cmd.Parameters.AddWithValue("@IGSTAmt", IGST_Amt);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else
                                    {
                                        // Both labels above are matched without regard to case or
                                        // spaces; any other supply type is stored with no tax.
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    // InvoiceType is always stored empty for these notes.
                                    cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    // Any 'Y' in the flag text, in either case, marks the note as
                                    // pre-GST. "yes" gives Y, while a blank cell or "No" gives N.
                                    string precorrespondence = dr3[4].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@PreGSTRegime", precorrespondence);
                                    // The rate is stored as the sheet's text, the same string used
                                    // in the Compute filters.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", Cess_Amt);
                                    string strItcAvil = "";
                                    // Maps the eligibility label to a short code. Matching is
                                    // exact and case-sensitive, and any other label leaves the
                                    // code empty.
                                    if (dr3[15].ToString() == "Inputs")
                                    {
                                        strItcAvil = "ip";
                                    }
                                    else if (dr3[15].ToString() == "Capital goods")
                                    {
                                        strItcAvil = "cp";
                                    }
                                    else if (dr3[15].ToString() == "Input services")
                                    {
                                        strItcAvil = "is";
                                    }
                                    else if (dr3[15].ToString() == "Ineligible")
                                    {
                                        strItcAvil = "no";
                                    }
                                    cmd.Parameters.AddWithValue("@ITCEligibilityType", strItcAvil);
                                    // For the ip and is codes, each ITC component uses the summed
                                    // sheet value when it is positive, and otherwise falls back to
                                    // the tax computed above for that component. Example: a blank
                                    // F17 on an interstate note with tax 180 stores 180 as
                                    // available IGST.
                                    if (strItcAvil != "" && strItcAvil != null && strItcAvil != "cp" && strItcAvil != "no")
                                    {
                                        if (dTotalItcavailable_IGST > 0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", dTotalItcavailable_IGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", IGST_Amt);
                                        }
                                        if (dTotalItcavailable_CGST > 0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", dTotalItcavailable_CGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", CGST_Amt);
                                        }
                                        if (dTotalItcavailable_SGST > 0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", dTotalItcavailable_SGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", SGST_Amt);
                                        }
                                        if (dTotalItcavailable_Cess > 0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", dTotalItcavailable_Cess);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", Cess_Amt);
                                        }
                                    }
                                    else if (strItcAvil == "cp")
                                    {
                                        // Capital goods store the sheet sums as they are, with no
                                        // fallback, so blank ITC cells stay 0.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", dTotalItcavailable_IGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", dTotalItcavailable_CGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", dTotalItcavailable_SGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", dTotalItcavailable_Cess);
                                    }
                                    else if (strItcAvil == "no")
                                    {
                                        // Ineligible notes store zero for every ITC component.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        // An empty code, from an unrecognised or blank label, also
                                        // stores zero ITC.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Reached only when every group was handled without an exception. Commit makes the
                // delete and all inserts permanent together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback is wrapped so that a failure while rolling back cannot replace the
                // original exception before it is logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The message is the same for every sheet and every cause. Details go only to the
                // log.
                strError = "Error in Importing the excel file.";
            }
            // Reached only after an exception, yet it still returns true.
            return true;
        }
        /// <summary>
        /// Imports the exemp sheet into formgstr2nildata, inserting one row per data row. An
        /// "Intra-State supplies" row fills the Intra columns and an "Inter-State supplies" row
        /// fills the Inter columns, with the other side set to zero.
        /// </summary>
        public bool ImpGSTR2exemp()
        {
            MySqlTransaction tx = null;
            try
            {
                // Uses locals here, unlike the cdnur import, which reuses the class fields da and
                // dbset.
                OleDbDataAdapter da = new OleDbDataAdapter("select * from [exemp$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("exemp$", "TestTable");
                DataSet ds = new DataSet();
                da.Fill(ds);
                DataTable dtExcelData = ds.Tables[0];
                // The workbook connection is closed once the sheet is in memory, and only cnGST is
                // used from here on.
                con.Close();
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var SaveID = cmd.ExecuteScalar();
                if (SaveID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    SaveID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Unlike the other three tables, replace mode here deletes every row of the
                    // header regardless of ctlUploadFlag. No existing-row check follows, so with
                    // AppendON set each run adds another copy of the rows.
                    cmd = new MySqlCommand("Delete from formgstr2nildata  where Gstr2Id=@Gstr2Id", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                    cmd.ExecuteNonQuery();
                }
                // Rows are inserted in sheet order, with no grouping or summing.
                foreach (DataRow dr3 in dtExcelData.Rows)
                {
                    if (dtExcelData.Rows.IndexOf(dr3) >= 0)
                    {
                        // Heading rows are skipped only by exact text match.
                        if (dr3[0].ToString() != "Summary For Composition, Nil rated, exempted and non GST inward supplies (7)" && dr3[0].ToString() != "Description")
                        {
                            cmd = new MySqlCommand("Insert Into formgstr2nildata (Gstr2Id,IntraCompundingTaxableAmt,IntraExemptedsupply,IntraNonGSTSupply,IntraNilSupply,InterCompundingTaxableAmt,InterExemptedsupply,InterNonGSTSupply,InterNilSupply) Values (@Gstr2Id,@IntraCompundingTaxableAmt,@IntraExemptedsupply,@IntraNonGSTSupply,@IntraNilSupply,@InterCompundingTaxableAmt,@InterExemptedsupply,@InterNonGSTSupply,@InterNilSupply) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                            // Sheet column order: 1 composition taxable amount, 2 nil-rated, 3
                            // exempted, 4 non-GST. Parameters are added in a different order
                            // because they bind by name. A blank cell becomes 0.
                            if (dr3[0].ToString() == "Intra-State supplies")
                            {
                                cmd.Parameters.AddWithValue("@IntraCompundingTaxableAmt", Convert.ToDouble(string.IsNullOrEmpty(dr3[1].ToString()) ? 0 : dr3[1]));
                                cmd.Parameters.AddWithValue("@IntraExemptedsupply", Convert.ToDouble(string.IsNullOrEmpty(dr3[3].ToString()) ? 0 : dr3[3]));
                                cmd.Parameters.AddWithValue("@IntraNonGSTSupply", Convert.ToDouble(string.IsNullOrEmpty(dr3[4].ToString()) ? 0 : dr3[4]));
                                cmd.Parameters.AddWithValue("@IntraNilSupply", Convert.ToDouble(string.IsNullOrEmpty(dr3[2].ToString()) ? 0 : dr3[2]));
                                cmd.Parameters.AddWithValue("@InterCompundingTaxableAmt", 0);
                                cmd.Parameters.AddWithValue("@InterExemptedsupply", 0);
                                cmd.Parameters.AddWithValue("@InterNonGSTSupply", 0);
                                cmd.Parameters.AddWithValue("@InterNilSupply", 0);
                            }
                            if (dr3[0].ToString() == "Inter-State supplies")
                            {
                                cmd.Parameters.AddWithValue("@InterCompundingTaxableAmt", Convert.ToDouble(string.IsNullOrEmpty(dr3[1].ToString()) ? 0 : dr3[1]));
                                cmd.Parameters.AddWithValue("@InterExemptedsupply", Convert.ToDouble(string.IsNullOrEmpty(dr3[3].ToString()) ? 0 : dr3[3]));
                                cmd.Parameters.AddWithValue("@InterNonGSTSupply", Convert.ToDouble(string.IsNullOrEmpty(dr3[4].ToString()) ? 0 : dr3[4]));
                                cmd.Parameters.AddWithValue("@InterNilSupply", Convert.ToDouble(string.IsNullOrEmpty(dr3[2].ToString()) ? 0 : dr3[2]));
                                cmd.Parameters.AddWithValue("@IntraCompundingTaxableAmt", 0);
                                cmd.Parameters.AddWithValue("@IntraExemptedsupply", 0);
                                cmd.Parameters.AddWithValue("@IntraNonGSTSupply", 0);
                                cmd.Parameters.AddWithValue("@IntraNilSupply", 0);


                            }
                            // A sheet with both an Intra-State and an Inter-State row yields two
                            // formgstr2nildata rows, each with the other half zero.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commits the delete and inserts together; no row is kept if any insert failed
                // before this point.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
        /// <summary>
        /// Imports the hsnsum sheet into formgstr2hsnsum, one row per distinct HSN code,
        /// description and unit. Quantity and the value and tax columns are summed over all sheet
        /// rows sharing that key.
        /// </summary>
        public bool ImpGSTR2hsnsum()
        {
            MySqlTransaction tx = null;
            try
            {
                // Unlike the other sheets, the filter is on F2, so rows with a description but no
                // HSN code in F1 are kept.
                OleDbDataAdapter da = new OleDbDataAdapter("select * from [hsnsum$] Where [F2] IS NOT NULL", con);
                da.TableMappings.Add("hsnsum$", "TestTable");
                DataSet ds = new DataSet();
                da.Fill(ds);
                DataTable dtExcelData = ds.Tables[0];
                con.Close();
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var SaveID = cmd.ExecuteScalar();
                if (SaveID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    SaveID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // As in the cdnur import, replace mode keeps rows flagged 'U'.
                    cmd = new MySqlCommand("Delete from formgstr2hsnsum  where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                    cmd.ExecuteNonQuery();
                }
                // Snapshot of existing rows, used to skip keys already stored. It is not refreshed
                // during the loop.
                string strSelUserDetails = ("Select * from formgstr2hsnsum  where Gstr2Id=@Gstr2Id");
                cmd = new MySqlCommand(strSelUserDetails, cnGST);
                cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                MySqlDataAdapter dtCDN = new MySqlDataAdapter(cmd);
                System.Data.DataTable dtUserDetails = new DataTable("formgstr2hsnsum");
                dtCDN.Fill(dtUserDetails);

                // Distinct on F1 HSN code, F2 description and F3 unit of measure. Each combination
                // becomes one output row.
                DataTable dt = dtExcelData.DefaultView.ToTable(true, "F1", "F2", "F3");

                // Accumulators for one key, reset at the top of each iteration. dblTaxableVal, a
                // class field, is reused for the taxable sum.
                double dQuantity = 0;
                double dTotalValue = 0;
                double dIGSTAmount_hsnsum = 0;
                double dCGSTAmount_hsnsum = 0;
                double dSGSTAmount_hsnsum = 0;
                double dInvCessAmount_hsnsum = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dQuantity = 0;
                    dTotalValue = 0;
                    dblTaxableVal = 0;
                    dIGSTAmount_hsnsum = 0;
                    dCGSTAmount_hsnsum = 0;
                    dSGSTAmount_hsnsum = 0;
                    dInvCessAmount_hsnsum = 0;
                    
                    // Skips heading rows and any key missing a description or a unit.
                    if (dr[0].ToString() != "Summary For HSN(13)" && dr[0].ToString() != "No. of HSN" && dr[0].ToString() != "HSN" && dr[1].ToString() != "" && dr[2].ToString() != "")
                    {
                        // Duplicate check. With an HSN code, the stored HsnSac alone decides.
                        // Without one, both the description and the unit code must match, and a
                        // unit such as "NOS-NUMBERS" is compared by its part before '-', "NOS", as
                        // it is stored. Single quotes in the description are doubled so the filter
                        // expression stays valid.
                        if (string.IsNullOrEmpty(dr[0].ToString()))
                        {
                            if(dr[2].ToString().Contains("-"))
                            {
                                if (dtUserDetails.Select("Description = '" + dr[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr[2].ToString().Split('-')[0] + "'").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else if (dtUserDetails.Select("Description = '" + dr[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr[2].ToString() + "'").Length != 0)
                            {
                                continue;
                            }
                        }
                        else if (dtUserDetails.Select("HsnSac = '" + dr[0].ToString() + "'").Length != 0)
                        {
                            continue;
                        }
                        // Selects every sheet row of this key. Isnull is applied to all three
                        // columns here, so a key without an HSN code still finds its rows. The
                        // description's quotes are doubled as in the check above.
                        string sfilter = "Isnull(F1,'')= '" + dr[0] + "' AND Isnull(F2,'')= '" + dr[1].ToString().Replace("'", "''") + "'  AND Isnull(F3,'')= '" + dr[2] + "'";
                        var foundRows = dtExcelData.Select(sfilter);
                        foreach (DataRow dr3 in foundRows)
                        {
                            // Each column is summed with blank cells counted as 0: F4 quantity, F5
                            // total value, F6 taxable value, F7 IGST, F8 CGST, F9 SGST, F10 cess.
                            // Example: three rows with quantities 2, 3 and blank give 5.
                            dQuantity = dQuantity + Convert.ToDouble(string.IsNullOrEmpty(dr3["F4"].ToString()) ? 0 : dr3["F4"]);
                            dTotalValue = dTotalValue + Convert.ToDouble(string.IsNullOrEmpty(dr3["F5"].ToString()) ? 0 : dr3["F5"]);
                            dblTaxableVal = dblTaxableVal + Convert.ToDouble(string.IsNullOrEmpty(dr3["F6"].ToString()) ? 0 : dr3["F6"]);
                            dIGSTAmount_hsnsum = dIGSTAmount_hsnsum + Convert.ToDouble(string.IsNullOrEmpty(dr3["F7"].ToString()) ? 0 : dr3["F7"]);
                            dCGSTAmount_hsnsum = dCGSTAmount_hsnsum + Convert.ToDouble(string.IsNullOrEmpty(dr3["F8"].ToString()) ? 0 : dr3["F8"]);
                            dSGSTAmount_hsnsum = dSGSTAmount_hsnsum + Convert.ToDouble(string.IsNullOrEmpty(dr3["F9"].ToString()) ? 0 : dr3["F9"]);
                            dInvCessAmount_hsnsum = dInvCessAmount_hsnsum + Convert.ToDouble(string.IsNullOrEmpty(dr3["F10"].ToString()) ? 0 : dr3["F10"]);
                        }
                        // Inserted even when the sums are all zero; only the checks above can skip
                        // a key.
                        cmd = new MySqlCommand("Insert Into formgstr2hsnsum (Gstr2Id,HsnSac,Description,UnitofMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) Values (@Gstr2Id,@HsnSac,@Description,@UnitofMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                        cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                        cmd.Parameters.AddWithValue("@HsnSac", dr[0].ToString());
                        // The description is trimmed and cut to its first 30 characters.
                        if (dr[1].ToString().Trim().Length > 30)
                            cmd.Parameters.AddWithValue("@Description", dr[1].ToString().Trim().Substring(0, 30));
                        else
                            cmd.Parameters.AddWithValue("@Description", dr[1].ToString().Trim());
                        // "OTHERS" is stored as "OTH". Any other unit keeps the text before its
                        // first '-', or the whole text when there is none.
                        if (dr[2].ToString() == "OTHERS") { cmd.Parameters.AddWithValue("@UnitOfMeasure", "OTH"); }
                        else { cmd.Parameters.AddWithValue("@UnitOfMeasure", dr[2].ToString().Split('-')[0]); }
                        cmd.Parameters.AddWithValue("@Quantity", dQuantity);
                        cmd.Parameters.AddWithValue("@TotalValue", dTotalValue);
                        cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                        cmd.Parameters.AddWithValue("@IGSTAmt", dIGSTAmount_hsnsum);
                        cmd.Parameters.AddWithValue("@CGSTAmt", dCGSTAmount_hsnsum);
                        cmd.Parameters.AddWithValue("@SGSTAmt", dSGSTAmount_hsnsum);
                        cmd.Parameters.AddWithValue("@InvCessAmt", dInvCessAmount_hsnsum);
                        cmd.ExecuteNonQuery();
                    }
                }
                // Commits the delete and every inserted summary row together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
        /// <summary>
        /// Imports the at sheet into formgstr2taxliability, one row per sheet row whose place of
        /// supply and rate are new. IGST or CGST/SGST is derived from the rate and the advance
        /// amount. The split is chosen by comparing the place of supply with the state code at the
        /// start of gstin.
        /// </summary>
        public bool ImpGSTR2at()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F1 are dropped here.
                OleDbDataAdapter da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("at$", "TestTable");
                DataSet ds = new DataSet();
                da.Fill(ds);
                DataTable dtExcelData = ds.Tables[0];
                con.Close();
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var SaveID = cmd.ExecuteScalar();
                if (SaveID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    SaveID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode again keeps rows flagged 'U'.
                    cmd = new MySqlCommand("Delete from formgstr2taxliability where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                    cmd.ExecuteNonQuery();
                }
                // Snapshot of stored rows for the POS and rate check. It is not refreshed, so rows
                // repeated within the sheet are all inserted.
                string strSelUserDetails = ("Select * from formgstr2taxliability  where Gstr2Id=@Gstr2Id");
                cmd = new MySqlCommand(strSelUserDetails, cnGST);
                cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                MySqlDataAdapter dtAT = new MySqlDataAdapter(cmd);
                System.Data.DataTable dtUserDetails = new DataTable("formgstr2taxliability");
                dtAT.Fill(dtUserDetails);

                // Rows are handled in sheet order, with no grouping or summing.
                foreach (DataRow dr3 in dtExcelData.Rows)
                {
                    if (dtExcelData.Rows.IndexOf(dr3) >= 0)
                    {
                        // The first heading is compared after Trim, the second without it.
                        if (dr3[0].ToString().Trim() != "Summary For  Tax Liability on Advance Paid  under reverse charge(10 A)" && dr3[0].ToString() != "Place Of Supply")
                        {
                            // The place of supply is normalised to two characters. A short value
                            // is left-padded with '0', so "7" becomes "07", and a longer one is
                            // cut, so "27-Name" becomes "27". A row is skipped when the snapshot
                            // already holds the same POS and rate. A blank rate is compared as 0,
                            // and the rate text goes into the filter as a number.
                            if (dtUserDetails.Select("POS = '" + dr3[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr3[1].ToString() != "" ? dr3[1].ToString() : "0") + "").Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr2taxliability (Gstr2Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,AdvAdApplicableTo) values (@Gstr2Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@AdvAdApplicableTo)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr2Id", SaveID);
                                if (dr3[1].ToString() != "")
                                {
                                    dblRate = dr3[1].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                // Column 2 is the advance amount. It is both the tax base and the
                                // stored AdvanceReceivedAmt.
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr3[2].ToString()) ? 0 : dr3[2]);
                                cmd.Parameters.AddWithValue("@POS", dr3[0].ToString().PadLeft(2, '0').Substring(0, 2));
                                // An empty POS cell skips the state comparison and is treated as
                                // intra-state. It is stored with POS "00".
                                if (dr3[0].ToString() != "" && dr3[0].ToString() != null)
                                {
                                    // Compares the first two characters of gstin with the POS.
                                    // Example: when they match, rate 18 on 1000 gives CGST and
                                    // SGST of 90 each with type INTRA. When they differ, it gives
                                    // IGST 180 with type INTER.
                                    if (gstin.ToString().Substring(0, 2) == dr3[0].ToString().PadLeft(2, '0').Substring(0, 2))
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                // AdvAdApplicableTo is always stored empty.
                                cmd.Parameters.AddWithValue("@AdvAdApplicableTo", "");
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                                // Column 3 is the cess, stored as given, with a blank cell stored
                                // as 0.
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr3[3].ToString()) ? 0 : dr3[3]));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits the delete and all inserted tax-liability rows together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // As in the other imports, a failed rollback is ignored so that the original
                // exception is still logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
    }
}
