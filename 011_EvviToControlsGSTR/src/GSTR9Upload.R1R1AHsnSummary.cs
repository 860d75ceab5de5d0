/*
 * Handles HSN summary data for the GSTR-9 upload screen: it merges Table 18 rows, fills Table 17
 * from the GSTR-1/1A HSN API, exports that API data to Excel, requests updated 8A data, and opens
 * a FAQ document. MergeTable18Data collapses Table 18 rows that share the same key fields into one
 * row with summed amounts, then saves through DatabaseContext. The fill handler and the export
 * handler make the same API call, with the financial year shortened by replacing "-20" with "-"
 * (for example "2024-2025" becomes "2024-25"). Each async handler sets InProgress to true, updates
 * ProgressPanel, sends any exception to Logger.DBError and clears InProgress at the end.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading.Tasks;
using EvviTo.Core;
using System.Linq;
using EvviTo.API;
using EvviTo.JsonModels;
using System.IO;
using Syncfusion.XlsIO;
using System.Globalization;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        private void MergeTable18Data()
        {
            try
            {
                // Copies the rows into a plain list first, because the bound collection is removed
                // from the context and replaced below. The grouping and the sums read only from
                // this copy.
                List<Gstr9.Table18HsnInSupplySummary> originalData = new List<Gstr9.Table18HsnInSupplySummary>();
                foreach (Gstr9.Table18HsnInSupplySummary Hsn in DataSource.Table18_HsnInSupplySummary) originalData.Add(Hsn);

                // An empty collection skips RemoveRange, so no deletions are queued.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    // The old rows are marked for deletion here and saved together with the
                    // merged ones below.
                    DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                }

                // The new rows go into a fresh collection, so the UI binding and DataSource no
                // longer hold the removed entities.
                DataSource.Table18_HsnInSupplySummary = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>();

                // Distinct on an anonymous type compares all six properties by value, so each key
                // combination produces one merged row. For example, two rows with the same HSN,
                // rate, UQC, flag, description and concession flag, with taxable values 100 and
                // 50, become one row with a taxable value of 150. Rows that differ only in
                // Description stay separate.
                foreach (var item in originalData.Select(x => new { x.ActionFlag, x.HsnSac, x.Rate, x.UnitOfMeasure, x.IsConcesstional, x.Description }).Distinct())
                {
                    Gstr9.Table18HsnInSupplySummary Hsn = new Gstr9.Table18HsnInSupplySummary();
                    // Id 0 marks the row as new, so it does not collide with the ids of the
                    // removed rows.
                    Hsn.Id = 0;
                    Hsn.Gstr9Id = DataSource.Gstr9Id;
                    Hsn.ActionFlag = item.ActionFlag;
                    Hsn.HsnSac = item.HsnSac;
                    Hsn.Description = item.Description;
                    // Each amount is summed over the rows whose six key fields match this group.
                    // The filter must stay identical to the Distinct projection above, in this
                    // line and in each line below; otherwise a group would sum rows from another
                    // group or miss some of its own.
                    Hsn.ActualTax = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.ActualTax);
                    Hsn.Cess = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Cess);
                    Hsn.Cgst = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Cgst);
                    Hsn.Igst = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Igst);
                    Hsn.Sgst = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Sgst);
                    Hsn.TaxableValue = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.TaxableValue);
                    Hsn.TotalTax = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.TotalTax);
                    Hsn.UnitOfMeasure = item.UnitOfMeasure;
                    Hsn.IsConcesstional = item.IsConcesstional;
                    // Quantity is summed like the money fields, even when rows that share a UQC
                    // came from different sources.
                    Hsn.Quantity = originalData.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Description == item.Description && x.IsConcesstional == item.IsConcesstional && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Quantity);
                    Hsn.Rate = item.Rate;
                    DataSource.Table18_HsnInSupplySummary.Add(Hsn);
                }
                // This single save commits the deletions queued by RemoveRange together with any
                // tracked additions.
                DatabaseContext.SaveChanges();
            }
            catch (Exception ex)
            {
                // If the merge fails partway, DataSource may already hold the new, partly filled
                // collection while the database still has the old rows.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Replaces the Table 17 rows with the HSN summary returned by the GSTR-1/1A API, after the
        /// user confirms.
        /// </summary>
        private async void btnGetR1R1AHsnSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult dialogResult;
                // The dialog text lists the same steps the code performs: delete Table 17 only
                // when the API succeeds, then fill from the API with the concession flag set to
                // "N".
                dialogResult = MessageBox.Show("1. This will first delete all data if present in Table17 [If API Response is successful]" + Environment.NewLine +
                    "2. HSN Summary will be auto fill from R1/R1A HSN Summary API." + Environment.NewLine +
                    "3. It is recommended to check your data before uploading and can do changes if any required." + Environment.NewLine +
                    "4. Flag to Identify Concession is Set to No by Default you can change if Yes is applicable." + Environment.NewLine +
                    "Do you want to continue to Fill Data?", "Fill HSN Summary from GSTR-1/GSTR-1A Using API", MessageBoxButton.YesNo, MessageBoxImage.Question);

                // Choosing No skips everything inside the try block, but InProgress is still reset
                // below.
                if (dialogResult == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Please Wait...Downloading R1R1A Hsn Summary...";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";

                    // The final empty argument and LogUploadDownloadJson are passed straight to
                    // the API layer. The year argument is in the short "-" form described in the
                    // overview.
                    TxnRespWithObj<GSTR9R1R1AHsnDataJson> txnResp = await GSTR9API.GetR1R1AHsnDataAsync(GstSession, GSTIN, FilingPeriod, FY.Replace("-20", "-"), LogUploadDownloadJson, "");
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // The short delay lets the UI render the API outcome before the work
                    // continues.
                    await Task.Delay(100);
                    // Table 17 is changed only when the call succeeds and hsn_summ is present.
                    // Otherwise only TxnOutcome is shown, and no message box appears.
                    if (txnResp.IsSuccess && txnResp.RespObj != null && txnResp.RespObj.hsn_summ != null)
                    {
                        // Now store table 17 data

                        // Check if Data exist and remove
                        if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                        {
                            // Unlike MergeTable18Data, the deletion is saved at once. Existing
                            // rows are gone even if building the new rows later fails.
                            DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                            DatabaseContext.SaveChanges();
                        }

                        // Rows added to this fresh collection are not saved by this method. No
                        // SaveChanges follows the loop.
                        DataSource.Table17_HsnOutSupplySummary = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();

                        foreach (GSTR9R1R1AHsnDataJson.HsnSummaryData hsnR1 in txnResp.RespObj.hsn_summ)
                        {
                            Gstr9.Table17HsnOutSupplySummary table17HsnItem = new Gstr9.Table17HsnOutSupplySummary();
                            table17HsnItem.Gstr9Id = DataSource.Gstr9Id;
                            table17HsnItem.Description = hsnR1.desc ?? "";
                            table17HsnItem.HsnSac = hsnR1?.hsn_sc ?? "";
                            // UnitOfMeasure is copied only when the HSN/SAC code is non-empty and
                            // does not start with "99". Codes starting with "99" keep the default
                            // UnitOfMeasure of a new entity.
                            if (!String.IsNullOrEmpty(hsnR1.hsn_sc) && !hsnR1.hsn_sc.StartsWith("99"))
                            {
                                table17HsnItem.UnitOfMeasure = hsnR1?.uqc ?? "";
                            }
                            // Each missing numeric field from the API becomes 0 instead of failing
                            // the row.
                            table17HsnItem.Quantity = hsnR1?.qty ?? 0;
                            table17HsnItem.Rate = hsnR1?.rt ?? 0;
                            table17HsnItem.TaxableValue = hsnR1?.txval ?? 0;
                            table17HsnItem.Igst = hsnR1?.iamt ?? 0;
                            table17HsnItem.Cgst = hsnR1?.camt ?? 0;
                            table17HsnItem.Sgst = hsnR1?.samt ?? 0;
                            table17HsnItem.Cess = hsnR1?.csamt ?? 0;
                            // Every filled row starts as not concessional ("N"). The dialog tells
                            // the user to change it where it applies.
                            table17HsnItem.IsConcesstional = "N";
                            // ActualTax is computed from the taxable value and rate, not taken
                            // from the API. For example, 1000 at rate 18 gives 1000 × 0.18 =
                            // 180.00. Math.Round with two digits uses the default to-even rounding
                            // at midpoints.
                            table17HsnItem.ActualTax = Math.Round(((double)table17HsnItem.TaxableValue * ((double)table17HsnItem.Rate / 100D)), 2);
                            // TotalTax adds IGST, CGST and SGST and leaves Cess out. For example,
                            // 0 + 90 + 90 gives 180.00 even when Cess is 12.
                            table17HsnItem.TotalTax = Math.Round((double)table17HsnItem.Igst + (double)table17HsnItem.Cgst + (double)table17HsnItem.Sgst, 2);
                            DataSource.Table17_HsnOutSupplySummary.Add(table17HsnItem);
                        }
                        // This message appears only on the success path, after every API row has
                        // been added.
                        MessageBox.Show("Data Filled from GSTR-1 Successfully");
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This line sits outside the try block, so the busy state clears after success, after
            // an exception, or after the user declines.
            InProgress = false;
        }

        /// <summary>
        /// Downloads the same GSTR-1/1A HSN data and writes it into an Excel workbook built from a
        /// template. It writes the summary to the first sheet and the per-return detail to the
        /// second.
        /// </summary>
        private async void btnDownloadR1R1AHsnSummary_Click(object sender, RoutedEventArgs e)
        {
            // The progress fields are cleared before the try block so that earlier text does not
            // remain if the call throws.
            InProgress = true;
            ProgressPanel.inProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                ProgressPanel.progressText = "Please Wait...Downloading R1R1A Hsn Summary...";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                TxnRespWithObj<GSTR9R1R1AHsnDataJson> txnResp = await GSTR9API.GetR1R1AHsnDataAsync(GstSession, GSTIN, FilingPeriod, FY.Replace("-20", "-"), LogUploadDownloadJson, "");
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                await Task.Delay(20);
                // Unlike the fill handler, this requires only a response object. hsn_summ and hsn
                // are each checked separately, so either sheet can be left empty.
                if (txnResp.IsSuccess && txnResp.RespObj != null)
                {
                    // The save dialog comes from Windows Forms. Cancelling it ends the handler
                    // without writing anything.
                    System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                    SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                    SaveDialog.RestoreDirectory = true;
                    // The suggested file name is "<GSTIN>-<FilingPeriod>-GSTR-1 and GSTR-1A HSN
                    // Summary Data", and the filter adds .xlsx.
                    SaveDialog.FileName = string.Format("{0}-{1}-GSTR-1 and GSTR-1A HSN Summary Data", GSTIN, FilingPeriod);
                    if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        ProgressPanel.progressText = "Please Wait...Start Exporting Data to Excel...";
                        await Task.Delay(20);
                        ExcelEngine xlEngine = new ExcelEngine();
                        IApplication xlApp = xlEngine.Excel;
                        // When the template is missing from Templates but exists under the update
                        // folder, it is copied once into Templates. If neither file exists, Open
                        // throws and the exception is logged. Both paths are relative to the
                        // current working directory.
                        if (!File.Exists(@"Templates\GSTR-1 and GSTR-1A HSN Summary.xlsx") && File.Exists(@"Updates\GSTUpdate19\Templates\GSTR-1 and GSTR-1A HSN Summary.xlsx"))
                        {
                            File.Copy(@"Updates\GSTUpdate19\Templates\GSTR-1 and GSTR-1A HSN Summary.xlsx", @"Templates\GSTR-1 and GSTR-1A HSN Summary.xlsx");
                        }
                        IWorkbook xlWorkBook = xlApp.Workbooks.Open(@"Templates\GSTR-1 and GSTR-1A HSN Summary.xlsx");
                        IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];

                        // Row 2 holds the header: GSTIN in B2, taxpayer name in D2, financial year
                        // in G2 and the export time in I2, formatted with the invariant culture.
                        xlWorkSheet.Range["G2"].Text = FY;
                        xlWorkSheet.Range["B2"].Text = GSTIN;
                        xlWorkSheet.Range["D2"].Text = TaxPayerName;
                        xlWorkSheet.Range["I2"].Text = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                        // Summary data starts on row 4 of the first sheet, below the header and
                        // the template's column titles.
                        int row = 4;
                        if (txnResp.RespObj.hsn_summ != null)
                        {
                            ProgressPanel.progressText = "Exporting HSN Summary...";
                            await Task.Delay(20);
                            foreach (GSTR9R1R1AHsnDataJson.HsnSummaryData hsnR1 in txnResp.RespObj.hsn_summ)
                            {
                                xlWorkSheet.Range["A" + row.ToString()].Text = hsnR1?.hsn_sc ?? "";
                                xlWorkSheet.Range["A" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["B" + row.ToString()].Text = hsnR1?.desc ?? "";
                                xlWorkSheet.Range["B" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["C" + row.ToString()].Text = hsnR1?.uqc ?? "";
                                xlWorkSheet.Range["C" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Numbers are written as their ToString text through Value2, with
                                // right alignment, rather than as numeric values.
                                xlWorkSheet.Range["D" + row.ToString()].Value2 = (hsnR1?.qty ?? 0).ToString();
                                xlWorkSheet.Range["D" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["E" + row.ToString()].Value2 = (hsnR1?.txval ?? 0).ToString();
                                xlWorkSheet.Range["E" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["F" + row.ToString()].Value2 = (hsnR1?.rt ?? 0).ToString();
                                xlWorkSheet.Range["F" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["G" + row.ToString()].Value2 = (hsnR1?.iamt ?? 0).ToString();
                                xlWorkSheet.Range["G" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["H" + row.ToString()].Value2 = (hsnR1?.camt ?? 0).ToString();
                                xlWorkSheet.Range["H" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["I" + row.ToString()].Value2 = (hsnR1?.samt ?? 0).ToString();
                                xlWorkSheet.Range["I" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["J" + row.ToString()].Value2 = (hsnR1?.csamt ?? 0).ToString();
                                xlWorkSheet.Range["J" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                row++;
                            }
                        }

                        // The detail sheet is the workbook's second worksheet, so the template
                        // must contain at least two sheets.
                        if (txnResp.RespObj.hsn != null)
                        {
                            xlWorkSheet = xlWorkBook.Worksheets[1];
                            ProgressPanel.progressText = "Exporting HSN Summary Monthly Data...";
                            await Task.Delay(20);
                            // Detail rows start on row 2 of the second sheet. The row counter is
                            // shared across all forms and months, so the nested data ends up as
                            // one continuous list.
                            row = 2;
                            // The response nests data three levels deep (form, then return period,
                            // then HSN detail). Each detail item becomes one row, and a form or
                            // period with null children adds no rows.
                            foreach (GSTR9R1R1AHsnDataJson.HsnData hsnData in txnResp.RespObj.hsn)
                            {
                                if (hsnData.hsn_monthly_data != null)
                                {
                                    foreach (GSTR9R1R1AHsnDataJson.HsnData.HSNMonthlyData hsnMData in hsnData.hsn_monthly_data)
                                    {
                                        if (hsnMData.hsn_data != null)
                                        {
                                            foreach (GSTR9R1R1AHsnDataJson.HsnData.HSNMonthlyData.HSNDetail drData in hsnMData.hsn_data)
                                            {
                                                xlWorkSheet.Range["A" + row.ToString()].Text = hsnData?.form ?? "";
                                                xlWorkSheet.Range["A" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                                if (!String.IsNullOrEmpty(hsnMData.rtn_prd))
                                                {
                                                    // rtn_prd is read as a two-character month code
                                                    // followed by the rest. For example, "042024"
                                                    // becomes the MonthList name for "04" plus "-2024".
                                                    // If the code is not in MonthList, reading Name
                                                    // throws and the export stops in the catch.
                                                    xlWorkSheet.Range["B" + row.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == hsnMData.rtn_prd.Substring(0, 2)).Name + "-" + hsnMData.rtn_prd.Substring(2);
                                                }
                                                // When rtn_prd is empty, column B is left blank but
                                                // still gets center alignment.
                                                xlWorkSheet.Range["B" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                                xlWorkSheet.Range["C" + row.ToString()].Text = drData?.hsn_sc ?? "";
                                                xlWorkSheet.Range["C" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                                xlWorkSheet.Range["D" + row.ToString()].Text = drData?.desc ?? "";
                                                xlWorkSheet.Range["D" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                                xlWorkSheet.Range["E" + row.ToString()].Text = drData?.uqc ?? "";
                                                xlWorkSheet.Range["E" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                                xlWorkSheet.Range["F" + row.ToString()].Value2 = (drData?.qty ?? 0).ToString();
                                                xlWorkSheet.Range["F" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                xlWorkSheet.Range["G" + row.ToString()].Value2 = (drData?.txval ?? 0).ToString();
                                                xlWorkSheet.Range["G" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                xlWorkSheet.Range["H" + row.ToString()].Value2 = (drData?.rt ?? 0).ToString();
                                                xlWorkSheet.Range["H" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                xlWorkSheet.Range["I" + row.ToString()].Value2 = (drData?.iamt ?? 0).ToString();
                                                xlWorkSheet.Range["I" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                xlWorkSheet.Range["J" + row.ToString()].Value2 = (drData?.camt ?? 0).ToString();
                                                xlWorkSheet.Range["J" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                xlWorkSheet.Range["K" + row.ToString()].Value2 = (drData?.samt ?? 0).ToString();
                                                xlWorkSheet.Range["K" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                xlWorkSheet.Range["L" + row.ToString()].Value2 = (drData?.csamt ?? 0).ToString();
                                                xlWorkSheet.Range["L" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                                row++;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        ProgressPanel.progressText = "Saving GSTR-1 and GSTR-1A HSN Summary Excel...";
                        await Task.Delay(10);
                        // The workbook is saved to the chosen path and then closed. Any existing
                        // file at that path is replaced through SaveAs.
                        xlWorkBook.SaveAs(SaveDialog.FileName);
                        xlWorkBook.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Asks the GSTR-9 API to generate updated 8A data for the GSTIN and year, keeping the
        /// returned token.
        /// </summary>
        private async void btnGenerateUpdatedGSTR8AData_Click(object sender, RoutedEventArgs e)
        {
            InProgress = true;
            ProgressPanel.inProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                ProgressPanel.progressText = string.Format("Please Wait...Sending Request for Generate Updated GSTR-8A for {0}...", FilingPeriod);
                await Task.Delay(20);
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                // The request body carries only the GSTIN and the shortened year. The filing
                // period is passed to the API call separately.
                var postData = new GSTR9Create8ADataRequestJson();
                postData.gstin = GSTIN;
                postData.fy = FY.Replace("-20", "-");
                TxnRespWithToken txnResp = await GSTR9API.GenerateUpdated8ADataAsync(GstSession, FilingPeriod, postData, LogUploadDownloadJson);
                // DataSource.TokenID changes only on success, so a failed request leaves any
                // earlier token in place.
                if (txnResp.IsSuccess)
                {
                    DataSource.TokenID = txnResp.TokenNumber;
                }
                // The outcome text is shown for both success and failure.
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                await Task.Delay(20);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Opens a published GSTR-9 FAQ PDF through explorer.exe, which hands the link to the
        /// system's default handler.
        /// </summary>
        private void btnFAQFY20242025_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered PrivacyPolicy");
                // Errors from starting the process are logged with Logger.Error and not shown in
                // ProgressPanel, because this handler does not use the busy state.
                Process.Start("explorer.exe", "https://tutorial.gst.gov.in/downloads/news/faq_on_gstr9_for_24_25_dt_15_oct_25_v6_final.pdf");
                Logger.Debug("Exited PrivacyPolicy");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
