/*
 * Handles the GSTR9C upload screen's work with the portal and the local database. It fetches the
 * return status, lists stored status records, imports a return JSON file, writes a JSON file for
 * upload and requests an EVC OTP. GetReturnStatusDataAsync resets every section tab to black,
 * hides its marker and clears the section messages before MarkErrorInDataSource appends the
 * portal's errors and turns the affected tabs red, so the reset must come first. Import checks the
 * file's GSTIN and filing period against the screen, replaces the stored record for the same
 * client, period and view mode, saves it and recalculates totals. Generate saves the screen first,
 * then serializes _DataSource to a chosen file and checks it against the GSTR9C schema.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Data.Entity;
using System.IO;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Diagnostics;
using Syncfusion.Pdf;
using System.Windows.Media;
using System.Timers;
using System.Collections.ObjectModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    /// 
    public partial class GSTR9CUpload : ApiUCBase
    {
        #region APICallMethods
        /// <summary>
        /// Asks the portal for the GSTR9C status of RetStatus.RefID and returns a new
        /// ReturnStatusModel built from it. It also repaints every section tab from the error
        /// report. Failures are logged; one before the status record is built is returned as
        /// IsSuccess false with the exception message.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as a success with an empty outcome. The catch only turns it into a failure
            // while RespObj is still unset, so an exception raised after the record is attached,
            // such as during the tab repaint, keeps the portal's result.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                // The progress text shows the TransID of the passed record, while the new record
                // takes the session's transaction id below.
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
                TxnRespWithObj<Gstr9CReturnStatusJson> resp;
                string ststusCode;
                // A new record is filled instead of updating RetStatus, so the caller decides
                // whether to store or display it.
                ReturnStatusModel ResStatusModel = new ReturnStatusModel();

                // Passed Parameter
                ResStatusModel.ClientId = TaxPayerID;
                // Identity fields are copied from the passed record, and ClientId comes from the
                // control's TaxPayerID rather than from RetStatus.
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;

                // Post Parameter
                ResStatusModel.TransID = GstSession.TxnID;

                // The GSTIN and ReturnPeriod arguments, not the fields of RetStatus, go into the
                // request, and only RefID is taken from the passed record.
                resp = await SharedAPI.GetReturnStatusAsync<Gstr9CReturnStatusJson>(
                    ApiSession,
                    "GSTR9C",
                    GSTIN,
                    ReturnPeriod,
                    RetStatus.RefID,
                    LogUploadDownloadJson);
                // A missing response or response object gives an empty status code instead of an
                // exception at this step.
                ststusCode = resp?.RespObj?.status_cd ?? "";

                // Set Status Description in Status Code
                var temp = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (temp != null)
                { ststusCode = ststusCode + "-" + temp; }

                ResStatusModel.StatusCode = ststusCode;
                // The remark holds the API's outcome text, or an empty string when there is no
                // response.
                ResStatusModel.Remark = resp?.TxnOutcome ?? "";

                // The record is attached even when the portal reports IsSuccess false, so the
                // caller gets both the flag and the status fields.
                dbTxnResp.IsSuccess = resp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = resp.TxnOutcome;

                // Every tab goes back to black and every section marker is hidden before the error
                // report is read. A status without errors therefore leaves no colour or marker
                // from an earlier check.
                TabRecGrossTurnover.Foreground = System.Windows.Media.Brushes.Black;
                DocTable5Error.Visibility = Visibility.Hidden;
                TabRecTaxableTurnover.Foreground = System.Windows.Media.Brushes.Black;
                DocTable7Error.Visibility = Visibility.Hidden;
                TabRecTaxPaid.Foreground = System.Windows.Media.Brushes.Black;
                DocTable9Error.Visibility = Visibility.Hidden;
                TabAddAmtPayable.Foreground = System.Windows.Media.Brushes.Black;
                DocTable11Error.Visibility = Visibility.Hidden;
                TabRecNetITC.Foreground = System.Windows.Media.Brushes.Black;
                DocTable12Error.Visibility = Visibility.Hidden;
                TabRecItcDeclared.Foreground = System.Windows.Media.Brushes.Black;
                DocTable14Error.Visibility = Visibility.Hidden;
                TabTaxPayable.Foreground = System.Windows.Media.Brushes.Black;
                DocTable16Error.Visibility = Visibility.Hidden;
                TabAdditionalLiability.Foreground = System.Windows.Media.Brushes.Black;
                DocTable17Error.Visibility = Visibility.Hidden;
                TabCertification.Foreground = System.Windows.Media.Brushes.Black;
                DocCertDetailsError.Visibility = Visibility.Hidden;
                TabUploadDocuments.Foreground = System.Windows.Media.Brushes.Black;
                DocVerificationError.Visibility = Visibility.Hidden;
                TabVerification.Foreground = System.Windows.Media.Brushes.Black;

                // Document, section and top-level messages are cleared here because
                // MarkErrorInDataSource appends to them with +=. Otherwise repeated status checks
                // would pile up old errors.
                foreach (var item in DataSource.DocumentUploadDetails)
                {
                    item.ErrorMessage = "";
                }
                Table5_ReconciliationOfGrossTurnover.ErrorMessage = "";
                Table7_ReconciliationOfTaxableTurnover.ErrorMessage = "";
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.ErrorMessage = "";
                Table11_AdditionalAmtPayableButNotPaid.ErrorMessage = "";
                Table12_ReconciliationOfNetItc.ErrorMessage = "";
                Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.ErrorMessage = "";
                Table16_TaxPayableOnUnReconciledDifferenceInItc.ErrorMessage = "";
                AuditorRecomOnAdditionalLiability.ErrorMessage = "";
                CertificateDetails.ErrorMessage = "";
                DataSource.ErrorMessage = "";

                // Marking runs only when the portal sent an error_report. Otherwise the tabs stay
                // in the reset state set above.
                if (resp.RespObj != null && resp.RespObj.error_report != null)
                {
                    MarkErrorInDataSource(resp.RespObj);
                }
            }
            catch (Exception ex)
            { Logger.APIError(ex, ProgressPanel); if (dbTxnResp.RespObj == null) { dbTxnResp.IsSuccess = false; dbTxnResp.TxnOutcome = ex.Message; } }
            // The result is returned in every case: success, portal failure, or an exception
            // caught above.
            return dbTxnResp;
        }
        #endregion

        /// <summary>
        /// Walks the error report section by section. Each reported error is appended as one line
        /// "n. code:attribute:message" to that section's ErrorMessage, and the section's tab turns
        /// red with its marker shown. A section with no list is set to black with its marker
        /// hidden. Any exception is logged and swallowed, so the sections marked before it stay
        /// marked.
        /// </summary>
        private void MarkErrorInDataSource(Gstr9CReturnStatusJson ReturnStatus)
        {
            try
            {
                if (ReturnStatus == null)
                {
                    return;
                }

                var errorReport = ReturnStatus?.error_report;
                // One counter numbers the lines. It is reset to 0 before each section, so every
                // section's numbering starts again at 1.
                int i = 0;

                // != null is important: for null userName == "" give true, so even if err not contain username it will display "No error..."
                // So always use Property!=null && comparison.
                if (errorReport.audited_data != null)
                {
                    // The table5 errors go to the gross turnover table, its tab and the
                    // DocTable5Error marker.
                    if (errorReport.audited_data.table5 != null && errorReport.audited_data.table5.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table5.errors)
                        {
                            i++;
                            // With two errors (E1, a, m) and (E2, b, n), the message becomes "1.
                            // E1:a:m" and "2. E2:b:n", each followed by a newline.
                            Table5_ReconciliationOfGrossTurnover.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            // Colour and marker are set inside the loop, so a list that is present
                            // but empty leaves the tab as it was before.
                            TabRecGrossTurnover.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable5Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabRecGrossTurnover.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable5Error.Visibility = Visibility.Hidden;
                    }

                    // The table7 errors go to the taxable turnover table, its tab and the
                    // DocTable7Error marker.
                    if (errorReport.audited_data.table7 != null && errorReport.audited_data.table7.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table7.errors)
                        {
                            i++;
                            Table7_ReconciliationOfTaxableTurnover.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabRecTaxableTurnover.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable7Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabRecTaxableTurnover.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable7Error.Visibility = Visibility.Hidden;
                    }

                    // The table9 errors go to the rate-wise liability table, but they colour the
                    // TabRecTaxPaid tab.
                    if (errorReport.audited_data.table9 != null && errorReport.audited_data.table9.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table9.errors)
                        {
                            i++;
                            Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabRecTaxPaid.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable9Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabRecTaxPaid.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable9Error.Visibility = Visibility.Hidden;
                    }

                    // The table11 errors go to the additional amount payable table and the
                    // DocTable11Error marker.
                    if (errorReport.audited_data.table11 != null && errorReport.audited_data.table11.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table11.errors)
                        {
                            i++;
                            Table11_AdditionalAmtPayableButNotPaid.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabAddAmtPayable.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable11Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabAddAmtPayable.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable11Error.Visibility = Visibility.Hidden;
                    }

                    // The table12 errors go to the net ITC table and the TabRecNetITC tab.
                    if (errorReport.audited_data.table12 != null && errorReport.audited_data.table12.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table12.errors)
                        {
                            i++;
                            Table12_ReconciliationOfNetItc.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabRecNetITC.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable12Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabRecNetITC.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable12Error.Visibility = Visibility.Hidden;
                    }

                    // The table14 errors go to the ITC declared table and the DocTable14Error
                    // marker.
                    if (errorReport.audited_data.table14 != null && errorReport.audited_data.table14.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table14.errors)
                        {
                            i++;
                            Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabRecItcDeclared.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable14Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabRecItcDeclared.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable14Error.Visibility = Visibility.Hidden;
                    }

                    // The table16 errors go to the tax payable table and the TabTaxPayable tab.
                    if (errorReport.audited_data.table16 != null && errorReport.audited_data.table16.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.table16.errors)
                        {
                            i++;
                            Table16_TaxPayableOnUnReconciledDifferenceInItc.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabTaxPayable.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable16Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabTaxPayable.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable16Error.Visibility = Visibility.Hidden;
                    }

                    // The add_liab errors go to the auditor recommendation object and share the
                    // DocTable17Error marker.
                    if (errorReport.audited_data.add_liab != null && errorReport.audited_data.add_liab.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.audited_data.add_liab.errors)
                        {
                            i++;
                            AuditorRecomOnAdditionalLiability.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabAdditionalLiability.Foreground = System.Windows.Media.Brushes.Red;
                            DocTable17Error.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabAdditionalLiability.Foreground = System.Windows.Media.Brushes.Black;
                        DocTable17Error.Visibility = Visibility.Hidden;
                    }
                }

                // Certificate errors are read from cert_data.errors or, when that is absent, from
                // certificate.errors, and never from both. When certificate itself is null, the
                // certification tab keeps its earlier state.
                if (errorReport?.certificate != null)
                {
                    if (errorReport?.certificate.cert_data != null && errorReport.certificate.cert_data.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport.certificate.cert_data.errors)
                        {
                            i++;
                            CertificateDetails.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabCertification.Foreground = System.Windows.Media.Brushes.Red;
                            DocCertDetailsError.Visibility = Visibility.Visible;
                        }
                    }
                    else if (errorReport?.certificate.errors != null)
                    {
                        i = 0;
                        foreach (var err in errorReport?.certificate.errors)
                        {
                            i++;
                            CertificateDetails.ErrorMessage += i + ". " + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabCertification.Foreground = System.Windows.Media.Brushes.Red;
                            DocCertDetailsError.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        TabCertification.Foreground = System.Windows.Media.Brushes.Black;
                        DocCertDetailsError.Visibility = Visibility.Hidden;
                    }
                }

                // Every document upload row receives the whole list of dcupdtls errors, without
                // numbers. With 3 rows and 2 errors, each row gets both lines. Only the tab colour
                // changes here, because this tab has no marker to show.
                if (errorReport?.dcupdtls != null && errorReport.dcupdtls.errors != null)
                {
                    foreach (var docs in DataSource.DocumentUploadDetails)
                    {
                        foreach (var err in errorReport.dcupdtls.errors)
                        {
                            i++;
                            docs.ErrorMessage += "" + err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                            TabUploadDocuments.Foreground = System.Windows.Media.Brushes.Red;
                        }
                    }
                }
                else
                {
                    TabUploadDocuments.Foreground = System.Windows.Media.Brushes.Black;
                }

                // Top-level errors are appended to DataSource.ErrorMessage without numbers. The
                // else branch hides the verification marker but leaves the tab colour as it was.
                if (errorReport.errors != null)
                {
                    foreach (var err in errorReport.errors)
                    {
                        DataSource.ErrorMessage += err.err_cd + ":" + err.err_attr + ":" + err.err_msg + Environment.NewLine;
                        TabVerification.Foreground = System.Windows.Media.Brushes.Red;
                        DocVerificationError.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    DocVerificationError.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }

        /// <summary>
        /// The method is async void, so callers cannot await it, and its exceptions are logged
        /// inside. It does nothing unless the status context, FilingPeriod and ViewMode are all
        /// set. It replaces DataSourceReturnStatus with the GSTR9C status rows for this client and
        /// period.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                Logger.Debug("Entered LoadReturnStatusData");

                // The label joins the current culture's short name for month 3 with the four
                // characters of FilingPeriod starting at index 2. For example, "032024" gives
                // "Mar-2024" in an English culture. A FilingPeriod shorter than six characters
                // throws, and the catch logs it.
                string _FilingPeriod = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(3) + "-" + FilingPeriod.Substring(2, 4);

                ProgressPanel.progressText = "Loading .. " + _FilingPeriod;
                InProgress = true;
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                // The collection is emptied before the query runs, so a failed query leaves an
                // empty list on screen rather than the rows of another period.
                DataSourceReturnStatus = new ObservableCollection<EvviTo.Core.ReturnStatusModel>();
                // The query filters on both client and period, so rows of other clients or forms
                // never appear.
                var taskReturnStatus = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID &&
                                                s.FilingPeriod == FilingPeriod &&
                                                s.FormName == "GSTR9C").ToListAsync();
                var tempReturnStatus = new ObservableCollection<ReturnStatusModel>(taskReturnStatus);

                if (tempReturnStatus != null)
                    DataSourceReturnStatus = tempReturnStatus;

                ProgressPanel.progressText = string.Empty;
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            // InProgress is cleared outside the try, so it resets after a database error as well.
            // The early return skips this line, but InProgress was not set on that path.
            InProgress = false;
        }

        #region events

        /// <summary>
        /// Replaces the stored GSTR9C data for this client, period and view mode with the contents
        /// of a chosen JSON file, after license, status, GSTIN, period and user checks.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Licensed users whose current version is not licensed are stopped before any file
                // is read.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                { MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Example Software Services - 000-0000000", FY)); return; }

                // Once the status text contains "Return Filed", the data can no longer be
                // replaced.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                { MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? ""); return; }

                System.Windows.Forms.OpenFileDialog OpenDialog = new System.Windows.Forms.OpenFileDialog();
                OpenDialog.Filter = "Json File(*.json) | *.json";
                OpenDialog.Title = "Select GSTR-9C Json File For Import";
                OpenDialog.RestoreDirectory = true;
                if (OpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                { return; }

                // The whole file is read and deserialized. A malformed file throws, the catch logs
                // it, and totals are still recalculated at the end.
                var _GSTR9CJSon = JsonConvert.DeserializeObject<GSTR9CJson>(System.IO.File.ReadAllText(OpenDialog.FileName), APITools.jsonSettings);

                // When the file has no audited_data, the comparison uses an empty string, so the
                // file is refused unless the screen's GSTIN is also empty.
                if ((_GSTR9CJSon?.gstr9cdata?.audited_data?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((_GSTR9CJSon?.gstr9cdata?.audited_data?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }

                // The question defaults to No, so pressing Enter cancels the import.
                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                { return; }

                // The new record takes its keys from the screen, not from the file, so it is
                // stored under this client, period and view mode.
                Gstr9C dsGetGstr9C = new Gstr9C();
                dsGetGstr9C.FilingPeriod = FilingPeriod;
                dsGetGstr9C.GSTIN = GSTIN;
                dsGetGstr9C.ViewMode = ViewMode;
                dsGetGstr9C.ClientId = TaxPayerID;
                if (_GSTR9CJSon != null)
                {
                    blnFormLoad = true;
                    GSTR9CTools.ExtractDetailsFromJson(_GSTR9CJSon, dsGetGstr9C);

                    // An existing record with the same keys is removed from the context. The
                    // removal stays pending in the context until a save runs, together with the
                    // addition below.
                    var tempDS = await DatabaseContext.dbGstr9c.Where(s => s.ClientId == TaxPayerID &&
                                                  s.FilingPeriod == FilingPeriod &&
                                                  s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (tempDS != null)
                        DatabaseContext.dbGstr9c.Remove(tempDS);

                    // Dependent objects are loaded from the new record before it becomes
                    // DataSource.
                    LoadDatasourceDependentObject(dsGetGstr9C);
                    DataSource = dsGetGstr9C;

                    // When IsAuditor is "N", Part B2 is shown. Any other value, including null,
                    // shows Part B1.
                    if ((DataSource?.IsAuditor ?? "") == "N")
                    {
                        docPartB2.Visibility = Visibility.Visible;
                        docPartB1.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        docPartB2.Visibility = Visibility.Hidden;
                        docPartB1.Visibility = Visibility.Visible;
                    }

                    #region Save data
                    // The record is marked Added so the save inserts it as a new row.
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR9CData();
                    SaveDataCompleted?.Invoke(this, null);
                    #endregion Save data
                    // A failed save leaves the record Added, and then no success is reported.
                    // Otherwise the id given by the save is kept, so rows added later belong to
                    // the new record.
                    if (DatabaseContext.Entry(DataSource).State != EntityState.Added)
                    {
                        Gstr9CID = DataSource.Gstr9CId;
                        MessageBox.Show("Imported Successfully");
                    }
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }

            #region Recal Total
            // The flag is cleared and totals are recalculated after the catch, so this also
            // happens after a failed import or an early exit from within the try.
            blnFormLoad = false;
            CallAllTotalEvent();
            #endregion
        }

        /// <summary>
        /// Three license checks run in order before anything is saved. Each one shows a message and
        /// returns before InProgress is set.
        /// </summary>
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            #region License Check
            if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
            { MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Example Software Services - 000-0000000", FY)); return; }

            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
            { MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Example Software Services - 000-0000000", FY)); return; }

            if (!LicenseVersion)
            { MessageBox.Show("Facility available only in License Version of Software."); return; }
            #endregion
            try
            {
                // The current screen data is saved before generating, so the file reflects what is
                // stored.
                if (MessageBox.Show("Do you want to Generate Json file for GSTR-9C for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.",
                    "Generate GSTR-9C Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9CData();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // GenerateGstr9CJson reads _DataSource, not DataSource, so this assignment
                    // must come before the call.
                    _DataSource = DataSource;
                    await GenerateGstr9CJson();
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            // InProgress is reset after the catch, so it clears even when saving or generating
            // fails.
            InProgress = false;
        }

        /// <summary>
        /// Writes the current _DataSource as indented JSON to a file the user picks, then checks it
        /// against the GSTR9C schema. Callers must set _DataSource first; the default file name is
        /// GSTIN_FilingPeriod.
        /// </summary>
        public async Task GenerateGstr9CJson()
        {
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-9C JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                SaveDialog.RestoreDirectory = true;
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
                // Cancelling records "File Generation Cancel" in the panel and writes nothing.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                GSTR9CJson jGSTR9C = new GSTR9CJson();
                StringBuilder strError = new StringBuilder();

                ProgressPanel.progressText = "Checking and Generating for GSTR-3B...";

                // Mapping the record into the JSON model runs on a worker thread. Serialization
                // and file writing resume afterwards.
                await Task.Run(() =>
                {
                    GSTR9CTools.AssignDetailstoJson(_DataSource, jGSTR9C, false);
                });

                // The settings with the double converter are used here, while import reads with
                // the plain jsonSettings.
                string jsondata = JsonConvert.SerializeObject(jGSTR9C, Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);
                int ErrorCount = 1;
                #region If Folder not Found in Root Directory
                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json"))
                {
                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json");
                }
                #endregion

                // The file is written to the path chosen in the dialog, and an existing file there
                // is overwritten.
                System.IO.File.WriteAllText(SaveDialog.FileName, jsondata);

                if (ErrorCount != 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "GSTR-9C Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "GSTR-9C Json Generated Successfully" + " except for schedule " + strError.ToString();
                }

                // Validation runs after the file is written, so a file that fails the schema still
                // exists on disk, as the message says.
                var resp = Shared.ValidateJson("GSTR9C", jsondata);
                #region JSON VALIDATION
                // Schema errors from an earlier run are cleared before the new result is shown.
                if (SchemaErrorList != null)
                    SchemaErrorList.Clear();
                if (!resp.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-9C. Please Check all details are given properly. Check Schema Validation Error Tab");
                    if (resp.ErrorList != null)
                    {
                        // The schema errors are bound to the error grid and tab index 13 is
                        // selected, then the method returns.
                        SchemaErrorList = resp.ErrorList;
                        selectedTabIndex = 13;
                        ErrorList.ItemsSource = SchemaErrorList;
                        return;
                    }
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
                #endregion JSON VALIDATION
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }

        /// <summary>
        /// Requests an EVC OTP for form code "R9C" with the signatory SignID. When the session
        /// allows automatic OTP pickup, it also starts the timer that polls for the OTP.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            { MessageBox.Show("Facility available only in License Version of Software."); return; }

            ProgressPanel.apiLastAction = "";
            InProgress = true;
            var resp = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R9C", SignID);
            // On failure, the panel shows "Failed" and no timer is started.
            if (resp.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";

                #region 15 Second Check for OTP in CMS
                _Session = GstSession;
                // The polling interval of 15 seconds is set on the session used by the timer.
                _Session.TryFetchOTPEverySeconds = 15;
                // Polling starts only when automatic OTP authentication is enabled and OTP emails
                // are forwarded. Otherwise the timer is left as it is.
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // The id is the session TxnID from index 10 onward. For example, a
                    // 14-character id gives its last 4 characters.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // The handler is detached before it is attached and the countdown restarts, so a
                    // repeated request leaves one subscription and a full five-minute window. The
                    // fetch flag and the OTP of an earlier request are cleared, so the polls fetch
                    // the new OTP.
                    timOTP.Elapsed -= OTPTimerTick;
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += OTPTimerTick;
                    timOTP.Start();
                }
                #endregion 15 Second Check for OTP in CMS
            }
            else { ProgressPanel.apiLastAction = "Failed"; }
            InProgress = false;
        }
        #endregion
    }
}
