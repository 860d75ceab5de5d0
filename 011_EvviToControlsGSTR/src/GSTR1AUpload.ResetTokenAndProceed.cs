/*
 * Event handlers for a GSTR-1A return screen: resetting the return on the GSTN server, downloading
 * token-based large files and merging their decrypted rows into the local return, running Proceed
 * to File, and previewing the GSTN summary PDF. The handlers share the control's state:
 * GstSession, GSTIN, FilingPeriod, DataSource, DataSourceReturnStatus, and the InProgress flag and
 * ProgressPanel that show progress and the last API or database outcome. Reset and Proceed to File
 * each add a ReturnStatusModel row to DataSourceReturnStatus, and Proceed to File refuses to run
 * while any row in that collection is still unchecked. Each handler catches its own exceptions and
 * logs them, then clears the progress flag.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Private Methods

        /// <summary>
        /// Asks GSTN to wipe all GSTR-1A schedules for the current GSTIN and period. A status
        /// containing "Return Filed" or "Submitted" blocks it. A null ReturnStatus passes both
        /// checks, because the null-conditional comparisons evaluate to false. Nothing is sent
        /// unless the user answers Yes.
        /// </summary>
        private async void btnReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    System.Windows.MessageBox.Show("You can not Reset the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }


                if (System.Windows.MessageBox.Show("This will Reset GSTR-1A i.e. it will delete all data from all schedules from GSTN Server. Do you want to continue?", "Reset-GSTR-1A", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }

                // InProgress is set only after both guards and the dialog, so an early return
                // never leaves the progress indicator on.
                InProgress = true;
                ProgressPanel.progressText = string.Format("Wait Reseting All Data for {0}...", FilingPeriod);
                // Awaiting a short delay gives control back to the WPF dispatcher, so the progress
                // text can render before the network call starts.
                await Task.Delay(100);

                var txnResp = await GSTR1AAPI.ResetGstr1AAsync(GstSession, GSTIN, FilingPeriod);

                // On success, the reference ID is recorded as a status row so it can be checked
                // later on the status tab. On failure, only the API outcome text is shown and no
                // row is added.
                if (txnResp.IsSuccess)
                {

                    var tmpReturnStatus = new ReturnStatusModel();
                    tmpReturnStatus.ClientId = TaxPayerID;
                    tmpReturnStatus.GSTIN = GSTIN;
                    tmpReturnStatus.FilingPeriod = FilingPeriod;
                    tmpReturnStatus.FormName = "GSTR1A";
                    tmpReturnStatus.RefID = txnResp.ReferenceID;

                    // The transaction ID comes from the session after the call, not from the
                    // response object.
                    tmpReturnStatus.TransID = GstSession.TxnID;

                    // If DataSourceReturnStatus is null, the null-conditional call skips the add,
                    // and the reset is not tracked in the status list.
                    DataSourceReturnStatus?.Add(tmpReturnStatus);
                    // Tab index 1 is the tab this handler selects so the new status row is in
                    // view.
                    selectedTabIndex = 1;
                }
                else
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This sits outside try/catch, so the progress flag is cleared after success, failure
            // and exceptions alike.
            InProgress = false;
        }

        /// <summary>
        /// Handles a download button on a token row. It fetches the file list for that token, then
        /// downloads, unpacks and decrypts each file in turn. Rows from every schedule are appended
        /// to DataSource, and the database is saved once at the end.
        /// </summary>
        private async void DownloadDataFromToten(object sender, RoutedEventArgs e)
        {
            try
            {
                // The token comes from the button's DataContext. If sender is not a Button, or its
                // context is not a DownloadTokenDetailModel, the next line throws, and the outer
                // catch logs the error.
                var DTD = (sender as Button).DataContext as DownloadTokenDetailModel;
                var TokenNo = DTD.TokenNo;

                ProgressPanel.apiLastAction = "";
                // SaveGSTR1AData is awaited before the progress flag is raised, so it finishes
                // before any network call for the token begins.
                await SaveGSTR1AData();

                InProgress = true;
                ProgressPanel.progressText = "Checking Token Status from GSTN...";
                await Task.Delay(20);

                // This returns the list of file URLs for the token, plus the key "ek" that every
                // file from this response is decrypted with.
                var txnRespFileDetails = await SharedAPI.GetAllFileDetailsFromToken(GstSession, GSTIN, FilingPeriod, TokenNo, LogUploadDownloadJson);
                if (txnRespFileDetails.IsSuccess)
                {
                    if (txnRespFileDetails.RespObj != null)
                    {
                        // One Gstr1 container is shared by all files of this token. It carries the
                        // identifying fields, and each file's rows are parsed into it before being
                        // copied into DataSource.
                        var dsGetGstr1 = new Gstr1();
                        dsGetGstr1.FilingPeriod = FilingPeriod;
                        dsGetGstr1.GSTIN = GSTIN;
                        dsGetGstr1.FormName = "GSTR1A";
                        dsGetGstr1.ViewMode = ViewMode;
                        dsGetGstr1.ClientId = TaxPayerID;

                        // Files are handled in order. A failed download records its outcome and
                        // moves to the next URL. That message stays visible unless a later failure
                        // replaces it.
                        foreach (FileDetailResponse.FileDetail fileDtl in txnRespFileDetails.RespObj.urls)
                        {
                            var txnRespFile = await AspAPI.DownloadGstrLargeFile(GstSession, fileDtl, LogUploadDownloadJson, "");

                            if (txnRespFile.IsSuccess)
                            {
                                var strURL = fileDtl.ul;
                                // The file name is the sixth '/'-separated piece of the URL, with
                                // any query string removed. For example, a piece
                                // "name.tar.gz?sig=x" gives "name.tar.gz". The next line derives
                                // "name.json", the file expected inside the archive.
                                string ExtractZipFileName = strURL.Split('/')[5].Split('?')[0];
                                string ExtractFileName = strURL.Split('/')[5].Split('?')[0].Replace("tar.gz", "json");

                                var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                                // The folder LargeFile under the application base directory, and a
                                // subfolder named after the GSTIN, are created on first use. Files
                                // from different GSTINs therefore stay apart.
                                if (!Directory.Exists(Path.Combine(currentDirectory, "LargeFile")))
                                {
                                    Directory.CreateDirectory(Path.Combine(currentDirectory, "LargeFile"));
                                }
                                if (!Directory.Exists(Path.Combine(currentDirectory, "LargeFile", GSTIN)))
                                {
                                    Directory.CreateDirectory(Path.Combine(currentDirectory, "LargeFile", GSTIN));
                                }

                                // File.WriteAllBytes replaces any earlier archive with the same
                                // name in this folder.
                                File.WriteAllBytes(Path.Combine(currentDirectory, "LargeFile", GSTIN, ExtractZipFileName), txnRespFile.RespObj);
                                // The method waits two seconds after each write before extracting.
                                // For a token with several files, this adds that much time per
                                // file.
                                await Task.Delay(2000);
                                // This builds the same LargeFile\GSTIN folder path, now as a
                                // string, for the search and extraction below.
                                string strPath = currentDirectory + $"\\LargeFile\\{GSTIN}";
                                // GetFiles looks for the archive by exact name in the GSTIN
                                // folder. If no file matches, indexing [0] throws, and the outer
                                // catch logs it.
                                Tar.ExtractTarGz(Directory.GetFiles(strPath, ExtractZipFileName)[0], strPath);

                                // The JSON file is searched for in every subfolder, because
                                // extraction may place it below strPath. All double quotes are
                                // stripped from the text before it is passed to AesDecryptData
                                // with the token's key.
                                var extractedFile = File.ReadAllText(Directory.GetFiles(strPath, ExtractFileName, SearchOption.AllDirectories)[0]).Replace("\"", "");
                                var jsonString = TPCrypto.AesDecryptData(extractedFile, txnRespFileDetails.RespObj.ek);
                                var gstr1AJsonObj = JsonConvert.DeserializeObject<Gstr1AJson>(jsonString, APITools.jsonSettings);
                                // Each extractor is given the decrypted object and the shared
                                // dsGetGstr1. The blocks below read the four collections that
                                // these calls fill.
                                GSTR1ATools.ExtractB2BFromJSon(gstr1AJsonObj, dsGetGstr1);
                                GSTR1ATools.ExtractCDNRFromJSon(gstr1AJsonObj, dsGetGstr1);
                                GSTR1ATools.ExtractEcomB2BFromJSon(gstr1AJsonObj, dsGetGstr1);
                                GSTR1ATools.ExtractEcomUrp2BFromJSon(gstr1AJsonObj, dsGetGstr1);

                                // Each downloaded file adds rows from every schedule that has
                                // them, in this order: B2B, then credit/debit notes, then
                                // e-commerce B2B, then e-commerce URP-to-B. Merged rows are
                                // cleared so a later file does not add them again.
                                if (dsGetGstr1.B2BInvs.Count > 0)
                                {
                                    // DataSource collections may not exist yet for a new return,
                                    // so each one is created the first time rows arrive for its
                                    // schedule.
                                    if (DataSource.B2BInvs == null)
                                    {
                                        DataSource.B2BInvs = new ObservableCollection<Gstr1.B2BInv>();
                                    }

                                    foreach (var b2bInv in dsGetGstr1.B2BInvs)
                                    {
                                        // Each downloaded row is copied into a new object. Its
                                        // Gstr1Id is set to the current DataSource's ID and
                                        // ctlUploadFlag is set to "U". Amount fields that come
                                        // back null are stored as 0.
                                        var tmpInv = new Gstr1.B2BInv
                                        {
                                            ActionFlag = b2bInv.ActionFlag,
                                            AutoDraftedDate = b2bInv.AutoDraftedDate,
                                            AutoDraftStatus = b2bInv.AutoDraftStatus,
                                            CGSTAmt = b2bInv?.CGSTAmt ?? 0,
                                            CheckSum = b2bInv.CheckSum,
                                            CounterPartyFilingStatus = b2bInv.CounterPartyFilingStatus,
                                            CounterPartyFlag = b2bInv.CounterPartyFlag,
                                            CTIN = b2bInv.CTIN,
                                            CTINTradeName = b2bInv.CTINTradeName,
                                            ctlUploadFlag = "U",
                                            DifferentialPercent = b2bInv.DifferentialPercent,
                                            EcomCTIN = b2bInv.EcomCTIN,
                                            EcomCTINTradeName = b2bInv.EcomCTINTradeName,
                                            EInvoiceStatus = b2bInv.EInvoiceStatus,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = b2bInv?.IGSTAmt ?? 0,
                                            InvCessAmt = b2bInv?.InvCessAmt ?? 0,
                                            InvId = b2bInv.InvId,
                                            InvoiceDate = b2bInv.InvoiceDate,
                                            InvoiceNum = b2bInv.InvoiceNum,
                                            InvoiceSourceType = b2bInv.InvoiceSourceType,
                                            InvoiceType = b2bInv.InvoiceType,
                                            InvoiceValue = b2bInv?.InvoiceValue ?? 0,
                                            IRN = b2bInv.IRN,
                                            IrnGenDate = b2bInv.IrnGenDate,
                                            LineNo = b2bInv.LineNo,
                                            OriginalPeriod = b2bInv.OriginalPeriod,
                                            POS = b2bInv.POS,
                                            Rate = b2bInv?.Rate ?? 0,
                                            ReverseCharge = b2bInv.ReverseCharge,
                                            SGSTAmt = b2bInv?.SGSTAmt ?? 0,
                                            TaxableValue = b2bInv?.TaxableValue ?? 0
                                        };

                                        DataSource.B2BInvs.Add(tmpInv);
                                    }

                                    dsGetGstr1.B2BInvs.Clear();
                                }

                                // Credit and debit notes are copied the same way, with one
                                // difference: they keep the ctlUploadFlag from the downloaded row
                                // instead of being set to "U".
                                if (dsGetGstr1.CreditDebitsRegDealer.Count > 0)
                                {
                                    if (DataSource.CreditDebitsRegDealer == null)
                                    {
                                        DataSource.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                                    }

                                    foreach (var cdnr in dsGetGstr1.CreditDebitsRegDealer)
                                    {
                                        var tmpCdnr = new Gstr1.CreditDebitRegistredDealer
                                        {
                                            ActionFlag = cdnr.ActionFlag,
                                            AutoDraftedDate = cdnr.AutoDraftedDate,
                                            AutoDraftStatus = cdnr.AutoDraftStatus,
                                            CDNApplicableTo = cdnr.CDNApplicableTo,
                                            CdnId = cdnr.CdnId,
                                            CGSTAmt = cdnr?.CGSTAmt ?? 0,
                                            CGSTIN = cdnr.CGSTIN,
                                            CGSTINTradeName = cdnr.CGSTINTradeName,
                                            CheckSum = cdnr.CheckSum,
                                            CounterPartyFilingStatus = cdnr.CounterPartyFilingStatus,
                                            CounterPartyFlag = cdnr.CounterPartyFlag,
                                            ctlUploadFlag = cdnr.ctlUploadFlag,
                                            DelinkFlag = cdnr.DelinkFlag,
                                            DifferentialPercent = cdnr?.DifferentialPercent ?? 0,
                                            EInvoiceStatus = cdnr.EInvoiceStatus,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt= cdnr?.IGSTAmt ?? 0,
                                            InvCessAmt = cdnr?.InvCessAmt ?? 0,
                                            InvoiceDate = cdnr.InvoiceDate,
                                            InvoiceNum = cdnr.InvoiceNum,
                                            InvoiceSourceType = cdnr.InvoiceSourceType,
                                            InvoiceType = cdnr.InvoiceType,
                                            InvoiceValue = cdnr?.InvoiceValue ?? 0,
                                            IRN = cdnr.IRN,
                                            IrnGenDate = cdnr.IrnGenDate,
                                            LineNo = cdnr.LineNo,
                                            NoteDate = cdnr.NoteDate,
                                            NoteNum = cdnr.NoteNum,
                                            NoteType = cdnr.NoteType,
                                            OriginalPeriod = cdnr.OriginalPeriod,
                                            PlaceOfSupply = cdnr.PlaceOfSupply,
                                            PreGSTRegime = cdnr.PreGSTRegime,
                                            Rate = cdnr?.Rate ?? 0,
                                            Reason = cdnr.Reason,
                                            ReverseCharge = cdnr.ReverseCharge,
                                            SGSTAmt = cdnr?.SGSTAmt ?? 0,
                                            TaxableValue = cdnr?.TaxableValue ?? 0,
                                            UploadedBy = cdnr.UploadedBy
                                        };

                                        DataSource.CreditDebitsRegDealer.Add(tmpCdnr);
                                    }
                                    dsGetGstr1.CreditDebitsRegDealer.Clear();
                                }

                                // E-commerce rows are merged only when the corporate version is on
                                // and the e-commerce schedule is shown. Otherwise these rows are
                                // neither copied nor cleared, and they stay in dsGetGstr1.
                                if (IsCorporateVersion && IsEcomScheduleVisible && dsGetGstr1.EcomB2bDetail.Count > 0)
                                {
                                    if (DataSource.EcomB2bDetail == null)
                                    {
                                        DataSource.EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
                                    }

                                    foreach (var taxesDtl in dsGetGstr1.EcomB2bDetail)
                                    {
                                        // Supplier and recipient identifiers and trade names are
                                        // copied as downloaded. The row is marked "U", and null
                                        // amounts become 0.
                                        var tmpinv = new Gstr1.DBEcomB2bDetail
                                        {
                                            ActionFlag = taxesDtl.ActionFlag,
                                            CGSTAmt = taxesDtl?.CGSTAmt ?? 0,
                                            RTIN = taxesDtl.RTIN,
                                            RTINTradeName = taxesDtl.RTINTradeName,
                                            STIN = taxesDtl.STIN,
                                            STINTradeName = taxesDtl.STINTradeName,
                                            ctlUploadFlag = "U",
                                            InvoiceType = taxesDtl.InvoiceType,
                                            SupplyType = taxesDtl.SupplyType,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = taxesDtl?.IGSTAmt ?? 0,
                                            InvCessAmt = taxesDtl?.InvCessAmt ?? 0,
                                            Id = taxesDtl.Id,
                                            InvoiceDate = taxesDtl.InvoiceDate,
                                            InvNo = taxesDtl.InvNo,
                                            SupplierInvoiceVal = taxesDtl?.SupplierInvoiceVal ?? 0,
                                            SrNo = taxesDtl.SrNo,
                                            POS = taxesDtl.POS,
                                            Rate = taxesDtl?.Rate ?? 0,
                                            SGSTAmt = taxesDtl?.SGSTAmt ?? 0,
                                            TaxableValue = taxesDtl?.TaxableValue ?? 0
                                        };

                                        DataSource.EcomB2bDetail.Add(tmpinv);
                                    }

                                    dsGetGstr1.EcomB2bDetail.Clear();
                                }

                                // The URP-to-B schedule has the same two conditions and the same
                                // mapping as the block above, but it has no supplier identifier
                                // fields.
                                if (IsCorporateVersion && IsEcomScheduleVisible && dsGetGstr1.EcomUrpToBDetail.Count > 0)
                                {
                                    if (DataSource.EcomUrpToBDetail == null)
                                    {
                                        DataSource.EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
                                    }

                                    foreach (var taxesDtl in dsGetGstr1.EcomUrpToBDetail)
                                    {
                                        var tmpinv = new Gstr1.DBEcomUrpToBDetail
                                        {
                                            ActionFlag = taxesDtl.ActionFlag,
                                            CGSTAmt = taxesDtl?.CGSTAmt ?? 0,
                                            RTIN = taxesDtl.RTIN,
                                            RTINTradeName = taxesDtl.RTINTradeName,
                                            ctlUploadFlag = "U",
                                            InvoiceType = taxesDtl.InvoiceType,
                                            SupplyType = taxesDtl.SupplyType,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = taxesDtl?.IGSTAmt ?? 0,
                                            InvCessAmt = taxesDtl?.InvCessAmt ?? 0,
                                            Id = taxesDtl.Id,
                                            InvoiceDate = taxesDtl.InvoiceDate,
                                            InvNo = taxesDtl.InvNo,
                                            SupplierInvoiceVal = taxesDtl?.SupplierInvoiceVal ?? 0,
                                            SrNo = taxesDtl.SrNo,
                                            POS = taxesDtl.POS,
                                            Rate = taxesDtl?.Rate ?? 0,
                                            SGSTAmt = taxesDtl?.SGSTAmt ?? 0,
                                            TaxableValue = taxesDtl?.TaxableValue ?? 0
                                        };

                                        DataSource.EcomUrpToBDetail.Add(tmpinv);
                                    }
                                    dsGetGstr1.EcomUrpToBDetail.Clear();
                                }
                            }
                            else
                            {
                                ProgressPanel.apiLastAction = txnRespFile.TxnOutcome;
                            }
                        }
                        // The save happens once, after every URL has been processed. It runs even
                        // if some downloads failed, so rows from the files that succeeded are
                        // persisted. It is skipped when the file-details response has no RespObj.
                        await DatabaseContext.SaveChangesAsync();
                    }
                }
                else
                    ProgressPanel.apiLastAction = txnRespFileDetails.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // The progress flag is cleared here on every path, including after exceptions that
            // were caught and logged.
            InProgress = false;
        }

        private async void btnValidateHSNSummary_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Runs GSTN's Proceed to File for the selected month. Afterwards it records the returned
        /// reference, saves the status rows, and saves the return data.
        /// </summary>
        private async void btnProceedToFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" is the "All" selection, and filing needs a single month.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                // Any status row whose CheckedFlag is not 1 blocks filing. A null collection gives
                // a null count, the comparison with 0 is false, and the handler goes on.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1)?.Count() > 0)
                {
                    System.Windows.MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then Proceed To File.");
                    return;
                }
                // Only "Return Filed" blocks this call. A "Submitted" status is allowed through
                // here, unlike in the reset handler.
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    System.Windows.MessageBox.Show("You can not call this API because your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                if (System.Windows.MessageBox.Show("After doing Proceed to File user is still allowed to save invoices and perform Proceed to File again to generate latest summary", "GSTR-1A Proceed To File. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The last API message is cleared before the call, so the outcome shown
                    // afterwards belongs to this request only.
                    ProgressPanel.apiLastAction = "";

                    InProgress = true;
                    // The outcome text is shown right after the call, whether it succeeded or not.
                    var txnResp = await ProceedToFileGSTR1Async(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        var tmpReturnStatus = new ReturnStatusModel();
                        tmpReturnStatus.ClientId = TaxPayerID;
                        tmpReturnStatus.GSTIN = GSTIN;
                        tmpReturnStatus.TransID = txnResp.TransactionID;
                        tmpReturnStatus.FilingPeriod = FilingPeriod;
                        tmpReturnStatus.FormName = "GSTR1A";
                        tmpReturnStatus.RefID = txnResp.ReferenceID;
                        // This assignment overwrites the response's TransactionID set a few lines
                        // above, so the stored TransID is the session's.
                        tmpReturnStatus.TransID = GstSession.TxnID;
                        // The collection is created here if it does not exist, so this row is
                        // always recorded, unlike the reset handler's null-conditional add.
                        if (DataSourceReturnStatus == null)
                        {
                            DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                        }
                        // A synchronous response ("Y") is recorded as already checked with status
                        // "P", so it will not block the next Proceed to File. Any other value adds
                        // an unchecked row and starts a status check at once.
                        if (!string.IsNullOrEmpty(txnResp.isSync) && txnResp.isSync == "Y")
                        {
                            tmpReturnStatus.CheckedFlag = 1;
                            tmpReturnStatus.StatusCode = "P";
                            DataSourceReturnStatus.Add(tmpReturnStatus);
                        }
                        else
                        {

                            DataSourceReturnStatus.Add(tmpReturnStatus);
                            btnCheckReturnStatus_Click(sender, e);
                            selectedTabIndex = 1;
                        }

                        // Each save is wrapped in its Begin and Completed events. The status rows
                        // are saved before the return data.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR1AData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Builds the request body from GSTIN and DataSource.FilingPeriod. It then passes the
        /// control's session, the form name "GSTR1A" and the control's FilingPeriod to
        /// SharedAPI.ProceedToFileGSTRAsync, which is asked to log the JSON only when
        /// LogUploadDownloadJson is set. Being virtual, it can be overridden by a derived control.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> ProceedToFileGSTR1Async(APISession ApiSesssion, string ReturnPeriod)
        {
            var CurrentMonth = new SubmitGSTR()
            {
                gstin = GSTIN,
                ret_period = DataSource.FilingPeriod
            };
            ProgressPanel.progressText = "Communicating with server...";

            return await SharedAPI.ProceedToFileGSTRAsync(GstSession, "GSTR1A", FilingPeriod, CurrentMonth, LogUploadDownloadJson);
        }
        /// <summary>
        /// Shows the GSTN summary as a PDF, but only if a summary has been downloaded and its first
        /// entry has NewSummaryFlag set to 1.
        /// </summary>
        private async void btnViewGSTNSummaryPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This handler drives ProgressPanel.inProgress directly rather than through
                // InProgress. It clears all three message fields before the checks.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // A missing DataSourceReturn or an empty summary list stops here, and the reason
                // is shown in the database message field.
                if (DataSourceReturn == null || DataSourceReturn.Gstr1Summaries.Count == 0)
                {
                    ProgressPanel.dbLastAction = "GSTN Summary not downloaded or available";
                    ProgressPanel.inProgress = false;
                    return;
                }

                // Only the first summary's flag is checked. If it is not 1, the user is told that
                // the PDF needs that flag.
                if (DataSourceReturn.Gstr1Summaries.FirstOrDefault().NewSummaryFlag == 1)
                {
                    await PreviewGSTR1Summary();
                }
                else
                {
                    ProgressPanel.dbLastAction = "GSTN Summary PDF can be view only for which New Summary Flag is Yes or Checked";
                    ProgressPanel.inProgress = false;
                }

            }
            catch (Exception ex)
            {
                // Errors here are logged without the progress panel, so no error text appears on
                // the panel.
                Logger.Error(ex);
            }
            // The flag is cleared after the preview, after either early exit, and after an
            // exception.
            ProgressPanel.inProgress = false;
        }
        #endregion
    }
}
