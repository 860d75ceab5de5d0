/*
 * Imports the B2CS and B2CSA worksheets of a GSTR-1 Excel workbook into MySQL. Each import first
 * finds the lowest saved, non-GSTR1A FormGstr1 header row for the client and period, creating one
 * if there is none. It then opens a transaction and, unless AppendON is set, deletes the period's
 * rows that are not flagged 'U'. It groups the sheet rows by place of supply and rate, and inserts
 * one summed row per group with the tax split into IGST, or into CGST and SGST. ImpGSTR1b2csa
 * picks the B2CSA variant from the sheet's header, and all these methods share the class members
 * dblRate and dblTaxableVal as working totals.
 */
using System;
using System.ComponentModel;
using System.Data;
using MySql.Data.MySqlClient;
using System.Linq;
using EvviTo.Controls;
using Syncfusion.XlsIO;




using System.Text.RegularExpressions;



using System.Windows;
using PrideTor;
using System.Security.Cryptography;
using EvviTo.Controls.Web;
using System.Windows.Controls;
using Window = System.Windows.Window;
using System.Net.NetworkInformation;
using EvviTo.Controls.Web;
using System.ServiceModel;
using System.IO.Compression;
using System.Windows.Threading;
using LorlaBex;

namespace EvviTo {
	public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged {
		//B2CS
		public bool ImpGSTR1b2csWithDP(DataTable b2csMainTable) {
			// Stays null until the header row exists, so the catch block rolls back only when a
			// transaction was actually opened.
			MySqlTransaction tx = null;
			try {
				DataTable dt = new DataTable();
				// Keeps only data rows: taxable value (F5) and place of supply (F2) must be
				// present, and the repeated header row whose F2 starts with 'Place Of Supply' is
				// dropped. CopyToDataTable throws when nothing matches, which lands in the catch
				// and reports B2CS.
				dt = b2csMainTable.Select("TRIM(F5) is Not NULL And TRIM(F2) IS NOT NULL AND TRIM(F2) Not like 'Place Of Supply%'").CopyToDataTable();
				DataColumn[] col1 = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
				foreach (DataRow r in dt.Rows) {
					foreach (DataColumn c1 in col1) {
						// F2 is trimmed up front so that the distinct grouping and the later
						// Select filters see equal keys for ' 07' and '07'.
						r.SetField(c1, r.Field<string>(c1).Trim());
					}
				}
				if (cnGST.State == ConnectionState.Closed)
					cnGST.Open();
				MySqlCommand cmd = new MySqlCommand();
				// ExecuteScalar returns the first column of the first row, so with this ordering
				// the oldest matching header id is reused.
				cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
				cmd.Parameters.AddWithValue("@ClientId", TPClientID);
				cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
				object ret = cmd.ExecuteScalar();
				if (ret == null) {
					// The trailing LAST_INSERT_ID makes the same ExecuteScalar call return the new
					// header id into ret.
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
					ret = cmd.ExecuteScalar();
				}

				tx = cnGST.BeginTransaction();
				if (AppendON == false) {
					// Rows flagged 'U' survive the delete and are still loaded below, so the
					// duplicate check keeps them from being inserted a second time.
					cmd = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
					cmd.Parameters.AddWithValue("@Gstr1Id", ret);
					cmd.ExecuteNonQuery();
				}
				string sSUB = "Select * from formgstr1b2csinv  where Gstr1Id=@Gstr1Id";
				cmd = new MySqlCommand(sSUB, cnGST);
				cmd.Parameters.AddWithValue("@Gstr1Id", ret);
				MySqlDataAdapter adpt = new MySqlDataAdapter(cmd);
				DataTable tblB2C = new DataTable("formgstr1b2csinv");
				// Loaded once, before any insert, so rows added during this loop are not seen by
				// the duplicate check.
				adpt.Fill(tblB2C);

				// Each distinct pair of place of supply (F2) and rate (F4) becomes one output row.
				DataTable DistinctTable = dt.DefaultView.ToTable(true, "F2", "F4");
				dt.DefaultView.Sort = "F4 Asc";
				double invCessAmt = 0;
				int i = 0;
				foreach (DataRow row in DistinctTable.Rows) {
					dblRate = "";
					invCessAmt = 0;
					dblTaxableVal = 0;
					// Values are spliced into the filter text, so an apostrophe in F2 would break
					// the expression and end up in the catch.
					string SUB = "Isnull(F2,'')= '" + row[0].ToString().Trim() + "' AND F4='" + row[1].ToString().Trim() + "'";
					DataRow[] results1 = dt.Select(SUB);
					// The clone retypes rate, taxable value and cess to Double, so Compute sums
					// numbers and the filter 'F4=18' compares numerically.
					DataTable S1 = dt.Clone();
					S1.Columns["F4"].DataType = typeof(Double);
					S1.Columns["F5"].DataType = typeof(Double);
					S1.Columns["F6"].DataType = typeof(Double);
					foreach (DataRow dr in results1)
						S1.ImportRow(dr);
					foreach (DataRow dr in results1) {
						// Every row in a group has the same rate, so after the first insert sets
						// dblRate the remaining rows are skipped. That gives one insert per group.
						if (dblRate != dr[3].ToString()) {
							if (!string.IsNullOrEmpty(dr[1].ToString())) {
								// Skips a group whose place of supply and rate already exist in
								// the table. The code 28 is stored as 37, and other codes are
								// padded and cut to two characters, so '7' becomes '07' and
								// '07-Delhi' becomes '07'.
								if (tblB2C.Select("POS = '" + (dr[1].ToString() == "28" ? "37" : dr[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr[3].ToString() + "").Length > 0)
									continue;
							} else {
								if (tblB2C.Select("POS = '" + dr[1].ToString() + "' AND Rate= " + dr[3].ToString() + "").Length > 0)
									continue;
							}
							i++;
							dblRate = dr[3].ToString();
							invCessAmt = 0;
							dblTaxableVal = 0;
							// For example, rows of 1000 and 500 at rate 18 give a taxable value of
							// 1500. A null sum, where every value is empty, leaves the total at 0.
							if (!Convert.IsDBNull(S1.Compute("Sum(F5)", "F4=" + dr[3].ToString() + "")))
								dblTaxableVal = Convert.ToDouble(S1.Compute("Sum(F5)", "F4=" + dr[3].ToString() + ""));
							if (!Convert.IsDBNull(S1.Compute("Sum(F6)", "F4=" + dr[3].ToString() + "")))
								invCessAmt = Convert.ToDouble(S1.Compute("Sum(F6)", "F4=" + dr[3].ToString() + ""));
							// F3, the applicable percentage, scales every tax amount below. When
							// it is blank, a single space or '0', the factor is 1 and the tax is
							// unchanged.
							double dblApplicablePct = (dr[2].ToString() == "" || dr[2].ToString() == " " || dr[2].ToString() == "0") ? 1 : Convert.ToDouble(dr[2]);
							cmd = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@DifferentialPercent) ", cnGST);
							cmd.Parameters.AddWithValue("@Gstr1Id", ret);
							cmd.Parameters.AddWithValue("@EcomCTIN", dr[6].ToString().Trim());
							// A non-empty e-commerce GSTIN in F7 marks the row as type E, and an
							// empty one marks it as OE.
							if (dr[6].ToString().Trim() != "" && dr[6].ToString().Trim() != null)
								cmd.Parameters.AddWithValue("@EcomType", "E");
							else
								cmd.Parameters.AddWithValue("@EcomType", "OE");
							if (dr[1].ToString() == "28")
								cmd.Parameters.AddWithValue("@POS", "37");
							else if (!string.IsNullOrEmpty(dr[1].ToString()))
								cmd.Parameters.AddWithValue("@POS", dr[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
							else
								cmd.Parameters.AddWithValue("@POS", dr[1].ToString());
							if (dr[1].ToString() != "") {
								// The first two characters of the GSTIN are compared with the
								// place of supply padded to two digits (28 read as the stored
								// 37). When they match, the tax
								// is split evenly into central and state: 18% of 1500 is 270, so
								// CGST 135 and SGST 135. When they differ, all 270 goes to IGST.
								if (gstin.ToString().Substring(0, 2).Trim() == (dr[1].ToString() == "28" ? "37" : dr[1].ToString().PadLeft(2, '0').Substring(0, 2).Trim())) {
									cmd.Parameters.AddWithValue("@IGSTAmt", 0);
									cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
									cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
									cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
								} else {
									cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
									cmd.Parameters.AddWithValue("@CGSTAmt", 0);
									cmd.Parameters.AddWithValue("@SGSTAmt", 0);
									cmd.Parameters.AddWithValue("@SupplyType", "INTER");
								}
							} else {
								// With no place of supply the row is always treated as
								// intra-state.
								cmd.Parameters.AddWithValue("@IGSTAmt", 0);
								cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
								cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
								cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
							}
							cmd.Parameters.AddWithValue("@Rate", dblRate);
							cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
							cmd.Parameters.AddWithValue("@InvCessAmt", invCessAmt);
							if (dr[2].ToString() == "" || dr[2].ToString() == " " || dr[2].ToString() == "0") {
								// The differential percentage is stored as null when it is blank
								// or 0, and as its numeric value otherwise.
								cmd.Parameters.AddWithValue("@DifferentialPercent", null);
							} else {
								cmd.Parameters.AddWithValue("@DifferentialPercent",
									Convert.ToDouble((string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2])));
							}

							cmd.ExecuteNonQuery();
						}
					}
				}
				// Every insert for every group is committed together, so any exception discards
				// the whole sheet's rows.
				tx.Commit();
				return true;
			} catch (Exception ex) {
				// Rollback errors are swallowed so that the original exception is the one logged.
				if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
				Logger.DBError(ex, prgBar);
				// Adds 'B2CS,' to the shared error list, so a caller can report every sheet that
				// failed.
				strError = strError + "B2CS,";
				return false;
			}
		}
		//B2CSA
		public bool ImpGSTR1b2csa() {
			// Columns are renamed F1, F2 and so on by position, so the downstream filters depend
			// on column order and not on header text.
			IWorksheet sheet2 = wb.Worksheets["b2csa"];
			DataTable b2csaTable = sheet2.ExportDataTable(sheet2.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
			for (int i = 0; i < b2csaTable.Columns.Count; i++) {
				b2csaTable.Columns[i].ColumnName = "F" + (i + 1);
			}
			// A cell in F5 reading 'Applicable % of Tax Rate' marks the layout with a
			// differential-percentage column, and that sheet goes to ImpGSTR1b2csaWithDP. The
			// result of either import is ignored, and true is always returned.
			if (b2csaTable.Select("F5 = 'Applicable % of Tax Rate'").Length > 0)
				ImpGSTR1b2csaWithDP(b2csaTable);
			else
				ImpGSTR1b2csaold(b2csaTable);
			return true;
		}
		public bool ImpGSTR1b2csaold(DataTable b2csaMainTable) {
			MySqlTransaction tx = null;
			try {
				DataTable dt = new DataTable();
				// In this older layout F1 is the financial year, F2 the original month, F3 the
				// place of supply, F5 the rate, F6 the taxable value, F7 the cess and F8 the
				// e-commerce GSTIN. The filter drops header rows by their 'Place Of Supply' and
				// 'Rate' text.
				dt = b2csaMainTable.Select("F6 is Not NULL And Trim(F3) IS NOT NULL AND TRIM(F3) Not like '%Place Of Supply%' AND F5 NOT like '%Rate%'").CopyToDataTable();
				DataColumn[] col1 = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
				foreach (DataRow r in dt.Rows) {
					foreach (DataColumn c1 in col1) {
						r.SetField(c1, r.Field<string>(c1).Trim());
					}
				}
				if (cnGST.State == ConnectionState.Closed)
					cnGST.Open();
				MySqlCommand cmd = new MySqlCommand();
				cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
				cmd.Parameters.AddWithValue("@ClientId", TPClientID);
				cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
				object ret = cmd.ExecuteScalar();
				if (ret == null) {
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
					ret = cmd.ExecuteScalar();
				}

				tx = cnGST.BeginTransaction();
				if (AppendON == false) {
					cmd = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
					cmd.Parameters.AddWithValue("@Gstr1Id", ret);
					cmd.ExecuteNonQuery();
				}
				string sSUB = "Select * from formgstr1b2csainv  where Gstr1Id=@Gstr1Id";
				cmd = new MySqlCommand(sSUB, cnGST);
				cmd.Parameters.AddWithValue("@Gstr1Id", ret);
				MySqlDataAdapter adpt = new MySqlDataAdapter(cmd);
				DataTable tblB2c = new DataTable("formgstr1b2csainv");
				adpt.Fill(tblB2c);

				// Groups are keyed by financial year, original month, place of supply and rate.
				DataTable DistinctTable = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F5");
				// dblRate is reset for each group, and a group's key fixes its rate, so again only
				// its first new row is inserted.
				dt.DefaultView.Sort = "F5 Asc";
				double invCessAmt = 0;
				int i = 0;
				foreach (DataRow row in DistinctTable.Rows) {
					dblRate = "";
					invCessAmt = 0;
					dblTaxableVal = 0;
					string originalmonth = "";
					string SUB = "Isnull(F1,'')= '" + row[0].ToString() + "' AND Isnull(F2,'')= '" + row[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + row[2].ToString().Trim() + "' AND F5='" + row[3].ToString().Trim() + "'";
					DataRow[] results1 = dt.Select(SUB);
					DataTable S1 = dt.Clone();
					S1.Columns["F5"].DataType = typeof(Double);
					S1.Columns["F6"].DataType = typeof(Double);
					S1.Columns["F7"].DataType = typeof(Double);
					foreach (DataRow dr in results1)
						S1.ImportRow(dr);
					foreach (DataRow dr in results1) {
						if (dblRate != dr[4].ToString()) {
							// Matches January to March by their leading letters. These months fall
							// in the second calendar year of the financial year.
							MatchCollection matches = Regex.Matches(dr[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
							if (!string.IsNullOrEmpty(dr[0].ToString())) {
								if (matches.Count > 0) {
									// For the financial year '2017-18', January gives '2018' and
									// April gives '2017'. A year without a hyphen makes the
									// January to March case throw.
									originalmonth = "20" + dr[0].ToString().Split('-')[1];
								} else {
									originalmonth = dr[0].ToString().Split('-')[0];
								}
							}
							string monthnumber = "";
							DateTime date = new DateTime(2017, 1, 1);
							for (int pId = 1; pId <= 12; pId++) {
								date = new DateTime(2017, pId, 1);
								// Compares against month abbreviations in the current culture, so
								// 'Jan' gives '012018' and 'April' gives '042017'. A month that
								// matches no abbreviation leaves monthnumber empty.
								if (dr[1].ToString().ToUpper().StartsWith(date.ToString("MMM").ToUpper())) {
									monthnumber = pId.ToString().PadLeft(2, '0') + originalmonth;
									break;
								}
							}
							if (!string.IsNullOrEmpty(dr[1].ToString())) {
								// Duplicates are checked on original month as well as place of
								// supply and rate. When F2 is empty, only place of supply and rate
								// are compared.
								if (tblB2c.Select("OriginalMonth ='" + monthnumber + "' AND POS = '" + (dr[2].ToString() == "28" ? "37" : dr[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr[4].ToString() + "").Length > 0)
									continue;
							} else {
								if (tblB2c.Select("POS = '" + (dr[2].ToString() == "28" ? "37" : dr[2].ToString()) + "' AND Rate= " + dr[4].ToString() + "").Length > 0)
									continue;
							}
							i++;
							dblRate = dr[4].ToString();
							invCessAmt = 0;
							dblTaxableVal = 0;
							// The sums cover only S1's rows, which share one year, month, place
							// and rate, so they match the group's total.
							if (!Convert.IsDBNull(S1.Compute("Sum(F6)", "F5=" + dr[4].ToString() + "")))
								dblTaxableVal = Convert.ToDouble(S1.Compute("Sum(F6)", "F5=" + dr[4].ToString() + ""));
							if (!Convert.IsDBNull(S1.Compute("Sum(F7)", "F5=" + dr[4].ToString() + "")))
								invCessAmt = Convert.ToDouble(S1.Compute("Sum(F7)", "F5=" + dr[4].ToString() + ""));
							cmd = new MySqlCommand("Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth) ", cnGST);
							cmd.Parameters.AddWithValue("@Gstr1Id", ret);
							cmd.Parameters.AddWithValue("@OriginalMonth", monthnumber);
							cmd.Parameters.AddWithValue("@EcomCTIN", dr[7].ToString().Trim());
							if (dr[7].ToString().Trim() != "" && dr[7].ToString().Trim() != null)
								cmd.Parameters.AddWithValue("@EcomType", "E");
							else
								cmd.Parameters.AddWithValue("@EcomType", "OE");
							if (dr[2].ToString() == "28")
								cmd.Parameters.AddWithValue("@POS", "37");
							else if (!string.IsNullOrEmpty(dr[2].ToString()))
								cmd.Parameters.AddWithValue("@POS", dr[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
							else
								cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim());
							if (dr[2].ToString() != "") {
								// Same split as the B2CS import, with no applicable-percentage
								// factor: rate 12 on 2000 gives CGST 120 and SGST 120, or IGST
								// 240.
								if (gstin.ToString().Substring(0, 2).Trim() == (dr[2].ToString() == "28" ? "37" : dr[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim())) {
									cmd.Parameters.AddWithValue("@IGSTAmt", 0);
									cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
									cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
									cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
								} else {
									cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
									cmd.Parameters.AddWithValue("@CGSTAmt", 0);
									cmd.Parameters.AddWithValue("@SGSTAmt", 0);
									cmd.Parameters.AddWithValue("@SupplyType", "INTER");
								}
							} else {
								cmd.Parameters.AddWithValue("@IGSTAmt", 0);
								cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
								cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
								cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
							}
							cmd.Parameters.AddWithValue("@Rate", dblRate);
							cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
							cmd.Parameters.AddWithValue("@InvCessAmt", invCessAmt);
							cmd.ExecuteNonQuery();
						}
					}
				}
				tx.Commit();
				return true;
			} catch (Exception ex) {
				if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
				Logger.DBError(ex, prgBar);
				// Failures of this variant are recorded as 'B2CSA,' in the shared error list.
				strError = strError + "B2CSA,";
				return false;
			}
		}
	}
}
