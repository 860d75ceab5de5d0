/*
 * Imports the export-invoice rows of a GSTR1 Excel template into the formgstr1exportinv table, in
 * three variants for three sheet layouts, and picks a layout for the "expa" sheet. Each import
 * variant keeps the rows whose F1 is filled and is not the header, then finds or creates the
 * client's saved GSTR1 header row for the filing period. Inside a transaction it deletes rows not
 * flagged 'U' unless AppendON is set, and groups the sheet rows by their first seven columns. It
 * then writes one row for each distinct rate in a group, summing taxable value and cess across
 * that group's rows at that rate. On any exception the transaction is rolled back, the error is
 * logged, "EXP," is appended to strError and false is returned.
 */
namespace EvviTo
{
	using System;
	using System.Data;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms;
	using MySql.Data.MySqlClient;
	using EvviTo.Controls;
	using Syncfusion.XlsIO;
	using System.Windows.Resources;
	using System.Windows.Media.Effects;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using RestSharp;
	using System.Net.NetworkInformation;
	using System.ComponentModel;
	using Syncfusion.Data.Extensions;
	public partial class ImpExcelTemplateWithoutOfficeViewModel: Workspace, INotifyPropertyChanged
	{
		/// <summary>
		/// Reads a sheet whose columns are, by their insert mapping: F1 export type, F2 invoice
		/// number, F3 invoice date, F4 invoice value, F5 port code, F6 shipping bill number, F7
		/// shipping bill date, F8 rate, F9 taxable value and F10 cess. Returns true only after the
		/// commit.
		/// </summary>
		public bool ImpGSTR1expWithoutDP(DataTable expMainTable)
		{
			MySqlTransaction tx = null;
			try
			{
				DataTable filterTable = new DataTable();

				// Drops blank rows and the template's own header row. If nothing is left,
				// CopyToDataTable throws, so an empty sheet reaches the catch block and returns
				// false.
				filterTable = expMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type')").CopyToDataTable();


				if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
				MySqlCommand cmdMySql = new MySqlCommand();

				// Only the earliest saved header for this client and period that is not GSTR1A is
				// used; ExecuteScalar returns null when no such row exists.
				cmdMySql = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
				cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
				cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
				object Gstr1Id = cmdMySql.ExecuteScalar();

				if (Gstr1Id == null)
				{
					// The new header gets zero turnover and blank version, hash and mode fields,
					// and the trailing LAST_INSERT_ID in the same batch hands back its id. This
					// runs before BeginTransaction, so the rollback in the catch block does not
					// remove a header created here.
					cmdMySql = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
					cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
					cmdMySql.Parameters.AddWithValue("@GSTIN", gstin);
					cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
					cmdMySql.Parameters.AddWithValue("@GrossTurnOver", 0);
					cmdMySql.Parameters.AddWithValue("@ViewMode", "Saved Data");
					cmdMySql.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
					cmdMySql.Parameters.AddWithValue("@AppVersion", "");
					cmdMySql.Parameters.AddWithValue("@HashCode", "");
					cmdMySql.Parameters.AddWithValue("@AppMode", "");
					cmdMySql.Parameters.AddWithValue("@FormName", "GSTR1");
					Gstr1Id = cmdMySql.ExecuteScalar();
				}
				tx = cnGST.BeginTransaction();
				if (!AppendON)
				{
					// Rows flagged 'U' survive the delete. With AppendON set nothing is deleted,
					// and the sheet rows are added beside the existing ones.
					cmdMySql = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
					cmdMySql.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
					cmdMySql.ExecuteNonQuery();

				}
				string mSql = "Select * from formgstr1exportinv  where Gstr1Id=@Gstr1Id";
				cmdMySql = new MySqlCommand(mSql, cnGST);
				MySqlDataAdapter adp_exp = new MySqlDataAdapter(mSql, cnGST);
				adp_exp.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
				DataTable Impformgstr1exp_dt = new DataTable("formgstr1exportinv");
				// This snapshot is read once, after the delete. Rows inserted later in this method
				// never enter it, so it only blocks invoices that were already stored.
				adp_exp.Fill(Impformgstr1exp_dt);

				// The distinct F1–F7 rows form one group per invoice and shipping-bill
				// combination. Sheet rows that differ only in rate, taxable value or cess fall
				// into the same group.
				DataTable distinctExportTable = filterTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
				filterTable.DefaultView.Sort = "F8 Asc";
				double impExpCessAmount = 0.0;
				foreach (DataRow dr in distinctExportTable.Rows)
				{
					// These shared fields carry the last inserted rate and sums, so they are
					// cleared for each group before its rows are scanned.
					dblRate = null;
					impExpCessAmount = 0.0;
					dblTaxableVal = 0;
					// F3 and F4 are compared without Isnull, so a group whose date or value cell
					// is null selects no rows and writes nothing.
					string mfilter = "Isnull(F1,'')= '" + dr[0] + "' AND Isnull(F2,'')= '" + dr[1]
					+ "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4].ToString() + "' AND IsNull(F6,'')= '" + dr[5].ToString()
					+ "' AND Isnull(F7,'') = '" + dr[6].ToString() + "'";

					DataRow[] drr = filterTable.Select(mfilter);
					// The clone has F8–F10 retyped to double so that Compute sums numbers.
					// ImportRow converts each cell, and a non-numeric cell makes this method
					// return false.
					DataTable dtm = filterTable.Clone();
					dtm.Columns["F8"].DataType = typeof(double);
					dtm.Columns["F9"].DataType = typeof(double);
					dtm.Columns["F10"].DataType = typeof(double);
					foreach (DataRow drr1 in drr)
					{
						dtm.ImportRow(drr1);
					}
					foreach (DataRow drr1 in drr)
					{

						// The rate check skips a row whose F8 already appeared on an earlier row
						// of this group; drr keeps filterTable's row order, not the F8 sort set on
						// DefaultView, so earlier rows are searched rather than only the previous
						// one.
						if (!(dblRate == drr1[7].ToString()) && Array.FindIndex(drr, r => r[7].ToString() == drr1[7].ToString()) == Array.IndexOf(drr, drr1))
						{
							// Matches on export type and invoice number only. One existing stored
							// row with that pair blocks every rate of the invoice from this sheet.
							if (Impformgstr1exp_dt.Select("ExportType='" + Convert.ToString(drr1[0]) + "' and InvoiceNo= '" + Convert.ToString(drr1[1]) + "'").Length == 0)
							{

								dblRate = drr1[7].ToString();
								impExpCessAmount = 0.0;
								dblTaxableVal = 0;
								// Sums F9 over the group's rows that have this row's rate, or over
								// rows with no rate when F8 is blank. For example, rows with rates
								// 18, 18 and 12 and taxable values 100, 50 and 40 give 150 for the
								// first 18 row and 40 for the 12 row.
								if (!Convert.IsDBNull(dtm.Compute("Sum(F9)", drr1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drr1[7].ToString())))
								{
									dblTaxableVal = (double)dtm.Compute("Sum(F9)", drr1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drr1[7].ToString());
								}
								if (!Convert.IsDBNull(dtm.Compute("Sum(F10)", drr1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drr1[7].ToString())))
								{
									impExpCessAmount = (double)dtm.Compute("Sum(F10)", drr1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drr1[7].ToString());
								}
								cmdMySql = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);
								cmdMySql.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
								cmdMySql.Parameters.AddWithValue("@ExportType", drr1[0].ToString().Trim());
								cmdMySql.Parameters.AddWithValue("@InvoiceNo", drr1[1].ToString().Trim());


								// A date with '/' or '-' is parsed as text. An empty cell is
								// passed on unchanged. Any other value is taken as an Excel serial
								// number, so 45000 goes through FromOADate.
								if (drr1[2].ToString().Contains("/") || drr1[2].ToString().Contains("-"))
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drr1[2]));
								}
								else if (string.IsNullOrEmpty(drr1[2].ToString()))
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", drr1[2]);
								}
								else
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drr1[2].ToString())));
								}



								// A blank invoice value is stored as 0; any other text must
								// convert to a double.
								cmdMySql.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drr1[3].ToString()) ? 0 : drr1[3]));
								cmdMySql.Parameters.AddWithValue("@ShippingBillNo", drr1[5].ToString().Trim());


								if (drr1[6].ToString().Contains("/") || drr1[6].ToString().Contains("-"))
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(drr1[6]));
								}
								else if (string.IsNullOrEmpty(drr1[6].ToString()))
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", drr1[6]);
								}

								else
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(drr1[6].ToString())));
								}
								// The port code is passed as the raw cell value, without the
								// trimming applied to the other text fields.
								cmdMySql.Parameters.AddWithValue("@ShippingBillPortCode", drr1[4]);

								// ToUpper makes the WOPAY test case-insensitive. The taxable value
								// is still the sum found above, so such a row is stored with its
								// taxable value but a zero rate and zero IGST.
								if (drr1[7].ToString() != "" && drr1[0].ToString().ToUpper() != "WOPAY")
								{
									dblRate = drr1[7].ToString();
								}
								else
								{
									dblRate = "0"; // A missing rate or export without payment is stored as 0
								}
								cmdMySql.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
								cmdMySql.Parameters.AddWithValue("@Rate", dblRate);
								// IGST is rate times taxable value over 100. For example, rate 18
								// and taxable 150 give 27; a rate of "0" gives 0.
								cmdMySql.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
								cmdMySql.Parameters.AddWithValue("@InvCessAmt", impExpCessAmount);
								cmdMySql.ExecuteNonQuery();
							}
						}
					}

				}
				// The commit makes the delete and all inserts of this call permanent together.
				tx.Commit();
				return true;
			}
			catch (Exception ex)
			{
				if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
				// Any failure records "EXP," in strError and returns false. The delete and the rows inserted
				// before the failure are rolled back.
				Logger.DBError(ex, prgBar);
				strError = strError + "EXP,";
				return false;
			}
		}

		/// <summary>
		/// Handles the layout that has no cess column: F1–F7 as in the other variants, F8 rate and
		/// F9 taxable value. No InvCessAmt is written.
		/// </summary>
		public bool ImpGSTR1expOld(DataTable expMainTable)
		{
			MySqlTransaction tx = null;
			try
			{
				DataTable filterTable = new DataTable();

				// If no data rows remain, CopyToDataTable throws and the method returns false.
				filterTable = expMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type')").CopyToDataTable();

				if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

				MySqlCommand cmdMySql = new MySqlCommand();

				cmdMySql = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
				cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
				cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
				object Gstr1Id = cmdMySql.ExecuteScalar();

				if (Gstr1Id == null)
				{
					cmdMySql = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
					cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
					cmdMySql.Parameters.AddWithValue("@GSTIN", gstin);
					cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
					cmdMySql.Parameters.AddWithValue("@GrossTurnOver", 0);
					cmdMySql.Parameters.AddWithValue("@ViewMode", "Saved Data");
					cmdMySql.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
					cmdMySql.Parameters.AddWithValue("@AppVersion", "");
					cmdMySql.Parameters.AddWithValue("@HashCode", "");
					cmdMySql.Parameters.AddWithValue("@AppMode", "");
					cmdMySql.Parameters.AddWithValue("@FormName", "GSTR1");
					Gstr1Id = cmdMySql.ExecuteScalar();
				}
				// The header lookup or insert above runs outside this transaction; only the delete
				// and the invoice inserts are undone on failure.
				tx = cnGST.BeginTransaction();
				if (!AppendON)
				{
					cmdMySql = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
					cmdMySql.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
					cmdMySql.ExecuteNonQuery();

				}
				string mSql = "Select * from formgstr1exportinv  where Gstr1Id=@Gstr1Id";
				cmdMySql = new MySqlCommand(mSql, cnGST);
				MySqlDataAdapter adp_exp = new MySqlDataAdapter(mSql, cnGST);
				adp_exp.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
				DataTable Impformgstr1exp_dt = new DataTable("formgstr1exportinv");
				adp_exp.Fill(Impformgstr1exp_dt);

				// One group is formed per distinct F1–F7 combination.
				DataTable distinctExportTable = filterTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
				filterTable.DefaultView.Sort = "F8 Asc";

				foreach (DataRow dr in distinctExportTable.Rows)
				{
					dblRate = null;
					dblTaxableVal = 0;
					// Unlike the variant above, F1 and F2 are compared directly, so a group with a
					// null invoice number selects no rows and writes nothing.
					string mfilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1]
					+ "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4].ToString() + "' AND IsNull(F6,'')= '" + dr[5].ToString()
					+ "' AND Isnull(F7,'') = '" + dr[6].ToString() + "'";

					DataRow[] drr = filterTable.Select(mfilter);
					DataTable dtm = filterTable.Clone();
					// Only F8 and F9 are retyped here, because this layout has no cess column to
					// sum.
					dtm.Columns["F8"].DataType = typeof(double);
					dtm.Columns["F9"].DataType = typeof(double);
					foreach (DataRow drr1 in drr)
					{
						dtm.ImportRow(drr1);
					}
					foreach (DataRow drr1 in drr)
					{

						// Inserts at most one row per distinct F8 value within the group, at the
						// first row carrying that value.
						if (!(dblRate == drr1[7].ToString()) && Array.FindIndex(drr, r => r[7].ToString() == drr1[7].ToString()) == Array.IndexOf(drr, drr1))
						{
							if (Impformgstr1exp_dt.Select("ExportType='" + Convert.ToString(drr1[0]) + "' and InvoiceNo= '" + Convert.ToString(drr1[1]) + "'").Length == 0)
							{

								dblRate = drr1[7].ToString();
								dblTaxableVal = 0;
								// The taxable value is the group's F9 total for the current rate,
								// or for rows with no rate when F8 is blank.
								if (!Convert.IsDBNull(dtm.Compute("Sum(F9)", drr1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drr1[7].ToString())))
								{
									dblTaxableVal = (double)dtm.Compute("Sum(F9)", drr1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drr1[7].ToString());
								}


								cmdMySql = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);
								cmdMySql.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
								cmdMySql.Parameters.AddWithValue("@ExportType", drr1[0].ToString().Trim());
								cmdMySql.Parameters.AddWithValue("@InvoiceNo", drr1[1].ToString().Trim());


								// Date cells follow the same three cases: text with a separator,
								// an empty cell, or an Excel serial number.
								if (drr1[2].ToString().Contains("/") || drr1[2].ToString().Contains("-"))
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drr1[2]));
								}
								else if (string.IsNullOrEmpty(drr1[2].ToString()))
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", drr1[2]);
								}
								else
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drr1[2].ToString())));
								}



								cmdMySql.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drr1[3].ToString()) ? 0 : drr1[3]));
								cmdMySql.Parameters.AddWithValue("@ShippingBillNo", drr1[5].ToString().Trim());


								if (drr1[6].ToString().Contains("/") || drr1[6].ToString().Contains("-"))
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(drr1[6]));
								}
								else if (string.IsNullOrEmpty(drr1[6].ToString()))
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", drr1[6]);
								}
								else
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(drr1[6].ToString())));
								}
								cmdMySql.Parameters.AddWithValue("@ShippingBillPortCode", drr1[4]);

								// Export type WOPAY in any case, or a blank F8, stores rate 0 and
								// so IGST 0.
								if (drr1[7].ToString() != "" && drr1[0].ToString().ToUpper() != "WOPAY")
								{
									dblRate = drr1[7].ToString();
								}
								else
								{
									dblRate = "0"; // A missing rate or export without payment is stored as 0
								}
								cmdMySql.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
								cmdMySql.Parameters.AddWithValue("@Rate", dblRate);
								// For example, rate 12 and taxable 40 give an IGST of 4.8.
								cmdMySql.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
								cmdMySql.ExecuteNonQuery();
							}
						}
					}

				}
				tx.Commit();
				return true;
			}
			catch (Exception ex)
			{
				if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
				Logger.DBError(ex, prgBar);
				strError = strError + "EXP,";
				return false;
			}
		}

		/// <summary>
		/// Handles the layout with an applicable-percentage column: F8 applicable percentage, F9
		/// rate, F10 taxable value and F11 cess. The other columns match the other variants. It
		/// also writes DifferentialPercent.
		/// </summary>
		public bool ImpGSTR1expWithDP(DataTable expMainTable)
		{
			MySqlTransaction tx = null;
			try
			{
				DataTable filterTable = new DataTable();

				// An empty sheet makes CopyToDataTable throw and the method returns false.
				filterTable = expMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type')").CopyToDataTable();

				if (cnGST.State == ConnectionState.Closed)
				{
					cnGST.Open();
				}

				MySqlCommand cmdMySql = new MySqlCommand();
				cmdMySql = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
				cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
				cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
				object Gstr1Id = cmdMySql.ExecuteScalar();
				if (Gstr1Id == null)
				{
					cmdMySql = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
					cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
					cmdMySql.Parameters.AddWithValue("@GSTIN", gstin);
					cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
					cmdMySql.Parameters.AddWithValue("@GrossTurnOver", 0);
					cmdMySql.Parameters.AddWithValue("@ViewMode", "Saved Data");
					cmdMySql.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
					cmdMySql.Parameters.AddWithValue("@AppVersion", "");
					cmdMySql.Parameters.AddWithValue("@HashCode", "");
					cmdMySql.Parameters.AddWithValue("@AppMode", "");
					cmdMySql.Parameters.AddWithValue("@FormName", "GSTR1");
					Gstr1Id = cmdMySql.ExecuteScalar();
				};
				// Only the delete and inserts below are inside the transaction.
				tx = cnGST.BeginTransaction();
				if (!AppendON)
				{
					cmdMySql = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
					cmdMySql.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
					cmdMySql.ExecuteNonQuery();

				}
				string mSql = "Select * from formgstr1exportinv  where Gstr1Id=@Gstr1Id";
				cmdMySql = new MySqlCommand(mSql, cnGST);
				MySqlDataAdapter adp_exp = new MySqlDataAdapter(mSql, cnGST);
				adp_exp.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
				DataTable Impformgstr1exp_dt = new DataTable("formgstr1exportinv");
				adp_exp.Fill(Impformgstr1exp_dt);

				// Grouping still uses F1–F7, so F8, the percentage, does not split groups; rows
				// with different percentages but equal other fields share a group.
				DataTable distinctExportTable = filterTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
				// In this layout the rate sits in F9, so the sort moves to F9.
				filterTable.DefaultView.Sort = "F9 Asc";
				double impExpCessAmount = 0.0;
				foreach (DataRow dr in distinctExportTable.Rows)
				{
					dblRate = null;
					impExpCessAmount = 0.0;
					dblTaxableVal = 0;
					// F1 and F2 are compared without Isnull, so a null invoice number selects no
					// rows.
					string mfilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1]
					+ "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4].ToString() + "' AND IsNull(F6,'')= '" + dr[5].ToString()
					+ "' AND Isnull(F7,'') = '" + dr[6].ToString() + "'";

					DataRow[] drr = filterTable.Select(mfilter);
					DataTable dtm = filterTable.Clone();
					// F8 keeps its original type because it is never summed; it is read only from
					// the current row below.
					dtm.Columns["F9"].DataType = typeof(double);
					dtm.Columns["F10"].DataType = typeof(double);
					dtm.Columns["F11"].DataType = typeof(double);
					foreach (DataRow drr1 in drr)
					{
						dtm.ImportRow(drr1);
					}
					foreach (DataRow drr1 in drr)
					{

						// Rates are deduplicated on F9 here. The first row of each rate supplies
						// the percentage, export type and dates for the whole inserted row.
						if (!(dblRate == drr1[8].ToString()) && Array.FindIndex(drr, r => r[8].ToString() == drr1[8].ToString()) == Array.IndexOf(drr, drr1))
						{
							if (Impformgstr1exp_dt.Select("ExportType='" + Convert.ToString(drr1[0]) + "' and InvoiceNo= '" + Convert.ToString(drr1[1]) + "'").Length == 0)
							{

								dblRate = drr1[8].ToString();
								impExpCessAmount = 0.0;
								dblTaxableVal = 0;
								// Taxable value and cess are summed from F10 and F11 over rows
								// with the same F9 rate, or over rows with a blank rate.
								if (!Convert.IsDBNull(dtm.Compute("Sum(F10)", drr1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drr1[8].ToString())))
								{
									dblTaxableVal = (double)dtm.Compute("Sum(F10)", drr1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drr1[8].ToString());
								}
								if (!Convert.IsDBNull(dtm.Compute("Sum(F11)", drr1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drr1[8].ToString())))
								{
									impExpCessAmount = (double)dtm.Compute("Sum(F11)", drr1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drr1[8].ToString());
								}
								cmdMySql = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
								cmdMySql.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
								cmdMySql.Parameters.AddWithValue("@ExportType", drr1[0].ToString().Trim());
								cmdMySql.Parameters.AddWithValue("@InvoiceNo", drr1[1].ToString().Trim());

								if (drr1[2].ToString().Contains("/") || drr1[2].ToString().Contains("-"))
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drr1[2]));
								}
								else if (string.IsNullOrEmpty(drr1[2].ToString()))
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", drr1[2]);
								}
								else
								{
									cmdMySql.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drr1[2].ToString())));
								}



								cmdMySql.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drr1[3].ToString()) ? 0 : drr1[3]));
								cmdMySql.Parameters.AddWithValue("@ShippingBillNo", drr1[5].ToString().Trim());


								if (drr1[6].ToString().Contains("/") || drr1[6].ToString().Contains("-"))
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(drr1[6]));
								}
								else if (string.IsNullOrEmpty(drr1[6].ToString()))
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", drr1[6]);
								}

								else
								{
									cmdMySql.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(drr1[6].ToString())));
								}
								cmdMySql.Parameters.AddWithValue("@ShippingBillPortCode", drr1[4]);

								if (drr1[8].ToString() != "" && drr1[0].ToString().ToUpper() != "WOPAY")
								{
									dblRate = drr1[8].ToString();
								}
								else
								{
									dblRate = "0"; // A missing rate or export without payment is stored as 0
								}
								cmdMySql.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
								cmdMySql.Parameters.AddWithValue("@Rate", dblRate);
								// A blank, single-space or "0" percentage counts as 1. Any other
								// value is used as it stands, with no division by 100.
								double dblApplicablePct = (drr1[7].ToString() == "" || drr1[7].ToString() == " " || drr1[7].ToString() == "0") ? 1 : Convert.ToDouble(drr1[7]);
								// For example, rate 18 and taxable 1000 give 180 with a blank
								// percentage, and 117 with a percentage of 0.65.
								cmdMySql.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
								cmdMySql.Parameters.AddWithValue("@InvCessAmt", impExpCessAmount);
								// The same three values that made the multiplier 1 store
								// DifferentialPercent as null, so a stored null and a factor of 1
								// go together.
								if (drr1[7].ToString() == "" || drr1[7].ToString()==" " || drr1[7].ToString() == "0" )
								{
									cmdMySql.Parameters.AddWithValue("@DifferentialPercent", null);
								}
								else
								{
									cmdMySql.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drr1[7].ToString()) ? 0 : drr1[7]));
								}
								cmdMySql.ExecuteNonQuery();
							}
						}
					}

				}
				// The delete and every insert of this call are committed together.
				tx.Commit();
				return true;
			}
			catch (Exception ex)
			{
				if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
				Logger.DBError(ex, prgBar);
				strError = strError + "EXP,";
				return false;
			}
		}

		/// <summary>
		/// Loads the "expa" worksheet from wb through XlsIO and picks an import routine from the
		/// header text found in column F10.
		/// </summary>
		public bool ImpGSTR1expa()
		{
			IWorksheet ExcelWorkSheet;
			ExcelWorkSheet = wb.Worksheets["expa"];
			// Exports the whole used range, so the template's header text stays among the data
			// rows where the checks below can find it.
			DataTable dataTable = ExcelWorkSheet.ExportDataTable(ExcelWorkSheet.UsedRange, ExcelExportDataTableOptions.None);

			for (int Icol = 0; Icol < dataTable.Columns.Count; Icol++)
			{
				// Renames the columns to F1, F2 and so on by position, which is the naming the
				// filter strings in the import routines rely on.
				dataTable.Columns[Icol].ColumnName = string.Format("F{0}", Icol + 1);
			}
			// 'Applicable % of Tax Rate' in F10 selects the percentage layout and 'Rate' the plain
			// layout; a sheet with neither goes to the routine for the oldest layout.
			if (dataTable.Select("F10 = 'Applicable % of Tax Rate'").Length != 0)
			{
				ImpGSTR1expaWithDP(dataTable);
			}
			else if (dataTable.Select("F10 = 'Rate'").Length != 0)
			{
				ImpGSTR1expaWithoutDP(dataTable);
			}
			else
			{
				ImpGSTR1expaOld(dataTable);
			}


			// Returns true whatever the chosen routine returns.
			return true;

		}

	}
}
