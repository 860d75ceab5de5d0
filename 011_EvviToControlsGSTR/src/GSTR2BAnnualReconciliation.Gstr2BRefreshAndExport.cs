/*
 * Loads the annual purchase register into this control's grids, refreshes GSTR-2B data on the
 * server, and writes grid rows to an Excel file. Both loaders call GetAnnualPurchaseRegisterAsync
 * with the shared _filter and rebuild ReconcileAnnualData, TotalCount and Row. Only
 * GetAnnualDataAsync keeps the list in _filteredData, which later empty or failed loads fall back
 * to. The refresh handler sends two Update_GSTR2B_Morethen12Month requests in sequence, keyed by
 * the year and month chosen on the main window. Both exporters import grid rows with headers into
 * a new workbook, replace code cells with display text from ListCodeItem, and reuse Row as the
 * sheet row counter.
 */
using GenerateUDIN.Enums;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.GSTR;
using EvviTo.Controls.GSTR.GSTR._3B;
using EvviTo.Controls.GSTR.Models;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using EvviTo.Core.Common;
using EvviTo.Core.Global;
using EvviTo.ExcelUtility.GSTR1;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {

        /// <summary>
        /// Loads the annual purchase register for _filter, resets the grid source, filter,
        /// TotalCount and Row, and clears IsBusy. Exceptions are only logged, and IsBusy is also
        /// cleared if the request or binding throws.
        /// </summary>
        private async Task GetAnnualDataAsync()
        {
            try
            {
                // GetAnnualPurchaseRegisterUpdate sends the same _filter, so both loaders fetch
                // the same selection.
                ApiResult result = await api.GSTR2B_ModuleRule.GetAnnualPurchaseRegisterAsync(_filter);
                if (result.IsSuccess)
                {
                    List<AnnualPurchaseRegisterInfo> _tempGstr = null;
                    if (result != null)
                        _tempGstr = result.Transaction as List<AnnualPurchaseRegisterInfo>;
                    if (_tempGstr.Count > 0)
                    {
                        // The list is kept in _filteredData so that a later empty or failed load,
                        // here or in GetAnnualPurchaseRegisterUpdate, rebinds the grid to this
                        // last non-empty list.
                        _filteredData = _tempGstr;
                        ReconcileAnnualData = new FilterCollection<AnnualPurchaseRegisterInfo>(_filteredData);
                        // The predicate is set again for the new collection, so the grid view
                        // shows only the rows for which BindFilters returns true.
                        Grid.View.Filter = new Predicate<object>(BindFilters);
                        TotalCount = ReconcileAnnualData.Count;
                        if (TotalCount > 0)
                        {
                            var row = ReconcileAnnualData[0] as AnnualPurchaseRegisterInfo;
                            // Row takes the RowId of the first record, so a list whose first item
                            // has RowId 7 sets Row to 7.
                            Row = row.RowId;
                        }

                    }
                    else
                    {
                        // The new collection wraps _filteredData from an earlier load, so the grid
                        // keeps those rows while TotalCount and Row are set to zero.
                        ReconcileAnnualData = null;
                        ReconcileAnnualData = new FilterCollection<AnnualPurchaseRegisterInfo>(_filteredData);
                        TotalCount = 0;
                        Row = 0;
                    }
                }
                else
                {
                    // A failed result is handled the same way as an empty list.
                    ReconcileAnnualData = null;
                    ReconcileAnnualData = new FilterCollection<AnnualPurchaseRegisterInfo>(_filteredData);
                    TotalCount = 0;
                    Row = 0;
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                var log = new CustomLogger();
                log.WriteLog(ex);
                IsBusy = false;
            }
        }


        /// <summary>
        /// Reloads the register like GetAnnualDataAsync, but as async void, so callers cannot await
        /// it and its exceptions are only logged here. It never sets _filteredData or IsBusy, and
        /// on an empty or failed load it leaves Row unchanged.
        /// </summary>
        private async void GetAnnualPurchaseRegisterUpdate()
        {
            try
            {
                ApiResult result = await api.GSTR2B_ModuleRule.GetAnnualPurchaseRegisterAsync(_filter);
                if (result.IsSuccess)
                {
                    List<AnnualPurchaseRegisterInfo> _tempGstr = null;
                    if (result != null)
                        _tempGstr = result.Transaction as List<AnnualPurchaseRegisterInfo>;
                    if (_tempGstr.Count > 0)
                    {
                        // The new list is bound directly and not stored in _filteredData, so a
                        // later empty reload falls back to the list from GetAnnualDataAsync, not
                        // to this one.
                        ReconcileAnnualData = new FilterCollection<AnnualPurchaseRegisterInfo>(_tempGstr);
                        Grid.View.Filter = new Predicate<object>(BindFilters);
                        TotalCount = ReconcileAnnualData.Count;
                        if (TotalCount > 0)
                        {
                            var row = ReconcileAnnualData[0] as AnnualPurchaseRegisterInfo;
                            Row = row.RowId;
                        }

                    }
                    else
                    {
                        ReconcileAnnualData = null;
                        ReconcileAnnualData = new FilterCollection<AnnualPurchaseRegisterInfo>(_filteredData);
                        TotalCount = 0;
                    }
                }
                else
                {
                    ReconcileAnnualData = null;
                    ReconcileAnnualData = new FilterCollection<AnnualPurchaseRegisterInfo>(_filteredData);
                    TotalCount = 0;
                }




            }
            catch (Exception ex)
            {
                var log = new CustomLogger();
                log.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sends the Cleared flow type for the filing year and month selected on the main window's
        /// outward summary control, with FilingPeriod sent as null. It reads WPF combo boxes, so it
        /// must run on the UI thread.
        /// </summary>
        private async Task ClearRegisterWithGstr2BAsync()
        {
            CommonFilterModel _commonFilterModel = new CommonFilterModel();
            _commonFilterModel.FilingYear = ((MainWindow)Application.Current.MainWindow).ucOutwardSummaryControl.cboFilingYear.Text;
            _commonFilterModel.SupplierFilingPeriod = ((MainWindow)Application.Current.MainWindow).ucOutwardSummaryControl.cboMonth.Text;
            _commonFilterModel.FilingPeriod = null;
            ApiResult result = await api.GSTR2B_ModuleRule.Update_GSTR2B_Morethen12Month(StringEnum.GetStringValue(StringEnum.ImportFlowTypeEnum.Cleared), _commonFilterModel);
        }

        /// <summary>
        /// Sends the same request as ClearRegisterWithGstr2BAsync with the BackPeriod flow type.
        /// The combo boxes are read again at call time, so a selection changed between the two
        /// awaited calls would send a different period.
        /// </summary>
        private async Task BackPeriodWithGstr2BAsync()
        {
            CommonFilterModel _commonFilterModel = new CommonFilterModel();
            _commonFilterModel.FilingYear = ((MainWindow)Application.Current.MainWindow).ucOutwardSummaryControl.cboFilingYear.Text;
            _commonFilterModel.SupplierFilingPeriod = ((MainWindow)Application.Current.MainWindow).ucOutwardSummaryControl.cboMonth.Text;
            _commonFilterModel.FilingPeriod = null;
            ApiResult result = await api.GSTR2B_ModuleRule.Update_GSTR2B_Morethen12Month(StringEnum.GetStringValue(StringEnum.ImportFlowTypeEnum.BackPeriod), _commonFilterModel);
        }

        /// <summary>
        /// The main window's progress loader stays visible for the whole refresh, and the finally
        /// block hides it whether the refresh succeeds or fails.
        /// </summary>
        private async void btnRefreshGSTR2B_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).ShowHide_ProgressLoader(true);
            try
            {
                // Cleared and BackPeriod run one after the other, each awaited before the next starts.
                // If either throws, the error is logged, the progress loader is hidden and the
                // buttons stay visible.
                await ClearRegisterWithGstr2BAsync();
                await BackPeriodWithGstr2BAsync();
                // The refresh button is hidden both here and on the shared Indicator_Back resource, so
                // it does not reappear on the other screen. If that resource is absent or of another
                // type, the cast yields null and the line below throws into the catch.
                Indicator_Back shipRunIndicatorColor = Application.Current.FindResource("Indicator_Back") as Indicator_Back;
                btnRefreshGSTR2B.Visibility = Visibility.Collapsed;
                shipRunIndicatorColor.RefreshGstr2BButton.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                var log = new CustomLogger();
                log.WriteLog(ex);
            }
            finally
            {
                ((MainWindow)Application.Current.MainWindow).ShowHide_ProgressLoader(false);
            }
        }
        /// <summary>
        /// Asks for a file name and, on OK, writes the rows of grdReconcileAnnual's
        /// WorkingCollection to a new workbook, saves it and opens it. If the dialog is cancelled,
        /// no workbook is created.
        /// </summary>
        private async void btnExportGstr2BAnnualXL_Click(object sender, RoutedEventArgs e)
        {
            Syncfusion.XlsIO.IWorksheet worksheet;
            Syncfusion.XlsIO.IWorkbooks workbooks;
            Syncfusion.XlsIO.IWorkbook workbook;
            string sFileName;
            string sTableName;
            var sd = new System.Windows.Forms.SaveFileDialog();
            // The dialog offers .xlsx and .xls, and the chosen name is passed to SaveAs unchanged.
            sd.Filter = "GSTR2B (.xlsx)|*.xlsx|Excel 97(.xls)|*.xls";

            if (sd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sFileName = sd.FileName;
                sTableName = "Sheet 1";

                // Each export creates a new workbook from the shared excelEngine field.
                workbooks = excelEngine.Excel.Workbooks;
                workbook = workbooks.Create();


                worksheet = workbook.Worksheets.Create(sTableName);
                // The cast requires ItemsSource to be a FilterCollection of
                // AnnualPurchaseRegisterInfo. ToList copies its WorkingCollection into a new list,
                // which fixes the rows for this export.
                List<AnnualPurchaseRegisterInfo> list = ((FilterCollection<AnnualPurchaseRegisterInfo>)grdReconcileAnnual.ItemsSource).WorkingCollection.ToList();

                // The final true writes property names as headers in row 1, starting at cell (1,
                // 1), so the records fill rows 2 through list.Count + 1.
                worksheet.ImportData(list, 1, 1, true);


                #region Work on Data

                // Row is the same field that GetAnnualDataAsync sets to the first record's RowId.
                // It is reset to 1 here and advanced once per item, so the labels land on rows
                // Row + 1 onward, starting at row 2, directly under the header.
                Row = 1;
                foreach (var item in list)
                {

                    // Substring(0, 2) picks the FilingPeriods code and Substring(2, 4) appends the
                    // next four characters, so FilingPeriod must hold at least six characters.
                    worksheet.Range[Row + 1, (int)Column.FilingPeriodId].Value = ListCodeItem.FilingPeriods.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Text + item.FilingPeriod.Substring(2, 4);
                    // Each lookup overwrites a raw code cell with its display text. FirstOrDefault
                    // returns null for a code missing from its list, and the cell text is then
                    // left empty.
                    worksheet.Range[Row + 1, (int)Column.DocumentTypeId].Value = ListCodeItem.D_DocTypes.FirstOrDefault(x => x.Code == item.DocumentType)?.Text;
                    worksheet.Range[Row + 1, (int)Column.TypeOfInwardSupplyId].Value = ListCodeItem.E_InwardSupplyTypes.FirstOrDefault(x => x.Code == item.TypeOfInwardSupply)?.Text;

                    // SupplierFilingPeriod is split the same way. Because of ?., an unknown code
                    // leaves only the four trailing characters, since concatenating null with a
                    // string returns that string.
                    worksheet.Range[Row + 1, (int)Column.SupplierFilingPeriodId].Value = ListCodeItem.FilingPeriods.FirstOrDefault(x => x.Code == item.SupplierFilingPeriod.Substring(0, 2))?.Text + item.SupplierFilingPeriod.Substring(2, 4);

                    worksheet.Range[Row + 1, (int)Column.ITCAvilabiltyId].Value = ListCodeItem.ITCAvailbilityCodes.FirstOrDefault(x => x.Code == item.ITCAvailability)?.Text;
                    worksheet.Range[Row + 1, (int)Column.ReasonId].Value = ListCodeItem.A_ECO_ITCNotAvails.FirstOrDefault(x => x.Code == item.ReasonItcUnavailability)?.Text;



                    Row++;
                }


                // After the loop, Row equals list.Count + 1, the last data row. For three items
                // the labels go on rows 2 to 4 and the border surrounds cell (4, 1). With an empty
                // list Row stays 1 and the border surrounds the first header cell.
                worksheet.Range[Row, 1].BorderAround();
                #endregion
                #region Adding Column Header And Formatting
                #region Header Row Formatting

                var currentWorksheet = workbook.ActiveSheet;

                int columnIndex = 0;
                // Each pass sets the same five widths, so one column in Grid gives the same result
                // as many. If Grid has no columns, no width is set.
                foreach (var column in Grid.Columns)
                {
                    columnIndex++;
                    currentWorksheet.SetColumnWidth(0, (int)Column.FilingPeriodId, 12);

                    currentWorksheet.SetColumnWidth(0, (int)Column.SellerGstinId, 18);

                    currentWorksheet.SetColumnWidth(0, (int)Column.DocumentNumber, 23);

                    currentWorksheet.SetColumnWidth(0, (int)Column.OriginalDocumentTypeId, 20);

                    currentWorksheet.SetColumnWidth(0, (int)Column.SplitOrConsolidatedBillDocumentId, 27);


                }
                currentWorksheet.Activate();
                #endregion Header Row Formatting
                #endregion Adding Column Header And Formatting

                //Saving the workbook to disk. 
                workbook.SaveAs(sFileName);
                // Opens the saved file with its associated application, after SaveAs has finished
                // writing it.
                System.Diagnostics.Process.Start(sFileName);
            }
            await Task.Delay(2);
        }
        /// <summary>
        /// Same export as btnExportGstr2BAnnualXL_Click, but taken from grdAmend. Widths are still
        /// repeated per column of Grid, and rows are counted in the shared Row field from 1.
        /// </summary>
        private async void  fnExportGstr2BAnnualXLAmendment()
        {
            Syncfusion.XlsIO.IWorksheet worksheet;
            Syncfusion.XlsIO.IWorkbooks workbooks;
            Syncfusion.XlsIO.IWorkbook workbook;
            string sFileName;
            string sTableName;
            var sd = new System.Windows.Forms.SaveFileDialog();
            sd.Filter = "GSTR2B (.xlsx)|*.xlsx|Excel 97(.xls)|*.xls";

            if (sd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sFileName = sd.FileName;
                sTableName = "Sheet 1";

                workbooks = excelEngine.Excel.Workbooks;
                workbook = workbooks.Create();


                worksheet = workbook.Worksheets.Create(sTableName);
                // If nothing is bound to grdAmend, ItemsSource is null and reading
                // WorkingCollection throws before any file is written.
                List<AnnualPurchaseRegisterInfo> list =((FilterCollection<AnnualPurchaseRegisterInfo>)grdAmend.ItemsSource).WorkingCollection.ToList();

                worksheet.ImportData(list, 1, 1, true);


                #region Work on Data

                // Row is overwritten here as well, so after an export it no longer holds the RowId
                // set by the loaders until one of them runs again.
                Row = 1;
                foreach (var item in list)
                {

                    // FilingPeriod must hold at least six characters: the first two select the
                    // period label and the next four are appended after it.
                    worksheet.Range[Row + 1, (int)Column.FilingPeriodId].Value = ListCodeItem.FilingPeriods.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Text + item.FilingPeriod.Substring(2, 4);
                    worksheet.Range[Row + 1, (int)Column.DocumentTypeId].Value = ListCodeItem.D_DocTypes.FirstOrDefault(x => x.Code == item.DocumentType)?.Text;
                    worksheet.Range[Row + 1, (int)Column.TypeOfInwardSupplyId].Value = ListCodeItem.E_InwardSupplyTypes.FirstOrDefault(x => x.Code == item.TypeOfInwardSupply)?.Text;

                    // With ?., an unknown supplier period code leaves only its four trailing
                    // characters in the cell.
                    worksheet.Range[Row + 1, (int)Column.SupplierFilingPeriodId].Value = ListCodeItem.FilingPeriods.FirstOrDefault(x => x.Code == item.SupplierFilingPeriod.Substring(0, 2))?.Text + item.SupplierFilingPeriod.Substring(2, 4);

                    worksheet.Range[Row + 1, (int)Column.ITCAvilabiltyId].Value = ListCodeItem.ITCAvailbilityCodes.FirstOrDefault(x => x.Code == item.ITCAvailability)?.Text;
                    worksheet.Range[Row + 1, (int)Column.ReasonId].Value = ListCodeItem.A_ECO_ITCNotAvails.FirstOrDefault(x => x.Code == item.ReasonItcUnavailability)?.Text;



                    Row++;
                }


                // As in the main export, the border surrounds the first cell of the last data row,
                // or the first header cell when the list is empty.
                worksheet.Range[Row, 1].BorderAround();
                #endregion
                #region Adding Column Header And Formatting
                #region Header Row Formatting

                var currentWorksheet = workbook.ActiveSheet;

                int columnIndex = 0;
                foreach (var column in Grid.Columns)
                {
                    columnIndex++;
                    currentWorksheet.SetColumnWidth(0, (int)Column.FilingPeriodId, 12);

                    currentWorksheet.SetColumnWidth(0, (int)Column.SellerGstinId, 18);

                    currentWorksheet.SetColumnWidth(0, (int)Column.DocumentNumber, 23);

                    currentWorksheet.SetColumnWidth(0, (int)Column.OriginalDocumentTypeId, 20);

                    currentWorksheet.SetColumnWidth(0, (int)Column.SplitOrConsolidatedBillDocumentId, 27);


                }
                currentWorksheet.Activate();
                #endregion Header Row Formatting
                #endregion Adding Column Header And Formatting

                //Saving the workbook to disk. 
                workbook.SaveAs(sFileName);
               
                // Opens the saved workbook with the application associated with its extension.
                System.Diagnostics.Process.Start(sFileName);
            }
            await Task.Delay(2);
        }

    }
}
