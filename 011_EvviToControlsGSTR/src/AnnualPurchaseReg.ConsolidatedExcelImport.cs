/*
 * Imports a purchase register workbook into the database for the current register, merging sheet
 * lines that share supplier GSTIN, period, supply type, document type, number and date into one
 * record whose amounts are summed. The sheet is read into a DataTable, its columns are renamed by
 * position, blank amount cells become zero, and a distinct key table is built from it. Each key
 * row then drives a filter over the full table to total the amounts. Unless appending, the
 * register's stored rows are deleted first but kept in memory so their reconciliation fields can
 * be copied onto matching new records.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Markup;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
  public partial class AnnualPurchaseReg : ApiUCBase, IComponentConnector
  {
    /// <summary>
    /// Being async void, it cannot be awaited by callers; exceptions raised inside the try are
    /// logged rather than rethrown.
    /// </summary>
    public async void ImportExcelFileWithConsolodation()
    {
      try
      {
        // Set before the dialog opens; the cancel branch and the two header checks clear it
        // themselves, and the last line of the method clears it otherwise.
        ProgressPanel.inProgress = true;
        OpenFileDialog dlgOpenDialog = new OpenFileDialog();
        dlgOpenDialog.Filter = "Excel File(*.xlsx) | *.xlsx";
        dlgOpenDialog.Title = "Select Excel File For Import Annual Purchase Register";
        // Cancelling imports nothing and leaves the database untouched.
        if (dlgOpenDialog.ShowDialog() == DialogResult.Cancel)
        {
          ProgressPanel.inProgress = false;
        }
        else
        {
          // Awaited before the workbook is opened, so it finishes before any stored rows are
          // deleted below.
          await this.SaveAnnualPurchaseRegData();
          ProgressPanel.progressText = "Importing Excel File...";
          // Each short delay is awaited, handing control back before continuing, so the new
          // progress text can be shown.
          await Task.Delay(20);
          ProgressPanel.dbLastAction = "";
          ExcelEngine excelEngine = new ExcelEngine();
          IWorkbook wb = excelEngine.Excel.Workbooks.Open(dlgOpenDialog.FileName);
          // Only the first worksheet is read, and its name must equal the template name exactly;
          // otherwise an error is shown and nothing is changed.
          if (wb.Worksheets[0].Name != "PurchaseRegisterTemplate")
          {
            ProgressPanel.inProgress = false;
            ProgressPanel.dbLastAction = "Error : Invalid Excel File. Sheet Name in Template not match with Import Excel File.";
          }
          else
          {
            IWorksheet worksheet = wb.Worksheets[0];
            // With ColumnNames, the first row of the used range becomes the column headers and the
            // remaining rows become data rows.
            DataTable AnnualPurchaseMainData = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);
            // Renames the first twelve columns by position so the code below can use fixed names
            // whatever the header text says; further columns keep their names and are ignored.
            // With fewer than twelve columns some names never exist, and indexing a row by them
            // throws into the outer catch.
            for (int index = 0; index < AnnualPurchaseMainData.Columns.Count; ++index)
            {
              switch (index)
              {
                case 0:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "GSTIN";
                  break;
                case 1:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "TaxPeriod";
                  break;
                case 2:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "TypeOfInwardSupply";
                  break;
                case 3:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "DocumentType";
                  break;
                case 4:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "DocumentNumber";
                  break;
                case 5:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "DocumentDate";
                  break;
                case 6:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "TaxableValue";
                  break;
                case 7:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "TotalTax";
                  break;
                case 8:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "Igst";
                  break;
                case 9:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "Cgst";
                  break;
                case 10:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "Sgst";
                  break;
                case 11:
                  AnnualPurchaseMainData.Columns[index].ColumnName = "Cess";
                  break;
              }
            }
            // Stays empty when appending, so in that mode no earlier reconciliation fields are
            // carried over.
            List<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> OrgAnnualPurchaseDataBeforeImport = new List<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
            bool? isChecked = this.chkAppendData.IsChecked;
            // Replace mode: the register's stored rows are copied aside, then deleted and saved,
            // so the import rebuilds the register from the file.
            if (!isChecked.Value)
            {
              List<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ExistingRec = this.DatabaseContext.dbAnnualPurchaseRegisterDetails.Where(x => x.PurchaseRegisterId == this.AnnualPurchaseRegId).ToList<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
              if (ExistingRec != null)
              {
                foreach (AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo purchaseRegisterInfo in ExistingRec)
                  OrgAnnualPurchaseDataBeforeImport.Add(purchaseRegisterInfo);
              }
              // One row is removed with Remove and several with RemoveRange; when there are none,
              // nothing is deleted or saved.
              if (ExistingRec != null && ExistingRec.Count == 1)
              {
                this.DatabaseContext.dbAnnualPurchaseRegisterDetails.Remove(Enumerable.FirstOrDefault<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>(ExistingRec));
                await DatabaseContext.SaveChangesAsync();
              }
              else if (ExistingRec.Count > 1)
              {
                this.DatabaseContext.dbAnnualPurchaseRegisterDetails.RemoveRange(ExistingRec);
                await DatabaseContext.SaveChangesAsync();
              }
            }
            this.ProgressPanel.inProgress = true;
            await Task.Delay(200);
            ProgressPanel.progressText = "Please Wait...Importing Data...";
            await Task.Delay(100);
            long rowIndex = 0;
            // Passing true makes ToTable keep only distinct combinations of the six key columns,
            // so a document listed on several sheet lines appears once here; amounts are totalled
            // separately below.
            DataTable table = AnnualPurchaseMainData.DefaultView.ToTable(true, "GSTIN", "TaxPeriod", "TypeOfInwardSupply", "DocumentType", "DocumentNumber", "DocumentDate");
            // Cleans the amount cells in the full table before any are summed: a blank cell
            // becomes "0" and commas are stripped, so "1,250.50" becomes "1250.50". Rows missing
            // GSTIN, period, supply type or document number are left as they are.
            foreach (DataRow dataRow in AnnualPurchaseMainData.Rows)
            {
              if (dataRow["GSTIN"] != DBNull.Value && !string.IsNullOrEmpty(dataRow["GSTIN"].ToString()) && dataRow["TaxPeriod"] != DBNull.Value && !string.IsNullOrEmpty(dataRow["TaxPeriod"].ToString()) && dataRow["TypeOfInwardSupply"] != DBNull.Value && !string.IsNullOrEmpty(dataRow["TypeOfInwardSupply"].ToString()) && dataRow["DocumentNumber"] != DBNull.Value && !string.IsNullOrEmpty(dataRow["DocumentNumber"].ToString()))
              {
                dataRow["TaxableValue"] = string.IsNullOrEmpty(dataRow["TaxableValue"].ToString()) ? "0" : dataRow["TaxableValue"].ToString().Replace(",", "");
                dataRow["TotalTax"] = string.IsNullOrEmpty(dataRow["TotalTax"].ToString()) ? "0" : dataRow["TotalTax"].ToString().Replace(",", "");
                dataRow["Igst"] = string.IsNullOrEmpty(dataRow["Igst"].ToString()) ? "0" : dataRow["Igst"].ToString().Replace(",", "");
                dataRow["Cgst"] = string.IsNullOrEmpty(dataRow["Cgst"].ToString()) ? "0" : dataRow["Cgst"].ToString().Replace(",", "");
                dataRow["Sgst"] = string.IsNullOrEmpty(dataRow["Sgst"].ToString()) ? "0" : dataRow["Sgst"].ToString().Replace(",", "");
                dataRow["Cess"] = string.IsNullOrEmpty(dataRow["Cess"].ToString()) ? "0" : dataRow["Cess"].ToString().Replace(",", "");
              }
            }
            // Walks the distinct rows in sheet order and stops at the first row whose GSTIN is
            // blank, so nothing below such a row is imported.
            foreach (DataRow dataRow in table.Rows)
            {
              DataRow row = dataRow;
              // The first distinct row is checked as a header: when its period cell starts with
              // the recipient marker, the supply-type and document-number columns are compared
              // with the taxpayer GSTIN and the financial year.
              if (rowIndex == 0L)
              {
                // A mismatch returns before any record is added; in replace mode the rows already
                // deleted and saved stay deleted.
                if (row["TaxPeriod"].ToString().StartsWith("GSTINofrecipient*:") && row["TypeOfInwardSupply"].ToString() != this.GSTIN)
                {
                  ProgressPanel.dbLastAction = "Error : GSTIN present in File Not match with Taxpayer GSTIN";
                  ProgressPanel.inProgress = false;
                  return;
                }
                // FY has "-20" replaced by "-" before comparing, so an FY written "AAAA-20BB" must
                // appear in the file as "AAAA-BB".
                if (row["TaxPeriod"].ToString().StartsWith("GSTINofrecipient*:") && row["DocumentNumber"].ToString() != this.FY.Replace("-20", "-"))
                {
                  ProgressPanel.dbLastAction = "Error : FY present in File Not match with selected FY";
                  ProgressPanel.inProgress = false;
                  return;
                }
              }
              if (!(row["GSTIN"] == DBNull.Value || string.IsNullOrEmpty(row["GSTIN"].ToString())))
              {
                // The first two rows that have a GSTIN are counted but never turned into records.
                if (rowIndex > 1L)
                {
                  string filingPeriod = "";
                  // Maps a month or quarter name to a period made of the two-digit month and a
                  // year; a quarter takes its last month. April to December use the first four
                  // characters of FY, January to March the text from index 5, so with FY
                  // "AAAA-BBBB" "Apr-Jun" gives "06AAAA" and "Jan-Mar" gives "03BBBB". An
                  // unrecognised name leaves the period empty.
                  switch (row["TaxPeriod"].ToString())
                  {
                    case "April":
                      filingPeriod = string.Format("04{0}", this.FY.Substring(0, 4));
                      break;
                    case "May":
                      filingPeriod = string.Format("05{0}", this.FY.Substring(0, 4));
                      break;
                    case "June":
                    case "April-June":
                    case "Apr-Jun":
                      filingPeriod = string.Format("06{0}", this.FY.Substring(0, 4));
                      break;
                    case "July":
                      filingPeriod = string.Format("07{0}", this.FY.Substring(0, 4));
                      break;
                    case "August":
                      filingPeriod = string.Format("08{0}", this.FY.Substring(0, 4));
                      break;
                    case "September":
                    case "July-September":
                    case "Jul-Sep":
                      filingPeriod = string.Format("09{0}", this.FY.Substring(0, 4));
                      break;
                    case "October":
                      filingPeriod = string.Format("10{0}", this.FY.Substring(0, 4));
                      break;
                    case "November":
                      filingPeriod = string.Format("11{0}", this.FY.Substring(0, 4));
                      break;
                    case "December":
                    case "October-December":
                    case "Oct-Dec":
                      filingPeriod = string.Format("12{0}", this.FY.Substring(0, 4));
                      break;
                    case "January":
                      filingPeriod = string.Format("01{0}", this.FY.Substring(5));
                      break;
                    case "February":
                      filingPeriod = string.Format("02{0}", this.FY.Substring(5));
                      break;
                    case "March":
                    case "January-March":
                    case "Jan-Mar":
                      filingPeriod = string.Format("03{0}", this.FY.Substring(5));
                      break;
                  }
                  // Each distinct key row past the first two becomes one new record tied to the
                  // current register.
                  AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo rec = new AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo();
                  rec.PurchaseRegisterId = this.AnnualPurchaseRegId;
                  rec.SupplierGstin = row["GSTIN"].ToString().Trim();
                  rec.FilingPeriod = filingPeriod;
                  rec.DocumentNumber = row["DocumentNumber"].ToString().Trim();
                  rec.TypeOfInwardSupply = row["TypeOfInwardSupply"].ToString().Trim();
                  // Only the first character of the document type is stored.
                  if (!string.IsNullOrEmpty(row["DocumentType"].ToString()))
                    rec.DocumentType = row["DocumentType"].ToString().Substring(0, 1);
                  try
                  {
                    // Text containing "/" or "-" is parsed as a date string, an empty cell gives
                    // no date, and anything else is read as an Excel serial number through
                    // FromOADate. A parse failure is swallowed and the record is still saved.
                    if (row["DocumentDate"].ToString().Contains("/") || row["DocumentDate"].ToString().Contains("-"))
                      rec.DocumentDate = new DateTime?(Convert.ToDateTime(row["DocumentDate"]));
                    else if (string.IsNullOrEmpty(row["DocumentDate"].ToString()))
                      rec.DocumentDate = new DateTime?();
                    else
                      rec.DocumentDate = new DateTime?(DateTime.FromOADate(Convert.ToDouble(row["DocumentDate"].ToString())));
                  }
                  catch
                  {
                  }
                  // Finds every row of the full table with the same six key values; single quotes
                  // in values are doubled so they cannot end the filter's string literals.
                  List<DataRow> list = Enumerable.ToList<DataRow>(AnnualPurchaseMainData.Select(string.Format("GSTIN='{0}' And TaxPeriod='{1}' And TypeOfInwardSupply='{2}' And DocumentType='{3}'  And DocumentNumber='{4}'  And DocumentDate='{5}'", row["GSTIN"].ToString().Replace("'", "''"), row["TaxPeriod"].ToString().Replace("'", "''"), row["TypeOfInwardSupply"].ToString().Replace("'", "''"), row["DocumentType"].ToString().Replace("'", "''"), row["DocumentNumber"].ToString().Replace("'", "''"), row["DocumentDate"].ToString().Replace("'", "''"))));
                  // Totals start at zero and each matching line adds to them, so two lines for one
                  // document with taxable values 100 and 50 give one record with 150.
                  rec.TaxableValue = new double?(0.0);
                  rec.TotalTax = new double?(0.0);
                  rec.Igst = new double?(0.0);
                  rec.Cgst = new double?(0.0);
                  rec.Sgst = new double?(0.0);
                  rec.Cess = new double?(0.0);
                  if (list != null)
                  {
                    foreach (DataRow matchRow in list)
                    {
                      rec.TaxableValue += Convert.ToDouble(matchRow["TaxableValue"].ToString());
                      rec.TotalTax += Convert.ToDouble(matchRow["TotalTax"].ToString());
                      rec.Igst += Convert.ToDouble(matchRow["Igst"].ToString());
                      rec.Cgst += Convert.ToDouble(matchRow["Cgst"].ToString());
                      rec.Sgst += Convert.ToDouble(matchRow["Sgst"].ToString());
                      rec.Cess += Convert.ToDouble(matchRow["Cess"].ToString());
                    }
                  }
                  // Matches a pre-import record on register id, document number, date, supply type
                  // and document type; supplier GSTIN and period are not part of the comparison.
                  AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo existing = Enumerable.FirstOrDefault<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>(OrgAnnualPurchaseDataBeforeImport, x =>
                    x.PurchaseRegisterId == this.AnnualPurchaseRegId
                    && x.DocumentNumber == rec?.DocumentNumber?.Trim()
                    && x.DocumentDate == rec?.DocumentDate
                    && x.TypeOfInwardSupply == rec?.TypeOfInwardSupply?.Trim()
                    && x.DocumentType == rec?.DocumentType?.Trim());
                  // Copies the earlier filing period in Anx2, flags and remark onto the new
                  // record, so replacing the register keeps that state for matching documents.
                  if (existing != null)
                  {
                    rec.FilingPeriodInAnx2 = existing.FilingPeriodInAnx2;
                    rec.ReconcilationFlag = existing.ReconcilationFlag;
                    rec.ActionFlag = existing.ActionFlag;
                    rec.Remark = existing.Remark;
                  }
                  // Each record is saved as soon as it is built, so an exception partway through
                  // leaves the earlier records in the database.
                  this.DatabaseContext.dbAnnualPurchaseRegisterDetails.Add(rec);
                  await DatabaseContext.SaveChangesAsync();
                }
                // Counts only rows with a GSTIN, including the two that are skipped at the top.
                ++rowIndex;
              }
              else
                break;
            }
            // Runs once every record has been saved, before the success message is set.
            this.LoadAnnualPurchaseRegister();
            ProgressPanel.dbLastAction = "Excel file of Annual Purchase Register Imported Successfuly.";
            // Closes the workbook without saving any changes to it.
            wb.Close(false);
          }
        }
      }
      catch (Exception ex)
      {
        // Logger.DBError receives the exception together with the progress panel.
        AnnualPurchaseReg.Logger.DBError(ex, this.ProgressPanel);
      }
      // Reached after a cancel, an invalid sheet, a completed import or a caught exception; the
      // two header checks return earlier and clear the flag themselves.
      this.ProgressPanel.inProgress = false;
    }
  }
}
