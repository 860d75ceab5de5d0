/*
 * Imports an annual purchase register for the selected taxpayer and FY from either a tab delimited
 * text file or the first sheet of an xlsx workbook. Each data row becomes an
 * AnnualPurchaseRegisterInfo under AnnualPurchaseRegId. Both paths show ProgressPanel, pick a
 * file, await SaveAnnualPurchaseRegData, check the GSTIN and FY written in the file, and delete
 * the register's existing rows unless chkAppendData is checked. They then add and save rows one at
 * a time before calling LoadAnnualPurchaseRegister. Month or quarter names become a two digit
 * month plus a year taken from FY, and any exception goes to Logger.DBError.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using System.Data;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Collections.Generic;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary>
    public partial class AnnualPurchaseReg : ApiUCBase
    {
        private async void btnImportTabDelimitedFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The confirmation is asked only in replace mode, and answering No returns before
                // the progress panel is shown; append mode starts without asking.
                if (!chkAppendData.IsChecked.Value && MessageBox.Show("This will delete existing Annual Purchase Register Data for selected taxpayer for selected FY before importing from tab delimited file. Do you want to continue?", "Import Excel", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }
                ProgressPanel.inProgress = true;
                // The short delay yields to the dispatcher so the progress panel can render before
                // the blocking file dialog opens.
                await Task.Delay(100);
                System.Windows.Forms.OpenFileDialog dlgOpenDialog = new System.Windows.Forms.OpenFileDialog();
                dlgOpenDialog.Filter = "Tab Delimited File(*.txt) | *.txt";
                dlgOpenDialog.Title = "Select Tab Delimited File For Import Annual Purchase Register";
                // Cancelling clears the progress flag and returns before anything is saved or
                // deleted.
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    { ProgressPanel.inProgress = false; return; }
                // Awaited after a file is chosen and before any existing row is read or deleted,
                // so its work completes first.
                await SaveAnnualPurchaseRegData();
                ProgressPanel.progressText = "Importing Tab Delimited File...";
                await Task.Delay(100);
                // Cleared so an earlier message does not linger; it is set again on error or
                // success.
                ProgressPanel.dbLastAction = "";
                System.IO.StreamReader MasterFile = new System.IO.StreamReader(dlgOpenDialog.FileName);
                // Copy of the register's rows taken before deletion; it stays empty in append
                // mode, so nothing is carried over then.
                List<AnnualPurchaseRegisterInfo> OrgAnnualPurchaseDataBeforeImport = new List<AnnualPurchaseRegisterInfo>();
                // i is the zero-based line index; HeaderRow holds the index of the last line whose
                // first field starts with "GSTIN of supplier" and stays 0 until one is seen.
                long i = 0, HeaderRow = 0;
                string p;
                while (!MasterFile.EndOfStream)
                {
                    p = MasterFile.ReadLine();
                    string TaxPeriod = "";
                    // Fields are split on every tab, so index 0 is the supplier GSTIN and indexes
                    // 1 to 11 match the properties set below.
                    var Fields = p.Split('\t');                    
                    // Checked on every line, so a later repeat of this header text moves HeaderRow
                    // forward.
                    if (Fields[0].StartsWith("GSTIN of supplier"))
                        HeaderRow = i;
                    // The first line carries the recipient GSTIN in field 2 and the FY in field 4
                    // when field 1 starts with "GSTIN of recipient"; if that label is missing, the
                    // checks are skipped but deletion below still runs.
                    if (i == 0 && Fields.Count() > 2)
                    {
                        if (Fields[1].StartsWith("GSTIN of recipient") && Fields[2] != GSTIN)
                        { ProgressPanel.dbLastAction = "Error : GSTIN present in File Not match with Taxpayer GSTIN"; ProgressPanel.inProgress = false; return; }
                        // FY is compared in short form: for an FY such as 2019-2020, replacing
                        // "-20" with "-" gives 2019-20.
                        if (Fields[1].StartsWith("GSTIN of recipient") && Fields[4] != FY.Replace("-20","-"))
                        { ProgressPanel.dbLastAction = "Error : FY present in File Not match with selected FY"; ProgressPanel.inProgress = false; return; }
                        // Replace mode deletes while reading the first line, after both checks
                        // pass, and only if that line has more than two fields.
                        if (!chkAppendData.IsChecked.Value)
                        {
                            // Every row of the current register is loaded so the copy in
                            // OrgAnnualPurchaseDataBeforeImport can still be matched after the
                            // database rows are removed.
                            List<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ExistingRec = DatabaseContext.dbAnnualPurchaseRegisterDetails.Where(x => x.PurchaseRegisterId == AnnualPurchaseRegId).ToList();
                            if (ExistingRec != null)
                                foreach (EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo l in ExistingRec)
                                     OrgAnnualPurchaseDataBeforeImport.Add(l);
                            // A single row is removed with Remove and several with RemoveRange,
                            // each followed by an immediate save; an empty result removes nothing.
                            if (ExistingRec != null && ExistingRec.Count == 1)
                            { DatabaseContext.dbAnnualPurchaseRegisterDetails.Remove(ExistingRec.FirstOrDefault()); await DatabaseContext.SaveChangesAsync(); }
                            else
                                  if (ExistingRec.Count > 1)
                            { DatabaseContext.dbAnnualPurchaseRegisterDetails.RemoveRange(ExistingRec); await DatabaseContext.SaveChangesAsync(); }
                        }                          
                    }
                    if (i > 1 && !Fields[0].StartsWith("GSTIN") && !string.IsNullOrEmpty(Fields[0]) && i> HeaderRow && HeaderRow>0 && Fields[0].Trim().Length == 15)
                    {
                        // Field 1 names a month or quarter, and a quarter maps to its last month.
                        // April to December use the first four characters of FY as the year;
                        // January to March use the text from index 5. So for FY 2019-2020,
                        // "Apr-Jun" gives 062019 and "January" gives 012020. An unlisted value
                        // leaves TaxPeriod empty.
                        switch (Fields[1])
                        {
                            case "April": TaxPeriod = "04" + FY.Substring(0, 4);break;
                            case "May": TaxPeriod = "05" + FY.Substring(0, 4); break;
                            case "June": case "April-June": case "Apr-Jun": TaxPeriod = "06" + FY.Substring(0, 4); break;
                            case "July": TaxPeriod = "07" + FY.Substring(0, 4); break;
                            case "August": TaxPeriod = "08" + FY.Substring(0, 4); break;
                            case "September": case "July-September": case "Jul-Sep": TaxPeriod = "09" + FY.Substring(0, 4); break;
                            case "October": TaxPeriod = "10" + FY.Substring(0, 4); break;
                            case "November": TaxPeriod = "11" + FY.Substring(0, 4); break;
                            case "December": case "October-December": case "Oct-Dec": TaxPeriod = "12" + FY.Substring(0, 4); break;
                            case "January": TaxPeriod = "01" + FY.Substring(5); break;
                            case "February": TaxPeriod = "02" + FY.Substring(5); break;
                            case "March": case "January-March": case "Jan-Mar": TaxPeriod = "03" + FY.Substring(5); break;
                        }
                        AnnualPurchaseRegisterInfo rec = new AnnualPurchaseRegisterInfo();
                         rec.PurchaseRegisterId = AnnualPurchaseRegId;
                        // The supplier GSTIN is stored trimmed, matching the 15-character test
                        // above.
                        rec.SupplierGstin = Fields[0].Trim();
                        rec.FilingPeriod = TaxPeriod;
                        // Each later field is read only when the line is long enough, so short
                        // lines leave the remaining properties at their defaults.
                        if (Fields.Length > 2)
                            rec.TypeOfInwardSupply = Fields[2];
                        // The document type text is matched by Name in Anx1List.DocumentTypeList
                        // and stored as its Code; no match stores an empty string.
                        if (Fields.Length > 3)
                            rec.DocumentType = Anx1List.DocumentTypeList.Where(x => x.Name == Fields[3]).FirstOrDefault()?.Code ?? "" ;
                        if (Fields.Length > 4)
                            rec.DocumentNumber = Fields[4];
                        if (Fields.Length > 5)
                        {
                            // Only text containing a slash or dash is parsed, using the current
                            // culture; anything else leaves DocumentDate unset.
                            if (Fields[5].Contains("/") || Fields[5].Contains("-"))
                                rec.DocumentDate = Convert.ToDateTime(Fields[5]);
                        }
                        if (Fields.Length > 6)
                        {
                            if (string.IsNullOrEmpty(Fields[6]))
                                rec.TaxableValue = 0;
                            else
                                rec.TaxableValue = Convert.ToDouble(Fields[6]);

                        }
                        // TotalTax, Igst, Cgst, Sgst and Cess follow in fields 7 to 11, each with
                        // the same empty-to-zero rule.
                        if (Fields.Length > 7)
                        {
                            if (string.IsNullOrEmpty(Fields[7]))
                                rec.TotalTax = 0;
                            else
                                rec.TotalTax = Convert.ToDouble(Fields[7]);
                        }
                        if (Fields.Length > 8)
                        {
                            if (string.IsNullOrEmpty(Fields[8]))
                                rec.Igst = 0;
                            else
                                rec.Igst = Convert.ToDouble(Fields[8]);
                        }
                        if (Fields.Length > 9)
                        {
                            if (string.IsNullOrEmpty(Fields[9]))
                                rec.Cgst = 0;
                            else
                                rec.Cgst = Convert.ToDouble(Fields[9]);
                        }
                        if (Fields.Length > 10)
                        {
                            if (string.IsNullOrEmpty(Fields[10]))
                                rec.Sgst = 0;
                            else
                                rec.Sgst = Convert.ToDouble(Fields[10]);
                        }
                        if (Fields.Length > 11)
                        {
                            if (string.IsNullOrEmpty(Fields[11]))
                                rec.Cess = 0;
                            else
                                rec.Cess = Convert.ToDouble(Fields[11]);
                        }

                        // Looks for the pre-import row with the same document number, document
                        // date, type of inward supply and document type, compared against the
                        // trimmed new values; supplier GSTIN and filing period are not part of the
                        // match.
                        var OrgRec = OrgAnnualPurchaseDataBeforeImport.Where(x => x.PurchaseRegisterId == AnnualPurchaseRegId && x.DocumentNumber == rec?.DocumentNumber?.Trim() && x.DocumentDate == rec?.DocumentDate && x.TypeOfInwardSupply == rec?.TypeOfInwardSupply?.Trim() && x.DocumentType== rec?.DocumentType?.Trim()).FirstOrDefault();
                        // On a match, the new row takes the old row's Anx2 filing period,
                        // reconciliation flag, action flag and remark.
                        if (OrgRec != null)
                        {
                            rec.FilingPeriodInAnx2 = OrgRec.FilingPeriodInAnx2;
                            rec.ReconcilationFlag = OrgRec.ReconcilationFlag;
                            rec.ActionFlag = OrgRec.ActionFlag;
                            rec.Remark = OrgRec.Remark;
                        }
                        DatabaseContext.dbAnnualPurchaseRegisterDetails.Add(rec);
                        // Saved per row, so rows saved before a later exception stay in the
                        // database.
                        await DatabaseContext.SaveChangesAsync();
                    }
                    // i advances on every line, including skipped ones, so it stays the true line
                    // index used by the header and data tests.
                    i += 1;
                }
                // Reached only after every line has been read without an exception.
                LoadAnnualPurchaseRegister();
                ProgressPanel.dbLastAction = "Tab Delimited file of Annual Purchase Register Imported Successfuly.";
            }
            catch (Exception ex)
            {
                // Parsing, file and save errors land here, and the success message is then never
                // set.
                Logger.DBError(ex, ProgressPanel);
            }
            // Hides the progress panel after both success and a logged error; the early returns
            // above clear it themselves.
            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Excel path with no confirmation prompt. Reading stops at the first row whose GSTIN
        /// column is empty.
        /// </summary>
        public async void ImportExcelFile()
        {
            try
            {
                // Set before the file dialog so the panel is already visible while the user
                // chooses a file.
                ProgressPanel.inProgress = true;

                System.Windows.Forms.OpenFileDialog dlgOpenDialog = new System.Windows.Forms.OpenFileDialog();
                dlgOpenDialog.Filter = "Excel File(*.xlsx) | *.xlsx";
                dlgOpenDialog.Title = "Select Excel File For Import Annual Purchase Register";
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                { ProgressPanel.inProgress = false; return; }

                await SaveAnnualPurchaseRegData();
                ProgressPanel.progressText = "Importing Excel File...";
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";

                ExcelEngine excelEngine = new ExcelEngine();
                Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                Syncfusion.XlsIO.IWorkbook wb = application.Workbooks.Open(dlgOpenDialog.FileName);
                // Only the first worksheet is read, and it must be named
                // "PurchaseRegisterTemplate"; otherwise an error is shown and nothing is deleted.
                if (wb.Worksheets[0].Name != "PurchaseRegisterTemplate")
                { ProgressPanel.inProgress = false; ProgressPanel.dbLastAction = "Error : Invalid Excel File. Sheet Name in Template not match with Import Excel File."; return; }
                Syncfusion.XlsIO.IWorksheet sheet = wb.Worksheets[0];
                // With ColumnNames the first used row becomes the column headers, so DataTable row
                // 0 is the sheet's second used row.
                System.Data.DataTable AnnualPurchaseMainData = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);

                // Columns are renamed by position to fixed names so lookups do not depend on
                // header text; every dr["..."] lookup below throws if the sheet has fewer than 12
                // columns.
                for (int icol = 0; icol < AnnualPurchaseMainData.Columns.Count; icol++)
                {
                    switch (icol)
                    {
                        case 0:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "GSTIN";
                            break;
                        case 1:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "TaxPeriod";
                            break;
                        case 2:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "TypeOfInwardSupply";
                            break;
                        case 3:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "DocumentType";
                            break;
                        case 4:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "DocumentNumber";
                            break;
                        case 5:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "DocumentDate";
                            break;
                        case 6:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "TaxableValue";
                            break;
                        case 7:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "TotalTax";
                            break;
                        case 8:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "Igst";
                            break;
                        case 9:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "Cgst";
                            break;
                        case 10:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "Sgst";
                            break;
                        case 11:
                            AnnualPurchaseMainData.Columns[icol].ColumnName = "Cess";
                            break;
                    }
                }
                // Replace mode here deletes before any row is read, so the GSTIN and FY checks
                // below run after deletion. No copy of the old rows is kept, so their flags and
                // remarks are not carried over.
                if (!chkAppendData.IsChecked.Value)
                {
                    List<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ExistingRec = DatabaseContext.dbAnnualPurchaseRegisterDetails.Where(x => x.PurchaseRegisterId == AnnualPurchaseRegId).ToList();
                    if (ExistingRec != null && ExistingRec.Count == 1)
                    { DatabaseContext.dbAnnualPurchaseRegisterDetails.Remove(ExistingRec.FirstOrDefault()); await DatabaseContext.SaveChangesAsync(); }                   
                        else
                        if (ExistingRec.Count > 1)
                    { DatabaseContext.dbAnnualPurchaseRegisterDetails.RemoveRange(ExistingRec); await DatabaseContext.SaveChangesAsync(); }
                }

                // Set again with short delays so the panel shows the new text before the per-row
                // saves begin.
                ProgressPanel.inProgress = true;
                await Task.Delay(200);
                ProgressPanel.progressText = "Please Wait...Importing Data...";
                await Task.Delay(100);
                long i = 0;
             
                foreach (System.Data.DataRow dr in AnnualPurchaseMainData.Rows)
                {
                    // Row 0 holds the recipient GSTIN and FY when its TaxPeriod column starts with
                    // "GSTINofrecipient*:". The GSTIN sits in the TypeOfInwardSupply column and
                    // the FY, shortened as in the text import, in the DocumentNumber column.
                    if (i == 0)
                    {
                        if (dr["TaxPeriod"].ToString().StartsWith("GSTINofrecipient*:") && dr["TypeOfInwardSupply"].ToString() != GSTIN)
                        { ProgressPanel.dbLastAction = "Error : GSTIN present in File Not match with Taxpayer GSTIN"; ProgressPanel.inProgress = false; return; }
                        if (dr["TaxPeriod"].ToString().StartsWith("GSTINofrecipient*:") && dr["DocumentNumber"].ToString() != FY.Replace("-20", "-"))
                        { ProgressPanel.dbLastAction = "Error : FY present in File Not match with selected FY"; ProgressPanel.inProgress = false; return;}
                    }
                    // The first row with an empty GSTIN column ends the loop, so a blank row
                    // inside the data cuts off everything below it, even when it is row 0 or 1.
                    if (string.IsNullOrEmpty(dr["GSTIN"].ToString()))
                        break;

                    // Rows 0 and 1 are never imported; each row from index 2 on becomes a record.
                    if (i > 1 && !string.IsNullOrEmpty(dr["GSTIN"].ToString()))
                    {                        
                        string TaxPeriod = "";
                        // Same mapping as the text import: "Apr-Jun" gives 06 plus the first year
                        // of FY, "Jan-Mar" gives 03 plus the second; unlisted text leaves the
                        // period empty.
                        switch (dr["TaxPeriod"].ToString())
                        {
                            case "April": TaxPeriod = "04" + FY.Substring(0, 4); break;
                            case "May": TaxPeriod = "05" + FY.Substring(0, 4); break;
                            case "June": case "April-June": case "Apr-Jun": TaxPeriod = "06" + FY.Substring(0, 4); break;
                            case "July": TaxPeriod = "07" + FY.Substring(0, 4); break;
                            case "August": TaxPeriod = "08" + FY.Substring(0, 4); break;
                            case "September": case "July-September": case "Jul-Sep": TaxPeriod = "09" + FY.Substring(0, 4); break;
                            case "October": TaxPeriod = "10" + FY.Substring(0, 4); break;
                            case "November": TaxPeriod = "11" + FY.Substring(0, 4); break;
                            case "December":  case "October-December": case "Oct-Dec": TaxPeriod = "12" + FY.Substring(0, 4); break;
                            case "January": TaxPeriod = "01" + FY.Substring(5); break;
                            case "February": TaxPeriod = "02" + FY.Substring(5); break;
                            case "March": case "January-March": case "Jan-Mar": TaxPeriod = "03" + FY.Substring(5); break;
                        }
                        EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo rec = new AnnualPurchaseRegisterInfo();
                        rec.PurchaseRegisterId = AnnualPurchaseRegId;
                        rec.SupplierGstin = dr["GSTIN"].ToString().Trim();
                        rec.FilingPeriod = TaxPeriod;
                        rec.DocumentNumber = dr["DocumentNumber"].ToString().Trim();
                        rec.TypeOfInwardSupply = dr["TypeOfInwardSupply"].ToString().Trim();
                        // Only the first character of the document type cell is kept; an empty
                        // cell leaves DocumentType unset.
                        if (!string.IsNullOrEmpty(dr["DocumentType"].ToString()))
                            rec.DocumentType = dr["DocumentType"].ToString().Substring(0,1);
                        // Text with a slash or dash is parsed as a date and an empty cell gives
                        // null. Anything else is taken as an Excel serial day count and converted
                        // with DateTime.FromOADate.
                        if (dr["DocumentDate"].ToString().Contains("/") || dr["DocumentDate"].ToString().Contains("-"))
                            rec.DocumentDate = Convert.ToDateTime(dr["DocumentDate"]);
                        else
                            if (string.IsNullOrEmpty(dr["DocumentDate"].ToString()))
                                rec.DocumentDate = null;
                            else
                                rec.DocumentDate = DateTime.FromOADate(Convert.ToDouble(dr["DocumentDate"].ToString()));
                        // Commas are stripped before conversion so grouped amounts parse, e.g.
                        // 1,25,000 becomes 125000.
                        if (string.IsNullOrEmpty(dr["TaxableValue"].ToString()))
                            rec.TaxableValue = 0;
                        else
                            rec.TaxableValue = Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""));
                       
                        // TotalTax is converted from the cell object directly, without removing
                        // commas.
                        if (string.IsNullOrEmpty(dr["TotalTax"].ToString()))
                            rec.TotalTax = 0;
                        else
                            rec.TotalTax = Convert.ToDouble(dr["TotalTax"]);

                        if (string.IsNullOrEmpty(dr["Igst"].ToString()))
                            rec.Igst = 0;
                        else
                            rec.Igst = Convert.ToDouble(dr["Igst"].ToString().Replace(",", ""));

                        if (string.IsNullOrEmpty(dr["Cgst"].ToString()))
                            rec.Cgst = 0;
                        else
                            rec.Cgst = Convert.ToDouble(dr["Cgst"].ToString().Replace(",", ""));

                        if (string.IsNullOrEmpty(dr["Sgst"].ToString()))
                            rec.Sgst = 0;
                        else
                            rec.Sgst = Convert.ToDouble(dr["Sgst"].ToString().Replace(",", ""));

                        if (string.IsNullOrEmpty(dr["Cess"].ToString()))
                            rec.Cess = 0;
                        else
                            rec.Cess = Convert.ToDouble(dr["Cess"].ToString().Replace(",", ""));

                        // Saved one row at a time, so rows saved before an exception remain.
                        DatabaseContext.dbAnnualPurchaseRegisterDetails.Add(rec);
                        await DatabaseContext.SaveChangesAsync();
                    }
                    i += 1;
                }

                // Reached when the loop ends by the empty-GSTIN break or after the last row.
                LoadAnnualPurchaseRegister();
                ProgressPanel.dbLastAction = "Excel file of Annual Purchase Register Imported Successfuly.";
                // Closes the workbook without saving changes back to the file.
                wb.Close(false);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Clears the progress flag after success or a logged error.
            ProgressPanel.inProgress = false;
        }       
    }
}
