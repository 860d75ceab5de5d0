/*
 * Loads, saves and refreshes a GSTR2 control's header record, return record and return-status rows
 * for the current client and filing period, and handles the related UI events. btnLoad_Click runs
 * LoadGSTR2Data, which finds or creates the header, prepares the grids and tabs and starts
 * LoadGSTR2FileData; it then runs LoadReturnStatusData and, in the corporate version, the token
 * load. btnCheckReturnStatus_Click queries the API through GetReturnStatusDataAsync for each
 * status row not yet flagged, copies the results back into DataSourceReturnStatus and then calls
 * SaveReturnStatusData to replace the stored rows in one transaction. Every method reads the
 * shared TaxPayerID, FilingPeriod and ViewMode, and reports through InProgress and ProgressPanel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using EvviTo.Core;
using EvviTo.API;
using GSTR1JSON = EvviTo.JsonModels.Gstr1Json;
using EvviTo.JsonModels;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls;
using Microsoft.CSharp;
using Syncfusion.Windows.Controls;
using Syncfusion.XlsIO;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Threading;
using Newtonsoft.Json;
using EvviTo.Controls.Common;
using System.Windows.Controls.Primitives;

namespace EvviTo.Controls.GSTR
{
  public partial class GSTR2Upload : ApiUCBase
  {
    #region Methods
    /// <summary>
    /// Writes DataSourceReturnStatus, and in the corporate version DataSourceTokenDetails, to the
    /// database. Exceptions are logged by Logger.DBError and not rethrown, so callers such as
    /// btnCheckReturnStatus_Click still raise their Completed events after a failed save.
    /// </summary>
    public async Task SaveReturnStatusData()
    {
      // Declared outside the try so that the Dispose after the catch can reach it; it stays null
      // if BeginTransaction throws, which is why that Dispose uses ?.
      DbContextTransaction tx = null;
      try
      {
        Logger.Debug("Entered SaveReturnStatusData");
        ProgressPanel.progressText = "Saving to Local...";
        InProgress = true;
        tx = DatabaseReturnStatusContext.Database.BeginTransaction();

        // Every GSTR2 status row for this client and period is removed and saved before the
        // in-memory list is re-added, all in one transaction committed at the end. This way the
        // table ends up holding exactly DataSourceReturnStatus, and an empty list leaves no rows.
        var dtres = DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR2").ToList();
        if (dtres != null)
        {
          DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(dtres);
          await DatabaseReturnStatusContext.SaveChangesAsync();
        }
        foreach (ReturnStatusModel RetS in DataSourceReturnStatus)
        {
          // Each status row is added together with its error details and saved one row at a time.
          // A failure part-way rolls back the transaction, so the deleted rows are kept.
          DatabaseReturnStatusContext.dbReturnStatusDetail.Add(RetS);
          if (RetS.ReturnStatusErrorDetails != null)
              {
              foreach (ReturnStatusModel.ReturnStatusErrorDetail ErrD in RetS.ReturnStatusErrorDetails)
              {
                DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(ErrD);
              }
          }
          await DatabaseReturnStatusContext.SaveChangesAsync();
        }
        await DatabaseReturnStatusContext.SaveChangesAsync();

        if (IsCorporateVersion)
        {

          // Only tokens dated within the last two days are deleted before the in-memory tokens are
          // re-added. If this runs on the 10th at 15:00, the cutoff is the 8th at 15:00: a token
          // from the 8th at 16:00 is removed, and one from the 8th at 14:00 is kept.
          var datMinus2Days = DateTime.Now.AddDays(-2);
          var dr = await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR2" && s.TokenDate >= datMinus2Days).ToListAsync();

          var tokenlist = new ObservableCollection<DownloadTokenDetailModel>(dr);
          if (tokenlist != null)
          {
            DatabaseReturnStatusContext.dbDownloadTokenDetail.RemoveRange(tokenlist);
            await DatabaseReturnStatusContext.SaveChangesAsync();
          }
          // Tokens are added and saved one at a time inside the same transaction as the status
          // rows, so a failure here also undoes the status replacement.
          foreach (DownloadTokenDetailModel DownToken in DataSourceTokenDetails)
          {
            DatabaseReturnStatusContext.dbDownloadTokenDetail.Add(DownToken);
            await DatabaseReturnStatusContext.SaveChangesAsync();
          }
          await DatabaseReturnStatusContext.SaveChangesAsync();
        }
        // Reached only if both the status section and the token section succeed; IsFormDataChanged
        // is cleared only on that path.
        tx.Commit();
        IsFormDataChanged = false;
        ProgressPanel.dbLastAction = "GSTR2 Saved Return Status Data to Database.";
        Logger.Debug("Exited SaveReturnStatusData");
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      // An EF transaction that is disposed without Commit is rolled back, so on any exception the
      // deleted rows come back.
      tx?.Dispose();
      InProgress = false;
    }
    /// <summary>
    /// Finds the GSTR2 header for the client, period and view mode, or creates and saves one, then
    /// resets the tabs and grids for the new period. A Month of "00" skips all of this. The early
    /// return for a missing context, period or view mode happens before InProgress is set.
    /// </summary>
    public async Task LoadGSTR2Data()
    {
      try
      {
        // Cleared first so that a period with no stored download date shows an empty value instead
        // of the previous period's date.
        strGstr2ADownloadDate = "";
        if (Month != "00")
        {
          if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
            return;

          Logger.Debug("Entered LoadGSTR2Data");
          ProgressPanel.progressText = "Loading...";
          InProgress = true;


          //Load GSTR2 Data from database
          var dh = await DatabaseContext.dbGstr2.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);
          if (dh != null)
          {
            Gstr2ID = dh.Gstr2Id;

            if (dh.Gstr2ADownloadDate != null)
              strGstr2ADownloadDate = ((DateTime)dh.Gstr2ADownloadDate).ToString("dd/MM/yyyy hh:mm:ss tt");
            ProgressPanel.dbLastAction = "GSTR2 Loaded for " + FilingPeriod;
          }
          else
          {
            // A new header is created and added, RemoveBlankRows is awaited, and only then are the
            // changes saved. Gstr2ID is read after the save.
            dh = DatabaseContext.dbGstr2.Create();
            dh.ClientId = TaxPayerID;
            dh.FilingPeriod = FilingPeriod;
            dh.GSTIN = GSTIN;
            dh.ViewMode = ViewMode;
            DatabaseContext.dbGstr2.Add(dh);
            await RemoveBlankRows();
            await DatabaseContext.SaveChangesAsync();
            Gstr2ID = dh.Gstr2Id;
            ProgressPanel.dbLastAction = "GSTR2 Created for " + FilingPeriod;
          }

          // Reassigned for existing headers as well, so the record bound to the UI always carries
          // the current GSTIN.
          dh.GSTIN = GSTIN;
          DataSource = dh;

          await LoadTotal(this);

          // In the "Auto Filled Data" view no blank entry rows are added; every other view gets
          // them from AddBlankRows.
          if (DataSource.ViewMode != "Auto Filled Data")
          {
            await AddBlankRows(this);
          }

          // Every tab header is reset to black and grid grouping is cleared on each load, so
          // colouring or grouping set for an earlier period is dropped.
          tabB2B.Foreground = Brushes.Black;
          tabB2BA.Foreground = Brushes.Black;
          tabECOM.Foreground = Brushes.Black;
          tabECOMA.Foreground = Brushes.Black;
          tabB2BUR.Foreground = Brushes.Black;

          tabIMPG.Foreground = Brushes.Black;
          tabIMPS.Foreground = Brushes.Black;
          tabCDN.Foreground = Brushes.Black;
          tabCDNA.Foreground = Brushes.Black;
          tabCDNUR.Foreground = Brushes.Black;
          tabNil.Foreground = Brushes.Black;
          tabAdvTaxPaid.Foreground = Brushes.Black;
          tabAdvAdjust.Foreground = Brushes.Black;
          tabITCRevrsl.Foreground = Brushes.Black;
          tabHSN.Foreground = Brushes.Black;

          sfb2binv.GroupColumnDescriptions.Clear();
          sfecominv.GroupColumnDescriptions.Clear();
          sfecomainv.GroupColumnDescriptions.Clear();
          sfb2burinv.GroupColumnDescriptions.Clear();
          sfimpg.GroupColumnDescriptions.Clear();
          sfimps.GroupColumnDescriptions.Clear();
          sfcdn.GroupColumnDescriptions.Clear();
          sfcdnur.GroupColumnDescriptions.Clear();
          sfnil.GroupColumnDescriptions.Clear();
          sftxi.GroupColumnDescriptions.Clear();
          sftaxpaid.GroupColumnDescriptions.Clear();

          sfhsn.GroupColumnDescriptions.Clear();

          // LoadGSTR2FileData is async void and is not awaited. It returns at its first incomplete
          // await, so the steps below can run before the return record has been loaded.
          LoadGSTR2FileData();
          LoadGSTR2AckNo?.Invoke(null, null);
          try
          {
            // The extra schedule tabs are shown only when FY is exactly "2017-2018" or
            // "2018-2019"; any other FY string, including empty, collapses them. Exceptions from
            // these setters are swallowed.
            if (FY != "2017-2018" && FY != "2018-2019")
            {
              tabB2BUR.Visibility = Visibility.Collapsed;
              tabIMPG.Visibility = Visibility.Collapsed;
              tabIMPS.Visibility = Visibility.Collapsed;
              tabCDNUR.Visibility = Visibility.Collapsed;
              tabNil.Visibility = Visibility.Collapsed;
              tabAdvTaxPaid.Visibility = Visibility.Collapsed;
              tabAdvAdjust.Visibility = Visibility.Collapsed;
              tabITCRevrsl.Visibility = Visibility.Collapsed;
              tabHSN.Visibility = Visibility.Collapsed;
              tabGSTNSummary.Visibility = Visibility.Collapsed;
              tabValidation.Visibility = Visibility.Collapsed;
            }
            else
            {
              tabB2BUR.Visibility = Visibility.Visible;
              tabIMPG.Visibility = Visibility.Visible;
              tabIMPS.Visibility = Visibility.Visible;
              tabCDNUR.Visibility = Visibility.Visible;
              tabNil.Visibility = Visibility.Visible;
              tabAdvTaxPaid.Visibility = Visibility.Visible;
              tabAdvAdjust.Visibility = Visibility.Visible;
              tabITCRevrsl.Visibility = Visibility.Visible;
              tabHSN.Visibility = Visibility.Visible;
              tabGSTNSummary.Visibility = Visibility.Visible;
              tabValidation.Visibility = Visibility.Visible;
            }
          }
          catch
          {

          }

        }
        Logger.Debug("Exited LoadGSTR2Data");
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      InProgress = false;
    }
    /// <summary>
    /// Finds the GSTR2 return record for the client and period, or creates and saves one. Unlike
    /// the header lookup, view mode is not part of the match. The result sets Gstr2RetId,
    /// SummaryAsOnDate and GStr2ReturnDataSource.
    /// </summary>
    public async void LoadGSTR2FileData()
    {
      try
      {
        if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod))
          return;

        Logger.Debug("Entered LoadGSTR2FileData");

        // Builds a label such as "Apr-2018" from Month "04" and a FilingPeriod like "042018" under
        // an English culture; Substring(2, 4) requires at least six characters. A Month of "00"
        // gives 0, which GetAbbreviatedMonthName rejects with an exception that the catch logs.
        var strMonth = (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(Month)) + "-" + FilingPeriod.Substring(2, 4));
        ProgressPanel.progressText = "Loading.." + strMonth;
        InProgress = true;

        // With lazy loading on, navigation properties of the loaded record are fetched when they
        // are first accessed.
        DatabaseContext.Configuration.LazyLoadingEnabled = true;
        var dh = DatabaseContext.dbGstr2Return.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod).FirstOrDefault();
        if (dh != null)
        {
          Gstr2RetId = dh.Gstr2RetId;
          if (dh.SummaryAsOnDate != null)
          {
            // 24-hour format, e.g. "05-03-2018 14:30", unlike the 12-hour header download date.
            SummaryAsOnDate = dh.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");
          }
        }
        else
        {
          dh = DatabaseContext.dbGstr2Return.Create();
          dh.ClientId = TaxPayerID;
          dh.FilingPeriod = FilingPeriod;
          DatabaseContext.dbGstr2Return.Add(dh);
          await RemoveBlankRows();
          await DatabaseContext.SaveChangesAsync();
          Gstr2RetId = dh.Gstr2RetId;
        }
        GStr2ReturnDataSource = dh;
        ProgressPanel.progressText = "";
        Logger.Debug("Exited LoadGSTR2FileData");
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      InProgress = false;
    }
    /// <summary>
    /// Replaces DataSourceReturnStatus with the stored GSTR2 status rows for the client and period.
    /// A Month of "00" leaves the current list untouched.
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
          var strMonth = (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(Month)) + "-" + FilingPeriod.Substring(2, 4));
          ProgressPanel.progressText = "Loading .. " + strMonth;
          InProgress = true;

          DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
          // Set to an empty collection before the query, so that if the query throws, the previous
          // period's rows are no longer shown.
          DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
          var dch = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR2").ToListAsync();
          var lstdch = new ObservableCollection<ReturnStatusModel>(dch);
          if (lstdch != null)
          {
            DataSourceReturnStatus = lstdch;
          }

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

    #region Events
    /// <summary>
    /// In the demo or unlicensed state (LicenseYear empty or containing DEMO in any case), years
    /// before the previous FY are refused and FY is reset to the current FY. FYChanged is raised on
    /// every path, including after a parse error is swallowed.
    /// </summary>
    private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        if (!string.IsNullOrEmpty(FY) && (string.IsNullOrEmpty(LicenseYear) || LicenseYear?.ToUpper()?.Contains("DEMO") == true))
        {
          // Compares starting years only. If GetPrevFY returns "2017-2018", selecting "2016-2017"
          // gives 2016 < 2017 and is refused, while "2017-2018" is allowed.
          if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
          {
            MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Example Software Services at 000-0000000");
            FY = Shared.GetCurrFY();
            FYChanged?.Invoke(sender, e);
            return;
          }
        }
      }
      catch
      {
      }

      FYChanged?.Invoke(sender, e);
    }
    /// <summary>
    /// Shared handler that applies HideTaxPayerAction to the ActionFlag column whenever a grid gets
    /// a non-null source. Any exception, such as a sender that is not an SfDataGrid, is logged.
    /// </summary>
    private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
    {

      try
      {
        SfDataGrid tg = (SfDataGrid)sender;
        if (tg.ItemsSource != null)
        {
          tg.Columns["ActionFlag"].IsHidden = HideTaxPayerAction;
        }
      }
      catch(Exception ex)
      {
        Logger.Error(ex);
      }

    }
    /// <summary>
    /// Runs the loads in order (header, status rows, then tokens in the corporate version), raising
    /// begin and completed events around the first two. The load methods log their own errors, so
    /// the completed events still fire.
    /// </summary>
    private async void btnLoad_Click(object sender, RoutedEventArgs e)
    {
      ProgressPanel.apiLastAction = "";
      ProgressPanel.dbLastAction = "";
      try
      {
        LoadDataBegin?.Invoke(this, null);
        await LoadGSTR2Data();
        LoadDataCompleted?.Invoke(this, null);
        LoadReturnStatusDataBegin?.Invoke(this, null);
        await LoadReturnStatusData();
        LoadReturnStatusDataCompleted?.Invoke(this, null);
        if (IsCorporateVersion)
          await LoadTokenDetailsData();

      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }

    }

    /// <summary>
    /// Checks every status row whose CheckedFlag is not 1, then always saves the list. A row
    /// becomes 1 once its status code starts with "P", so later checks skip it; a failed call
    /// resets the row to 0 so it is retried.
    /// </summary>
    private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
    {
      ProgressPanel.apiLastAction = "";
      ProgressPanel.dbLastAction = "";
      InProgress = true;
      try
      {
        if (DataSourceReturnStatus != null)
        {
          foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus.Where(x => x.CheckedFlag != 1))
          {
            TxnRespWithObj<ReturnStatusModel> dispres = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
            ProgressPanel.apiLastAction = dispres.TxnOutcome;
            if (dispres.IsSuccess == true)
            {

              if (dispres.RespObj != null)
              {
                // The code compared here has already been combined with its list name by
                // GetReturnStatusDataAsync, so only its first letter decides the flag.
                if (dispres.RespObj.StatusCode.ToString().StartsWith("P"))
                  RetStatus.CheckedFlag = 1;

                RetStatus.StatusCode = dispres?.RespObj?.StatusCode ?? "";
                RetStatus.Remark = dispres?.RespObj?.Remark ?? "";
                RetStatus.AcknowledgementNo = dispres?.RespObj?.AcknowledgementNo ?? "";
                // The error details come from the newly built response model and replace whatever
                // the row held before.
                RetStatus.ReturnStatusErrorDetails = dispres.RespObj.ReturnStatusErrorDetails;
              }
            }
            else
            {
              RetStatus.CheckedFlag = 0;
            }
          }

        }
        CheckReturnStatusCompleted?.Invoke(this, null);
        SaveReturnStatusDataBegin?.Invoke(this, null);
        await SaveReturnStatusData();
        SaveReturnStatusDataCompleted?.Invoke(this, null);
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
      InProgress = false;
    }
    /// <summary>
    /// Builds a fresh ReturnStatusModel instead of changing RetStatus: its identifiers are copied
    /// from RetStatus, its TransID comes from GstSession and its status is taken from the API call
    /// keyed by RefID. The caller copies the result back into the row.
    /// </summary>
    public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
    {

      // The result starts out as a success with an empty outcome. The API result overwrites it
      // when the call completes; an exception marks it unsuccessful with its message.
      TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
      try
      {

        ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

        ReturnStatusModel ResStatusModel = new ReturnStatusModel();
        ResStatusModel.ClientId = TaxPayerID;
        ResStatusModel.GSTIN = RetStatus.GSTIN;
        ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
        ResStatusModel.FormName = RetStatus.FormName;
        ResStatusModel.RefID = RetStatus.RefID;
        ResStatusModel.TransID = GstSession.TxnID;

        var taskGetGstr2ReturnStatus = await SharedAPI.GetReturnStatusAsync<Gstr2ReturnStatusJson>(ApiSession, "GSTR2", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);

        var dispres = taskGetGstr2ReturnStatus;

        string ststusCode = dispres?.RespObj?.status_cd ?? "";

        // If StatusCodeList maps the returned code to a name, the stored value becomes
        // "code-name". An unknown code is kept as it is, and a missing response gives "".
        string statusCodeName = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();

        if (statusCodeName != null)
          ststusCode = ststusCode + "-" + statusCodeName;

        ResStatusModel.StatusCode = ststusCode;
        ResStatusModel.Remark = dispres.TxnOutcome;

        // An error report in the response is passed to MarkErrorInDataSource.
        if (dispres.RespObj != null && dispres.RespObj.error_report != null)
          MarkErrorInDataSource(dispres.RespObj);

        dbTxnResp.IsSuccess = dispres.IsSuccess;
        dbTxnResp.RespObj = ResStatusModel;
        dbTxnResp.TxnOutcome = dispres.TxnOutcome;
      }
      catch (Exception ex)
      {
        Logger.APIError(ex, this.ProgressPanel);
        dbTxnResp.IsSuccess = false;
        dbTxnResp.TxnOutcome = ex.Message;
      }

      return dbTxnResp;
    }



    #endregion

    /// <summary>
    /// Marks every record in the schedules checked in the drop-down as uploaded, then saves. This
    /// is refused when ReturnStatus contains "Return Filed" or "Submitted". The sender must be a
    /// DropDownButtonAdv whose Content is a CheckListBox; otherwise the cast fails and the error is
    /// logged.
    /// </summary>
    private async void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
    {
      try
      {
        if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
        {
          MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
          return;
        }


        // Rebuilt on every close, so the list holds only the schedules selected at this close.
        lstMarkAsUploadedSchedules = new List<string>();
        foreach (CheckListBoxItem item in (((sender as DropDownButtonAdv).Content) as CheckListBox).SelectedItems)
        {
          lstMarkAsUploadedSchedules.Add(item.Content.ToString());
        }

        if (MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
          // The upload flag is set before SaveGSTR2Data runs; answering No leaves both the records
          // and the database unchanged.
          await SetUploadFlag(lstMarkAsUploadedSchedules);
          SaveDataBegin?.Invoke(sender, e);
          await SaveGSTR2Data();
          SaveDataCompleted?.Invoke(sender, e);
        }
        ProgressPanel.apiLastAction = "";
        InProgress = true;
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      InProgress = false;
    }
    #endregion
  }
}
