/*
 * Loads the GSTR2X return record and its return-status rows for the current taxpayer and filing
 * period, prepares the loaded data for display, and handles the upload control's grid, selector
 * and button events. LoadGSTR2XData finds or creates the stored return keyed by client, period and
 * view mode, assigns it to DataSource, then fills trade names from the GSTIN master list and bolds
 * the tabs whose schedules hold data. LoadReturnStatusData separately fills
 * DataSourceReturnStatus, and the check-status button queries each unconfirmed status row before
 * raising events around saving them. The loaders share the InProgress flag and do no loading when
 * Month is "00".
 */
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2XUpload.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        /// <summary>
        /// On the Delete key, clears the focused column's value on the selected row, then runs the
        /// end-edit handler that matches the row's type, so a deletion is handled the same way as a
        /// finished edit of that cell.
        /// </summary>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid dataGrid = (SfDataGrid)sender;
                    // In cell selection mode the row comes from the first selected cell, otherwise
                    // from the first selected item; with nothing selected the [0] index throws and
                    // the catch below logs it.
                    var rowData = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? dataGrid.GetSelectedCells()[0].RowData : dataGrid.SelectedItems[0];
                    // Only a non-null value is set to null, so deleting an already empty cell
                    // skips the setter but still runs the end-edit handler.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(rowData, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string propertyName = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(rowData, null, propertyName);
                    }
                    // Dispatch is by the runtime type name of the current item; a row type with
                    // any other name gets the clearing but no follow-up handler, and each handler
                    // receives null event args.
                    switch (dataGrid.CurrentItem.GetType().Name)
                    {
                        case "TDS":
                            CurrentCellEndEditTDSEvent(sender, null);
                            break;
                        case "TDSA":
                            CurrentCellEndEditTDSAEvent(sender, null);
                            break;
                        case "TCS":
                            CurrentCellEndEditTCSEvent(sender, null);
                            break;
                        case "TCSA":
                            CurrentCellEndEditTCSAEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Loads the GSTR2X Data
        /// </summary>
        public async Task LoadGSTR2XData()
        {
            try
            {
                // This early return leaves the method before the final InProgress reset, so the
                // flag keeps whatever value it had.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;

                // The license version is rechecked against the license year and FY on every load,
                // before any data is read.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);

                if (Month != "00")
                {
                    Logger.Debug("Entered LoadGSTR2XData");
                    InProgress = true;

                    ProgressPanel.progressText = "Loading...";

                    // The short delay yields so the progress text can be shown before the database
                    // query starts.
                    await Task.Delay(100);

                    // The stored return is identified by client, filing period and view mode
                    // together; the first match is used.
                    var dsGstr2xExists = await DatabaseContext.dbGstr2x.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);
                    if (dsGstr2xExists != null)
                    {
                        Gstr2xId = dsGstr2xExists.Gstr2xId;
                        ProgressPanel.dbLastAction = "GSTR2X Loaded for " + FilingPeriod;
                    }
                    else
                    {
                        // With no stored return, a new one is created and saved at once so the
                        // database assigns Gstr2xId before it is copied to the control.
                        dsGstr2xExists = DatabaseContext.dbGstr2x.Create();
                        dsGstr2xExists.ClientId = TaxPayerID;
                        dsGstr2xExists.FilingPeriod = FilingPeriod;
                        dsGstr2xExists.GSTIN = GSTIN;
                        dsGstr2xExists.ViewMode = ViewMode;
                        DatabaseContext.dbGstr2x.Add(dsGstr2xExists);

                        await DatabaseContext.SaveChangesAsync();
                        Gstr2xId = dsGstr2xExists.Gstr2xId;
                        ProgressPanel.dbLastAction = "Gstr2X Loaded for " + FilingPeriod;
                    }
                    // GSTIN is set on existing records too, so the bound record carries the
                    // control's current GSTIN; this change is not saved here.
                    dsGstr2xExists.GSTIN = GSTIN;
                    DataSource = dsGstr2xExists;

                    // Trade names must be filled after DataSource is set, because LoadTradeName
                    // reads the schedules from DataSource.
                    await LoadTradeName(this);

                    MarkSchedulesWithData(DataSource);

                    LoadReturnAckNo?.Invoke(null, null);
                    InProgress = true;
                    // Grouping is cleared on all four schedule grids, so any grouping applied
                    // earlier is removed for the newly loaded data.
                    sfTds.GroupColumnDescriptions.Clear();
                    sfTdsa.GroupColumnDescriptions.Clear();
                    sfTcs.GroupColumnDescriptions.Clear();
                    sfTcsa.GroupColumnDescriptions.Clear();

                    // Any failure while resetting tab colours is ignored here, so it does not
                    // reach the outer handler or mark the load as failed.
                    try
                    {
                        TabTDS.Foreground = Brushes.Black;
                        TabTDSA.Foreground = Brushes.Black;
                        TabTCS.Foreground = Brushes.Black;
                        TabTCSA.Foreground = Brushes.Black;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through the progress panel; InProgress is still cleared
                // after this.
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// For each saved row (Id above zero) with a counterparty GSTIN in Ctin, looks up the
        /// master-list entry for the same taxpayer and GSTIN and sets TradeName to its TraderName,
        /// or to LegalName when TraderName is null or empty. For example, TraderName "" and
        /// LegalName "A Ltd" give "A Ltd". Rows with no match keep their existing TradeName, and
        /// without a SearchTaxPayerDBContext nothing changes. The four schedules repeat the same
        /// logic, each lookup being a separate synchronous query.
        /// </summary>
        private static async Task LoadTradeName(GSTR2XUpload gstr2xupload)
        {
            try
            {
                await Task.Delay(10);
                MasterContext TaxPayerDBContextList = null;
                if (gstr2xupload.SearchTaxPayerDBContext != null)
                    TaxPayerDBContextList = gstr2xupload.SearchTaxPayerDBContext;

                if (gstr2xupload.DataSource.TDS != null)
                    foreach (Gstr2x.TdsCreditReceived item in gstr2xupload.DataSource.TDS)
                    {
                        if (item.Id > 0 && TaxPayerDBContextList != null && !string.IsNullOrEmpty(item.Ctin))
                        {
                            var TradeMasterList = TaxPayerDBContextList.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr2xupload.TaxPayerID && x.GSTIN == item.Ctin);
                            if (TradeMasterList != null)
                            {
                                // A null or empty TraderName falls back to LegalName, and a null
                                // LegalName gives an empty string.
                                if (!string.IsNullOrEmpty(TradeMasterList?.TraderName ?? ""))
                                {
                                    item.TradeName = TradeMasterList?.TraderName ?? "";
                                }
                                else
                                {
                                    item.TradeName = TradeMasterList?.LegalName ?? "";
                                }
                            }
                        }
                    }


                if (gstr2xupload.DataSource.TDSA != null)
                    foreach (Gstr2x.TdsaCreditReceived item in gstr2xupload.DataSource.TDSA)
                    {
                        if (item.Id > 0 && TaxPayerDBContextList != null && !string.IsNullOrEmpty(item.Ctin))
                        {
                            var TradeMasterList = TaxPayerDBContextList.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr2xupload.TaxPayerID && x.GSTIN == item.Ctin);
                            if (TradeMasterList != null)
                            {
                                if (!string.IsNullOrEmpty(TradeMasterList?.TraderName ?? ""))
                                {
                                    item.TradeName = TradeMasterList?.TraderName ?? "";
                                }
                                else
                                {
                                    item.TradeName = TradeMasterList?.LegalName ?? "";
                                }
                            }
                        }
                    }

                if (gstr2xupload.DataSource.TCS != null)
                    foreach (Gstr2x.TcsCreditReceived item in gstr2xupload.DataSource.TCS)
                    {
                        if (item.Id > 0 && TaxPayerDBContextList != null && !string.IsNullOrEmpty(item.Ctin))
                        {
                            var TradeMasterList = TaxPayerDBContextList.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr2xupload.TaxPayerID && x.GSTIN == item.Ctin);
                            if (TradeMasterList != null)
                            {
                                if (!string.IsNullOrEmpty(TradeMasterList?.TraderName ?? ""))
                                {
                                    item.TradeName = TradeMasterList?.TraderName ?? "";
                                }
                                else
                                {
                                    item.TradeName = TradeMasterList?.LegalName ?? "";
                                }
                            }
                        }
                    }

                if (gstr2xupload.DataSource.TCSA != null)
                    foreach (Gstr2x.TcsaCreditReceived item in gstr2xupload.DataSource.TCSA)
                    {
                        if (item.Id > 0 && TaxPayerDBContextList != null && !string.IsNullOrEmpty(item.Ctin))
                        {
                            var TradeMasterList = TaxPayerDBContextList.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr2xupload.TaxPayerID && x.GSTIN == item.Ctin);
                            if (TradeMasterList != null)
                            {
                                if (!string.IsNullOrEmpty(TradeMasterList?.TraderName ?? ""))
                                {
                                    item.TradeName = TradeMasterList?.TraderName ?? "";
                                }
                                else
                                {
                                    item.TradeName = TradeMasterList?.LegalName ?? "";
                                }
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Resets all five tab headers to regular weight, then bolds each tab whose collection has
        /// at least one row passing that schedule's data test; a null return or a null collection
        /// leaves the tab regular.
        /// </summary>
        private void MarkSchedulesWithData(Gstr2x dsGSTR2X)
        {
            try
            {
                TabTDS.FontWeight = FontWeights.Regular;
                TabTDSA.FontWeight = FontWeights.Regular;
                TabTCS.FontWeight = FontWeights.Regular;
                TabTCSA.FontWeight = FontWeights.Regular;
                TabGSTNSummary.FontWeight = FontWeights.Regular;

                // A TDS row counts as data if Ctin is set, the deducted amount or CGST or SGST is
                // above zero, or IgstAmount is non-null; a row whose only value is an IgstAmount
                // of zero still bolds the tab.
                if (dsGSTR2X != null && (dsGSTR2X.TDS?.Where(x => x.Ctin != null || x.AmountDedctedByDeductor > 0 || x.IgstAmount != null || x.CgstAmount > 0 || x.SgstAmount > 0).Count() ?? 0) > 0)
                {
                    TabTDS.FontWeight = FontWeights.Bold;
                    sfTds.FontWeight = FontWeights.Regular;
                }


                // The TDSA test differs from TDS: the deducted amount only needs to be non-null,
                // while IGST must be above zero.
                if (dsGSTR2X != null && (dsGSTR2X.TDSA?.Where(x => x.Ctin != null || x.AmountDeductedByDeductor != null || x.IgstAmount > 0 || x.CgstAmount > 0 || x.SgstAmount > 0).Count() ?? 0) > 0)
                {
                    TabTDSA.FontWeight = FontWeights.Bold;
                    sfTdsa.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR2X != null && (dsGSTR2X.TCS?.Where(x => x.Ctin != null || x.GrossValueOfSuppliesMade > 0 || x.GrossValueOfSuppliesReturn > 0 || x.GrossValueofSuppliesMadeToUnRegisterReceiver > 0 || x.GrossValueSuppliesReturnedByUnRegisterReceiver > 0).Count() ?? 0) > 0)
                {
                    TabTCS.FontWeight = FontWeights.Bold;
                    sfTcs.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR2X != null && (dsGSTR2X.TCSA?.Where(x => x.Ctin != null || x.GrossValueOfSuppliesMade > 0 || x.GrossValueSuppliesReturn > 0 || x.GrossValueOfSuppliesMadeToUnRegisterReceiver > 0 || x.GrossValueOfSuppliesReturnedFromUnRegisterReceiver > 0).Count() ?? 0) > 0)
                {
                    TabTCSA.FontWeight = FontWeights.Bold;
                    sfTcsa.FontWeight = FontWeights.Regular;
                }

                // Summary rows count only when they carry a GSTIN.
                if (dsGSTR2X != null && (dsGSTR2X.Gstr2xSummary?.Where(x => x.GSTIN != null).Count() ?? 0) > 0)
                {
                    TabGSTNSummary.FontWeight = FontWeights.Bold;
                    sfDownloadedSummary.FontWeight = FontWeights.Regular;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Replaces DataSourceReturnStatus with the GSTR2X status rows stored for this client and
        /// filing period; InProgress is cleared at the end unless the early return below is taken.
        /// </summary>
        public async Task LoadReturnStatusData()
        {
            try
            {
                if (Month != "00")
                {
                    if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                        return;

                    Logger.Debug("Entered LoadReturnStatusData");
                    // FilingPeriod is read as two month digits followed by four year digits; a
                    // value starting "04" gives month 4, and the label is that month's abbreviated
                    // name, a hyphen, then the four digits. A month outside 1 to 13 makes
                    // GetAbbreviatedMonthName throw, which the catch logs.
                    int index = Convert.ToInt16(FilingPeriod.Substring(0, 2));
                    var MonthName = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(index) + "-" + FilingPeriod.Substring(2, 4);

                    ProgressPanel.progressText = "Loading .. " + MonthName;

                    InProgress = true;

                    // Lazy loading is enabled so related data on the status rows can be loaded
                    // when it is first accessed.
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                    // The collection is replaced with an empty one before the query, so a failed
                    // query leaves an empty list rather than the previous period's rows.
                    DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();

                    var dsReturnStatus = new ObservableCollection<ReturnStatusModel>(await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR2X").ToListAsync());
                    if (dsReturnStatus != null)
                        DataSourceReturnStatus = dsReturnStatus;

                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited LoadReturnStatusData");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// With no license year or a demo license, an FY whose starting year is before the previous
        /// FY's starting year is rejected: a message is shown, FY is reset to the current FY,
        /// FYChanged is raised and the method returns. In every other case, including a parse
        /// failure that the catch absorbs, FYChanged is raised once at the end.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(FY))
                {
                    if (string.IsNullOrEmpty(LicenseYear) || (LicenseYear?.ToUpper()?.Contains("DEMO") ?? false))
                    {
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                        {
                            MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Northwind Softworks at 000-0000000");
                            FY = Shared.GetCurrFY();
                            FYChanged?.Invoke(sender, e);

                            return;
                        }
                    }
                }
            }
            catch
            {
            }

            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Each time a grid gets a new items source, its ActionFlag column is shown or hidden
        /// according to HideTaxPayerAction.
        /// </summary>
        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
            try
            {
                var gridMetaData = ((SfDataGrid)sender).Columns["ActionFlag"];
                gridMetaData.IsHidden = HideTaxPayerAction;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Queries the status of each row not yet confirmed (CheckedFlag not 1), then raises
        /// CheckReturnStatusCompleted, SaveReturnStatusDataBegin, saves, and raises
        /// SaveReturnStatusDataCompleted, in that order. An exception stops the loop, leaves the
        /// remaining rows unchanged and skips the save and its events.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        TxnRespWithObj<ReturnStatusModel> TxnResult = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        // The panel shows the outcome of the latest request, so after the loop it
                        // holds the last row's result.
                        ProgressPanel.apiLastAction = TxnResult.TxnOutcome;
                        if (TxnResult.IsSuccess)
                        {
                            if (TxnResult.RespObj != null)
                            {
                                // A status code starting with "P" marks the row confirmed, so
                                // later clicks skip it; other codes still update the row but leave
                                // it to be queried again.
                                if (TxnResult.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                RetStatus.StatusCode = TxnResult?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = TxnResult?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = TxnResult?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = TxnResult.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed request resets the flag to 0, so the row is queried again
                            // on the next click.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }
                CheckReturnStatusCompleted?.Invoke(this, null);

                SaveReturnStatusDataBegin?.Invoke(null, null);

                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }
    }
}
