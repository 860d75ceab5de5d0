/*
 * Handles events of the GSTR-2B upload control. It sets merged-cell spans for the summary grid
 * built from DataSource.ItcUnAvailableSummary, opens an advisory document, picks an Excel exporter
 * by financial-year prefix, and builds a GSTR-2B JSON file from paged API responses. The handlers
 * share class state such as DataSource, FY, Month, GSTIN, FilingPeriod, GstSession and
 * ProgressPanel, and report status through ProgressPanel messages. JSON generation runs in a fixed
 * order: license and period checks, a save dialog, a first request, then one request per reported
 * file count, whose lists are appended before the merged object is written. The covered-range,
 * advisory and JSON handlers catch errors and log them rather than rethrowing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using static EvviTo.Core.Gstr2B;
using static EvviTo.JsonModels.GSTR2BJson.Data.DocDataJson;
using System.Windows.Markup;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using System.Data.SqlTypes;
using Syncfusion.XlsIO;
using System.Data;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BUpload.xaml
    /// </summary>
    public partial class GSTR2BUpload : ApiUCBase
    {
        /// <summary>
        /// The grid raises this for each cell it draws, and it asks whether that cell belongs to a
        /// merged block. Setting e.Range to CoveredCellInfo(left, right, top, bottom) and e.Handled
        /// to true merges the cell into that block. Leaving the event unhandled keeps the cell on
        /// its own. The row numbers are fixed, so they must match the order in which the summary
        /// rows are built.
        /// </summary>
        private void sfITCNotAvailableSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                // Header and indent cells report -1 for one index. Returning early keeps them out
                // of every span rule below.
                if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    return;

                // The layout depends on the data. If any summary row's Heading contains "ECO -
                // Documents", the taller layout in this branch is used; otherwise the else branch
                // is used. If DataSource or the summary is null, neither branch sets a span and
                // the grid draws plain cells.
                if (DataSource != null && DataSource.ItcUnAvailableSummary != null && (DataSource?.ItcUnAvailableSummary?.Where(x => !string.IsNullOrEmpty(x.Heading) && x.Heading.Contains("ECO - Documents")).Count() ?? 0) > 0)
                {
                    if (DataSource != null && DataSource.ItcUnAvailableSummary != null)
                    {
                        if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                            return;
                        // Row 1 spans all eight columns, 0 through 7, as one banner cell,
                        // whichever of those columns is queried.
                        if (e.RowColumnIndex.RowIndex == 1)
                        {
                            if (e.RowColumnIndex.ColumnIndex >= 0 && e.RowColumnIndex.ColumnIndex <= 7)
                            {
                                e.Range = new CoveredCellInfo(0, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                e.Handled = true;
                            }
                        }
                        // Rows 2 and 23 merge columns 1 to 7 and leave column 0 separate. In the
                        // other layout the same rule uses rows 2 and 21.
                        if (e.RowColumnIndex.RowIndex == 2 || e.RowColumnIndex.RowIndex == 23)
                        {
                            if (e.RowColumnIndex.ColumnIndex >= 1 && e.RowColumnIndex.ColumnIndex <= 7)
                            {
                                e.Range = new CoveredCellInfo(1, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                e.Handled = true;
                            }
                        }
                        // Columns 0 and 2 get identical vertical spans, so the two columns group
                        // the same blocks of rows.
                        if (e.RowColumnIndex.ColumnIndex == 0 || e.RowColumnIndex.ColumnIndex == 2)
                        {
                            if (e.RowColumnIndex.RowIndex == 4)
                            {

                                // For example, a query at row 4, column 2 gives CoveredCellInfo(2,
                                // 2, 4, 9): six rows in one column.
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 5);
                                e.Handled = true;
                            }
                            // Rows 14 and 19 each start a four-row block, covering 14 to 17 and 19
                            // to 22.
                            if (e.RowColumnIndex.RowIndex == 14 || e.RowColumnIndex.RowIndex == 19)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 3);
                                e.Handled = true;
                            }
                            if (e.RowColumnIndex.RowIndex == 11)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                                e.Handled = true;
                            }
                            // This block is conditional on the period. The first four characters
                            // of FY are parsed as an integer. The span applies when that year is
                            // below 2022, or equals 2022 with Month outside "01"–"03". For
                            // example, "2022" with Month "05" merges rows 25 to 30, while "2022"
                            // with "02" or "2023" with any month does not. A null or short FY
                            // makes Substring throw, and the catch below logs it.
                            if (e.RowColumnIndex.RowIndex == 25)
                            {
                                if (!(Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03")))
                                {
                                    if (Convert.ToInt32(FY.Substring(0, 4)) < 2023)
                                    {
                                        e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 5);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        // Column 7 spans start one row higher than the matching column 0 and 2
                        // spans and end on the same bottom row. For example, row 3 covers 3 to 9,
                        // against 4 to 9 for column 0.
                        if (e.RowColumnIndex.ColumnIndex == 7)
                        {
                            if (e.RowColumnIndex.RowIndex == 3)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 6);
                                e.Handled = true;
                            }
                            // Rows 13 and 18 span five rows each (13–17 and 18–22), closing on the
                            // same rows as the column 0 and 2 blocks that start at 14 and 19.
                            if (e.RowColumnIndex.RowIndex == 13 || e.RowColumnIndex.RowIndex == 18)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 4);
                                e.Handled = true;
                            }
                            if (e.RowColumnIndex.RowIndex == 10)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 2);
                                e.Handled = true;
                            }
                            // Row 24 covers 24 to 30 without the period check used at row 25.
                            // Column 7 therefore stays merged even when columns 0 and 2 are not.
                            if (e.RowColumnIndex.RowIndex == 24)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 6);
                                e.Handled = true;
                            }
                        }
                    }
                }
                else
                {
                    // This is the layout without the ECO heading. Every block sits two rows higher
                    // than in the ECO layout from row 11 on; for example, the row-23 full-width
                    // rule becomes row 21.
                    if (DataSource != null && DataSource.ItcUnAvailableSummary != null)
                    {
                        if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                            return;
                        if (e.RowColumnIndex.RowIndex == 1)
                        {
                            if (e.RowColumnIndex.ColumnIndex >= 0 && e.RowColumnIndex.ColumnIndex <= 7)
                            {
                                e.Range = new CoveredCellInfo(0, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                e.Handled = true;
                            }
                        }
                        if (e.RowColumnIndex.RowIndex == 2 || e.RowColumnIndex.RowIndex == 21)
                        {
                            if (e.RowColumnIndex.ColumnIndex >= 1 && e.RowColumnIndex.ColumnIndex <= 7)
                            {
                                e.Range = new CoveredCellInfo(1, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                e.Handled = true;
                            }
                        }
                        if (e.RowColumnIndex.ColumnIndex == 0 || e.RowColumnIndex.ColumnIndex == 2)
                        {
                            // Rows 4, 12 and 17 each start a four-row block in columns 0 and 2:
                            // 4–7, 12–15 and 17–20.
                            if (e.RowColumnIndex.RowIndex == 4 || e.RowColumnIndex.RowIndex == 12 || e.RowColumnIndex.RowIndex == 17)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 3);
                                e.Handled = true;
                            }
                            // Row 9 merges only with row 10 in columns 0 and 2.
                            if (e.RowColumnIndex.RowIndex == 9)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                                e.Handled = true;
                            }
                            // The same FY and Month condition as the ECO layout applies. When it
                            // holds, rows 23 to 28 merge in columns 0 and 2.
                            if (e.RowColumnIndex.RowIndex == 23)
                            {
                                if (!(Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03")))
                                {
                                    if (Convert.ToInt32(FY.Substring(0, 4)) < 2023)
                                    {
                                        e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 5);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        if (e.RowColumnIndex.ColumnIndex == 7)
                        {
                            // Rows 3, 11 and 16 span five rows in column 7 (3–7, 11–15, 16–20),
                            // ending where the column 0 and 2 blocks end.
                            if (e.RowColumnIndex.RowIndex == 3 || e.RowColumnIndex.RowIndex == 11 || e.RowColumnIndex.RowIndex == 16)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 4);
                                e.Handled = true;
                            }
                            // Row 8 covers 8 to 10 in column 7, matching the 9–10 block in columns
                            // 0 and 2.
                            if (e.RowColumnIndex.RowIndex == 8)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 2);
                                e.Handled = true;
                            }
                            // Row 22 covers 22 to 28, with no period condition, and matches the
                            // conditional 23–28 block.
                            if (e.RowColumnIndex.RowIndex == 22)
                            {
                                e.Range = new CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 6);
                                e.Handled = true;
                            }
                        }
                    }
                }

            }
            catch (Exception er)
            {
                // Any failure, such as parsing FY, is logged against ProgressPanel. The cell then
                // keeps whatever span was already set, or none.
                Logger.DBError(er, ProgressPanel);
            }
        }

        /// <summary>
        /// Opens the advisory document by passing its link to explorer.exe as an argument.
        /// </summary>
        private void btnAdvisoryNotes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered PrivacyPolicy");
                System.Diagnostics.Process.Start("explorer.exe", "https://products.vendor.example/Temp/GSTR-2B%20Advisory.pdf");
                Logger.Debug("Exited PrivacyPolicy");
            }
            catch (Exception er)
            {
                // Failures to start the process are only logged; the user sees no status message.
                Logger.Error(er);
            }
        }

        /// <summary>
        /// Exporting does nothing when no data is loaded. Otherwise the first four characters of FY
        /// choose the exporter: "2024" or later uses the newer routine, and "2023" or earlier uses
        /// the older one.
        /// </summary>
        private async void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            if (DataSource == null)
            {
                return;
            }
            if (Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
            {
                ExportToExcelFromFY20242025();
            }
            else
            {
                ExportToExcelUptoFY20232024();
            }
        }

        /// <summary>
        /// Builds and saves a complete GSTR-2B JSON file for the current GSTIN and FilingPeriod. It
        /// first checks the license, then the period, then the save location, and only then calls
        /// the API.
        /// </summary>
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            // For a session already marked as licensed, an invalid LicenseVersion stops here with
            // a renewal message in the status panel instead of a dialog.
            if (GstSession?.AlreadyLicenseUser ?? false)
            {
                if (!LicenseVersion)
                {
                    ProgressPanel.apiLastAction = $"Error : Your Renewal is due for F.Y.{FY}. Contact Example Vendor Co. - 000-0000000";
                    await Task.Delay(100);
                    return;
                }
            }
            // When LicenseVersion is false, only an empty LicenseYear or one containing "Demo"
            // blocks generation with a message box. Any other LicenseYear lets the flow continue.
            if (!LicenseVersion)
            {
                if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    MessageBox.Show("Your Free License Version Expired. Contact Example Vendor Co. 000-0000000");
                    return;
                }
            }
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            // Month "00" is rejected, so the file is always built for a single return period.
            if (Month == "00")
            {
                ProgressPanel.apiLastAction = "Select the Return Period. Not allowed for All month.";
                return;
            }
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new();
                SaveDialog.Filter = "GSTR-2B JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The suggested file name joins GSTIN, "_GSTR2B_" and FilingPeriod. The filter
                // adds the .json extension.
                SaveDialog.FileName = GSTIN + "_GSTR2B_" + FilingPeriod;
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }
                ProgressPanel.apiLastAction = "";
                // InProgress is set only after all checks pass. It is cleared after the outer
                // try/catch, so an exception in the request or merge still resets it.
                InProgress = true;
                ProgressPanel.progressText = "Requesting GSTR-2B Data...";

                // The first request passes an empty file-count argument along with the chosen
                // path. Its response tells whether the documents arrive paged, through data.fc.
                TxnRespWithObj<GSTR2BJson> txnResp = await GSTR2BAPI.GetAllDetails(GstSession, "Get GSTR-2B Data", GSTIN, FilingPeriod, "", true, SaveDialog.FileName);
                bool FileGenerateSuccess = true;
                // A successful outcome containing "TOKEN", compared case-insensitively, is left
                // without further action or message here.
                if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN"))
                {

                }
                else if (txnResp.IsSuccess)
                {
                    // The success message is shown only if this handler writes the merged file. A
                    // successful response that already has docdata, or has fc of zero or less,
                    // sets no message.
                    FileGenerateSuccess = false;
                    try
                    {
                        // The merge runs only when the first response has no docdata but reports
                        // fc above zero. That means the documents must be fetched page by page.
                        if (txnResp.RespObj != null && txnResp.RespObj.data != null
                            && txnResp.RespObj.data.docdata == null && txnResp.RespObj.data.fc > 0)
                        {
                            // Each category list starts empty so that pages can be appended in
                            // order.
                            txnResp.RespObj.data.docdata = new();
                            txnResp.RespObj.data.docdata.b2b = new();
                            txnResp.RespObj.data.docdata.b2ba = new();
                            txnResp.RespObj.data.docdata.cdnr = new();
                            txnResp.RespObj.data.docdata.cdnra = new();
                            txnResp.RespObj.data.docdata.impg = new();
                            txnResp.RespObj.data.docdata.impgsez = new();
                            txnResp.RespObj.data.docdata.isd = new();
                            txnResp.RespObj.data.docdata.isda = new();
                            // Pages are requested as "1" to fc in sequence. For example, fc = 3
                            // makes three requests, and page 1's items precede page 2's in every
                            // list.
                            for (int i = 1; i <= txnResp.RespObj.data.fc; i++)
                            {
                                ProgressPanel.progressText = $"Requesting GSTR-2B Data for DocData file count {i}...";
                                // Page requests pass LogUploadDownloadJson instead of the save
                                // path used by the first request.
                                TxnRespWithObj<GSTR2BJson> _txnResp = await GSTR2BAPI.GetAllDetails(GstSession, "Get GSTR-2B Data", GSTIN, FilingPeriod, i.ToString(), LogUploadDownloadJson);
                                // A page that fails or returns no docdata stops the merge, so no
                                // file is written and the error is logged.
                                if (!_txnResp.IsSuccess || _txnResp.RespObj?.data?.docdata == null)
                                {
                                    throw new Exception($"GSTR-2B Data for DocData file count {i} not received. {_txnResp.TxnOutcome}");
                                }
                                // The loop reaches here only when the page succeeded with docdata
                                // present. The category loops below then append each non-null list
                                // from the page to the combined response.
                                if (_txnResp.IsSuccess)
                                {
                                    if (_txnResp.RespObj != null && _txnResp.RespObj.data != null && _txnResp.RespObj.data.docdata != null)
                                    {
                                        if (_txnResp.RespObj.data.docdata.b2b != null)
                                        {
                                            foreach (B2BJson item in _txnResp.RespObj.data.docdata.b2b)
                                            {
                                                txnResp.RespObj.data.docdata.b2b.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.b2ba != null)
                                        {
                                            foreach (B2BAJson item in _txnResp.RespObj.data.docdata.b2ba)
                                            {
                                                txnResp.RespObj.data.docdata.b2ba.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.cdnr != null)
                                        {
                                            foreach (CDNRJson item in _txnResp.RespObj.data.docdata.cdnr)
                                            {
                                                txnResp.RespObj.data.docdata.cdnr.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.cdnra != null)
                                        {
                                            foreach (CDNRAJson item in _txnResp.RespObj.data.docdata.cdnra)
                                            {
                                                txnResp.RespObj.data.docdata.cdnra.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.impg != null)
                                        {
                                            foreach (ImpgJson item in _txnResp.RespObj.data.docdata.impg)
                                            {
                                                txnResp.RespObj.data.docdata.impg.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.impgsez != null)
                                        {
                                            foreach (ImpgsezJson item in _txnResp.RespObj.data.docdata.impgsez)
                                            {
                                                txnResp.RespObj.data.docdata.impgsez.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.isd != null)
                                        {
                                            foreach (IsdJson item in _txnResp.RespObj.data.docdata.isd)
                                            {
                                                txnResp.RespObj.data.docdata.isd.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.isda != null)
                                        {
                                            foreach (IsdaJson item in _txnResp.RespObj.data.docdata.isda)
                                            {
                                                txnResp.RespObj.data.docdata.isda.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.ecom != null)
                                        {
                                            foreach (EcomDataJsosn item in _txnResp.RespObj.data.docdata.ecom)
                                            {
                                                txnResp.RespObj.data.docdata.ecom.Add(item);
                                            }
                                        }
                                        if (_txnResp.RespObj.data.docdata.ecoma != null)
                                        {
                                            foreach (EcomaDataJsosn item in _txnResp.RespObj.data.docdata.ecoma)
                                            {
                                                txnResp.RespObj.data.docdata.ecoma.Add(item);
                                            }
                                        }
                                    }
                                }
                            }
                            // The whole first response is serialized with indented formatting and
                            // APITools.jsonSettings, now including the merged docdata.
                            // File.WriteAllText replaces any existing file at the chosen path.
                            string json = JsonConvert.SerializeObject(txnResp.RespObj, Formatting.Indented, APITools.jsonSettings);
                            File.WriteAllText(SaveDialog.FileName, json);
                            FileGenerateSuccess = true;
                        }
                    }
                    catch (Exception er)
                    {
                        // A page failure or write error lands here. FileGenerateSuccess stays
                        // false, so only the logged error is shown.
                        Logger.APIError(er, ProgressPanel);
                    }
                    if (FileGenerateSuccess)
                    {
                        ProgressPanel.apiLastAction = $"File Saved successfully at {SaveDialog.FileName}";
                    }
                }
                else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                {
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
                else
                {
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception er)
            {
                Logger.APIError(er, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Changing the selected tab rebinds the grids through AssignItemSourceToGrid, so the newly
        /// visible tab shows current data.
        /// </summary>
        private async void tabSupplierWiseItcRejMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        /// <summary>
        /// This handler has the same rebinding behaviour for the document-wise tab control.
        /// </summary>
        private async void tabDocumentWiseItcRrejMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        private void sfITCReversalSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {

        }
    }
}
