/*
 * Imports amended credit and debit notes for registered recipients from the cdnra sheet of a
 * workbook, read through OLE DB, into the formgstr1cdnra table of a MySQL GSTR1A return. The two
 * methods share one flow and differ in the sheet layout they read and the columns they write. Each
 * finds or creates the FormGstr1 header for the client and filing period. Then, inside a
 * transaction, it may clear unlocked detail rows, loads the rows that remain, groups the sheet
 * rows into distinct notes and inserts one row per distinct tax rate, with taxable value and cess
 * summed over that rate. Both methods read and write class members such as con, cnGST, da, dbset,
 * AppendON, gstin, dblRate and dblTaxableVal. On success they commit and return true; on an
 * exception they roll back, log, append "CDNRA," to strError and return false.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using MySql.Data.MySqlClient;
using EvviTo.Controls;


namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {



        /// <summary>
        /// Reads the layout that carries place of supply, reverse charge, supply type and
        /// differential percentage, and computes IGST or CGST/SGST from the summed taxable value of
        /// each rate.
        /// </summary>
        public bool ImpGSTR1AcdnraWithPosAndReverseCharge()
        {
            // Stays null until BeginTransaction runs, so the catch block rolls back only when the
            // failure came after the transaction started.
            MySqlTransaction tx = null;
            try
            {
                // Keeps data rows only: a first column equal to the header caption is dropped, and
                // rows with no F6 are skipped. F6 is the one grouping column that the filter below
                // compares without Isnull.
                da = new OleDbDataAdapter("select * from [cdnra$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F6] IS NOT NULL) order by [F5]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                // The result goes into the shared dbset field and replaces any earlier import's
                // data; only its first table is used.
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // The distinct table built from the default view takes its rows in this rate
                // order.
                dt.DefaultView.Sort = "F13 Asc";

                // Opened only when closed; this method never closes it.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmdGST = new MySqlCommand();
                String strNoteNo = "";
                Object objresult;
                // noteNo becomes the LineNo of each insert. It restarts at zero whenever the
                // tracked dts column changes, and strNoteNo holds that column's previous value.
                // Example: groups tracked as A, A, B with one insert each give LineNo 1, 2, then
                // 1.
                int noteNo = 1;

                // ExecuteScalar returns the first column of the first row, so with several headers
                // the lowest Gstr1Id is used, and null means none exists.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                objresult = cmdGST.ExecuteScalar();

                if (objresult == null)
                {
                    // Creates a header with zero turnovers and blank app fields; the trailing
                    // LAST_INSERT_ID select makes ExecuteScalar return the new id. This runs
                    // before the transaction begins, so a later rollback leaves the header in
                    // place.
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
                    objresult = cmdGST.ExecuteScalar();
                }

                // The delete and every insert after this point belong to the transaction, which is
                // committed once after the whole sheet is processed.
                tx = cnGST.BeginTransaction();
                // Outside append mode, earlier detail rows of the header are removed, except rows
                // flagged 'U'. Those rows survive, and the duplicate check below skips notes that
                // match them.
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", objresult);
                    cmdGST.ExecuteNonQuery();
                }


                // dt2 is a snapshot of the detail rows left after the delete. It is filled once
                // and never refreshed, so the duplicate check sees rows that existed before this
                // import, not rows this import inserts.
                string qa = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(qa, cnGST);
                cmdGST.Parameters.AddWithValue("@Gstr1Id", objresult);
                MySqlDataAdapter da2 = new MySqlDataAdapter(cmdGST);
                DataTable dt2 = new DataTable("formgstr1cdnra");
                da2.Fill(dt2);
                // Distinct combinations of ten grouping columns, leaving out F2 and F12 onward, so
                // each dts row stands for one note whose sheet rows may differ in rate, taxable
                // value and cess.
                DataTable dts = dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11" });

                double dblCess = 0;
                // dblRate and dblTaxableVal are class fields, so they are reset for each group and
                // still hold the last computed values after the method returns.
                foreach (DataRow dr in dts.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    // Index 5 of a dts row is F7; a change from the previous group restarts the
                    // line counter.
                    if (strNoteNo.ToString().Trim() != dr[5].ToString().Trim())
                    {
                        noteNo = 0;
                    }

                    strNoteNo = dr[5].ToString().Trim();

                    // Rebuilds the group key as a DataTable filter. Isnull turns blank cells into
                    // '' so they match the empty strings taken from the dts row. Values sit
                    // between single quotes, so a cell that contains a quote breaks the filter
                    // syntax, Select throws, and the import rolls back.
                    string filter = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F3,'')= '" + dr[1].ToString() + "'  AND Isnull(F4,'')= '" + dr[2] + "' AND Isnull(F5,'')= '" + dr[3] +
                        "' AND F6= '" + dr[4] + "' AND Isnull(F7,'')= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6] + "' AND Isnull(F9,'')= '" + dr[7] + "' AND Isnull(F10,'')= '" + dr[8] + "' AND Isnull(F11,'')= '" + dr[9] + "'";

                    // drFound holds every sheet row of the group, ordered by rate.
                    DataRow[] drFound = dt.Select(filter, "F13 Asc");

                    // A typed copy of the group: F13 to F15 become double so that Compute sums F14
                    // and F15 and compares F13 as numbers rather than text.
                    DataTable dtTaxRateWise = dt.Clone();
                    dtTaxRateWise.Columns["F13"].DataType = typeof(double);
                    dtTaxRateWise.Columns["F14"].DataType = typeof(double);
                    dtTaxRateWise.Columns["F15"].DataType = typeof(double);
                    foreach (DataRow drt in drFound)
                    {
                        dtTaxRateWise.ImportRow(drt);
                    }

                    foreach (DataRow dr1 in drFound)
                    {
                        // Rows repeating a rate already handled are skipped (a blank rate counts
                        // as a rate of its own), because the per-rate sum below includes them.
                        if (Array.FindIndex(drFound, r => r[12].ToString() == dr1[12].ToString()) == Array.IndexOf(drFound, dr1))
                        {
                            // Skips the note when a remaining row already holds the same recipient
                            // and note number, such as a 'U'-flagged row or, in append mode, any
                            // existing row.
                            if (dt2.Select("CGSTIN = '" + dr1[0].ToString() + "' AND NoteNum= '" + dr1[4].ToString() + "'").Length == 0)
                            {
                                // Counts inserts within the current run of equal tracked values.
                                noteNo = noteNo + 1;
                                dblRate = dr1[12].ToString();
                                dblCess = 0;
                                dblTaxableVal = 0;
                                // Sums taxable value (F14) and cess (F15) over the group's rows at
                                // this rate, and a blank rate selects the F13 IS NULL rows.
                                // Example: rows at 18 with 600 and 400 give dblTaxableVal 1000. A
                                // sum with no values returns DBNull, which leaves the zero set
                                // above.
                                if (!Convert.IsDBNull(dtTaxRateWise.Compute("Sum(F14)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString())))
                                    dblTaxableVal = (double)dtTaxRateWise.Compute("Sum(F14)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString());

                                if (!Convert.IsDBNull(dtTaxRateWise.Compute("Sum(F15)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString())))
                                    dblCess = (double)dtTaxRateWise.Compute("Sum(F15)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString());


                                cmdGST = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", objresult);
                                //check if cgstin is more than 15 digits
                                if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    // Upper-cased and trimmed, then cut to the first 15 characters
                                    // when longer.
                                    cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim());
                                }

                                cmdGST.Parameters.AddWithValue("@OriginalNoteNum", dr1[2]);
                                // Text containing '/' or '-' is parsed by Convert.ToDateTime under
                                // the current culture, and an empty cell is passed through
                                // unchanged. Any other value is read as an OLE Automation day
                                // count by FromOADate, so non-numeric text there throws and rolls
                                // back the import.
                                if (dr1[3].ToString().Contains("/") || dr1[3].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr1[3]));
                                }
                                else if (String.IsNullOrEmpty(dr1[3].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", dr1[3]);
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[3].ToString())));
                                }
                                cmdGST.Parameters.AddWithValue("@NoteNum", dr1[4]);
                                // Same three-way date handling for the note date.
                                if (dr1[5].ToString().Contains("/") || dr1[5].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[5]));
                                }
                                else if (String.IsNullOrEmpty(dr1[5].ToString()))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", dr1[5]);
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[5].ToString())));
                                }

                                cmdGST.Parameters.AddWithValue("@NoteType", dr1[6]);
                                // Any 'Y' in the upper-cased cell gives 'Y', so 'yes' maps to 'Y',
                                // and anything else, blank included, maps to 'N'.
                                string isrev = dr1[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                cmdGST.Parameters.AddWithValue("@ReverseCharge", isrev);
                                if (dblRate == "")
                                    dblRate = "0";
                                // Multiplier for every tax amount below. Blank, a single space or
                                // '0' means 1; any other value is used as is, so 0.65 turns an
                                // IGST of 180 into 117. A non-numeric value throws.
                                double dblApplicablePct = (dr1[11].ToString() == "" || dr1[11].ToString() == " " || dr1[11].ToString() == "0") ? 1 : Convert.ToDouble(dr1[11]);
                                // These supply types never get CGST or SGST. IGST is charged only
                                // for SEZ with payment and for intra-state supplies attracting
                                // IGST; SEZ without payment gets zero tax.
                                if (dr1[9].ToString() == "Intra-State supplies attracting IGST" || dr1[9].ToString() == "SEZ supplies with payment" || dr1[9].ToString() == "SEZ supplies without payment")
                                {
                                    // A place-of-supply value of 28 is stored as 37. Otherwise the
                                    // value is padded to two characters, so '7' becomes '07'. When
                                    // blank, the first two characters of the recipient GSTIN are
                                    // used.
                                    if (dr1[7].ToString() == "28")
                                    {
                                        cmdGST.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                    }
                                    else if (dr1[7].ToString() != "" && dr1[7].ToString() != null)
                                    {
                                        cmdGST.Parameters.AddWithValue("@PlaceOfSupply", dr1[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@PlaceOfSupply", dr1[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (dr1[9].ToString() == "SEZ supplies with payment" || dr1[9].ToString() == "Intra-State supplies attracting IGST")
                                    {
                                        // SEZ with payment and intra-state supplies attracting
                                        // IGST are taxed. At 18% on 1000 they get IGST = 18 *
                                        // 1000 / 100 = 180.
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (dr1[7].ToString() != "")
                                {
                                    // Stores the first two characters after left-padding with '0',
                                    // e.g. '7' gives '07' and '27-Name' gives '27'.
                                    cmdGST.Parameters.AddWithValue("@PlaceOfSupply", dr1[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // Intra-state when the client GSTIN's first two characters
                                    // equal the padded place of supply: CGST and SGST each get
                                    // half, so 18% on 1000 gives 90 and 90. Otherwise all 180 goes
                                    // to IGST; the multiplier applies in both cases.
                                    if (gstin.ToString().Substring(0, 2).Trim() == dr1[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With no place of supply, the recipient GSTIN's first two
                                    // characters are stored and decide intra- or inter-state in
                                    // the same way. A recipient shorter than two characters makes
                                    // Substring throw.
                                    cmdGST.Parameters.AddWithValue("@PlaceOfSupply", dr1[0].ToString().Trim().Substring(0, 2).Trim());
                                    if (dr1[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }

                                // A non-blank recipient GSTIN marks the note as applying to B2B; a
                                // blank one stores an empty value.
                                if (!string.IsNullOrEmpty(dr1[0].ToString()))
                                {
                                    cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }

                                // A blank rate is stored as "0". The tax amounts above were
                                // computed with the same defaulted rate.
                                if (dr1[12].ToString() != "")
                                    dblRate = dr1[12].ToString();
                                else
                                    dblRate = "0";

                                // Maps the sheet's supply-type text to a stored code. Intra-state
                                // IGST supplies share CBW with bonded-warehouse sales, and
                                // unmatched text gives an empty code.
                                if (dr1[9].ToString() == "Regular" || dr1[9].ToString() == "Regular B2B")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (dr1[9].ToString() == "SEZ supplies with payment")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (dr1[9].ToString() == "SEZ supplies without payment")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (dr1[9].ToString() == "Deemed Exp")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (dr1[9].ToString() == "Sale from Bonded WH" || dr1[9].ToString() == "Intra-State supplies attracting IGST")
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "CBW");
                                }
                                else
                                    cmdGST.Parameters.AddWithValue("@InvoiceType", "");

                                // A blank invoice value becomes 0; any other value is converted to
                                // double and throws if it is not numeric.
                                cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(dr1[10].ToString()) ? 0 : dr1[10]));
                                // TaxableValue and InvCessAmt are the per-rate sums, not the row's
                                // own cells, and Rate is the rate text or '0'.
                                cmdGST.Parameters.AddWithValue("@LineNo", noteNo);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);

                                cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCess);
                                // Uses the same blank, single-space or '0' test as the multiplier:
                                // such cells store null, and others store their numeric value.
                                if (dr1[11].ToString() == "" || dr1[11].ToString() == " " || dr1[11].ToString() == "0")
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                                else
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(dr1[11].ToString()) ? 0 : dr1[11]));

                                // A failure on a later note rolls back the earlier inserts and the
                                // delete.
                                cmdGST.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // A single commit covers the delete and all inserts; only the header can have been
                // written before this.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so that logging, the error tag and the false result
                // still follow.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Each failure of either method appends the same tag, so strError can hold it more
                // than once.
                strError += "CDNRA,";
                return false;
            }
        }


        /// <summary>
        /// Same flow for the layout that carries invoice number and date, reason and a pre-GST flag
        /// instead of place of supply, reverse charge, supply-type code and differential
        /// percentage. The tax split depends on a supply-type text or, when that is blank, on the
        /// recipient's state prefix.
        /// </summary>
        public bool ImpGSTR1AcdnraOld()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows without F8 are dropped, because the group filter below compares F8 without
                // Isnull; the rows are read ordered by F7.
                da = new OleDbDataAdapter("select * from [cdnra$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F8] IS NOT NULL) order by [F7]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // The distinct table built below follows this rate order, as in the first method.
                dt.DefaultView.Sort = "F13 Asc";

                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmdGST = new MySqlCommand();
                String strNoteNo = "";
                Object objresult;
                int noteNo = 1;

                // Picks the lowest matching Gstr1Id, or null when no header exists yet.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                objresult = cmdGST.ExecuteScalar();

                if (objresult == null)
                {
                    // Header insert outside the transaction; LAST_INSERT_ID gives the id for every
                    // detail row.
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
                    objresult = cmdGST.ExecuteScalar();
                }

                // Covers the delete and inserts; the header above is already written.
                tx = cnGST.BeginTransaction();
                // Outside append mode, deletes all rows except 'U'-flagged ones, which then block
                // matching notes through dt2.
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", objresult);
                    cmdGST.ExecuteNonQuery();
                }


                // Loaded once, so notes inserted in this run never count as duplicates of each
                // other.
                string qa = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(qa, cnGST);
                cmdGST.Parameters.AddWithValue("@Gstr1Id", objresult);
                MySqlDataAdapter da2 = new MySqlDataAdapter(cmdGST);
                DataTable dt2 = new DataTable("formgstr1cdnra");
                da2.Fill(dt2);
                // Groups on twelve columns, including F12 and F16, so invoice value and the
                // pre-GST flag are part of each note's key in this layout.
                DataTable dts = dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12", "F16" });

                double dblCess = 0;
                foreach (DataRow dr in dts.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    // Index 5 of a dts row is F7 here as well, so the line counter restarts when
                    // F7 changes.
                    if (strNoteNo.ToString().Trim() != dr[5].ToString().Trim())
                    {
                        noteNo = 0;
                    }

                    strNoteNo = dr[5].ToString().Trim();

                    // F3 to F5, F7 and F8 are compared without Isnull, so a blank cell in any
                    // of them makes its rows match nothing.
                    string filter = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND F3= '" + dr[1].ToString() + "'  AND F4= '" + dr[2] + "' AND F5= '" + dr[3] +
                        "' AND Isnull(F6,'')= '" + dr[4] + "' AND F7= '" + dr[5] + "' AND F8= '" + dr[6] + "' AND Isnull(F9,'')= '" + dr[7] + "' AND Isnull(F10,'')= '" + dr[8] + "' AND Isnull(F11,'')= '" + dr[9].ToString() + "' AND Isnull(F12,'')= '" + dr[10] + "' AND Isnull(F16,'')= '" + dr[11].ToString() + "'";

                    // Rows of the current note, ordered by rate so that each rate's first row
                    // comes first.
                    DataRow[] drFound = dt.Select(filter, "F13 Asc");

                    // Double-typed F13 to F15 let Compute sum and match rates numerically.
                    DataTable dtTaxRateWise = dt.Clone();
                    dtTaxRateWise.Columns["F13"].DataType = typeof(double);
                    dtTaxRateWise.Columns["F14"].DataType = typeof(double);
                    dtTaxRateWise.Columns["F15"].DataType = typeof(double);
                    foreach (DataRow drt in drFound)
                    {
                        dtTaxRateWise.ImportRow(drt);
                    }

                    foreach (DataRow dr1 in drFound)
                    {
                        // Only the first row of each rate is handled; its rate sums cover the
                        // others.
                        if (Array.FindIndex(drFound, r => r[12].ToString() == dr1[12].ToString()) == Array.IndexOf(drFound, dr1))
                        {
                            // In this layout the note number used for the duplicate check is at
                            // index 6.
                            if (dt2.Select("CGSTIN = '" + dr1[0].ToString() + "' AND NoteNum= '" + dr1[6].ToString() + "'").Length == 0)
                            {
                                noteNo = noteNo + 1;
                                dblRate = dr1[12].ToString();
                                dblCess = 0;
                                dblTaxableVal = 0;
                                // Per-rate sums as in the first method, but here no differential
                                // multiplier is applied to the taxes.
                                if (!Convert.IsDBNull(dtTaxRateWise.Compute("Sum(F14)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString())))
                                    dblTaxableVal = (double)dtTaxRateWise.Compute("Sum(F14)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString());

                                if (!Convert.IsDBNull(dtTaxRateWise.Compute("Sum(F15)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString())))
                                    dblCess = (double)dtTaxRateWise.Compute("Sum(F15)", dr1[12].ToString() == "" ? "F13 IS NULL" : "F13=" + dr1[12].ToString());

                                // Writes InvoiceNum, InvoiceDate, Reason and PreGSTRegime instead
                                // of PlaceOfSupply, ReverseCharge, InvoiceType and
                                // DifferentialPercent.
                                cmdGST = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,Reason,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo)" +
                                    " values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@Reason,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);

                                cmdGST.Parameters.AddWithValue("@Gstr1Id", objresult);
                                //check if cgstin is more than 15 digits
                                if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim());
                                }
                                // The invoice number is trimmed; the note numbers below are passed
                                // as read.
                                cmdGST.Parameters.AddWithValue("@InvoiceNum", dr1[4].ToString().Trim());
                                // Invoice date uses the same text, empty or serial-number handling
                                // as the note dates.
                                if (dr1[5].ToString().Contains("/") || dr1[5].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[5]));
                                }
                                else if (String.IsNullOrEmpty(dr1[5].ToString()))
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", dr1[5]);
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[5].ToString())));
                                }

                                cmdGST.Parameters.AddWithValue("@OriginalNoteNum", dr1[2]);
                                if (dr1[3].ToString().Contains("/") || dr1[3].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr1[3]));
                                }
                                else if (String.IsNullOrEmpty(dr1[3].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", dr1[3]);
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[3].ToString())));
                                }
                                cmdGST.Parameters.AddWithValue("@NoteNum", dr1[6]);
                                if (dr1[7].ToString().Contains("/") || dr1[7].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[7]));
                                }
                                else if (String.IsNullOrEmpty(dr1[7].ToString()))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", dr1[7]);
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[7].ToString())));
                                }

                                cmdGST.Parameters.AddWithValue("@NoteType", dr1[8]);
                                cmdGST.Parameters.AddWithValue("@Reason", dr1[9].ToString());
                                // The pre-GST value at index 15 is passed as read, without
                                // conversion.
                                cmdGST.Parameters.AddWithValue("@PreGSTRegime", dr1[15]);

                                // B2B whenever a recipient GSTIN is present.
                                if (!string.IsNullOrEmpty(dr1[0].ToString()))
                                {
                                    cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }

                                if (dr1[12].ToString() != "")
                                    dblRate = dr1[12].ToString();
                                else
                                    dblRate = "0";

                                if (dr1[10].ToString() != "")
                                {
                                    // Supply-type text starting with INTRA in any letter case
                                    // splits the tax into equal CGST and SGST halves, so 5% on
                                    // 2000 gives 50 each. Any other non-blank text charges IGST of
                                    // 100.
                                    if (dr1[10].ToString().ToUpper().StartsWith("INTRA"))
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else if (dr1[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    // With a blank supply type, matching first two characters of
                                    // the recipient and client GSTINs mean intra-state. A
                                    // recipient shorter than two characters throws here.
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                }
                                else
                                {
                                    // States differ, so the whole tax, rate times taxable value
                                    // over 100, goes to IGST.
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }

                                // Invoice value is at index 11 in this layout; a blank value
                                // becomes 0.
                                cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(dr1[11].ToString()) ? 0 : dr1[11]));
                                // LineNo as counted above; rate, taxable value and cess are the
                                // per-rate values.
                                cmdGST.Parameters.AddWithValue("@LineNo", noteNo);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);

                                cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCess);
                                // Runs within the open transaction, so a failure on a later note
                                // rolls back the earlier inserts and the delete.
                                cmdGST.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Commits the delete and every insert at once.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so that logging and the false result still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Same tag as the first method, so a caller cannot tell from strError which
                // variant failed.
                strError += "CDNRA,";
                return false;
            }
        }
    }

}
