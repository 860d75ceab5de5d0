/*
 * Imports the credit and debit note amendments ("cdnra") sheet of an Excel workbook into the
 * GSTR1A tables of a MySQL database. ImpGSTR1Acdnra renames the sheet's columns by position and
 * picks an import routine by the header text it finds. The routine shown here filters and groups
 * the sheet rows by note and finds or creates the client's FormGstr1 header for the period. Inside
 * a transaction it then writes one formgstr1cdnra line per tax rate of each note. The workbook wb,
 * the open connection cnGST, gstin, TPClientID, filingPeriod, AppendON and strError are class
 * state shared with the other import routines.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using EvviTo.Controls;
using Syncfusion.XlsIO;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Entry point for the cdnra sheet. The result of the chosen routine is not passed on: true
        /// comes back whichever branch runs, and a failed import shows up only as "CDNRA" added to
        /// strError.
        /// </summary>
        public bool ImpGSTR1Acdnra()
        {
            IWorksheet imptStkWorksheet = wb.Worksheets["cdnra"];
            DataTable cdnaMainTable = imptStkWorksheet.ExportDataTable(imptStkWorksheet.UsedRange, ExcelExportDataTableOptions.None);
            for (int i = 0; i < cdnaMainTable.Columns.Count; i++)
            {
                // Columns become F1, F2, … by position, so every later Select, Compute and index
                // refers to a fixed column slot whatever the sheet's headers say.
                cdnaMainTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            // The layout is detected by header text anywhere in a column: 'Applicable % of Tax
            // Rate' in column 12 marks the newer layout, and 'Reverse Charge' in column 9 further
            // selects the routine below. A sheet with both headers goes to
            // ImpGSTR1AcdnraWithPosAndReverseCharge.
            if (cdnaMainTable.Select("F12 = 'Applicable % of Tax Rate'").Length != 0)
            {
                if (cdnaMainTable.Select("F9 = 'Reverse Charge'").Length != 0)
                {
                    ImpGSTR1AcdnraWithPosAndReverseCharge(cdnaMainTable);
                }
                else
                {
                    ImpGSTR1AcdnraWithDP(cdnaMainTable);
                }
            }
            else
            {
                ImpGSTR1AcdnraOld(cdnaMainTable);
            }
            return true;
        }

        /// <summary>
        /// Imports the layout where F1 is the recipient GSTIN, F3/F4 the original note number and
        /// date, and F5/F6 the note number and date. F7 is the note type, F8 the place of supply,
        /// F9 reverse charge, F10 the supply type and F11 the note value. F12 is the applicable
        /// percent, F13 the rate, F14 the taxable value and F15 the cess. Returns false after
        /// rollback if anything throws.
        /// </summary>
        public bool ImpGSTR1AcdnraWithPosAndReverseCharge(DataTable cdnaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable newcdnaTbl = new DataTable();
                // Rows with a blank recipient, the header row, or a missing note date (F6) are
                // dropped. If nothing is left, CopyToDataTable throws InvalidOperationException,
                // which ends in the catch with "CDNRA" added to strError.
                newcdnaTbl = cdnaMainTable.Select("F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient' AND F6 IS NOT NULL", "F5").CopyToDataTable();
                newcdnaTbl.DefaultView.Sort = "F13 Asc";

                // The connection is shared and only opened when closed. It is left open
                // afterwards.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand myCommand = new MySqlCommand();
                object gstr1Id;
                string strTmp = "";
                int iLineNo = 1;
                // Finds the saved GSTR1A header for this client and period. With several matches,
                // ExecuteScalar returns the lowest Gstr1Id because of the ORDER BY.
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                gstr1Id = myCommand.ExecuteScalar();
                // ExecuteScalar gives null when no header exists. A new header with zero turnover
                // and blank version fields is then inserted, and LAST_INSERT_ID supplies its id.
                // This happens before the transaction begins.
                if (gstr1Id == null)
                {
                    myCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@AppVersion", "");
                    myCommand.Parameters.AddWithValue("@HashCode", "");
                    myCommand.Parameters.AddWithValue("@AppMode", "");
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1A");
                    gstr1Id = myCommand.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // In replace mode the period's existing lines are deleted, except those whose
                // ctlUploadFlag is 'U'. In append mode they are all kept.
                if (!AppendON)
                {
                    myCommand = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    myCommand.ExecuteNonQuery();
                }
                string strtabel;
                strtabel = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(strtabel, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strtabel, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                DataTable newcdnaTblToture = new DataTable("formgstr1cdnra");
                da.Fill(newcdnaTblToture);
                // One distinct row per note: recipient, original number and date, note number and
                // date, type, place of supply, reverse charge, supply type and value. Rate,
                // taxable value, cess and the percent are left out so that the rows of one note
                // with several rates fall into one group.
                DataTable dtCdnAcd = newcdnaTbl.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                // dblRate and dblTaxableVal are class members, reset for every group. dblCess is
                // local.
                Double dblCess = 0;

                foreach (DataRow dr in dtCdnAcd.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;

                    // iLineNo restarts whenever the note number (F5) changes from the previous
                    // group, so line numbers count within one note.
                    if (strTmp.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        iLineNo = 0;
                    }
                    strTmp = dr[3].ToString().Trim();

                    DataRow[] drList = null;
                    string dtstr = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F3,'')= '" + dr[1].ToString() + "'" +
                                    " AND Isnull(F4,'')= '" + dr[2] + "' AND Isnull(F5,'')= '" + dr[3] + "' AND F6= '" + dr[4] + "'" +
                                    " AND Isnull(F7,'')= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6] + "' AND Isnull(F9,'')= '" + dr[7] + "'" +
                                    " AND Isnull(F10,'')= '" + dr[8] + "' AND Isnull(F11,'')= '" + dr[9] + "'";
                    drList = newcdnaTbl.Select(dtstr, "F13 Asc");

                    // The clone retypes rate, taxable value and cess as double, so the imported
                    // copies can be summed by Compute and filtered numerically, as in "F13=18".
                    DataTable newcdnNoteTbl = newcdnaTbl.Clone();
                    newcdnNoteTbl.Columns["F13"].DataType = typeof(double);
                    newcdnNoteTbl.Columns["F14"].DataType = typeof(double);
                    newcdnNoteTbl.Columns["F15"].DataType = typeof(double);
                    foreach (DataRow dr1 in drList)
                    {
                        newcdnNoteTbl.ImportRow(dr1);
                    }

                    foreach (DataRow drin in drList)
                    {
                        // Only the first row of each rate (a blank rate counts as a rate of its
                        // own) inserts a line, so each rate of the note gives one line.
                        if (Array.FindIndex(drList, r => r[12].ToString() == drin[12].ToString()) == Array.IndexOf(drList, drin))
                        {
                            bool boolValRowExists = newcdnaTblToture.Select("CGSTIN = '" + drin[0].ToString() + "' AND NoteNum= '" + drin[4].ToString() + "'").Length > 0;
                            if (!boolValRowExists)
                            {
                                iLineNo = iLineNo + 1;
                                dblRate = drin[12].ToString();
                                dblCess = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(newcdnNoteTbl.Compute("Sum(F14)", drin[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drin[12].ToString())))
                                    dblTaxableVal = (double)newcdnNoteTbl.Compute("Sum(F14)", drin[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drin[12].ToString());
                                if (!Convert.IsDBNull(newcdnNoteTbl.Compute("Sum(F15)", drin[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drin[12].ToString())))
                                    dblCess = (double)newcdnNoteTbl.Compute("Sum(F15)", drin[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drin[12].ToString());

                                // A blank, single-space or "0" percent means full tax, giving a
                                // multiplier of 1. Otherwise the cell's own value multiplies every
                                // tax amount: 0.65 turns 270 into 175.5.
                                double dblApplicablePct = (drin[11].ToString() == "" || drin[11].ToString() == " " || drin[11].ToString() == "0") ? 1 : Convert.ToDouble(drin[11]);
                                myCommand = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                                myCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                // The recipient GSTIN is upper-cased, trimmed and cut to at most
                                // 15 characters.
                                if (drin[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    myCommand.Parameters.AddWithValue("@CGSTIN", drin[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@CGSTIN", drin[0].ToString().ToUpper().Trim());
                                }
                                myCommand.Parameters.AddWithValue("@OriginalNoteNum", drin[2]);
                                if (drin[3].ToString().Contains("/") || drin[3].ToString().Contains("-"))
                                {
                                    myCommand.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drin[3]));
                                }
                                else if (string.IsNullOrEmpty(drin[3].ToString()))
                                {
                                    myCommand.Parameters.AddWithValue("@OriginalNoteDate", drin[3]);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drin[3].ToString())));
                                }
                                myCommand.Parameters.AddWithValue("@NoteNum", drin[4]);
                                if (drin[5].ToString().Contains("/") || drin[5].ToString().Contains("-"))
                                {
                                    myCommand.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drin[5]));
                                }
                                else if (string.IsNullOrEmpty(drin[5].ToString()))
                                {
                                    myCommand.Parameters.AddWithValue("@NoteDate", drin[5]);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drin[5].ToString())));
                                }
                                myCommand.Parameters.AddWithValue("@NoteType", drin[6]);
                                // Reverse charge is "Y" if the cell contains a Y in any case, as
                                // in "Yes"; any other value gives "N".
                                var varReverseCharge = (drin[8].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                myCommand.Parameters.AddWithValue("@ReverseCharge", varReverseCharge);
                                // These three supply types are always taxed as IGST, whatever the
                                // place of supply.
                                if (drin[9].ToString() == "Intra-State supplies attracting IGST" || drin[9].ToString() == "SEZ supplies with payment" || drin[9].ToString() == "SEZ supplies without payment")
                                {
                                    // A place of supply of "28" is stored as "37". Other values
                                    // are trimmed, padded and cut to two characters, so "7"
                                    // becomes "07". A blank place falls back to the recipient
                                    // GSTIN's first two characters.
                                    if (drin[7].ToString() == "28")
                                    {
                                        myCommand.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                    }
                                    else if (drin[7].ToString() != "" && drin[7].ToString() != null)
                                    {
                                        myCommand.Parameters.AddWithValue("@PlaceOfSupply", drin[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        myCommand.Parameters.AddWithValue("@PlaceOfSupply", drin[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    if (drin[9].ToString() == "SEZ supplies with payment" || drin[9].ToString() == "Intra-State supplies attracting IGST")
                                    {
                                        // IGST = rate × taxable value / 100; e.g. 18 on 1500 gives
                                        // 270. SEZ supplies without payment get zero.
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    // IGST-type supplies never carry central or state tax.
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (drin[7].ToString() != "")
                                {
                                    myCommand.Parameters.AddWithValue("@PlaceOfSupply", drin[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // When the place of supply matches the first two characters of
                                    // our GSTIN, the tax is split into equal central and state
                                    // halves: 18 on 1500 gives 135 each. Otherwise it is all IGST.
                                    // A one-character place of supply is padded first.
                                    if (gstin.ToString().Substring(0, 2).Trim() == drin[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCommand.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                        myCommand.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                        myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With no place of supply, the recipient GSTIN's first two
                                    // characters serve as the place and decide the intra-state
                                    // split. A GSTIN shorter than two characters throws at
                                    // Substring and ends in the catch.
                                    myCommand.Parameters.AddWithValue("@PlaceOfSupply", drin[0].ToString().Trim().Substring(0, 2).Trim());
                                    if (drin[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCommand.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                        myCommand.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                        myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // A note with recipient text is marked B2B; an empty recipient
                                // gets a blank value.
                                if (!string.IsNullOrEmpty(drin[0].ToString()))
                                {
                                    myCommand.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }
                                // The Rate column stores the rate text, or "0" for a blank rate.
                                // The tax amounts above were already computed from the earlier
                                // dblRate.
                                if (drin[12].ToString() != "")
                                {
                                    dblRate = drin[12].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                // Maps the supply type text to a code. "Intra-State supplies
                                // attracting IGST" shares the CBW code with bonded warehouse
                                // sales, and any unlisted text is stored blank.
                                if (drin[9].ToString() == "Regular" || drin[9].ToString() == "Regular B2B")
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (drin[9].ToString() == "SEZ supplies with payment")
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (drin[9].ToString() == "SEZ supplies without payment")
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (drin[9].ToString() == "Deemed Exp")
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (drin[9].ToString() == "Sale from Bonded WH" || drin[9].ToString() == "Intra-State supplies attracting IGST")
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceType", "CBW");
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                // A blank note value is stored as 0.
                                myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drin[10].ToString()) ? 0 : drin[10]));
                                myCommand.Parameters.AddWithValue("@LineNo", iLineNo);
                                myCommand.Parameters.AddWithValue("@Rate", dblRate);
                                myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                myCommand.Parameters.AddWithValue("@InvCessAmt", dblCess);
                                if (drin[11].ToString() == "" || drin[11].ToString() == " " || drin[11].ToString() == "0")
                                {
                                    myCommand.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drin[11].ToString()) ? 0 : drin[11]));
                                }
                                myCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // The commit runs only after every group is processed, so one bad row fails the
                // whole sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error and adds this section's name to strError; the delete
                // and the rows inserted before the failure are rolled back.
                Logger.DBError(ex, prgBar);
                // strError collects the failed sections as a comma-separated list, with a trailing
                // comma.
                strError = strError + "CDNRA" + ",";
                return false;
            }
        }
    }
}
