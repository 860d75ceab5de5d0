/*
 * Moves GSTR-9 return data between the screen, stored records and JSON files, and handles the EVC
 * OTP request. It marks the tables named in a return status error report, loads stored return
 * status rows, imports a JSON file into a new Gstr9 record, and writes the current record to a
 * JSON file that is then checked against the schema. Both import and generate save through
 * SaveGSTR9Data, between SaveDataBegin and SaveDataCompleted. The OTP steps run in order:
 * btnGetEVCOTP_Click starts timOTP, OTPTimerTick counts SecondsElapsed down and schedules
 * CheckForOTPonCloud, and that method either keeps the OTP or allows another poll. These steps
 * share _Session, EvcOTPTxnID, OTPFetchInProgress, FetchOTPAttempt and SecondsElapsed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
  /// <summary>
  /// Interaction logic for GSTR9Upload.xaml
  /// </summary>
   public partial class GSTR9Upload : ApiUCBase
  {
    /// <summary>
    /// Copies the error code and message for each table in the report onto the matching section of
    /// DataSource and turns that table's tab red. A table missing from the report gets a black tab,
    /// but its section keeps any error code and message it already had. Tables 4 to 10 and 14 to 16
    /// hold one error each. Tables 17 and 18 hold errors per item, which are matched to HSN summary
    /// rows. An exception is logged and ends the pass, so the tabs after the failing table keep
    /// their old colours.
    /// </summary>
    private void MarkErrorInDataSource(Gstr9ReturnStatusJson ReturnStatus)
    {
      try
      {
        // A null status returns before any tab colour is set, so every tab keeps its colour from
        // the previous report.
        if (ReturnStatus == null)
          return;

        var error_report = ReturnStatus?.error_report;
        if (error_report?.table4 != null)
        {
          Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorCode = error_report.table4.error_cd;
          Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorMessage = error_report.table4.error_msg;
          TabTable4.Foreground = Brushes.Red;
        }
        else
          TabTable4.Foreground = Brushes.Black;

        if (error_report?.table5 != null)
        {
          Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorCode = error_report.table5.error_cd;
          Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorMessage = error_report.table5.error_msg;
          TabTable5.Foreground = Brushes.Red;
        }
        else
          TabTable5.Foreground = Brushes.Black;

        if (error_report?.table6 != null)
        {
          Table6_DetailsOfItcAvailedDuringFY.ErrorCode = error_report.table6.error_cd;
          Table6_DetailsOfItcAvailedDuringFY.ErrorMessage = error_report.table6.error_msg;
          TabTable6.Foreground = Brushes.Red;
        }
        else
          TabTable6.Foreground = Brushes.Black;

        if (error_report?.table7 != null)
        {
          Table7_DetailsOfItcReversedAndIneligibleItc.ErrorCode = error_report.table7.error_cd;
          Table7_DetailsOfItcReversedAndIneligibleItc.ErrorMessage = error_report.table7.error_msg;
          TabTable7.Foreground = Brushes.Red;
        }
        else
          TabTable7.Foreground = Brushes.Black;

        if (error_report?.table8 != null)
        {
          Table8_OtherItcRelatedInfo.ErrorCode = error_report.table8.error_cd;
          Table8_OtherItcRelatedInfo.ErrorMessage = error_report.table8.error_msg;
          TabTable8.Foreground = Brushes.Red;
        }
        else
          TabTable8.Foreground = Brushes.Black;

        if (error_report?.table9 != null)
        {
          Table9_DetailsOfTaxPaid.ErrorCode = error_report.table9.error_cd;
          Table9_DetailsOfTaxPaid.ErrorMessage = error_report.table9.error_msg;
          TabTable9.Foreground = Brushes.Red;
        }
        else
          TabTable9.Foreground = Brushes.Black;

        if (error_report?.table10 != null)
        {
          Table10_PrevYearTranDeclaredInCurrentFY.ErrorCode = error_report.table10.error_cd;
          Table10_PrevYearTranDeclaredInCurrentFY.ErrorMessage = error_report.table10.error_msg;
          TabTable10.Foreground = Brushes.Red;
        }
        else
          TabTable10.Foreground = Brushes.Black;

        if (error_report?.table14 != null)
        {
          Table14_DifferentialTaxPaid.ErrorCode = error_report.table14.error_cd;
          Table14_DifferentialTaxPaid.ErrorMessage = error_report.table14.error_msg;
          TabTable14.Foreground = Brushes.Red;
        }
        else
          TabTable14.Foreground = Brushes.Black;

        if (error_report?.table15 != null)
        {
          Table15_OtherInfoDemandsAndRefunds.ErrorCode = error_report.table15.error_cd;
          Table15_OtherInfoDemandsAndRefunds.ErrorMessage = error_report.table15.error_msg;
          TabTable15.Foreground = Brushes.Red;
        }
        else
          TabTable15.Foreground = Brushes.Black;

        if (error_report?.table16 != null)
        {
          Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorCode = error_report.table16.error_cd;
          Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorMessage = error_report.table16.error_msg;
          TabTable16.Foreground = Brushes.Red;
        }
        else
          TabTable16.Foreground = Brushes.Black;

        if (error_report?.table17 != null)
        {
          // Errors here are stored on each matching HSN row, not on a section. Rows that match no
          // item keep whatever error they had before.
          foreach (EvviTo.JsonModels.GSTR9Json.Table17.HsnSummaryOutSupply hsnsum in error_report?.table17?.items)
          {
            List<Gstr9.Table17HsnOutSupplySummary> HSNSacListAssPlant = new List<Gstr9.Table17HsnOutSupplySummary>();
            // Codes that start with 99 are matched on code and rate only. Other codes must also
            // match the unit, and a missing uqc is compared as an empty string. For example, an
            // item with hsn_sc 998311 and rt 18 marks every row with that code and rate, whatever
            // unit the row has.
            if (!string.IsNullOrEmpty(hsnsum.hsn_sc) && hsnsum.hsn_sc.StartsWith("99"))
            {
              // Every matching row gets the item's error, so duplicate rows are all marked. An
              // item that matches no row marks nothing, but the tab still turns red.
              HSNSacListAssPlant = DataSource.Table17_HsnOutSupplySummary.Where(x => x.HsnSac == hsnsum.hsn_sc && x.Rate == hsnsum.rt).ToList();
            }
            else
            {
              HSNSacListAssPlant = DataSource.Table17_HsnOutSupplySummary.Where(x => x.HsnSac == hsnsum.hsn_sc && x.UnitOfMeasure == (hsnsum?.uqc ?? "") && x.Rate == hsnsum.rt).ToList();
            }
            if (HSNSacListAssPlant != null)
            {
              foreach (var hsn in HSNSacListAssPlant)
              {
                // Null error fields are stored as empty strings.
                hsn.ErrorCode = hsnsum?.error_cd ?? "";
                hsn.ErrorMessage = hsnsum?.error_msg ?? "";
              }
            }
          }
          TabTable17.Foreground = Brushes.Red;
        }
        else
          TabTable17.Foreground = Brushes.Black;

        if (error_report?.table18 != null)
        {
          // Uses the same matching as table 17, applied to the inward HSN summary rows.
          foreach (EvviTo.JsonModels.GSTR9Json.Table18.HsnSummaryInwardSupply hsnsum in error_report?.table18?.items)
          {
            List<Gstr9.Table18HsnInSupplySummary> HSNSacListAssPlant = new List<Gstr9.Table18HsnInSupplySummary>();
            if (!string.IsNullOrEmpty(hsnsum.hsn_sc) && hsnsum.hsn_sc.StartsWith("99"))
            {
              HSNSacListAssPlant = DataSource.Table18_HsnInSupplySummary.Where(x => x.HsnSac == hsnsum.hsn_sc && x.Rate == hsnsum.rt).ToList();
            }
            else
            {
              HSNSacListAssPlant = DataSource.Table18_HsnInSupplySummary.Where(x => x.HsnSac == hsnsum.hsn_sc && x.UnitOfMeasure == (hsnsum?.uqc ?? "") && x.Rate == hsnsum.rt).ToList();
            }
            if (HSNSacListAssPlant != null)
            {
              foreach (var hsn in HSNSacListAssPlant)
              {
                hsn.ErrorCode = hsnsum?.error_cd ?? "";
                hsn.ErrorMessage = hsnsum?.error_msg ?? "";
              }
            }
          }
          TabTable18.Foreground = Brushes.Red;
        }
        else
          TabTable18.Foreground = Brushes.Black;
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    /// <summary>
    /// Fills DataSourceReturnStatus with the stored GSTR9 status rows for this client and filing
    /// period. It does nothing unless the status context, FilingPeriod and ViewMode are all set.
    /// Because it is async void, callers cannot await it or see its errors, which are passed to
    /// Logger.DBError.
    /// </summary>
    public async void LoadReturnStatusData()
    {
      try
      {
        if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
          return;
        else
        {
          Logger.Debug("Entered LoadReturnStatusData");
          // Builds the label from the current culture's short name for month 3 and the four
          // characters of FilingPeriod that start at index 2. For a period of 032024 in an English
          // culture this gives Mar-2024.
          string lastMonthYear = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(3) + "-" + FilingPeriod.Substring(2, 4);
          ProgressPanel.progressText = "Loading .. " + lastMonthYear;
          InProgress = true;
          DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
          // The collection is replaced with an empty one before the query, so bound views show no
          // rows while the query runs or after it throws.
          DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
          // Only rows with FormName GSTR9 for the current TaxPayerID and FilingPeriod are read. No
          // match gives an empty collection.
          var TempReturnStatusData = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR9").ToListAsync();
          ObservableCollection<ReturnStatusModel> ReturnStatusCollection = new ObservableCollection<ReturnStatusModel>(TempReturnStatusData);
          if (ReturnStatusCollection != null)
            DataSourceReturnStatus = ReturnStatusCollection;

          ProgressPanel.progressText = "";
          Logger.Debug("Exited LoadReturnStatusData");
        }
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      // Runs after success and after an error. The early return at the top skips it and leaves
      // InProgress as it was.
      InProgress = false;
    }

    /// <summary>
    /// Replaces the stored return for this client, period and view mode with the contents of a
    /// chosen JSON file. It refuses when the file's gstin or fp differ from this taxpayer's values,
    /// and only continues after the user confirms.
    /// </summary>
    private async void btnImportJson_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
        {
          MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Vendor Support - 000-0000000");
          return;
        }
        // Any status text that contains Return Filed stops the import, so this handler cannot
        // overwrite a filed return.
        if (ReturnStatus?.Contains("Return Filed") ?? false)
        {
          MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
          return;
        }

        OpenFileDialog OpenFile = new OpenFileDialog();
        OpenFile.Filter = "Json File(*.json) | *.json";
        OpenFile.Title = "Select GSTR-9 Json File For Import";
        OpenFile.RestoreDirectory = true;
        if (OpenFile.ShowDialog() == DialogResult.Cancel)
          return;
        else
        {
          string strJson = File.ReadAllText(OpenFile.FileName);
          GSTR9Json jGstr9 = JsonConvert.DeserializeObject<GSTR9Json>(strJson, APITools.jsonSettings);
          // A file that deserializes to null gives an empty gstin, which fails this check unless
          // GSTIN is also empty.
          if ((jGstr9?.gstin ?? "") != GSTIN)
          {
            MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
            return;
          }
          if ((jGstr9?.fp ?? "") != FilingPeriod)
          {
            MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
            return;
          }
          // The default button is No, so pressing Enter cancels the import.
          if (MessageBox.Show($"This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
            return;

          Gstr9 dsGetGstr9 = new Gstr9();
          dsGetGstr9.FilingPeriod = FilingPeriod;
          dsGetGstr9.GSTIN = GSTIN;
          dsGetGstr9.ViewMode = ViewMode;
          dsGetGstr9.ClientId = TaxPayerID;
          if (jGstr9 != null)
          {
            // blnFormLoad stays true through extraction and saving. It is reset after the try
            // block, also after an error, and then CallAllTotalEvent recomputes the totals once.
            blnFormLoad = true;
            GSTR9Tools.ExtractDetailsFromJson(jGstr9, dsGetGstr9);

            // Only the first record with these keys is read, and only that record is removed.
            var getGstr9 = await DatabaseContext.dbGstr9.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
            Gstr9 existingGstr9 = getGstr9;

            // The stored record, if any, is removed and the new one is marked Added, so SaveGSTR9Data
            // replaces the whole return in one save. The new record is built from scratch and
            // keeps none of the old values.
            if (existingGstr9 != null)
              DatabaseContext.dbGstr9.Remove(existingGstr9);
            // Dependent objects are prepared before the new record becomes DataSource. Gstr9ID is
            // read from the record before it is saved.
            LoadDatasourceDependentObject(dsGetGstr9);
            DataSource = dsGetGstr9;
            Gstr9ID = DataSource.Gstr9Id;
            // Marking the entity Added makes the save insert it as a new row.
            DatabaseContext.Entry(DataSource).State = EntityState.Added;
            // If SaveGSTR9Data throws, SaveDataCompleted is not raised and the success message is
            // not shown.
            SaveDataBegin?.Invoke(this, null);
            await SaveGSTR9Data();
            SaveDataCompleted?.Invoke(this, null);
            MessageBox.Show("Imported Successfully");
          }
        }
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      blnFormLoad = false;
      CallAllTotalEvent();
    }

    /// <summary>
    /// Runs three licence checks, each ending with its own message. After confirmation it saves the
    /// current data and then writes the file. _DataSource is set from DataSource just before,
    /// because GenerateGstr9Json reads its data from _DataSource.
    /// </summary>
    private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
    {
      if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
      {
        MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Vendor Support - 000-0000000");
        return;
      }
      if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
      {
        MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Vendor Support - 000-0000000");
        return;
      }
      if (!LicenseVersion)
      {
        MessageBox.Show("Facility available only in License Version of Software.");
        return;
      }
      try
      {
        if (MessageBox.Show("Do you want to Generate Json file for GSTR-9 for the selected schedule? Note: File will be generate only for those records for which are allowed in Upload as per schema (Auto Fill data which are not editable will not be written in json).", "Generate GSTR-9 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
          // Saving first means the file contains edits made on screen. If the save throws, the
          // error is logged and no file is written.
          SaveDataBegin?.Invoke(sender, e);
          await SaveGSTR9Data();
          SaveDataCompleted?.Invoke(sender, e);
          ProgressPanel.apiLastAction = "";
          InProgress = true;
          _DataSource = DataSource;
          await GenerateGstr9Json();
        }
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
      // Cleared after success, after an error, and when the user answers No.
      InProgress = false;
    }

    /// <summary>
    /// Asks for a target file, fills a GSTR9Json from _DataSource on a worker thread, writes it
    /// indented using APITools.jsonSettings, and then checks the text against the GSTR9 schema. The
    /// file is written before the check, so an invalid file stays on disk. Schema errors are bound
    /// to ErrorList and switch the view to tab index 18. A valid file raises GenerateJsonCompleted.
    /// </summary>
    public async Task GenerateGstr9Json()
    {
      try
      {
        SaveFileDialog SaveDialog = new SaveFileDialog();
        SaveDialog.Filter = "GSTR-9 JSon Files (*.json)|*.json";
        SaveDialog.FilterIndex = 1;
        SaveDialog.RestoreDirectory = true;
        // The suggested name is the GSTIN, an underscore, and the filing period.
        SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
        if (SaveDialog.ShowDialog() == DialogResult.Cancel)
        {
          ProgressPanel.apiLastAction = "File Generation Cancel";
        }
        else
        {
          GSTR9Json jGSTR9 = new GSTR9Json();
          StringBuilder strError = new StringBuilder();
          jGSTR9.gstin = _DataSource.GSTIN;
          jGSTR9.fp = _DataSource.FilingPeriod;
          ProgressPanel.progressText = "Checking and Generating for GSTR-9...";
          int errorCount = 0;
          // Only the mapping runs off the UI thread. The dialog, file write and schema check stay
          // on the calling thread.
          await Task.Run(() =>
          {
            GSTR9Tools.AssignDetailstoJson(_DataSource, jGSTR9);
          });
          string strJson = JsonConvert.SerializeObject(jGSTR9, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
          if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9_Json"))
          {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9_Json");
          }
          File.WriteAllText(SaveDialog.FileName, strJson);
          // The status text is set before the schema check, so it still reports success when the
          // check then fails.
          if (errorCount == 0 && strError.ToString() == "")
          {
            ProgressPanel.apiLastAction = "GSTR-9 Json Generated Successfully";
          }
          else
          {
            ProgressPanel.apiLastAction = "GSTR-9 Json Generated Successfully except for schedule " + strError.ToString();
          }
          JSonValidatorResponse validateResult = Shared.ValidateJson("GSTR9", strJson);
          // Old schema errors are cleared before every check. A valid file, or an invalid one with
          // no ErrorList, leaves the list empty.
          SchemaErrorList?.Clear();
          if (!validateResult.Valid)
          {
            MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-9. Please Check all details are given properly. Check Schema Validation Error Tab");
            if (validateResult.ErrorList != null)
            {
              SchemaErrorList = validateResult.ErrorList;
              ErrorList.ItemsSource = SchemaErrorList;
              selectedTabIndex = 18;
            }
          }
          else
          {
            GenerateJsonCompleted?.Invoke(this, new EventArgs());
            MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
          }
        }
      }
      catch (Exception ex)
      {
        Logger.DBError(ex, ProgressPanel);
      }
    }

    /// <summary>
    /// Asks for an EVC OTP for form R9 using SignID, which must be set. On success, polling for a
    /// forwarded OTP starts only when the session has both EnableAutoOTPAuth and
    /// IsOTPEmailForwarded. InProgress is set for the request and cleared afterwards, whether or
    /// not it succeeds.
    /// </summary>
    private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
    {
      if (!LicenseVersion)
      {
        MessageBox.Show("Facility available only in License Version of Software.");
        return;
      }
      if (string.IsNullOrEmpty(SignID))
      {
        MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
        return;
      }
      ProgressPanel.apiLastAction = "";
      InProgress = true;
      TxnRespWithRefAck EVCOTPResponse = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R9", SignID);
      if (EVCOTPResponse.IsSuccess)
      {
        ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
        _Session = GstSession;
        // The 15-second poll interval is written into the session that OTPTimerTick and
        // CheckForOTPonCloud read through _Session.
        _Session.TryFetchOTPEverySeconds = 15;
        if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
        {
          // The polls use TxnID from its eleventh character onward, dropping the first ten
          // characters.
          EvcOTPTxnID = GstSession.TxnID.Substring(10);
          // The handler is detached before it is attached and the countdown restarts, so a
          // repeated request leaves one subscription and a full five-minute window. The fetch
          // flag and the OTP of an earlier request are cleared, so the polls fetch the new OTP.
          timOTP.Elapsed -= new ElapsedEventHandler(OTPTimerTick);
          SecondsElapsed = 300;
          OTPFetchInProgress = false;
          EVCOTP = "";
          timOTP.Elapsed += new ElapsedEventHandler(OTPTimerTick);
          timOTP.Start();
        }
      }
      else
      {
        ProgressPanel.apiLastAction = "Failed";
      }
      InProgress = false;
    }

    /// <summary>
    /// Runs on each Elapsed event of timOTP. It lowers SecondsElapsed by one and schedules a fetch
    /// whenever the remaining count divides evenly by TryFetchOTPEverySeconds. Starting from 300
    /// with an interval of 15, fetches fall due at 285, 270 and so on down to 0, 20 chances in all.
    /// Each tick is counted as one second, so the countdown matches real time only if timOTP's
    /// interval is one second.
    /// </summary>
    private void OTPTimerTick(object sender, EventArgs e)
    {
      SecondsElapsed -= 1;
      // At zero the timer stops, but this tick carries on. Because 0 % 15 is 0, one last fetch can
      // still be scheduled.
      if (SecondsElapsed == 0)
      {
        ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
        timOTP.Stop();
      }

      // tSpan shows the remaining seconds as a time span, so 300 shows as five minutes.
      tSpan = TimeSpan.FromSeconds(SecondsElapsed);

      // OTPFetchInProgress keeps polls from overlapping. It is cleared when a fetch fails or a new
      // OTP is requested, so after a success no further poll starts. The fetch is sent to the Dispatcher because it
      // touches UI-bound state from the timer thread.
      if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && (SecondsElapsed % _Session.TryFetchOTPEverySeconds) == 0)
      {
        OTPFetchInProgress = true;
        this.Dispatcher.BeginInvoke(new Action(() => CheckForOTPonCloud()));
      }
    }

    /// <summary>
    /// Runs on the Dispatcher for each scheduled poll. It counts the attempt and asks GspAPI for
    /// the forwarded OTP by EvcOTPTxnID. When it gets an OTP it stores it in EVCOTP and stops
    /// timOTP, leaving OTPFetchInProgress set so no new poll starts. Otherwise it allows polling
    /// again and reports the attempt number along with the reply's error details or a no-response
    /// message.
    /// </summary>
    private async void CheckForOTPonCloud()
    {
      ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
      ProgressPanel.inProgress = true;
      InProgress = true;
      // btnGetEVCOTP_Click does not reset this count, so it keeps rising across OTP requests.
      FetchOTPAttempt++;
      string OTPValue = null;
      try
      {
        OTPValue = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
      }
      catch (Exception ex)
      {
        // A call that throws is handled like an empty reply, so the next poll tries again.
        Logger.Error(ex);
      }
      // A 6-character reply counts as the OTP. So does an EVCOTP already holding 6 characters, in
      // which case it is kept unless the reply is itself an OTP.
      if ((!string.IsNullOrEmpty(OTPValue) && OTPValue.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
      {
        ProgressPanel.apiLastAction = "OTP Fetched Successfully";
        timOTP.Stop();
        if (!string.IsNullOrEmpty(OTPValue) && OTPValue.Length == 6)
          EVCOTP = OTPValue;
      }
      else
      {
        // Clearing the flag lets the next tick whose count divides evenly by the interval start
        // another fetch.
        OTPFetchInProgress = false;
        if (!string.IsNullOrEmpty(OTPValue))
        {
          RespErrPl _error = null;
          try
          {
            // A reply that is not an OTP is read as a RespErrPl error body. If it is not valid
            // JSON, the parse error is logged and _error stays null. The text then shows the
            // attempt number followed by a bare colon, for example attempt 3 and then a lone colon
            // on the next line.
            _error = JsonConvert.DeserializeObject<RespErrPl>(OTPValue);
          }
          catch (JsonException ex)
          {
            Logger.Error(ex);
          }
          ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + Environment.NewLine + _error?.error?.error_cd + ":" + _error?.error?.message;
        }
        else
        {
          ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
        }
      }
      // Both progress flags are cleared after each attempt, since a failed fetch is caught above.
      ProgressPanel.inProgress = false;
      InProgress = false;
    }
  }
}
