/*
 * Moves GSTR-1A data between the local return and the server in both directions.
 * DownloadDataFromToken takes a token and fetches the list of file URLs for it. It downloads each
 * tar.gz archive into a per-GSTIN folder under the application directory, extracts and
 * AES-decrypts the JSON inside, and copies the B2B invoices it yields into DataSource before a
 * single database save. UplaodDataAsync goes the other way: it runs payload builders one schedule
 * at a time into one Gstr1AJson, and all of them share the CurrentProcessRecords counter and the
 * MaxPayloadRecords limit. It then serializes the payload, checks it against a schema, optionally
 * logs it and uploads it. Both methods report progress through ProgressPanel, and UplaodDataAsync
 * sets ErrorList.ItemsSource and may show a MessageBox, so it is meant to be awaited from the UI
 * thread.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using EvviTo.Controls.Common;
using System.IO;
using Newtonsoft.Json;
using Syncfusion.Data;
using EvviTo.API;
using System.Diagnostics.Eventing.Reader;
using System.ServiceModel.Dispatcher;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using GenerateUDIN;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Threading.Tasks;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Shared;
using EvviTo.Controls.GSTR.Tools;

using System.Data.Entity;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
         /// <summary>
         /// Being async void, nothing can await this method or see its exceptions, so every failure
         /// is caught below and reported through ProgressPanel and Logger instead. The token and
         /// return period are passed straight to the file-details call, while the header of the
         /// working Gstr1 uses the control's own FilingPeriod and GSTIN.
         /// </summary>
         private async void DownloadDataFromToken(string TokenNo, string ForReturnPeriod)
        {
            try
            {
                // Clears the outcome of any earlier action so a message left after this run
                // belongs to this download only.
                ProgressPanel.apiLastAction = "";
                // InProgress is set here and cleared only at the end of the method, after both the
                // success path and the catch, so the busy state cannot be left on by an exception.
                InProgress = true;
                ProgressPanel.progressText = "Checking Token Status from GSTN...";
                // The short delay yields to the dispatcher so the new progress text is drawn
                // before the network call starts.
                await Task.Delay(20);
                // First call: asks for the file details behind the token. Its response carries the
                // list of download URLs and the key ek, which later decrypts every file in that
                // list.
                var txnRespFileDetails = await EvviTo.API.SharedAPI.GetAllFileDetailsFromToken(GstSession, GSTIN, ForReturnPeriod, TokenNo, LogUploadDownloadJson);
                // When the token call fails, nothing is downloaded and its outcome text is shown
                // through apiLastAction in the else branch.
                if (txnRespFileDetails.IsSuccess)
                {
                    // A successful response with no RespObj ends the method quietly: no file is
                    // read, nothing is saved and no message is set.
                    if (txnRespFileDetails.RespObj != null)
                    {
                        // One Gstr1 holder is created before the loop and reused for every file,
                        // so whatever ExtractB2BFromJSon leaves in it carries over from one file
                        // to the next. FormName is fixed to GSTR1A for the extraction.
                        Core.Gstr1 dsGetGstr1 = new Core.Gstr1();
                        dsGetGstr1.FilingPeriod = FilingPeriod;
                        dsGetGstr1.GSTIN = GSTIN;
                        dsGetGstr1.FormName = "GSTR1A";
                        dsGetGstr1.ViewMode = ViewMode;
                        dsGetGstr1.ClientId = TaxPayerID;

                        // Each URL is handled on its own, in order. A failed download records its
                        // outcome and moves on to the next URL, so a partial set of invoices can
                        // still be saved at the end.
                        foreach (FileDetailResponse.FileDetail fileDtl in txnRespFileDetails.RespObj.urls)
                        {
                            // Downloads the raw archive bytes for one file entry. RespObj is
                            // written to disk as it is, without any change.
                            var txnRespFile = await EvviTo.API.AspAPI.DownloadGstrLargeFile(GstSession, fileDtl, LogUploadDownloadJson);
                            if (txnRespFile.IsSuccess)
                            {
                                var ULString = fileDtl.ul;
                                var ExtractZipFileName = (ULString.Split('/')[5]).Split('?')[0];
                                // The expected name of the extracted file is the archive name with
                                // "tar.gz" replaced by "json", so "file.tar.gz" becomes
                                // "file.json". Every occurrence of "tar.gz" in the name is
                                // replaced.
                                var ExtractFileName = (ULString.Split('/')[5]).Split('?')[0].Replace("tar.gz", "json");
                                // The LargeFile folder and then its GSTIN subfolder are created on
                                // demand. CreateDirectory would also build both in one call, but
                                // the two checks keep each level explicit.
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile");
                                }
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile\\" + GSTIN))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile\\" + GSTIN);
                                }
                                // The archive is written under AppDomain.BaseDirectory, the same
                                // folder the extraction below reads from.
                                File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile\\" + GSTIN + "\\" + ExtractZipFileName, txnRespFile.RespObj);
                                // Waits two seconds between writing the archive and extracting it.
                                await Task.Delay(2000);
                                // Dir is the same per-GSTIN folder the archive was just written
                                // to, and the archive is extracted into that folder too.
                                var Dir = AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile\\" + GSTIN;
                                // GetFiles uses the archive name as a search pattern and takes the
                                // first match. If no file matches, indexing [0] throws and the
                                // outer catch logs it.
                                Tar.ExtractTarGz(Directory.GetFiles(Dir, ExtractZipFileName)[0], Dir);
                                // Reads the first file matching the JSON name anywhere under Dir
                                // (AllDirectories, so a subfolder inside the archive is found
                                // too). It strips every double quote, because the content is a
                                // quoted encrypted string, and AES-decrypts the result with ek
                                // from the file-details response. It then deserializes the plain
                                // text into Gstr1AJson with the shared settings and lets
                                // ExtractB2BFromJSon fill the B2B rows of dsGetGstr1.
                                Core.GSTR1ATools.ExtractB2BFromJSon(JsonConvert.DeserializeObject<JsonModels.Gstr1AJson>(TPCrypto.AesDecryptData(File.ReadAllText(Directory.GetFiles(Dir, ExtractFileName, SearchOption.AllDirectories)[0]).Replace("\"", ""), txnRespFileDetails.RespObj.ek), APITools.jsonSettings), dsGetGstr1);
                                // Only B2B invoices are copied into the return. The branch that
                                // tests CreditDebitsRegDealer is reached only when the B2B list is
                                // empty.
                                if (dsGetGstr1.B2BInvs.Count > 0)
                                {
                                    // The target collection is created on first use so that Add
                                    // below never runs against a null list.
                                    if (DataSource.B2BInvs == null)
                                    {
                                        DataSource.B2BInvs = new ObservableCollection<Core.Gstr1.B2BInv>();
                                    }
                                    foreach (Core.Gstr1.B2BInv Entry in dsGetGstr1.B2BInvs)
                                    {
                                        // Each invoice is copied into a new B2BInv instead of
                                        // adding the extracted object itself. Gstr1Id is taken
                                        // from DataSource, so the copy belongs to the return now
                                        // open, not to the temporary holder. Amount fields that
                                        // come back null (CGST, IGST, cess, invoice value, rate,
                                        // SGST, taxable value) are stored as 0.
                                        Core.Gstr1.B2BInv newEntry = new Core.Gstr1.B2BInv()
                                        {
                                            ActionFlag = Entry.ActionFlag,
                                            AutoDraftedDate = Entry.AutoDraftedDate,
                                            AutoDraftStatus = Entry.AutoDraftStatus,
                                            CGSTAmt = Entry?.CGSTAmt ?? 0,
                                            CheckSum = Entry.CheckSum,
                                            CounterPartyFilingStatus = Entry.CounterPartyFilingStatus,
                                            CounterPartyFlag = Entry.CounterPartyFlag,
                                            CTIN = Entry.CTIN,
                                            CTINTradeName = Entry.CTINTradeName,
                                            ctlUploadFlag = Entry.ctlUploadFlag,
                                            DifferentialPercent = Entry.DifferentialPercent,
                                            EcomCTIN = Entry.EcomCTIN,
                                            EcomCTINTradeName = Entry.EcomCTINTradeName,
                                            EInvoiceStatus = Entry.EInvoiceStatus,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = Entry?.IGSTAmt ?? 0,
                                            InvCessAmt = Entry?.InvCessAmt ?? 0,
                                            InvId = Entry.InvId,
                                            InvoiceDate = Entry.InvoiceDate,
                                            InvoiceNum = Entry.InvoiceNum,
                                            InvoiceSourceType = Entry.InvoiceSourceType,
                                            InvoiceType = Entry.InvoiceType,
                                            InvoiceValue = Entry?.InvoiceValue ?? 0,
                                            IRN = Entry.IRN,
                                            IrnGenDate = Entry.IrnGenDate,
                                            LineNo = Entry.LineNo,
                                            OriginalPeriod = Entry.OriginalPeriod,
                                            POS = Entry.POS,
                                            Rate = Entry?.Rate ?? 0,
                                            ReverseCharge = Entry.ReverseCharge,
                                            SGSTAmt = Entry?.SGSTAmt ?? 0,
                                            TaxableValue = Entry?.TaxableValue ?? 0
                                        };
                                        // Adding to DataSource.B2BInvs updates any grid bound to
                                        // it. The rows reach the database only when the context
                                        // saves below.
                                        DataSource.B2BInvs.Add(newEntry);
                                    }
                                }
                                else if (dsGetGstr1.CreditDebitsRegDealer.Count > 0)
                                {
                                }
                            }
                            else
                            {
                                // A failed file overwrites apiLastAction, so after several
                                // failures only the last outcome remains visible.
                                ProgressPanel.apiLastAction = txnRespFile.TxnOutcome;
                            }
                        }


                        // One save after all URLs are done writes whatever DatabaseContext is
                        // tracking at that point. If an exception stops the loop early, this line
                        // is skipped and nothing from this run is saved by this method.
                        await DatabaseContext.SaveChangesAsync();
                    }
                }
                else
                {
                    // Shows why the token lookup failed.
                    ProgressPanel.apiLastAction = txnRespFileDetails.TxnOutcome;
                }
            }
            catch (Exception e1)
            {

                // Any exception (parsing the URL, file I/O, decryption, deserialization or the
                // save) is logged with the progress panel, and the method then carries on to clear
                // InProgress.
                Logger.DBError(e1, ProgressPanel);
            }
            // Runs after both success and handled failure, and returns the control to its idle
            // state.
            InProgress = false;
        }

        /// <summary>
        /// Builds one GSTR-1A upload payload from the selected schedules and checks it against the
        /// JSON schema. It optionally logs the payload and then sends it. CurrentProcessRecords is
        /// carried across calls as a running record count. Each schedule is attempted only while
        /// that count is below MaxPayloadRecords, so a large return is sent in several payloads
        /// by calling this method repeatedly.
        /// </summary>
        public virtual async Task<API.TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {  
            // The payload object is a local that the builders receive by ref. Because the lambdas
            // below capture this variable, a builder that replaces the object through the ref
            // leaves the new instance visible here after the await.
            EvviTo.JsonModels.Gstr1AJson jGSTR1 = new EvviTo.JsonModels.Gstr1AJson();

            // Set true when any builder writes records. If it stays false, the user is asked
            // whether to file a nil return.
            bool TransactionFound = false;
            // The split HSN layout (and its schema) is used on the terms ValidateHSN demands it.
            bool splitHsn = Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction ||
                (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
                    (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023));
            // Only the builder phase sits inside this try. Serialization, validation and upload
            // below run outside it, so their exceptions reach the caller.
            try
            {
                // Header fields are filled first. A null gross or current gross turnover is sent
                // as 0.
                jGSTR1.gstin = GSTIN;
                jGSTR1.fp = _DataSource.FilingPeriod;
                jGSTR1.gt = _DataSource.GrossTurnOver ?? 0;
                jGSTR1.cur_gt = _DataSource.CurrentGrossTurnOver ?? 0;

                // Every schedule block follows one pattern: it runs only if the schedule was
                // selected and the shared counter is still under MaxPayloadRecords. The builder
                // runs on the thread pool and advances CurrentProcessRecords by ref. A rise in the
                // counter compared with the value saved in before marks that real records were
                // added. Order matters: schedules earlier in this list use up the limit first, and
                // the rest wait for a later call.
                if (lstUploadSchedules.Contains("B2B") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2B...";
                    // The 100 ms delays in the first four blocks yield so the progress text is
                    // drawn before the builder starts. The later blocks go straight to Task.Run.
                    await Task.Delay(100);
                    int before = CurrentProcessRecords;
                    // The builder is awaited before the next block starts, so no two builders ever
                    // touch jGSTR1 or CurrentProcessRecords at the same time, even though each
                    // runs off the UI thread.
                    await Task.Run(() => BulidPayload.GSTR1ABulidRegB2BJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("B2BA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2BA...";
                    await Task.Delay(100);
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidRegB2BAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("B2CL") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2CL...";
                    await Task.Delay(100);
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidB2CLJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("B2CLA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2CLA...";
                    await Task.Delay(100);
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidB2CLAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                // B2CS is checked against the limit that B2B, B2BA, B2CL and B2CLA have left. If
                // those used it up, this block is skipped in this call.
                if (lstUploadSchedules.Contains("B2CS") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2CS...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidB2CSJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("B2CSA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2CSA...";

                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidB2CSAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                // The NIL schedule uses the same counter rule, so nil-rated data can be pushed
                // into a later payload when earlier schedules fill this one.
                if (lstUploadSchedules.Contains("NIL") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for NIL...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidNilRatedJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("EXP") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for EXP...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidExpJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("EXPA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for EXPA...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidExpAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                // AT and ATA are the advance-related builders here (GSTR1ABulidADVATJson and
                // GSTR1ABulidADVATAJson). They follow the same limit-and-counter pattern.
                if (lstUploadSchedules.Contains("AT") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for AT...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidADVATJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("ATA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for ATA...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidADVATAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                // TXPD and TXPDA follow the same pattern as the schedules above.
                if (lstUploadSchedules.Contains("TXPD") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for TXPD...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidTxpdJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("TXPDA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for TXPDA...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidTxpdAJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                // HSN takes part in the limit check before it starts, like every other schedule.
                if (lstUploadSchedules.Contains("HSN") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for HSN...";
                    // The older HSN builder is chosen unless the split layout applies (splitHsn):
                    // FY after 2024, a period other than 042025 and the HSN bifurcation flag on,
                    // or a sandbox ASP from FY 2023-2024 outside its April to June. FY must begin
                    // with a four-digit year or Convert.ToInt16 throws.
                    if (!splitHsn)
                    {
                        // Older HSN layout, chosen when splitHsn is false. It is checked later
                        // against the "GSTR1A-1.1" schema.
                        await Task.Run(() => BulidPayload.GSTR1ABulidHsnJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    }
                    else
                    {
                        // Split HSN layout. The payload it produces is later checked against the
                        // "GSTR1A" schema, so the builder and the schema choice must agree on
                        // splitHsn.
                        await Task.Run(() => BulidPayload.GSTR1ABulidHsnBoJsonV1_3(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                        
                    }

                        // Unlike the other schedules, HSN decides TransactionFound by whether
                        // jGSTR1.hsn is set, not by comparing the counter. If either HSN builder
                        // assigns hsn, the payload counts as having transactions.
                        if (jGSTR1.hsn != null)
                    {
                        TransactionFound = true;
                    }
                }
                // Credit and debit note schedules for registered (CDNR, CDNRA) and unregistered
                // (CDNUR, CDNURA) recipients come after HSN, so they get only the limit left over
                // after it.
                if (lstUploadSchedules.Contains("CDNR") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for CDNR...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidCdnrJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("CDNRA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for CDNRA...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidCdnrAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("CDNUR") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for CDNUR...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidCdnUrJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                if (lstUploadSchedules.Contains("CDNURA") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for CDNURA...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidCdnUrAJson(ReturnPeriod, _DataSource, ref jGSTR1,ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }
                }
                // DOC_ISSUE is the last standard schedule and uses the same limit-and-counter
                // pattern.
                if (lstUploadSchedules.Contains("DOC_ISSUE") && CurrentProcessRecords < MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for DOC_ISSUE...";
                    int before = CurrentProcessRecords;
                    await Task.Run(() => BulidPayload.GSTR1ABulidDocIssueJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (CurrentProcessRecords > before)
                    {
                        TransactionFound = true;
                    }  
                }
                // The e-commerce schedules are built only for the corporate version with the
                // e-commerce schedule visible. Otherwise SUPECO, SUPECOA, ECOM and ECOMA are
                // ignored even when selected.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // SUPECO has two builders, Section 52 and Section 9(5), and each checks the
                    // limit on its own. A payload can therefore stop after the Section 52 part and
                    // leave Section 9(5) for the next call.
                    if (lstUploadSchedules.Contains("SUPECO"))
                    {
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for SUPECO - Section 52 Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoF52Json(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for SUPECO - Section 9(5) Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoF9_5Json(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                    }
                    // SUPECOA follows the SUPECO split into Section 52 and Section 9(5) parts,
                    // each checked against the limit on its own.
                    if (lstUploadSchedules.Contains("SUPECOA"))
                    {
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for SUPECOA - Section 52 Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoAF52Json(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for SUPECOA - Section 9(5) Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidSupecoAF9_5Json(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                    }
                    // ECOM runs four builders in order (B2B, B2C, URP2B, URP2C), each checked
                    // against the limit on its own, so the limit can cut the group between any two
                    // of them.
                    if (lstUploadSchedules.Contains("ECOM"))
                    {
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOM - B2B Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomB2BJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOM - B2C Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomB2CJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOM - URP2B Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomURP2BJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOM - URP2C Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomURP2CJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                    }

                    // ECOMA mirrors ECOM for the amended tables (B2BA, B2CA, URP2BA, URP2CA), with
                    // the same check before each builder.
                    if (lstUploadSchedules.Contains("ECOMA"))
                    {
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOMA - B2BA Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAB2BAJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOMA - B2CA Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAB2CAJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOMA - URP2BA Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAURP2BAJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                        if (CurrentProcessRecords < MaxPayloadRecords)
                        {
                            ProgressPanel.progressText = "Checking and Generating Json for ECOMA - URP2CA Details...";
                            int before = CurrentProcessRecords;
                            await Task.Run(() => BulidPayload.GSTR1ABulidEcomAURP2CAJson(ReturnPeriod, _DataSource, ref jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                            if (CurrentProcessRecords > before)
                            {
                                TransactionFound = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // An exception in any builder is logged and a failure result is returned, so a
                // partial payload is never validated or uploaded.
                Logger.Error(e1);
                // Empty reference and transaction IDs signal that nothing reached the server. The
                // exception message is put into TxnOutcome for display.
                return new API.TxnRespWithTransAndRefID()
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - " + e1.Message
                };
            }
            // Reached when no builder added records and HSN left hsn null. Answering Yes goes on
            // with a payload that carries only gstin, fp, gt and cur_gt, which is sent as a nil
            // return.
            if (!TransactionFound)
            {
                // A modal MessageBox blocks until the user answers. This needs the UI thread,
                // which the awaits above return to when the caller is on it.
                if (MessageBox.Show("No Transaction found for upload in selected schedules. Do you want to upload with Nil i.e. No Transaction?" + Environment.NewLine + "Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Declining the nil upload returns a failure result without validating or
                    // sending anything.
                    return new API.TxnRespWithTransAndRefID()
                    {
                        IsSuccess = false,
                        ReferenceID = "",
                        TransactionID = "",
                        TxnOutcome = "No Transaction found for upload in selected schedule."
                    };   
                }
            }


          

            // From here on exceptions are not caught by this method. A failure in serialization,
            // validation, file logging or the API call propagates to the caller.
            ProgressPanel.progressText = "Communicating with server...";
            // Indented JSON with the shared settings is used both for the schema check and for the
            // log file, so a logged file matches exactly what was checked.
            string payload = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR1, Formatting.Indented, APITools.jsonSettings);
            API.JSonValidatorResponse jsonValidateresponse ;
            // The schema name follows the same splitHsn value that picked the HSN builder:
            // "GSTR1A-1.1" for the older layout, "GSTR1A" for the split one.
            if (!splitHsn)
            {
                jsonValidateresponse = Shared.ValidateJson("GSTR1A-1.1", payload);
            } else
            {
                jsonValidateresponse = Shared.ValidateJson("GSTR1A", payload);
            }


            // Earlier schema errors are cleared whether or not this payload is valid, so a valid
            // run leaves the error list empty.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }

            // An invalid payload is never uploaded. It is still logged when logging is on, so the
            // rejected JSON can be compared with the errors.
            if (!jsonValidateresponse.Valid) {
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR1A_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR1A_Json");   
                    }
                    // The log file name is GSTIN, then FilingPeriod, then a timestamp in
                    // ddMMyyyy_hhmmss format, joined by underscores. It goes under GSTR1A_Json in
                    // the application directory.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR1A_Json\\" + GSTIN + "_" +  FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
                }
                // The error list is bound to the grid only when the validator returned one.
                // Otherwise the grid keeps the collection it had, which was cleared above.
                if (jsonValidateresponse.ErrorList != null)
                {
                    SchemaErrorList = jsonValidateresponse.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                // Moves the tab selection to index 17. The 200 ms await yields so the tab change
                // can take effect before the failure result goes back to the caller.
                selectedTabIndex = 17;
                await Task.Delay(200);
                return new API.TxnRespWithTransAndRefID()
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error."
                };   
            }
            
            // A valid payload is logged the same way as an invalid one, before the upload is
            // attempted.
            if (LogUploadDownloadJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR1A_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR1A_Json");   
                }
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR1A_Json\\" + GSTIN + "_" +  FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
            }


            // The counter still being under the limit means no schedule was cut off, so the flag
            // tells the caller that no further payload is needed. For example, with a limit of
            // 1000, a count that ends at 640 sets the flag. A count that reaches 1000, even
            // exactly on the last record, leaves it unset, so the caller makes another call.
            if (CurrentProcessRecords < MaxPayloadRecords)
                {
                    PayloadGenerationCompleteFlag = true;
                }

                // The upload uses the GstSession field and the control's FilingPeriod.
                // ReturnPeriod reaches only the builders, and jGSTR1.fp comes from
                // _DataSource.FilingPeriod. The server's result is passed back to the caller
                // unchanged.
                return await API.GSTR1AAPI.SaveGstr1AAsync(GstSession, FilingPeriod, jGSTR1, LogUploadDownloadJson);
            
        }
    }
}
