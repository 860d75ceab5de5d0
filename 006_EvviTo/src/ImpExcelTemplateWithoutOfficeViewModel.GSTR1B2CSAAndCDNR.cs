/*
 * Imports two return sections from spreadsheet rows into MySQL tables: B2CSA amendment summaries
 * into formgstr1b2csainv, and CDNR credit/debit notes read from the workbook's "cdnr" sheet into
 * formgstr1cdnr. Each import finds or creates the client's FormGstr1 header row for the filing
 * period. Inside a transaction it clears rows not flagged 'U' (unless appending), snapshots the
 * rows already stored, then groups the sheet rows and writes one summed row per group and rate.
 * Tax is split into CGST/SGST halves or charged whole as IGST by comparing the place-of-supply
 * code with the seller GSTIN's two-character prefix. Failures are logged, rolled back and recorded
 * in strError, and the method returns false.
 */
using Syncfusion.XlsIO;
using MySql.Data.MySqlClient;
using System.Data;
using EvviTo.Controls;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.ComponentModel.Composition;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
#region B2CSA//---------------------------------START CODE B2CSA---------------
		/// <summary>
		/// Takes a sheet whose cells are named F1..Fn and inserts one B2CSA row per distinct year,
		/// month, place and rate. The database work depends on fields set elsewhere in the class:
		/// cnGST, TPClientID, filingPeriod, gstin, AppendON and strError.
		/// </summary>
		public bool ImpGSTR1b2csaWithDP(DataTable b2csaMainTable)
		{
			// Stays null until BeginTransaction runs, so the catch block rolls back only when a
			// transaction actually exists.
			MySqlTransaction tx = null;
			try
			{
				DataTable b2csaTable1 = new DataTable();
				// Drops header and label rows. If no row passes the filter, CopyToDataTable
				// throws, and the catch block turns that into a false result.
				b2csaTable1 = b2csaMainTable.Select("F7 is Not NULL And Trim(F3) IS NOT NULL AND TRIM(F3) Not like '%Place Of Supply%' AND F6 NOT like '%Rate%'").CopyToDataTable();
				// Only F3 is trimmed. This lets the later filters and the "28" test match cells
				// that carry stray spaces.
				var stringColumns = b2csaTable1.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
				foreach (DataRow row in b2csaTable1.Rows)
					foreach (DataColumn col in stringColumns)
						row.SetField(col, row.Field<string>(col).Trim());

				// The connection is opened only when closed and is left open afterwards.
				if (cnGST.State == ConnectionState.Closed)
					cnGST.Open();
				MySqlCommand cmd = new MySqlCommand();

				// ExecuteScalar returns the first column of the first row, so the lowest matching
				// Gstr1Id is used. GSTR1A headers are excluded.
				cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
				cmd.Parameters.AddWithValue("@ClientId", TPClientID);
				cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
				var Gstr1Id = cmd.ExecuteScalar();
				if (Gstr1Id == null)
				{
					// This header insert runs before the transaction starts, so a later rollback
					// does not remove it.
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
				if (AppendON != true)
				{
					// Replace mode removes earlier imported rows but keeps rows whose
					// ctlUploadFlag is 'U'.
					cmd = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
					cmd.ExecuteNonQuery();
				}
				// The snapshot is read after the delete, so it holds only the kept or appended
				// rows. It is filled once, so rows inserted during this call are not in it.
				string strSql3 = "Select * from formgstr1b2csainv  where Gstr1Id=" + Gstr1Id + "" ?? "";
				cmd = new MySqlCommand(strSql3, cnGST);
				MySqlDataAdapter sda = new MySqlDataAdapter(strSql3, cnGST);
				DataTable dtRows1 = new DataTable("formgstr1b2csainv");
				sda.Fill(dtRows1);

				// One pass runs per distinct financial year, original month, place of supply and
				// rate combination.
				DataTable b2csaDistinctRecords = b2csaTable1.DefaultView.ToTable(true,"F1","F2","F3","F6");
				b2csaTable1.DefaultView.Sort = "F6 Asc";
				double igstAmount = 0;
				int i = 0;
				foreach (DataRow headers in b2csaDistinctRecords.Rows)
				{
					// dblRate and dblTaxableVal are class-level fields. They are reset per group
					// so that one group's values never carry into the next.
					dblRate = "";
					igstAmount = 0;
					dblTaxableVal = 0;
					string org_financial_year = "";
					// Isnull lets rows with blank year, month or place match a group whose key is
					// blank.
					string filter = "Isnull(F1,'')= '" + headers[0].ToString() + "' AND Isnull(F2,'')= '" + headers[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + headers[2].ToString().Trim() + "' AND F6='" + headers[3].ToString().Trim() + "'";
                    DataRow[] tmpdr = b2csaTable1.Select(filter);
                    DataTable tmpdt = b2csaTable1.Clone();

                    // Column types are changed before any row is imported because a DataColumn's
                    // type cannot change once it holds data. As doubles, the Sum over F7 and F8
                    // adds numbers.
                    tmpdt.Columns["F6"].DataType = typeof(double);
                    tmpdt.Columns["F7"].DataType = typeof(double);
                    tmpdt.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dr in tmpdr)
                    {
                        tmpdt.ImportRow(dr);
                    }
                    foreach (DataRow b2csa in tmpdr)
					{
						// Every row in a group shares the same F6 rate. After the first insert
						// sets dblRate, the remaining rows are skipped, giving one insert per
						// group. After a duplicate skip, dblRate stays unchanged, so each
						// remaining row repeats the same check.
						if (dblRate != b2csa[5].ToString())
						{
							
							// January to March belong to the second year of the F1 range. Example:
							// F1 "2023-24" with month "February" gives "2024"; with "April" it
							// gives "2023". An F1 without '-' makes Split(...)[1] throw in the
							// January–March case.
							MatchCollection matches = Regex.Matches(b2csa[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
							if (!string.IsNullOrEmpty(b2csa[0].ToString()))
							{
								if(matches.Count>0)
									org_financial_year = "20" + b2csa[0].ToString().Split('-')[1];
								else
									org_financial_year = b2csa[0].ToString().Split('-')[0];
							}
							string org_month = "";
							// The year used for the date is irrelevant; only its abbreviated month
							// name, in the current culture, is compared. Example: "February"
							// starts with "FEB", so u is 2 and org_month becomes "02" + "2024" =
							// "022024". With no match, org_month stays empty.
							for (int u = 1; u <= 12; u++)
							{
								DateTime dDate = new DateTime(2017, u, 01);
								if (b2csa[1].ToString().ToUpper().StartsWith(dDate.ToString("MMM").ToUpper()))
								{
									org_month = u.ToString().PadLeft(2, '0') + org_financial_year;
									break;
								}
							}
							if (!string.IsNullOrEmpty(b2csa[1].ToString()))
							{
								// An existing row with the same original month, normalised place
								// code and rate causes the whole combination to be skipped rather
								// than inserted a second time.
								if (dtRows1.Select("OriginalMonth ='"+org_month+"' AND POS = '"+ (b2csa[2].ToString() == "28" ? "37" : b2csa[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + b2csa[5].ToString() + "" ?? "").Length > 0)
								{
									continue;
								}
							}
							else {
								// When the month is blank, only place and rate are compared, and
								// the place is not padded here.
								if (dtRows1.Select("POS = '" + (b2csa[2].ToString() == "28" ? "37" : b2csa[2].ToString()) + "' AND Rate= " + b2csa[5].ToString() + "" ?? "").Length > 0)
								{
									continue;
								}
							}
							i = i + 1;
							dblRate = b2csa[5].ToString();
							igstAmount = 0;
							dblTaxableVal = 0;

							// Sums are taken from the typed copy so that F7 (taxable value) and F8
							// add numerically. An empty sum gives DBNull, which leaves the value
							// at 0.
							if (!Convert.IsDBNull(tmpdt.Compute("Sum(F7)", "F6=" + b2csa[5].ToString() + "" ?? "")))
							{
								dblTaxableVal = Convert.ToDouble(tmpdt.Compute("Sum(F7)", "F6=" + b2csa[5].ToString() + "" ?? ""));
							}
							if (!Convert.IsDBNull(tmpdt.Compute("Sum(F8)", "F6=" + b2csa[5].ToString() + "" ?? "")))
							{
								igstAmount = Convert.ToDouble(tmpdt.Compute("Sum(F8)", "F6=" + b2csa[5].ToString() + "" ?? ""));
							}
							// A blank, single-space or "0" F5 gives factor 1, so the tax is
							// unchanged. Any other value multiplies every tax amount below.
							double dblApplicablePct = (b2csa[4].ToString() == "" || b2csa[4].ToString() == " " || b2csa[4].ToString() == "0") ? 1 : Convert.ToDouble(b2csa[4]);
							cmd = new MySqlCommand("Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth,@DifferentialPercent) ", cnGST);
							cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
							cmd.Parameters.AddWithValue("@OriginalMonth", org_month);
							cmd.Parameters.AddWithValue("@EcomCTIN", b2csa[8].ToString().Trim());
							// A non-blank F9 e-commerce identifier marks the row "E"; otherwise it
							// is "OE".
							if (b2csa[8].ToString().Trim() != "" && b2csa[8].ToString().Trim() != null)
							{
								cmd.Parameters.AddWithValue("@EcomType", "E");
							}
							else {
								cmd.Parameters.AddWithValue("@EcomType", "OE");
							}
							// Place code is normalised. "28" is stored as "37"; other values are
							// left-padded and cut to two characters, so "7" becomes "07" and
							// "27-Maharashtra" becomes "27".
							if (b2csa[2].ToString() == "28")
							{
								cmd.Parameters.AddWithValue("@POS", "37");
							}
							else if (!string.IsNullOrEmpty(b2csa[2].ToString()))
							{
								cmd.Parameters.AddWithValue("@POS", b2csa[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
							}
							else
							{
								cmd.Parameters.AddWithValue("@POS", b2csa[2].ToString().Trim());
							}
							if (b2csa[2].ToString() != "")
							{
								// Same state code in the seller's GSTIN and the place of supply (28
								// read as the stored 37) means an intra-state supply, so tax is
								// split evenly into central
								// and state halves. Example: rate 18 on taxable 1000 gives 180,
								// stored as CGST 90 and SGST 90.
								if (gstin.ToString().Substring(0, 2).Trim() == (b2csa[2].ToString() == "28" ? "37" : b2csa[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
								{
									cmd.Parameters.AddWithValue("@IGSTAmt", 0);
									cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
									cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
									cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
								}
								else
								{
									// Inter-state supply puts the whole tax in IGST. Example: rate
									// 18 on taxable 1000 gives IGST 180 when the factor is 1.
									cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
									cmd.Parameters.AddWithValue("@CGSTAmt", 0);
									cmd.Parameters.AddWithValue("@SGSTAmt", 0);
									cmd.Parameters.AddWithValue("@SupplyType", "INTER");
								}
							}
							else
							{
								// A blank place of supply is treated as intra-state.
								cmd.Parameters.AddWithValue("@IGSTAmt", 0);
								cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
								cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
								cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
							}

							cmd.Parameters.AddWithValue("@Rate", dblRate);
							cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
							// The F8 sum, held in igstAmount, is stored as the cess amount.
							cmd.Parameters.AddWithValue("@InvCessAmt", igstAmount);
							// The same blank/space/"0" test as the factor above stores
							// DifferentialPercent as null; any other value is stored as a number.
							if (b2csa[4].ToString() == "" || b2csa[4].ToString() == " " || b2csa[4].ToString() == "0")
							{
								cmd.Parameters.AddWithValue("@DifferentialPercent", null);
							}
							else {
								cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(b2csa[4].ToString().ToString()) ? 0 : b2csa[4]));
							}
							cmd.ExecuteNonQuery();
						}
					}
				}
				// Commit happens only after every group is written, so a failure part-way leaves
				// none of this call's inserts behind.
				tx.Commit();
				return true;
			}
			catch (Exception ex)
			{
				// Errors from the rollback itself are swallowed, so the original exception is the
				// one that gets logged.
				if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
				// Any failure is logged and "B2CSA," is added to the error list. The delete and the rows
				// inserted before the failure are rolled back.
				Logger.DBError(ex, prgBar);
				strError = strError + "B2CSA,";
				return false;
			}
		}
#endregion //-----------------------------END CODE B2csa----------------------------

#region CDNR
//--------------------------CODE CDNR START-------------------
public bool ImpGSTR1cdnr()
{
 // Reads the "cdnr" sheet from the workbook field wb and picks one of four layouts from its header
 // labels, then hands the table to the matching import.
 IWorksheet wsCDNR = wb.Worksheets["cdnr"];
DataTable cdnrTmpTable= wsCDNR.ExportDataTable(wsCDNR.UsedRange, ExcelExportDataTableOptions.None);
// Columns are renamed F1, F2, … by position so the label tests and the import filters can refer to
// fixed names whatever the sheet headers say.
for (int colInd = 0; colInd < cdnrTmpTable.Columns.Count; colInd++)
{
    cdnrTmpTable.Columns[colInd].ColumnName = string.Format($"F{colInd + 1}");
}
 // An 'Applicable % of Tax Rate' label in F10 marks a layout with a differential column. A
 // 'Reverse Charge' label in F7 then selects the variant that also has place of supply.
 if (cdnrTmpTable.Select("F10 = 'Applicable % of Tax Rate'").Length > 0){
          if (cdnrTmpTable.Select("F7 = 'Reverse Charge'").Length > 0){
              ImpGSTR1cdnrWithPosAndReverseCharge(cdnrTmpTable);
          }
          else{ 
              ImpGSTR1cdnrWithDP(cdnrTmpTable);
          }
        }
    else{
       // Without that label, a 'Receiver Name' header in F2 tells the newer layout apart from the
       // older one.
       if (cdnrTmpTable.Select("F2 = 'Receiver Name'").Length > 0){
          ImpGSTR1cdnrNew(cdnrTmpTable);
          }
    else{
        ImpGSTR1cdnrOld(cdnrTmpTable);
        }
    }
    // Returns true whatever the called import returned; failures show only through strError.
    return true;
}
//-----------------------CODE CDNR IMPORT FUNCTION WITH POS AND REVERSE CHARGE START HERE-------------------
public bool ImpGSTR1cdnrWithPosAndReverseCharge(DataTable cdnMainTable)
{
 // Imports the layout with place of supply, reverse charge and an applicable-% column. One row is
 // inserted per note group and distinct rate, and lines are numbered within each note.
 MySqlTransaction tx = null;
 try
    {
// Keeps rows that have a recipient GSTIN and a note date and are not the header row.
string filter = "(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND(F4 IS NOT NULL)";
DataTable cdnTable1 = new DataTable();
    cdnTable1 = cdnMainTable.Select(filter, "F3").CopyToDataTable();
    // ToTable below follows this view sort, so the distinct groups come out ordered by F11 rate
    // and not by note number.
    cdnTable1.DefaultView.Sort = "F11 Asc";
    if (cnGST.State == ConnectionState.Closed){
          cnGST.Open();
                    }
 MySqlCommand cmd = new MySqlCommand();
 object Gstr1Id;
          string validateRecord = "";
// lineNo is reset to 0 at the first group because validateRecord starts empty.
int lineNo = 1;
// Finds or creates the FormGstr1 header in the same way as the B2CSA import, again outside the
// transaction.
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
        if (AppendON != true)
        {
            // As with B2CSA, replace mode keeps rows flagged 'U'.
            cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
            cmd.ExecuteNonQuery();
        }

        string strSql3 = "Select * from formgstr1cdnr  where Gstr1Id=" + Gstr1Id + "" ?? "";
        cmd = new MySqlCommand(strSql3, cnGST);
        MySqlDataAdapter sda = new MySqlDataAdapter(strSql3, cnGST);
        DataTable dtRows1 = new DataTable("formgstr1cdnr");
        sda.Fill(dtRows1);         
        // The group key covers recipient, note number, date, type, place, reverse charge, supply
        // type and note value. Rate is not part of the key, so one group may hold several rates.
        DataTable cdnDistinctRecords = cdnTable1.DefaultView.ToTable(true,"F1","F3","F4","F5","F6","F7","F8","F9");
        double igstAmount = 0;
                foreach (DataRow cdnheaders in cdnDistinctRecords.Rows)
                {
                    dblRate = "";
                    igstAmount = 0;
                    dblTaxableVal = 0;

                    // The line number restarts whenever the note number changes between groups.
                    // Since it starts at 0 and is incremented before each insert, the first line
                    // is 1.
                    if (validateRecord.ToString().Trim() != cdnheaders[1].ToString().Trim()){
                        // Numbering carries on only across adjacent groups with the same note
                        // number; any change of note number restarts it at 1.
                        lineNo = 0;
                    }
                validateRecord = cdnheaders[1].ToString().Trim();

string rowFilter = "Isnull(F1,'')= '" + cdnheaders[0].ToString() + "' AND Isnull(F3,'')= '" + cdnheaders[1].ToString() + "'  AND F4= '" + cdnheaders[2] + "' AND Isnull(F5,'')= '" + cdnheaders[3] + "' AND Isnull(F6,'')= '" + cdnheaders[4] + "' AND Isnull(F7,'')= '" + cdnheaders[5] + "' AND Isnull(F8,'')= '" + cdnheaders[6] + "' AND F9= '" + cdnheaders[7] + "' ";
                    // Sorting by F11 keeps equal rates adjacent. The dblRate test below then fires
                    // once per rate run.
                    DataRow[] tmpdr = cdnTable1.Select(rowFilter, "F11 Asc");
                    DataTable tmpdt = cdnTable1.Clone();

                    tmpdt.Columns["F11"].DataType = typeof(double);
                    tmpdt.Columns["F12"].DataType = typeof(double);
                    tmpdt.Columns["F13"].DataType = typeof(double);
                    foreach (DataRow dr in tmpdr)
                    {
                        tmpdt.ImportRow(dr);
                    }

                    foreach (DataRow cdnr in tmpdr)
                    {

                    if (dblRate != cdnr[10].ToString() )
                    {
                        // A note already stored for this recipient is skipped. The snapshot
                        // predates this call, so a note's later rates inserted now are not blocked
                        // by its first rate.
                        if (dtRows1.Select("CGSTIN = '" + cdnr[0].ToString() + "' AND NoteNum= '" + cdnr[2].ToString() + "'").Length==0)
                        {
                            lineNo = lineNo + 1;
                        dblRate = cdnr[10].ToString();
                        igstAmount = 0;
                        dblTaxableVal = 0;

                        // Taxable value is the F12 sum for this rate within the group. The F13 sum
                        // goes to the cess column.
                        if (!Convert.IsDBNull(tmpdt.Compute("Sum(F12)", "F11=" + cdnr[10].ToString() + "" ?? "")))
                        {
                            dblTaxableVal = Convert.ToDouble(tmpdt.Compute("Sum(F12)", "F11=" + cdnr[10].ToString() + "" ?? ""));
                        }
                        if (!Convert.IsDBNull(tmpdt.Compute("Sum(F13)", "F11=" + cdnr[10].ToString() + "" ?? "")))
                        {
                            igstAmount = Convert.ToDouble(tmpdt.Compute("Sum(F13)", "F11=" + cdnr[10].ToString() + "" ?? ""));
                        }

                        // Same factor rule as B2CSA: blank, single space or "0" in F10 gives 1.
                        double dblApplicablePct = (cdnr[9].ToString() == "" || cdnr[9].ToString() == " " || cdnr[9].ToString() == "0") ? 1 : Convert.ToDouble(cdnr[9]);
                        cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                        cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                        // The recipient GSTIN is upper-cased, trimmed and cut to 15 characters
                        // when it is longer.
                        if (cdnr[0].ToString().ToUpper().Trim().Length>15)
                        {
                        cmd.Parameters.AddWithValue("@CGSTIN", cdnr[0].ToString().ToUpper().Trim().Substring(0,15));
                        }
                        else {
                        cmd.Parameters.AddWithValue("@CGSTIN", cdnr[0].ToString().ToUpper().Trim());
                        }
                        cmd.Parameters.AddWithValue("@NoteNum", cdnr[2]);
                        // Text containing '/' or '-' is parsed as a date by the current culture. A
                        // blank value is passed on unchanged. Anything else is read as an Excel
                        // serial day number through DateTime.FromOADate.
                        if (cdnr[3].ToString().Contains("/") || cdnr[3].ToString().Contains("-"))
                        {
                            cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(cdnr[3]));
                        }
                        else if (string.IsNullOrEmpty(cdnr[3].ToString()))
                        {
                            cmd.Parameters.AddWithValue("@NoteDate", cdnr[3]);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(cdnr[3].ToString())));
                        }
                        cmd.Parameters.AddWithValue("@NoteType", cdnr[4]);
                        // Any 'Y' in the upper-cased text counts as reverse charge, so "Yes" gives
                        // "Y" and "No" gives "N".
                        string reverseCharge = cdnr[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                        cmd.Parameters.AddWithValue("@ReverseCharge", reverseCharge);
                        // For these supply types, CGST and SGST are always zero. "SEZ supplies
                        // with payment" and intra-state supplies attracting IGST carry IGST;
                        // SEZ supplies without payment store IGST 0.
                        if (cdnr[7].ToString() == "Intra-State supplies attracting IGST" || cdnr[7].ToString() == "SEZ supplies with payment" || cdnr[7].ToString() == "SEZ supplies without payment")
                        {
                            if (cdnr[5].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                            }
                            else if (cdnr[5].ToString() != "" && cdnr[5].ToString() != null)
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", cdnr[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                // With no place given, the first two characters of the recipient
                                // GSTIN serve as the place code.
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", cdnr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            if (cdnr[7].ToString() == "SEZ supplies with payment" || cdnr[7].ToString() == "Intra-State supplies attracting IGST")
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            }
                            else
                            {

                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);

                            }
                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                        }
                        else if (cdnr[5].ToString()!="" )
                        {
                            cmd.Parameters.AddWithValue("@PlaceOfSupply", cdnr[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // Intra-state is decided when the place text, padded to a two-digit
                            // code, matches the seller's GSTIN prefix. Otherwise the full tax goes
                            // to IGST.
                            if (gstin.ToString().Substring(0, 2).Trim() == cdnr[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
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
                            // With no place given, the recipient GSTIN's state prefix is both
                            // stored as the place and compared with the seller's prefix to choose
                            // the CGST/SGST split or IGST.
                            cmd.Parameters.AddWithValue("@PlaceOfSupply", cdnr[0].ToString().Trim().Substring(0, 2).Trim());
                            if (cdnr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                            }
                        }

                        // Every row with a recipient GSTIN is marked as applying to B2B.
                        if (!string.IsNullOrEmpty(cdnr[0].ToString()))
                        {
                            cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                        }

                        // An empty F11 is stored as rate "0". dblRate also stays the comparison
                        // value for the next row in the group.
                        if (cdnr[10].ToString() != "")
                        {
                            dblRate = cdnr[10].ToString();
                        }
                        else {
                            dblRate = "0";
                        }
                        // Supply-type text maps to a short code. Note that "Intra-State supplies
                        // attracting IGST" shares "CBW" with bonded-warehouse sales, and unknown
                        // text is stored as an empty code.
                        if (cdnr[7].ToString() == "Regular" || cdnr[7].ToString() == "Regular B2B")
                        {
                            cmd.Parameters.AddWithValue("@InvoiceType", "R");
                        }
                        else if (cdnr[7].ToString() == "SEZ supplies with payment")
                        {
                            cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                        }
                        else if (cdnr[7].ToString() == "SEZ supplies without payment")
                        {
                            cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                        }
                        else if (cdnr[7].ToString() == "Deemed Exp")
                        {
                            cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                        }
                        else if (cdnr[7].ToString() == "Sale from Bonded WH" || cdnr[7].ToString() == "Intra-State supplies attracting IGST")
                        {
                            cmd.Parameters.AddWithValue("@InvoiceType", "CBW");
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@InvoiceType", "");
                        }
                        // An empty F9 note value is stored as 0.
                        cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(cdnr[8].ToString().ToString()) ? 0 : cdnr[8]));
                        cmd.Parameters.AddWithValue("@LineNo", lineNo);
                        cmd.Parameters.AddWithValue("@Rate", dblRate);
                        cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                        cmd.Parameters.AddWithValue("@InvCessAmt", igstAmount);
                        // A blank, single-space or "0" F10 stores DifferentialPercent as null;
                        // otherwise it is stored as a number.
                        if (cdnr[9].ToString() == "" || cdnr[9].ToString() == " " || cdnr[9].ToString() == "0")
                        {
                            cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(cdnr[9].ToString().ToString()) ? 0 : cdnr[9]));
                        }
                        cmd.ExecuteNonQuery();
                    }
                    }
                    }
                    }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
            // On failure the delete and all inserts from this call are rolled back, the error is
            // logged, and "CDNR," is appended to strError.
            if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
            Logger.DBError(ex, prgBar);
            strError = strError + "CDNR,";
            return false;
            }
        }
        
#endregion
    }
}
