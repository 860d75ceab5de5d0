/*
 * Uploads the GSTR2X TDS, TDSA, TCS and TCSA schedules and keeps each row's ctlUploadFlag in step
 * with what has been sent. The upload button saves the grid data, points _DataSource at
 * DataSource, and calls UplaodDataAsync. That method converts each schedule into a GSTR2XJson,
 * checks it against the schema, and only then calls GSTR2XAPI.SaveGstr2xAsync. On success, rows
 * not yet marked are flagged "U", a return status entry is added and stored, and the data is saved
 * again. The cell edit handlers reset or set the same flag after a grid edit, and every step
 * shares InProgress and the ProgressPanel texts to show progress.
 */
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2xUpload.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        #region Click Event

        /// <summary>
        /// Runs the upload in a fixed order: licence and return status checks, confirmation, save,
        /// upload, then on success flag rows, record the status and save again. An exception from
        /// any step is logged and ends the sequence. InProgress is reset after the catch, but the
        /// two early returns above it leave InProgress as it was.
        /// </summary>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Added to ensure if Necessary Year license is Available
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }
                // A null ReturnStatus counts as not filed, and any status text that contains
                // "Return Filed" blocks the upload.
                if ((ReturnStatus?.Contains("Return Filed") ?? false))
                {
                    MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // Only a Yes answer goes on; No returns without saving or sending anything.
                if (MessageBox.Show("Do you want to upload the data? Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload.", "Upload Data", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    //First Save Data to Database
                    SaveDataBegin?.Invoke(sender, e);
                    // The grid data is saved before the upload so the database holds what is about
                    // to be sent. SaveGSTR2XData logs its own failures instead of throwing, so the
                    // upload still goes ahead when this save fails.
                    await SaveGSTR2XData();
                    SaveDataCompleted?.Invoke(sender, e);

                    // Clearing the last API action keeps an earlier outcome from showing while
                    // this upload runs. InProgress is set again because SaveGSTR2XData set it back
                    // to false.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // UplaodDataAsync reads its rows from _DataSource, not DataSource, so this
                    // assignment must come before the call; a null value makes the JSON step fail
                    // and return an error outcome.
                    _DataSource = this.DataSource;

                    // The outcome text is shown whether or not the upload worked. A failed result
                    // skips every step below, so rows keep their flags and no return status is
                    // added.
                    TxnRespWithTransAndRefID txnResp = await this.UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // Awaiting the short delay hands control back to the UI thread so the outcome
                    // text can appear before the success steps start.
                    await System.Threading.Tasks.Task.Delay(50);

                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);

                        ReturnStatus = "Data Uploaded";
                        // Across all four schedules, only rows whose flag is not already "U" are
                        // changed: they become "U" and lose their stored error code and message.
                        await SetUploadFlag(txnResp.IsSuccess);


                        //Add Data to Return Status DataSource
                        ReturnStatusModel rtnStatus = new ReturnStatusModel();
                        rtnStatus.ClientId = this.TaxPayerID;
                        rtnStatus.GSTIN = this.GSTIN;
                        rtnStatus.TransID = txnResp.TransactionID;
                        rtnStatus.FilingPeriod = this.FilingPeriod;
                        rtnStatus.FormName = "GSTR2X";
                        rtnStatus.RefID = txnResp.ReferenceID;
                        rtnStatus.TransID = GstSession.TxnID;
                        // The new status is appended to the in-memory list, and
                        // SaveReturnStatusData then replaces every stored GSTR2X status row for
                        // this client with that whole list. If DataSourceReturnStatus is null the
                        // entry is dropped here, and the save below logs the resulting error and
                        // rolls back.
                        this.DataSourceReturnStatus?.Add(rtnStatus);
                        selectedTabIndex = 0;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        // Return status is saved before the GSTR2X rows are saved again, so when the
                        // status list is loaded the transaction and reference are stored even if the
                        // later save fails.
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        //Save Gstr-2X Data to database
                        SaveDataBegin?.Invoke(sender, e);
                        // Saves the context again after SetUploadFlag has changed the rows' flags
                        // and error fields.
                        await SaveGSTR2XData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            InProgress = false;
        }
        /// <summary>
        /// Marks rows of the named schedules after an upload attempt. Names are compared as whole
        /// list items, so a list holding only "TDSA" touches TDSA rows and not TDS rows. For each
        /// row not already "U", the error code and message are cleared, and the flag becomes "U" on
        /// success or "" on failure. A null list throws at the first Contains, and the throw is
        /// logged through DBError.
        /// </summary>
        private async System.Threading.Tasks.Task SetUploadFlag(List<string> lstSchedule, bool IsSuccess, bool IsDataUploadedNow = false)
        {
            try
            {
                await System.Threading.Tasks.Task.Delay(100);
                if (lstSchedule.Contains("TDS"))
                {
                    // A schedule collection that is null is skipped, so a partly loaded DataSource
                    // causes no error.
                    if (this.DataSource?.TDS != null)
                    {
                        // Example: with IsSuccess false, a row with flag "" and an error code set
                        // keeps flag "" but loses its error code and message; a row flagged "U" is
                        // left exactly as it is.
                        foreach (Gstr2x.TdsCreditReceived Doc in this.DataSource?.TDS)
                        {
                            // update cmn fields in context
                            if (Doc.ctlUploadFlag != "U")
                            {
                                Doc.ErrorCode = "";
                                Doc.ErrorMessage = "";
                                if (!IsSuccess)
                                {
                                    Doc.ctlUploadFlag = "";
                                }
                                else
                                {
                                    Doc.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("TDSA"))
                {
                    if (this.DataSource?.TDSA != null)
                    {
                        foreach (Gstr2x.TdsaCreditReceived Doc in this.DataSource?.TDSA)
                        {
                            if (Doc.ctlUploadFlag != "U")
                            {
                                Doc.ErrorCode = "";
                                Doc.ErrorMessage = "";
                                if (!IsSuccess)
                                {
                                    Doc.ctlUploadFlag = "";
                                }
                                else
                                {
                                    Doc.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("TCS"))
                {
                    if (this.DataSource?.TCS != null)
                    {
                        foreach (Gstr2x.TcsCreditReceived Doc in this.DataSource?.TCS)
                        {
                            if (Doc.ctlUploadFlag != "U")
                            {
                                Doc.ErrorCode = "";
                                Doc.ErrorMessage = "";
                                if (!IsSuccess)
                                {
                                    Doc.ctlUploadFlag = "";
                                }
                                else
                                {
                                    Doc.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }
                if (lstSchedule.Contains("TCSA"))
                {
                    if (this.DataSource?.TCSA != null)
                    {
                        foreach (Gstr2x.TcsaCreditReceived Doc in this.DataSource?.TCSA)
                        {
                            if (Doc.ctlUploadFlag != "U")
                            {
                                Doc.ErrorCode = "";
                                Doc.ErrorMessage = "";
                                if (!IsSuccess)
                                {
                                    Doc.ctlUploadFlag = "";
                                }
                                else
                                {
                                    Doc.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


        /// <summary>
        /// Marks rows the same way as the list overload but covers all four schedules. This is the
        /// overload the upload button calls after a successful upload.
        /// </summary>
        private async System.Threading.Tasks.Task SetUploadFlag(bool IsSuccess, bool IsDataUploadedNow = false)
        {
            try
            {
                await System.Threading.Tasks.Task.Delay(100);
                if (this.DataSource?.TDS != null)
                {
                    foreach (Gstr2x.TdsCreditReceived Doc in this.DataSource?.TDS)
                    {
                        // update cmn fields in context
                        if (Doc.ctlUploadFlag != "U")
                        {
                            Doc.ErrorCode = "";
                            Doc.ErrorMessage = "";
                            if (!IsSuccess)
                            {
                                Doc.ctlUploadFlag = "";
                            }
                            else
                            {
                                Doc.ctlUploadFlag = "U";
                            }
                        }
                    }
                }
                if (this.DataSource?.TDSA != null)
                {
                    foreach (Gstr2x.TdsaCreditReceived Doc in this.DataSource?.TDSA)
                    {
                        if (Doc.ctlUploadFlag != "U")
                        {
                            Doc.ErrorCode = "";
                            Doc.ErrorMessage = "";
                            if (!IsSuccess)
                            {
                                Doc.ctlUploadFlag = "";
                            }
                            else
                            {
                                Doc.ctlUploadFlag = "U";
                            }
                        }
                    }
                }
                if (this.DataSource?.TCS != null)
                {
                    foreach (Gstr2x.TcsCreditReceived Doc in this.DataSource?.TCS)
                    {
                        if (Doc.ctlUploadFlag != "U")
                        {
                            Doc.ErrorCode = "";
                            Doc.ErrorMessage = "";
                            if (!IsSuccess)
                            {
                                Doc.ctlUploadFlag = "";
                            }
                            else
                            {
                                Doc.ctlUploadFlag = "U";
                            }
                        }
                    }
                }
                if (this.DataSource?.TCSA != null)
                {
                    foreach (Gstr2x.TcsaCreditReceived Doc in this.DataSource?.TCSA)
                    {
                        if (Doc.ctlUploadFlag != "U")
                        {
                            Doc.ErrorCode = "";
                            Doc.ErrorMessage = "";
                            if (!IsSuccess)
                            {
                                Doc.ctlUploadFlag = "";
                            }
                            else
                            {
                                Doc.ctlUploadFlag = "U";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Blanks ctlUploadFlag for every row of the named schedules, including rows already marked
        /// "U". The upload prompt treats rows with a blank flag as the ones to upload. Error fields
        /// are left as they are, and matching and null handling work as in SetUploadFlag.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                if (lstSchedule.Contains("TDS"))
                {
                    if (this.DataSource?.TDS != null)
                    {
                        foreach (Gstr2x.TdsCreditReceived Doc in this.DataSource?.TDS)
                        {
                            Doc.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TDSA"))
                {
                    if (this.DataSource?.TDSA != null)
                    {
                        foreach (Gstr2x.TdsaCreditReceived Doc in this.DataSource?.TDSA)
                        {
                            Doc.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TCS"))
                {
                    if (this.DataSource?.TCS != null)
                    {
                        foreach (Gstr2x.TcsCreditReceived Doc in this.DataSource?.TCS)
                        {
                            Doc.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TCSA"))
                {
                    if (this.DataSource?.TCSA != null)
                    {
                        foreach (Gstr2x.TcsaCreditReceived Doc in this.DataSource?.TCSA)
                        {
                            Doc.ctlUploadFlag = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


        /// <summary>
        /// Replaces every stored return status row for this client and the GSTR2X form with the
        /// contents of DataSourceReturnStatus, all inside one transaction. Example: with three rows
        /// stored and four in memory, the three are deleted and the four are inserted, leaving four
        /// after commit.
        /// </summary>
        public async System.Threading.Tasks.Task SaveReturnStatusData()
        {
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                // BeginTransaction sits inside the try; if it throws, tx stays null and the
                // null-conditional Dispose below does nothing.
                tx = this.DatabaseReturnStatusContext.Database.BeginTransaction();

                // ToList runs the query at once, so the rows are loaded before they are removed; a
                // client with no stored rows gives an empty list, and RemoveRange then removes
                // nothing.
                ObservableCollection<ReturnStatusModel> objList = new ObservableCollection<ReturnStatusModel>(this.DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == this.TaxPayerID && s.FormName == "GSTR2X").ToList());
                if (objList != null)
                {
                    this.DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(objList);
                    await this.DatabaseReturnStatusContext.SaveChangesAsync();
                }
                foreach (ReturnStatusModel rtnStatus in this.DataSourceReturnStatus)
                {
                    // Each status row and its error details are saved one at a time. A failure
                    // part-way rolls back the transaction, so the deleted rows are kept.
                    this.DatabaseReturnStatusContext.dbReturnStatusDetail.Add(rtnStatus);

                    if (rtnStatus.ReturnStatusErrorDetails != null)
                    {
                        foreach (ReturnStatusModel.ReturnStatusErrorDetail ertyStatusErrorDetail in rtnStatus.ReturnStatusErrorDetails)
                        {
                            this.DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(ertyStatusErrorDetail);
                        }
                    }
                    await this.DatabaseReturnStatusContext.SaveChangesAsync();
                }
                await this.DatabaseReturnStatusContext.SaveChangesAsync();
                // Commit makes the delete and every insert permanent together. IsFormDataChanged
                // is cleared only when the commit is reached.
                tx.Commit();
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR2X Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Dispose runs after both success and failure. When Commit was not reached, disposing
            // the Entity Framework transaction rolls back everything since BeginTransaction, the
            // deletion included.
            tx?.Dispose();

            InProgress = false;
        }

        /// <summary>
        /// Writes every pending change tracked by DatabaseContext in one SaveChangesAsync call, so
        /// grid edits and flag changes made since the last save are stored together. A failure is
        /// logged through DBError and not rethrown, so the returned task completes normally even
        /// when nothing was saved. progressText is cleared only on success, while InProgress is
        /// reset either way.
        /// </summary>
        public async System.Threading.Tasks.Task SaveGSTR2XData()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR2XData");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";
                await System.Threading.Tasks.Task.Delay(100);
                await this.DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR2X Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR2XData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }

        #endregion


        #region API Calls
        /// <summary>
        /// Builds the upload payload from _DataSource, which the caller must set first. It returns
        /// a failed outcome without contacting the server when conversion throws or the schema
        /// check rejects the JSON. The gstin comes from GSTIN, fp and req_time come from
        /// _DataSource, and the FillingPeriod argument is what SaveGstr2xAsync receives. Exceptions
        /// from serialization, validation, file writing or the API call are not caught here and
        /// reach the caller.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string FillingPeriod)
        {
            GSTR2XJson jGSTR2X = new GSTR2XJson();
            try
            {
                jGSTR2X.gstin = GSTIN;
                jGSTR2X.fp = _DataSource.FilingPeriod;
                jGSTR2X.req_time = _DataSource.RequestTime;
                ProgressPanel.progressText = "Checking and Generating Json for TDS...";
                // Each schedule is converted with Task.Run, so the conversion runs off the UI
                // thread. The short delay before it lets the new progress text show. The four
                // steps fill the same jGSTR2X one after another, never at the same time.
                await System.Threading.Tasks.Task.Delay(100);
                await System.Threading.Tasks.Task.Run(() =>
                {
                    GSTR2XTool.AssignTDStoJson(_DataSource, jGSTR2X);
                });
                ProgressPanel.progressText = "Checking and Generating Json for TDSA...";
                await System.Threading.Tasks.Task.Delay(100);
                await System.Threading.Tasks.Task.Run(() =>
                {
                    GSTR2XTool.AssignTDSAtoJson(_DataSource, jGSTR2X);
                });
                ProgressPanel.progressText = "Checking and Generating Json for TCS...";
                await System.Threading.Tasks.Task.Delay(100);
                await System.Threading.Tasks.Task.Run(() =>
                {
                    GSTR2XTool.AssignTCStoJson(_DataSource, jGSTR2X);
                });
                ProgressPanel.progressText = "Checking and Generating Json for TCSA...";
                await System.Threading.Tasks.Task.Delay(100);
                await System.Threading.Tasks.Task.Run(() =>
                {
                    GSTR2XTool.AssignTCSAtoJson(_DataSource, jGSTR2X);
                });
            }
            catch (Exception ex)
            {
                // If conversion fails, the error is logged and the partly filled JSON is not
                // validated or sent.
                Logger.Error(ex);
                return new TxnRespWithTransAndRefID
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - Could not generate file. " + ex.Message
                };
            }

            //API Call
            ProgressPanel.progressText = "Communicating with server...";
            // The payload is serialized once with APITools.jsonSettings. That text is validated
            // and, if rejected, written to disk, while the API call receives the object itself.
            string json = JsonConvert.SerializeObject(jGSTR2X, Formatting.Indented, APITools.jsonSettings);
            //Validate Json with Schema
            JSonValidatorResponse validateResponse = Shared.ValidateJson("GSTR2X", json);
            // Errors from an earlier validation are cleared before the new result is checked, so a
            // passing upload leaves the error list empty.
            if (this.SchemaErrorList != null)
                this.SchemaErrorList.Clear();
            if (!validateResponse.Valid)
            {
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR2X_Json"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR2X_Json");
                    // Only rejected payloads are written here, into a GSTR2X_Json folder under the
                    // application folder that is created on first use. The file is named by GSTIN
                    // and local time as day, month and year, then 12-hour hour, minutes and
                    // seconds.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR2X_Json\\" + GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", json);
                }
                if (validateResponse.ErrorList != null)
                {
                    // When the validator returns an error list, that list replaces SchemaErrorList
                    // and is bound to the ErrorList grid, and selectedTabIndex is set to 7. With
                    // no list, only the failed outcome is returned.
                    SchemaErrorList = validateResponse.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                    selectedTabIndex = 7;
                }
                await System.Threading.Tasks.Task.Delay(200);
                return new TxnRespWithTransAndRefID
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error."
                };
            }
            //End Schema Validation

            return await API.GSTR2XAPI.SaveGstr2xAsync(GstSession, FillingPeriod, jGSTR2X, LogUploadDownloadJson);
        }
        #endregion

        /// <summary>
        /// Any validated row edit in a schedule grid marks the form as changed. The flag is cleared
        /// by SaveReturnStatusData after its commit, not by SaveGSTR2XData.
        /// </summary>
        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

        /// <summary>
        /// SummaryLoadCallNo goes up by one each time the first tab becomes selected; other tabs
        /// leave it unchanged. A sender that is not a TabControl makes the cast throw, and the
        /// throw is logged.
        /// </summary>
        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (((TabControl)sender).SelectedIndex == 0)
                {
                    SummaryLoadCallNo++;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Re-evaluates the edited TDS row's ctlUploadFlag when a cell edit ends. A row not yet "U"
        /// gets a blank flag; an ActionFlag other than empty, "U" or "N" forces the flag blank;
        /// otherwise a non-empty Checksum sets "U". Example: flag "", ActionFlag "N" and a checksum
        /// give "U"; flag "U" with empty ActionFlag and empty Checksum stays "U".
        /// </summary>
        private void CurrentCellEndEditTDSEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // A sender that is not an SfDataGrid gives null here, the next line then throws,
                // and the catch logs it.
                var sfgrd = sender as SfDataGrid;
                EvviTo.Core.Gstr2x.TdsCreditReceived rowvalue;
                // The row is taken from the edited cell, so it does not depend on the selection.
                rowvalue = sfgrd.CurrentCellInfo.RowData as EvviTo.Core.Gstr2x.TdsCreditReceived;

                if (rowvalue == null)
                {
                    return;
                }
                // Rows already marked "U" skip this block, so an edit by itself does not clear
                // their flag; for other rows the TabTDS tab text is also set to black.
                if ((rowvalue?.ctlUploadFlag ?? "") != "U")
                {
                    rowvalue.ctlUploadFlag = "";
                    TabTDS.Foreground = System.Windows.Media.Brushes.Black;
                }
                // This is checked before Checksum, so a row with such an ActionFlag ends with a
                // blank flag even when it has a checksum.
                if (!string.IsNullOrEmpty(rowvalue.ActionFlag) && rowvalue.ActionFlag != "U" && rowvalue.ActionFlag != "N")
                {
                    rowvalue.ctlUploadFlag = "";
                    return;
                }
                if (!string.IsNullOrEmpty(rowvalue.Checksum))
                {
                    rowvalue.ctlUploadFlag = "U";
                    return;
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        /// <summary>
        /// Applies the same rules as the TDS handler to TdsaCreditReceived rows; a row of any other
        /// type stops at the null check.
        /// </summary>
        private void CurrentCellEndEditTDSAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfgrd = sender as SfDataGrid;
                EvviTo.Core.Gstr2x.TdsaCreditReceived rowvalue;
                rowvalue = sfgrd.CurrentCellInfo.RowData as EvviTo.Core.Gstr2x.TdsaCreditReceived;
                if (rowvalue == null)
                {
                    return;
                }
                if ((rowvalue?.ctlUploadFlag ?? "") != "U")
                {
                    rowvalue.ctlUploadFlag = "";
                    TabTDS.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (!string.IsNullOrEmpty(rowvalue.ActionFlag) && rowvalue.ActionFlag != "U" && rowvalue.ActionFlag != "N")
                {
                    rowvalue.ctlUploadFlag = "";
                    return;
                }
                if (!string.IsNullOrEmpty(rowvalue.Checksum))
                {
                    rowvalue.ctlUploadFlag = "U";
                    return;
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        /// <summary>
        /// Applies the same rules as the TDS handler to TcsCreditReceived rows.
        /// </summary>
        private void CurrentCellEndEditTCSEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfgrd = sender as SfDataGrid;
                EvviTo.Core.Gstr2x.TcsCreditReceived rowvalue;
                rowvalue = sfgrd.CurrentCellInfo.RowData as EvviTo.Core.Gstr2x.TcsCreditReceived;
                if (rowvalue == null)
                {
                    return;
                }
                if ((rowvalue?.ctlUploadFlag ?? "") != "U")
                {
                    rowvalue.ctlUploadFlag = "";
                    TabTDS.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (!string.IsNullOrEmpty(rowvalue.ActionFlag) && rowvalue.ActionFlag != "U" && rowvalue.ActionFlag != "N")
                {
                    rowvalue.ctlUploadFlag = "";
                    return;
                }
                if (!string.IsNullOrEmpty(rowvalue.Checksum))
                {
                    rowvalue.ctlUploadFlag = "U";
                    return;
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        /// <summary>
        /// Applies the same rules as the TDS handler to TcsaCreditReceived rows.
        /// </summary>
        private void CurrentCellEndEditTCSAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfgrd = sender as SfDataGrid;
                EvviTo.Core.Gstr2x.TcsaCreditReceived rowvalue;
                rowvalue = sfgrd.CurrentCellInfo.RowData as EvviTo.Core.Gstr2x.TcsaCreditReceived;
                if (rowvalue == null)
                {
                    return;
                }
                if ((rowvalue?.ctlUploadFlag ?? "") != "U")
                {
                    rowvalue.ctlUploadFlag = "";
                    TabTDS.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (!string.IsNullOrEmpty(rowvalue.ActionFlag) && rowvalue.ActionFlag != "U" && rowvalue.ActionFlag != "N")
                {
                    rowvalue.ctlUploadFlag = "";
                    return;
                }
                if (!string.IsNullOrEmpty(rowvalue.Checksum))
                {
                    rowvalue.ctlUploadFlag = "U";
                    return;
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
    }
}
