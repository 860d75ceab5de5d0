/*
 * Builds, saves and checks the requests that ask the GST server for a GSTR-9C certificate and for
 * a hash to sign, and handles several grid, combo box and button events on the same form. Both
 * requests follow the same path: fill a JSON object from DataSource, write it to a file under the
 * application folder, validate it against a named schema, and call the API only if it passes. A
 * received certificate text replaces the stored Part B1/B2 text and qualification rows for the
 * current Gstr9CId, and the data is then saved. The sign button saves, asks for confirmation,
 * requests the hash and signs it using SignID. Other handlers fill document rows, set pronoun
 * fields, switch panels and select tabs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR9CJson.GSTR9CData;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9CUpload : ApiUCBase
    {
        #region Session - Section 1 => Save, Load & Common Function

        #region GenerateCertificateForGstr9C

        /// <summary>
        /// Starts from a failed result with an empty outcome and fills it in as each step
        /// completes. Any exception inside the try is logged, and whatever the result held at that
        /// point is returned, so callers get a TxnResp rather than an exception.
        /// </summary>
        public async Task<TxnResp> GenerateCertificateForGstr9CAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnResp txnGenerateCertificateResp = new TxnResp()
            {
                IsSuccess = false,
                TxnOutcome = ""
            };

            try
            {
                TxnRespWithObj<GSTR9CCertificate> txnResp = new TxnRespWithObj<GSTR9CCertificate>
                {
                    IsSuccess = false
                };

                // The same ProgressPanel is used for progress text here and for error logging in
                // the catch below.
                ProgressPanel.progressText = "Requesting  Data...";
                //Jsons
                GSTR9CGenerateCertificateJson generateCertificate = new GSTR9CGenerateCertificateJson();
                // The object filled here is the one serialized, logged, validated and then sent,
                // so all three see exactly the same content.
                GSTR9CTools.AssignDataForGenerateCertificate(DataSource, generateCertificate);

                //Json Logging
                string strJsonFileLog = Newtonsoft.Json.JsonConvert.SerializeObject(generateCertificate, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);
                // WriteAllText does not create folders, so without this check the write below
                // would throw on a first run and the method would end in the catch with a failed
                // result.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json"))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json");

                // The file name joins the GSTIN argument and the FilingPeriod field, such as
                // "G_P_GenerateCertificate.json" for GSTIN G and period P, so each run overwrites
                // the previous file for that pair.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"GSTR_9C_Json\" + GSTIN + "_" + FilingPeriod + "_GenerateCertificate.json", strJsonFileLog);

                //Validate
                JSonValidatorResponse valResponse = Shared.ValidateJson("GSTR9C_GenerateCertificate", strJsonFileLog);

                // Clearing first means a valid request leaves no errors from an earlier run in the
                // list.
                SchemaErrorList?.Clear();
                if (!valResponse.Valid)
                {
                    MessageBox.Show("Schema Validation Failed for Generate Certificate. Please Check all details are given properly. Check Schema Validation Error Tab");
                    if (valResponse.ErrorList != null)
                    {
                        SchemaErrorList = valResponse.ErrorList;
                        // Switches to tab 13 so the user sees the error grid that the message box
                        // refers to.
                        selectedTabIndex = 13;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }

                    // Returns before the API call, so nothing is sent and no stored rows are
                    // changed.
                    return new TxnResp()
                    {
                        IsSuccess = false,
                        TxnOutcome = "Schema Validation Failed (API not called)"
                    };
                }

                txnResp = await GSTR9CAPI.GenerateCertificateAsync(ApiSession, "GSTR9C", ReturnPeriod, generateCertificate, LogUploadDownloadJson);

                if (txnResp.IsSuccess)
                {
                    // Only a non-null cert_text counts as a certificate; a successful call without
                    // it is reported as a failure below.
                    if (txnResp.RespObj.cert_text != null)
                    {
                        // ToList returns an empty list rather than null when nothing matches, so
                        // this removal runs on every certificate response and simply removes
                        // nothing for a new record. Removals are only marked in the context here
                        // and are committed by the save below.
                        var certTextB1 = DatabaseContext.dbGstr9cGeneratedCertTextPartB1.Where(x => x.Gstr9CId == DataSource.Gstr9CId).ToList();
                        if (certTextB1 != null)
                        {
                            DatabaseContext.dbGstr9cGeneratedCertTextPartB1.RemoveRange(certTextB1);
                        }

                        // Removing rows one at a time has the same effect as RemoveRange.
                        var certTextQualB1 = DatabaseContext.dbGstr9cGeneratedCertTextPartB1Qualification.Where(x => x.Gstr9CId == DataSource.Gstr9CId).ToList();
                        if (certTextQualB1 != null)
                        {
                            foreach (var item in certTextQualB1)
                            {
                                DatabaseContext.dbGstr9cGeneratedCertTextPartB1Qualification.Remove(item);
                            }
                        }

                        var certTextB2 = DatabaseContext.dbGstr9cGeneratedCertTextPartB2.Where(x => x.Gstr9CId == DataSource.Gstr9CId).ToList();
                        if (certTextB2 != null)
                        {
                            DatabaseContext.dbGstr9cGeneratedCertTextPartB2.RemoveRange(certTextB2);
                        }

                        var certTextQualB2 = DatabaseContext.dbGstr9cGeneratedCertTextPartB2Qualification.Where(x => x.Gstr9CId == DataSource.Gstr9CId).ToList();
                        if (certTextQualB2 != null)
                        {
                            foreach (var item in certTextQualB2)
                            {
                                DatabaseContext.dbGstr9cGeneratedCertTextPartB2Qualification.Remove(item);
                            }
                        }

                        // Fills the four certificate collections on DataSource from the returned
                        // text; the additions below read those collections.
                        GSTR9CTools.ExtractCertificateText(txnResp.RespObj.cert_text, DataSource);

                        // With the null-conditional chain, a null DataSource or null collection
                        // makes the comparison false, so nothing is added; an empty collection is
                        // skipped in the same way.
                        if (DataSource?.GeneratedCertificateTextPartB1?.Count > 0)
                        {
                            DatabaseContext.dbGstr9cGeneratedCertTextPartB1.AddRange(DataSource.GeneratedCertificateTextPartB1);
                        }

                        if (DataSource?.GeneratedCertificateTextPartB2?.Count > 0)
                        {
                            DatabaseContext.dbGstr9cGeneratedCertTextPartB2.AddRange(DataSource.GeneratedCertificateTextPartB2);
                        }

                        if (DataSource?.GeneratedCertificatePartB1Qualifications?.Count > 0)
                        {
                            DatabaseContext.dbGstr9cGeneratedCertTextPartB1Qualification.AddRange(DataSource.GeneratedCertificatePartB1Qualifications);
                        }

                        if (DataSource?.GeneratedCertificatePartB2Qualifications?.Count > 0)
                        {
                            DatabaseContext.dbGstr9cGeneratedCertTextPartB2Qualification.AddRange(DataSource.GeneratedCertificatePartB2Qualifications);
                        }

                        // The begin and completed events bracket the save, which commits the
                        // removals and additions above together.
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9CData();
                        SaveDataCompleted?.Invoke(this, null);

                        txnGenerateCertificateResp.IsSuccess = true;
                        txnGenerateCertificateResp.TxnOutcome = "Generate Certificate Successful with received Certificate Text.";
                    }
                    else
                    {
                        txnGenerateCertificateResp.IsSuccess = false;
                        txnGenerateCertificateResp.TxnOutcome = "Certificate Response Not Received.";
                    }

                }
                else
                {
                    // The API's own outcome text is passed on, and IsSuccess stays false.
                    txnGenerateCertificateResp.TxnOutcome = txnResp.TxnOutcome;
                }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            return txnGenerateCertificateResp;
        }
        #endregion

        #endregion

        #region Session - Section 2 => Grid Common Controls, Events/Context Menu Events etc.,

        #region Grid Currentcellendedit Event

        private void CurrentCellEndEditTable5Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
        }

        private void CurrentCellEndEditTable8Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        /// <summary>
        /// Handles edits in the document upload grid. The awaited 10 ms delay makes the rest of the
        /// handler run after this event has returned; because the method is async void, exceptions
        /// are caught and logged here.
        /// </summary>
        private async void CurrentCellEndEditTable13Event(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                var grid = sender as SfDataGrid;
                // Takes the row of the first selected cell or the first selected item, depending
                // on the selection unit. If nothing is selected, the indexing throws and the catch
                // logs it; a row of another type gives null and the method returns.
                var record = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as EvviTo.Core.Gstr9C.DocumentUpload;
                if (record == null)
                    return;
                // Acts only on the DocumentID column that carries this header and only when an ID
                // is set.
                if (grid.CurrentColumn.MappingName == "DocumentID" && !string.IsNullOrEmpty(record.DocumentID) &&
                    grid.CurrentColumn.HeaderText == "Document List (from Master)")
                {
                    var objDoc = DocUploadMasterList.FirstOrDefault(x => x.DocumentID == record.DocumentID);
                    // If the ID is not in DocUploadMasterList, all three fields, including
                    // DocumentID itself, become empty strings, which clears the user's choice.
                    record.DocumentID = objDoc?.DocumentID ?? "";
                    record.DocumentType = objDoc?.DocumentType ?? "";
                    record.DocumentName = objDoc?.DocumentName ?? "";
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void CurrentCellEndEditTable10Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        private void CurrentCellEndEditTable15Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        #endregion

        #region Context Menu Events

        private void CurrentCellEndEditQualPartB1Event(object sender, CurrentCellEndEditEventArgs e)
        {

        }

        private void CurrentCellEndEditQualPartB2Event(object sender, CurrentCellEndEditEventArgs e)
        {

        }
        #endregion

        #region Session - Section 3 => Button Click Events

        #region Section 2 - Upload Documents

        private void btnCheckDocumentStatus_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("This features will be available shortly.");
        }

        private void CurrentCellEndEditTable6Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        #endregion

        #region Part B - CA/CMA Details

        /// <summary>
        /// Sets three matching pronoun fields from the selected value. "We" gives We, us and our,
        /// and "I" gives I, me and my. Any other value, including no selection, leaves all three
        /// unchanged.
        /// </summary>
        private void cboIWe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var dom = sender as ComboBox;
                if ((dom?.SelectedValue?.ToString() ?? "") == "I")
                {
                    this.IWeType = "I";
                    this.MeUsType = "me";
                    this.MyOurType = "my";
                }
                else if ((dom?.SelectedValue?.ToString() ?? "") == "We")
                {
                    this.IWeType = "We";
                    this.MeUsType = "us";
                    this.MyOurType = "our";
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Part C - Annual Account Reconciliation

        /// <summary>
        /// "N" shows the Part B2 panel and hides B1. Any other value, including no selection, shows
        /// B1 instead, so exactly one of the two is visible.
        /// </summary>
        private void cboIsAuditor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var dom = sender as ComboBox;
                if ((dom?.SelectedValue?.ToString() ?? "") == "N")
                {
                    this.docPartB2.Visibility = Visibility.Visible;
                    this.docPartB1.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.docPartB2.Visibility = Visibility.Collapsed;
                    this.docPartB1.Visibility = Visibility.Visible;
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        private void btnUploadDocuments_Click(object sender, RoutedEventArgs e)
        {
            // Switches the form to tab 12.
            selectedTabIndex = 12;
        }

        /// <summary>
        /// The checks run in order: license, then return status, then save, confirmation, hash
        /// request and signing. A null ReturnStatus passes the status check.
        /// </summary>
        private async void btnGenerateHashAndSign_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
                return;
            }
            try
            {
                //Save Data
                SaveDataBegin?.Invoke(sender, e);
                // The save happens before the confirmation prompt, so answering No still leaves
                // the data saved.
                await SaveGSTR9CData();
                SaveDataCompleted?.Invoke(sender, e);

                if (MessageBox.Show("Continue with GSTR-9C Generate Certificate from GST Server?", "Generate Certificate for GSTR-9C", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;

                ProgressPanel.apiLastAction = "";
                // InProgress is set only after the user confirms. The reset after the catch runs
                // after success or a caught exception, while the earlier returns leave the flag
                // untouched.
                InProgress = true;
                TxnRespWithHash response = await GenerateHashForGstr9CAsync(GstSession, GSTIN,
                    FilingPeriod);
                if (response.IsSuccess)
                {
                    // A null signature means signing did not succeed, and the outcome text says
                    // so; otherwise the stored signature comes from signing the returned hash with
                    // SignID.
                    DataSource.AuditedSignature = TPCrypto.DSCSign(response.Hash, false, SignID);
                    response.TxnOutcome = DataSource.AuditedSignature == null ? $"{response.TxnOutcome} But signing failed: no DSC {SignID} with its private key in the current user's store."
                        : $"{response.TxnOutcome} And Sign with Auditor DSC Successfully.";
                    // The three buttons turn green when a non-empty signature is stored and black
                    // otherwise. A failed hash request skips this block and leaves their colours
                    // as they were.
                    if (!string.IsNullOrEmpty(DataSource.AuditedSignature))
                    {
                        btnGenerateAndSignHash.Foreground = Brushes.Green;
                        btnGenerateHashFile.Foreground = Brushes.Green;
                        btnImportSignedHash.Foreground = Brushes.Green;
                    }
                    else
                    {
                        btnGenerateAndSignHash.Foreground = Brushes.Black;
                        btnGenerateHashFile.Foreground = Brushes.Black;
                        btnImportSignedHash.Foreground = Brushes.Black;
                    }
                }
                // The outcome is shown on both success and failure.
                ProgressPanel.apiLastAction = response.TxnOutcome;


            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
            blnFormLoad = false;
        }

        /// <summary>
        /// Uses the same build, log, validate and call sequence as the certificate request, but
        /// with the full return JSON and a different schema name. On success the hash is kept in
        /// DataSource.GeneratedHashForSigning for signing by the caller. Exceptions are logged and
        /// the default or last response is returned.
        /// </summary>
        public async Task<TxnRespWithHash> GenerateHashForGstr9CAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithHash txnGenerateHashResp = new TxnRespWithHash()
            {
                IsSuccess = false,
                TxnOutcome = "",
                Hash = ""
            };

            try
            {
                ProgressPanel.progressText = "Requesting  Data...";

                //Jsons
                GSTR9CJson genHash = new GSTR9CJson();
                GSTR9CTools.AssignDetailstoJson(DataSource, genHash, true);

                //Json Logging
                string strJsonFileLog = Newtonsoft.Json.JsonConvert.SerializeObject(genHash, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json"))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json");

                // The file follows the same naming as the certificate log, ending in
                // "_GenerateHash.json", and is overwritten each run.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"GSTR_9C_Json\" + GSTIN + "_" + FilingPeriod + "_GenerateHash.json", strJsonFileLog);

                //Validate
                JSonValidatorResponse valResponse = Shared.ValidateJson("GSTR9C_GenerateHash", strJsonFileLog);

                SchemaErrorList?.Clear();
                if (!valResponse.Valid)
                {
                    MessageBox.Show("Schema Validation Failed for Generate Certificate. Please Check all details are given properly. Check Schema Validation Error Tab");
                    if (valResponse.ErrorList != null)
                    {
                        SchemaErrorList = valResponse.ErrorList;
                        selectedTabIndex = 13;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }

                    // Nothing is sent and GeneratedHashForSigning keeps its previous value when
                    // validation fails.
                    return new TxnRespWithHash()
                    {
                        IsSuccess = false,
                        TxnOutcome = "Schema Validation Failed (API not called)"
                    };
                }

                // The API result replaces the default response, so its IsSuccess, outcome and Hash
                // are what the caller receives.
                txnGenerateHashResp = await GSTR9CAPI.GenerateHashForGstr9cAsync<GSTR9CJson>(ApiSession, "GSTR9C", ReturnPeriod, genHash, LogUploadDownloadJson);

                if (txnGenerateHashResp.IsSuccess)
                {
                    DataSource.GeneratedHashForSigning = txnGenerateHashResp.Hash;
                    ProgressPanel.apiLastAction = txnGenerateHashResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }

            return txnGenerateHashResp;
        }

        #endregion

        #region Session - Section 4(PreviewWin/Print/Export)

        /// <summary>
        /// PreviewPrintForm is passed false here and true by the export handler below; these two
        /// handlers differ only in that flag.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            this.PreviewPrintForm(false);
        }

        private void btnExportToWord9C_Click(object sender, RoutedEventArgs e)
        {
            this.PreviewPrintForm(true);
        }
        #endregion

        #endregion


    }
}
