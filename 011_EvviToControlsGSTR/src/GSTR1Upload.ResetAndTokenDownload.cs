/*
 * Handles two GSTR-1 actions on the upload control: resetting the return on the GSTN server, and
 * pulling large-file data for a download token into the local return. Reset refuses returns whose
 * status shows filed or submitted and asks for confirmation before calling
 * GSTR1API.ResetGstr1Async. On success it records a ReturnStatusModel row. Token download saves
 * current data first, then gets the file list and key for the token. For each file it downloads,
 * extracts, decrypts and deserializes it, then appends four schedules into DataSource before one
 * SaveChangesAsync. Both handlers raise InProgress while working and clear it after the try/catch,
 * so a logged exception still clears it.
 */
#region Using Directives

using System.Windows;
using Syncfusion.Windows.Tools.Controls;

using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Newtonsoft.Json;
using static EvviTo.Core.GSTR1Tools;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.API.APITools;
using Syncfusion.XlsIO;

#endregion Using Directives
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region GSTR-1 Events

        /// <summary>
        /// Click handler for the reset button. The checks and the confirmation run before
        /// InProgress is set, so their early returns leave the busy state untouched.
        /// </summary>
        private async void btnReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null status passes the check. Matching uses Contains, so any status text that
                // includes either phrase blocks the reset, not only an exact match.
                if (ReturnStatus != null && (ReturnStatus.Contains("Return Filed") ||
                    ReturnStatus.Contains("Submitted")))
                {
                    MessageBox.Show("You can not Reset the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                // Only an explicit No cancels. Yes falls through to the server call, which clears
                // every schedule for this GSTIN and period.
                if (MessageBox.Show("This will Reset GSTR-1 i.e. it will delete all data from all schedules from GSTN Server. Do you want to continue?", "Reset-GSTR-1", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }
                // From here on, every path reaches the InProgress = false after the catch,
                // including exceptions thrown by the API call.
                InProgress = true;

                ProgressPanel.progressText = $"Wait Reseting All Data for {FilingPeriod}...";
                // Awaiting the short delay returns control to the UI dispatcher, so the progress
                // text can render before the reset request starts.
                await Task.Delay(100);

                // Runs against the current GstSession. The response carries IsSuccess, the
                // ReferenceID used below and, on failure, TxnOutcome text for the panel.
                var txnResp = await GSTR1API.ResetGstr1Async(GstSession, GSTIN, FilingPeriod);
                if (txnResp.IsSuccess)
                {
                    // Builds a status row that ties this reset to the server's reference ID and
                    // the session's transaction ID, plus client, GSTIN, period and form name.
                    ReturnStatusModel item = new ReturnStatusModel();
                    item.ClientId = this.TaxPayerID;
                    item.GSTIN = GSTIN;
                    item.FilingPeriod = FilingPeriod;
                    item.FormName = "GSTR1";
                    item.RefID = txnResp.ReferenceID;
                    item.TransID = GstSession.TxnID;
                    // The null-conditional means that, when the status collection is null, the row
                    // is simply not recorded, but the tab index still changes on the next line.
                    DataSourceReturnStatus?.Add(item);
                    // Switches the bound tab selection to index 1, the second tab, so the newly
                    // added status row is in view.
                    selectedTabIndex = 1;
                }
                else
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                // Logger.DBError receives the progress panel so the error can be reported there.
                // Execution then continues to clear InProgress.
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Handler for a button inside a token row. The row's bound DownloadTokenDetailModel
        /// supplies the token whose files are fetched and merged into DataSource.
        /// </summary>
        private async void DownloadDataFromToten(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both casts use as, so a sender that is not a Button, or a row bound to another
                // type, gives null. The next line then throws, and the catch logs it.
                var DataContext = (sender as Button).DataContext as DownloadTokenDetailModel;
                var TokenNo = DataContext.TokenNo;
                // Clears the previous outcome so that only messages from this download are shown.
                ProgressPanel.apiLastAction = "";

                //Added code to save GSTR1 Data befotr Downloading - 12-2021
                await SaveGSTR1Data();
                // The busy state is raised only after the save, so SaveGSTR1Data runs before the
                // progress panel shows this operation.
                InProgress = true;
                ProgressPanel.progressText = $"Checking Token Status from GSTN...";
                await Task.Delay(20);


                // One call resolves the token into a list of file URLs and the key ek, which later
                // decrypts every file in that list. LogUploadDownloadJson is passed through to the
                // API helpers.
                var txnRespFileDetails = await SharedAPI.GetAllFileDetailsFromToken(GstSession, GSTIN, FilingPeriod, TokenNo, LogUploadDownloadJson);
                if (txnRespFileDetails.IsSuccess)
                {
                    if (txnRespFileDetails.RespObj == null)
                    {
                    }
                    else
                    {
                        // Staging Gstr1 that the extract helpers fill. Rows are copied from it
                        // into DataSource with DataSource's Gstr1Id instead of attaching these
                        // objects directly.
                        Gstr1 dsGetGstr1 = new Gstr1();

                        dsGetGstr1.FilingPeriod = this.FilingPeriod;
                        dsGetGstr1.GSTIN = GSTIN;
                        dsGetGstr1.ViewMode = this.ViewMode;
                        dsGetGstr1.ClientId = this.TaxPayerID;
                        dsGetGstr1.FormName = "GSTR1";


                        // Files are handled one at a time. A failed download records its
                        // TxnOutcome and the loop moves on to the next URL. An exception aborts
                        // the rest of the loop and the save.
                        foreach (var fileDtl in txnRespFileDetails.RespObj.urls)
                        {
                            var txnRespFile = await AspAPI.DownloadGstrLargeFile(GstSession, fileDtl, LogUploadDownloadJson, "");
                            if (txnRespFile.IsSuccess)
                            {
                                var mainFileNameUrl = fileDtl.ul;
                                string ExtractZipFileName = mainFileNameUrl.Split('/')[5].Split('?')[0];
                                string ExtractFileName = mainFileNameUrl.Split('/')[5].Split('?')[0].Replace("tar.gz", "json");

                                // Both folders are relative to the process's current directory.
                                // They are created on demand so that the write below has a target.
                                if (!Directory.Exists("LargeFile"))
                                    Directory.CreateDirectory("LargeFile");

                                if (!Directory.Exists("LargeFile\\" + GSTIN))
                                    Directory.CreateDirectory("LargeFile\\" + GSTIN);

                                // The archive is written relative to the current directory, and
                                // the extraction path below resolves that same folder.
                                File.WriteAllBytes(@"LargeFile\" + GSTIN + @"\" + ExtractZipFileName, txnRespFile.RespObj);
                                
                                // Each file adds a fixed two-second wait between writing the
                                // archive and extracting it.
                                await Task.Delay(2000);
                                string ExtractZipDirectoryPath = Path.GetFullPath(@"LargeFile\" + GSTIN);
                                // The search pattern is the exact archive name, so index 0 is the
                                // file just written. Its contents are unpacked into the same GSTIN
                                // folder.
                                EvviTo.API.Tar.ExtractTarGz(Directory.GetFiles(ExtractZipDirectoryPath, ExtractZipFileName)[0], ExtractZipDirectoryPath);

                                // The JSON is searched for in all subfolders, because the archive
                                // may unpack into its own directory, and the first match is used.
                                // Every double quote is stripped from the text before it is
                                // AES-decrypted with the token's ek key.
                                string FileContent = TPCrypto.AesDecryptData(File.ReadAllText(Directory.GetFiles(ExtractZipDirectoryPath, ExtractFileName, SearchOption.AllDirectories)[0]).Replace("\"", ""), txnRespFileDetails.RespObj.ek);
                                // The decrypted text is parsed with the class's shared
                                // jsonSettings into Gstr1Json.
                                Gstr1Json objGetGstr1 = JsonConvert.DeserializeObject<Gstr1Json>(FileContent, jsonSettings);
                                // Only these four schedules are pulled from the file: B2B,
                                // credit/debit notes, and the two e-commerce schedules. Any other
                                // sections in the JSON are not copied.
                                GSTR1Tools.ExtractB2BFromJSon(objGetGstr1, dsGetGstr1);
                                GSTR1Tools.ExtractCDNRFromJSon(objGetGstr1, dsGetGstr1);
                                GSTR1Tools.ExtractEcomB2BFromJSon(objGetGstr1, dsGetGstr1);
                                GSTR1Tools.ExtractEcomUrp2BFromJSon(objGetGstr1, dsGetGstr1);

                                // Each schedule is merged in this order: B2B invoices, then
                                // credit/debit notes, then the two e-commerce schedules.
                                if (dsGetGstr1.B2BInvs.Count > 0)
                                {
                                    // The target collection is created lazily, so a return that
                                    // has no B2B rows yet can still receive the downloaded ones.
                                    if (DataSource.B2BInvs == null)
                                        DataSource.B2BInvs = new ObservableCollection<Gstr1.B2BInv>();
                                    foreach (var item in dsGetGstr1.B2BInvs)
                                    {
                                        // The copy marks each invoice with ctlUploadFlag "U" and
                                        // assigns it to the current return through
                                        // DataSource.Gstr1Id. Null amounts and rate become 0, and
                                        // all other fields are carried over unchanged.
                                        DataSource.B2BInvs.Add(new Gstr1.B2BInv
                                        {
                                            ActionFlag = item.ActionFlag,
                                            AutoDraftedDate = item.AutoDraftedDate,
                                            AutoDraftStatus = item.AutoDraftStatus,
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item.CheckSum,
                                            CounterPartyFilingStatus = item.CounterPartyFilingStatus,
                                            CounterPartyFlag = item.CounterPartyFlag,
                                            CTIN = item.CTIN,
                                            CTINTradeName = item.CTINTradeName,
                                            ctlUploadFlag = "U",
                                            DifferentialPercent = item.DifferentialPercent,
                                            EcomCTIN = item.EcomCTIN,
                                            EcomCTINTradeName = item.EcomCTINTradeName,
                                            EInvoiceStatus = item.EInvoiceStatus,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            InvId = item.InvId,
                                            InvoiceDate = item.InvoiceDate,
                                            InvoiceNum = item.InvoiceNum,
                                            InvoiceSourceType = item.InvoiceSourceType,
                                            InvoiceType = item.InvoiceType,
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            IRN = item.IRN,
                                            IrnGenDate = item.IrnGenDate,
                                            LineNo = item.LineNo,
                                            OriginalPeriod = item.OriginalPeriod,
                                            POS = item.POS,
                                            Rate = item?.Rate ?? 0,
                                            ReverseCharge = item.ReverseCharge,
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            TaxableValue = item?.TaxableValue ?? 0,
                                        });
                                    }
                                }
                                // Unlike the other three schedules, credit/debit notes keep the
                                // ctlUploadFlag set by the extractor instead of being forced to
                                // "U". DifferentialPercent is also defaulted to 0 here.
                                if (dsGetGstr1.CreditDebitsRegDealer.Count > 0)
                                {
                                    if (DataSource.CreditDebitsRegDealer == null)
                                        DataSource.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                                    foreach (var item in dsGetGstr1.CreditDebitsRegDealer)
                                    {
                                        DataSource.CreditDebitsRegDealer.Add(new Gstr1.CreditDebitRegistredDealer
                                        {
                                            ActionFlag = item.ActionFlag,
                                            AutoDraftedDate = item.AutoDraftedDate,
                                            AutoDraftStatus = item.AutoDraftStatus,
                                            CDNApplicableTo = item.CDNApplicableTo,
                                            CdnId = item.CdnId,
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CGSTIN = item.CGSTIN,
                                            CGSTINTradeName = item.CGSTINTradeName,
                                            CheckSum = item.CheckSum,
                                            CounterPartyFilingStatus = item.CounterPartyFilingStatus,
                                            CounterPartyFlag = item.CounterPartyFlag,
                                            ctlUploadFlag = item.ctlUploadFlag,
                                            DelinkFlag = item.DelinkFlag,
                                            DifferentialPercent = item?.DifferentialPercent ?? 0,
                                            EInvoiceStatus = item.EInvoiceStatus,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            InvoiceDate = item.InvoiceDate,
                                            InvoiceNum = item.InvoiceNum,
                                            InvoiceSourceType = item.InvoiceSourceType,
                                            InvoiceType = item.InvoiceType,
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            IRN = item.IRN,
                                            IrnGenDate = item.IrnGenDate,
                                            LineNo = item.LineNo,
                                            NoteDate = item.NoteDate,
                                            NoteNum = item.NoteNum,
                                            NoteType = item.NoteType,
                                            OriginalPeriod = item.OriginalPeriod,
                                            PlaceOfSupply = item.PlaceOfSupply,
                                            PreGSTRegime = item.PreGSTRegime,
                                            Rate = item?.Rate ?? 0,
                                            Reason = item.Reason,
                                            ReverseCharge = item.ReverseCharge,
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            TaxableValue = item?.TaxableValue ?? 0,
                                            UploadedBy = item.UploadedBy,
                                        });
                                    }
                                }
                                // E-commerce rows are merged only when both IsCorporateVersion and
                                // IsEcomScheduleVisible are true. Otherwise they are extracted
                                // into the staging object but never reach DataSource.
                                if (IsCorporateVersion && IsEcomScheduleVisible && dsGetGstr1.EcomB2bDetail.Count > 0)
                                {
                                    if (DataSource.EcomB2bDetail == null)
                                        DataSource.EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
                                    foreach (var item in dsGetGstr1.EcomB2bDetail)
                                    {
                                        DataSource.EcomB2bDetail.Add(new Gstr1.DBEcomB2bDetail
                                        {
                                            ActionFlag = item.ActionFlag,
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            RTIN = item.RTIN,
                                            RTINTradeName = item.RTINTradeName,
                                            STIN = item.STIN,
                                            STINTradeName = item.STINTradeName,
                                            ctlUploadFlag = "U",
                                            InvoiceType = item.InvoiceType,
                                            SupplyType = item.SupplyType,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            Id = item.Id,
                                            InvoiceDate = item.InvoiceDate,
                                            InvNo = item.InvNo,
                                            SupplierInvoiceVal = item?.SupplierInvoiceVal ?? 0,
                                            SrNo = item.SrNo,
                                            POS = item.POS,
                                            Rate = item?.Rate ?? 0,
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            TaxableValue = item?.TaxableValue ?? 0,
                                        });
                                    }
                                }
                                // Same gating as the schedule above. This copy has no STIN fields,
                                // so only the RTIN side of the counterparty is carried over.
                                if (IsCorporateVersion && IsEcomScheduleVisible && dsGetGstr1.EcomUrpToBDetail.Count > 0)
                                {
                                    if (DataSource.EcomUrpToBDetail == null)
                                        DataSource.EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
                                    foreach (var item in dsGetGstr1.EcomUrpToBDetail)
                                    {
                                        DataSource.EcomUrpToBDetail.Add(new Gstr1.DBEcomUrpToBDetail
                                        {
                                            ActionFlag = item.ActionFlag,
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            RTIN = item.RTIN,
                                            RTINTradeName = item.RTINTradeName,
                                            ctlUploadFlag = "U",
                                            InvoiceType = item.InvoiceType,
                                            SupplyType = item.SupplyType,
                                            Gstr1Id = DataSource.Gstr1Id,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            Id = item.Id,
                                            InvoiceDate = item.InvoiceDate,
                                            InvNo = item.InvNo,
                                            SupplierInvoiceVal = item?.SupplierInvoiceVal ?? 0,
                                            SrNo = item.SrNo,
                                            POS = item.POS,
                                            Rate = item?.Rate ?? 0,
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            TaxableValue = item?.TaxableValue ?? 0,
                                        });
                                    }
                                }
                            }
                            else
                                ProgressPanel.apiLastAction = txnRespFile.TxnOutcome;
                        }
                        // Persists once, after every file has been processed. It also runs when
                        // every download failed. An exception earlier in the loop skips it,
                        // although rows already added to DataSource collections remain in memory.
                        await DatabaseContext.SaveChangesAsync();
                    }
                }
                else
                    ProgressPanel.apiLastAction = txnRespFileDetails.TxnOutcome;
            }
            catch (Exception ex)
            {
                // All failures end up here, including parse, path, decryption and IO errors, and
                // are reported through the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and a logged exception, so the busy indicator is always
            // released once the handler finishes its try/catch.
            InProgress = false;
        }

        #endregion GSTR-1 Events
    }
}
