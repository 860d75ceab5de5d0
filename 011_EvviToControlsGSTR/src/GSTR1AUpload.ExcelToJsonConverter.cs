/*
 * Drives a WPF screen for GSTR1A data: it reads a workbook into per-GSTIN grid rows, uploads one
 * row's data on a double-click, and writes a combined JSON file. _DataSource is the shared state:
 * btnProcess_Click fills it from Excel rows, the grid's add-row handler supplies blank rows, and
 * btnConvertToJson_Click reads it section by section through GSTR1ATools. Each of the three
 * handlers returns at once while _IsProcess is set, so an import, an upload and an export cannot
 * overlap. Background work touches controls only through dispatcher calls.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Constants;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.Core.GSTN.Model;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;
using EvviTo.ViewModels;
using System.Runtime.CompilerServices;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        private ScrollViewer _upnScrollViewer;
        /// <summary>
        /// Passed unchanged as the last count argument to every GSTR1ATools section call in the
        /// JSON export.
        /// </summary>
        const int _uploadPerRecordNumber = 1000000;
        public GSTR1AUpload()
        {
            InitializeComponent();
            // Defaults the tax period to day 1 of the previous month. In month 1, AddMonths(-1)
            // moves to month 12 of the previous year, so the year changes too.
            DateTime dtInward = DateTime.Now.AddMonths(-1);
            dtTaxPeriod.SelectedDate = new DateTime(dtInward.Year, dtInward.Month, 1);
        }
        /// <summary>
        /// Counts clicks itself: the first click starts SingleclickTimer, and the second click does
        /// the work and resets the counter. Only a double-click on the SectionUploadStatus column
        /// triggers an upload; other columns just reset the count.
        /// </summary>
        private async void sfGridReport_CellDoubleClick(object sender, GridCellDoubleTappedEventArgs e)
        {
            if (_IsProcess)
                return;
            ClickCount++;
            if (ClickCount == 1)
            {
                SingleclickTimer.Start();
            }
            if (ClickCount == 2)
            {
                string propname = e.Column.MappingName;
                EvviTo.Core.Gstr1Model rowdata = (EvviTo.Core.Gstr1Model)e.Record;
                if (propname == nameof(rowdata.SectionUploadStatus))
                {
                    // The error message starts as OnlineUploadError and is replaced step by step.
                    // An online row with no transactions ends with OfflineUploadError. An online
                    // row with transactions but no token of "1" also ends with OfflineUploadError.
                    // An offline row with InValidDataExits false ends with EmptySheet.
                    ErrorModel errmsg = ExceptionMessages.OnlineUploadError;
                    if (rowdata.IsOnline)
                    {
                        errmsg = ExceptionMessages.OfflineUploadError;
                        if (rowdata.TransactionCount > 0)
                        {
                            // The upload runs only when GetUserAccessDetail returns an AuthToken
                            // of "1" for the row's GSTIN. It uses the month and year chosen in
                            // cmbFilingPeriod, not the date picker.
                            if (GstnApi.GetUserAccessDetail(rowdata.Gstin).AuthToken == "1")
                            {
                                errmsg = new EvviTo.Core.Gstr1AProcess().UploadGstr1A(rowdata, cmbFilingPeriod.Month, cmbFilingPeriod.Year);
                            }
                        }
                    }
                    else if (!rowdata.InValidDataExits)
                        errmsg = ExceptionMessages.EmptySheet;
                    // The indicator is ended even though this handler never starts it. A Success
                    // status is shown as a message, and every other status is shown as an error.
                    pageIndicator.EndProcess();
                    if (errmsg.Status == ResponceStatus.Success)
                        CommonMehods.ShowMessage(errmsg);
                    else
                        CommonMehods.ShowError(errmsg);
                }
                ClickCount = 0;
            }
        }
        /// <summary>
        /// Reads the workbook on a worker thread and merges its valid rows into _DataSource.
        /// Earlier grid values are cleared first, so each import starts from an empty state.
        /// </summary>
        private async void btnProcess_Click(object sender, RoutedEventArgs e)
        {
            if (_IsProcess)
                return;
            try
            {
                await Task.Run(async () =>
                {
                    // The flag is set inside the worker task, after the guard above has been
                    // passed. The finally block clears it once the awaited task completes or
                    // throws.
                    _IsProcess = true;
                    this.dispatcher.Invoke(() =>
                    {
                        System.Windows.Input.ICommand cmd = pageIndicator.CancelCommand;
                        pageIndicator.StartProcess(cmd);
                    });
                    await dispatcher.InvokeAsync(() =>
                    {
                        _DataSource.ClearValues();
                    });
                    // Control values are read on the UI thread through the dispatcher. RetPer uses
                    // ddMMyyyy, so a period on day 1 of month 4 becomes "01" + "04" + the
                    // four-digit year.
                    ReaderPrams readerPrams = dispatcher.Invoke(() => new ReaderPrams
                    {
                        Gstin = cmbGstin.Text,
                        RetPer = dtTaxPeriod.SelectedDate.ToString("ddMMyyyy"),
                        IsOnlyHeaderMap = false
                    });
                    GSTR1AExcel excel = new GSTR1AExcel();
                    ErrorModel err = excel.ReadExcel(readerPrams);
                    // Warning is treated like Success: the valid rows are still merged, and the
                    // warning is then shown to the user instead of the success text.
                    if (err.Status == ResponceStatus.Success || err.Status == ResponceStatus.Warning)
                    {
                        foreach (System.Data.DataRow dr in excel.ValidDataTable.Rows)
                        {
                            EvviTo.Core.Gstr1ACommon data1 = new EvviTo.Core.Gstr1ACommon(dr);
                            Gstr1Model dataModel;
                            // A row flagged IsNew creates a new grid model, added on the UI
                            // thread. Any other row is attached to the existing model whose
                            // TaxProId matches the row's TaxProId.
                            if (dr[nameof(EvviTo.Core.Gstr1ACommon.IsNew)].ToBool())
                            {
                                dataModel = new Gstr1Model();
                                dispatcher.Invoke(() =>
                                {
                                    this._DataSource.Add(dataModel);
                                });
                            }
                            else
                            {
                                // FirstOrDefault returns null when no model has this TaxProId. The
                                // check below then skips the row entirely, so it is not added to
                                // any model's offline data.
                                dataModel = (Gstr1Model)_DataSource.Where(x => (x as Gstr1Model).TaxProId == dr[nameof(ColumnNames.TaxProId)].ToString()).FirstOrDefault();
                            }
                            if (dataModel == null)
                                continue;
                            dataModel.TaxProId = dr[nameof(ColumnNames.TaxProId)].ToString();
                            // Only rows whose IsOnline value reads "False" increase
                            // TransactionCount and pass through UpdateUploadData. Every row that
                            // reaches this point is added to GSTR1AOfflineData, whatever its
                            // IsOnline value.
                            if (dr[nameof(Gstr1ACommon.IsOnline)].ToString() == "False")
                            {
                                dataModel.TransactionCount = dataModel.TransactionCount + 1;
                                UpdateUploadData(dataModel, dr);
                            }
                            dataModel.GSTR1AOfflineData.Add(data1);
                        }
                        // Success shows the standard import-complete text, while a Warning shows
                        // the reader's own message.
                        if (err.Status == ResponceStatus.Success)
                            CommonMehods.ShowMessage(new ErrorModel { Status = ResponceStatus.Success, Description = EvviTo.Constants.ExceptionCode.ExcelImportSucessful });
                        else
                            CommonMehods.ShowMessage(err);
                    }
                    else
                    {
                        CommonMehods.ShowError(err);
                    }
                    this.dispatcher.Invoke(() =>
                    {
                        pageIndicator.EndProcess();
                    });

                });
            }
            catch (Exception ex)
            {
                // An exception thrown inside Task.Run surfaces here through the await. After the
                // await the handler resumes on the UI thread's context, so the indicator can be
                // ended directly.
                Log.LogException($"Error on prepare GSTR1A Excel-{ex.Message}", ex);
                pageIndicator.EndProcess();
                CommonMehods.ShowError(new ErrorModel { Description = ex.Message });
            }
            finally
            {
                _IsProcess = false;
            }
        }
        /// <summary>
        /// The new row is created only when a GSTIN has been chosen. Otherwise NoGstin is shown and
        /// e.NewObject is left as the grid provided it.
        /// </summary>
        private async void sfGridReport_AddingNewRow(object sender, Syncfusion.UI.Xaml.Grid.AddingNewRowEventArgs e)
        {
            DateTime taxPeriod = dtTaxPeriod.SelectedDate;
            string Gstin = cmbGstin.Text;
            if (string.IsNullOrEmpty(Gstin) || taxPeriod == null)
            {
                CommonMehods.ShowMessage(ExceptionMessages.NoGstin);
                return;
            }
            // The new row carries the screen's GSTIN and the period in Period3 format; the grid
            // adds it to the source when the row is committed.
            e.NewObject = new Gstr1Model { Gstin = Gstin, TaxPeriod = taxPeriod.ToString(TaxReturnCommonPeriod.Period3) };
        }

        private void chkDataLoad_Click(object sender, RoutedEventArgs e)
        {
            List<string> ColNames = new List<string>();
            if ((bool)chkB2B.IsChecked)
                ColNames.Add(SheetNames.B2B);
            if ((bool)chkB2BA.IsChecked)
                ColNames.Add(SheetNames.B2BA);
            if ((bool)chkB2CL.IsChecked)
                ColNames.Add(SheetNames.B2CL);
            if ((bool)chkB2CLA.IsChecked)
                ColNames.Add(SheetNames.B2CLA);
            if ((bool)chkB2CS.IsChecked)
                ColNames.Add(SheetNames.B2CS);
            if ((bool)chkB2CSA.IsChecked)
                ColNames.Add(SheetNames.B2CSA);
            if ((bool)chkCDNR.IsChecked)
                ColNames.Add(SheetNames.Cdnr);
            if ((bool)chkCDNRA.IsChecked)
                ColNames.Add(SheetNames.Cdnra);
            if ((bool)chkCDNUR.IsChecked)
                ColNames.Add(SheetNames.Cdnur);
            if ((bool)chkCDNURA.IsChecked)
                ColNames.Add(SheetNames.Cdnura);
            if ((bool)chkEXP.IsChecked)
                ColNames.Add(SheetNames.Expinv);
            if ((bool)chkEXPA.IsChecked)
                ColNames.Add(SheetNames.Expainv);
            if ((bool)chkNil.IsChecked)
                ColNames.Add(SheetNames.Nil);
            if ((bool)chkDocIssued.IsChecked)
                ColNames.Add(SheetNames.Doc);
            if ((bool)chkHsn.IsChecked)
                ColNames.Add(SheetNames.Hsn);
            if ((bool)chkAT.IsChecked)
                ColNames.Add(SheetNames.At);
            if ((bool)chkATA.IsChecked)
                ColNames.Add(SheetNames.TAmdment);
            if ((bool)chkTxpda.IsChecked)
                ColNames.Add(SheetNames.TxPaidAmed);
            if ((bool)chkTxpd.IsChecked)
                ColNames.Add(SheetNames.TxPaid);
            if ((bool)chkSupEco.IsChecked)
                ColNames.Add(SheetNames.Sec52);
            if ((bool)chkSupEcoa.IsChecked)
                ColNames.Add(SheetNames.AmdSec52);
            if ((bool)chkSupEco9Of5.IsChecked)
                ColNames.Add(SheetNames.Sec95);
            if ((bool)chkSupEco9Of5a.IsChecked)
                ColNames.Add(SheetNames.AmdSec95);
            if ((bool)chkECOB2C.IsChecked)
                ColNames.Add(SheetNames.B2CEcom);
            if ((bool)chkECOB2CA.IsChecked)
                ColNames.Add(SheetNames.B2cAmedEcom);
            if ((bool)chkECOB2B.IsChecked)
                ColNames.Add(SheetNames.B2BEcom);
            if ((bool)chkECOB2BA.IsChecked)
                ColNames.Add(SheetNames.B2bAmedEcom);
            if ((bool)chkECOUrp2B.IsChecked)
                ColNames.Add(SheetNames.B2bUrpEcom);
            if ((bool)chkECOUrp2BA.IsChecked)
                ColNames.Add(SheetNames.B2bAmedUrpEcom);
            if ((bool)chkECOUrp2C.IsChecked)
                ColNames.Add(SheetNames.B2cUrpEcom);
            if ((bool)chkECOUrp2CA.IsChecked)
                ColNames.Add(SheetNames.B2cAmedUrpEcom);
        }

        /// <summary>
        /// Builds one Gstr1AJson for the chosen GSTIN and period, saves it to the file picked in
        /// the dialog, and then asks ApiRunner to sign that file.
        /// </summary>
        private async void btnConvertToJson_Click(object sender, RoutedEventArgs e)
        {
            if (_IsProcess) return;
            _IsProcess = true;
            try
            {
                string gstin = cmbGstin.Text;
                // The period is formatted with TaxReturnCommonPeriod.Period. The same string sets
                // both the suggested file name and the JSON FilingPeriod.
                string returnPeriod = dtTaxPeriod.SelectedDate.ToString(TaxReturnCommonPeriod.Period);
                FileSaver saveFileDialog = new FileSaver(new string[] { "*.json" })
                {
                    AddExtension = true,
                    FileName = DataProvider.GetJsonGst1FileName(gstin, returnPeriod, "A"),
                    Filter = "JSON file(*.json)|*.json",
                    Title = "Save GSTR1 File",
                    InitialDirectory = Paths.AppPath

                };
                // Nothing is written when the dialog is cancelled. The finally block still ends
                // the indicator and clears _IsProcess on that path.
                if (saveFileDialog.ShowDialog() == true)
                {
                    await dispatcher.InvokeAsync(() => { pageIndicator.StartProcess(); });
                    Gstr1AJson jGSTR1 = new Gstr1AJson
                    {
                        gstin = gstin,
                        FilingPeriod = returnPeriod
                    };
                    // Sections are filled one after another, each awaited in its own task, so only
                    // one call writes to jGSTR1 and to CurrentProcessRecords at a time.
                    // CurrentProcessRecords is passed by ref and carries over from one section
                    // call to the next.
                    await Task.Run(() => GSTR1ATools.AssignTaxPaidtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignTaxPaidAmedmenttoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    // AssignHsnSactoJson runs twice, once with true and once with false. Each run
                    // adds the HSN data for its own value of the flag.
                    await Task.Run(() => GSTR1ATools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber, true));
                    await Task.Run(() => GSTR1ATools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber, false));
                    await Task.Run(() => GSTR1ATools.AssignCdnrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignCdnratoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignCdnUrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignCdnUrAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AsignDocIssuedToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignSupecoSec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignSupecoSec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignSupecoASec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignSupecoASec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomB2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomURP2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomURP2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomaB2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomaB2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomaURP2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    await Task.Run(() => GSTR1ATools.AssignEcomaURP2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, _uploadPerRecordNumber));
                    // Strips every ".json" from the chosen file name and keeps the text before the
                    // first '&', trimmed. For "abc & x.json" the base name becomes "abc".
                    jGSTR1.baseFileName = Path.GetFileName(saveFileDialog.FileName).Replace(".json", "").Split('&')[0].Trim();
                    // The whole object is serialised into one file, and any existing file at that
                    // path is overwritten.
                    File.WriteAllText(saveFileDialog.FileName, JsonConvert.SerializeObject(jGSTR1));
                    // The signature step gets the bare file name and the full path. It runs only
                    // after the JSON file has been written.
                    await ApiRunner.CreateDigitalSignature(Path.GetFileName(saveFileDialog.FileName), saveFileDialog.FileName);
                    CommonMehods.ShowMessageOnClick(new ErrorModel { Status = ResponceStatus.Success, Description = EvviTo.Constants.ExceptionCode.GSTR1JsonCreated, Title = "GSTR1A Genrated", Code = ExceptionCode.GstinCode });
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here, and the user sees no error dialog. The success
                // message above is skipped because the exception jumps past it.
                Log.LogException($"Error on convertin to GSTR1A json-{ex.Message}", ex);
            }
            finally
            {
                // Runs on every path, whether the export succeeds, throws or is cancelled in the
                // dialog, so the indicator is always closed and a new export can start.
                await dispatcher.InvokeAsync(() =>
                      {
                          pageIndicator.EndProcess();
                      });
                _IsProcess = false;
            }
        }
    }
}
