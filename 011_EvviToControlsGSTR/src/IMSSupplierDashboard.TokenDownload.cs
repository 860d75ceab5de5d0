/*
 * Downloads a supplier IMS return from GSTN by token, then merges its invoice rows into the
 * dashboard's DataSource. The token's file list is fetched first, and each listed part is
 * downloaded, written to disk and extracted as a tar.gz archive. The extracted JSON is decrypted
 * with the key returned alongside the file list, deserialized, and split into category lists by
 * GSTR1 or GSTR1A extractors. Rows from each part are appended to DataSource, and the database
 * context is saved once after all parts. ProgressPanel shows status and errors, and InProgress
 * brackets the work.
 */
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.JsonModels;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using System.Data.Entity.Validation;
using Syncfusion.Data.Extensions;
using Syncfusion.Data;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        /// <summary>
        /// Separate from DataSource.ImsId, which is the value the copied rows below receive.
        /// </summary>
        int ImsId;

        #region Database Load and Save

        #endregion

        #region Download GSTN flow.


        /// <summary>
        /// Runs when a token row's button is clicked; the token number comes from the button's
        /// DataContext. If the sender is not a Button, or its DataContext is not a
        /// DownloadTokenDetailModel, the next lines throw a NullReferenceException. The catch logs
        /// it, and InProgress is still reset at the end. Any exception after that point also ends
        /// the whole download: parts already merged stay in DataSource, and the final save is
        /// skipped.
        /// </summary>
        private async void DownloadDataFromToken(object sender, RoutedEventArgs e)
        {
            try
            {
                var downloadDetails = (sender as Button).DataContext as EvviTo.Core.DownloadTokenDetailModel;

                string TokenNo = downloadDetails.TokenNo;

                ProgressPanel.apiLastAction = "";
                // Pending IMS data is saved before InProgress is set and any GSTN call is made. If
                // this save throws, nothing is downloaded.
                await SaveIMSData();
                InProgress = true;


                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "Checking Token Status from GSTN...";
                // Awaiting this short delay returns control to the dispatcher, so the new progress
                // text can be drawn before the network call starts.
                await Task.Delay(int.Parse("20"));

                // Returns the token's file list (urls) and the key (ek) that decrypts every part.
                // LogUploadDownloadJson is passed through so the exchange can be logged.
                var rd = await SharedAPI.GetAllFileDetailsFromToken(GstSession, GSTIN, FilingPeriod, TokenNo,
                    LogUploadDownloadJson);
                var txnRespFileDetails = rd;

                // A successful response with no RespObj falls through both branches. In that case
                // no part is processed, nothing is saved and no message is set.
                if (txnRespFileDetails.IsSuccess && txnRespFileDetails.RespObj != null)
                {
                    // Each entry is one downloadable part of the token. Parts are handled one at a
                    // time, and the rows of every part are added to the same DataSource lists.
                    foreach (FileDetailResponse.FileDetail fileDtl in txnRespFileDetails.RespObj.urls)
                    {
                        // Scratch model that this part of the token is extracted into. Only rows
                        // copied from it into DataSource are kept. A new one is made for each part,
                        // so its lists hold only the rows of the current part.
                        EvviTo.Core.IMSSUPModel dsGetImsInv = new EvviTo.Core.IMSSUPModel();
                        dsGetImsInv.FilingPeriod = this.FilingPeriod;
                        dsGetImsInv.GSTIN = this.GSTIN;
                        dsGetImsInv.ClientId = this.TaxPayerID;
                        dsGetImsInv.FormName = this.ReturnForm;
                        // Fetches the raw bytes of this part. RespObj holds the archive content
                        // that is written to disk below.
                        var sr = await AspAPI.DownloadGstrLargeFile(GstSession, fileDtl, LogUploadDownloadJson, "");

                        var txnRespFile = sr;

                        if (txnRespFile.IsSuccess)
                        {
                            var fileUrl = fileDtl.ul;
                            // The file name is the sixth '/'-separated segment of the URL, with
                            // any query string removed. For example, segments "https:", "", host,
                            // "p1", "p2", "f.tar.gz?sig" give index 5 "f.tar.gz?sig", hence
                            // "f.tar.gz", and the next line turns that into "f.json". A URL with a
                            // different number of path segments yields a different segment, or an
                            // IndexOutOfRangeException.
                            string ExtractZipFileName = fileUrl.Split('/')[5].Split('?')[0];
                            string ExtractFileName = fileUrl.Split('/')[5].Split('?')[0].Replace("tar.gz", "json");


                            // These folders are under the application base directory, where the
                            // extraction below reads from.
                            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile")))
                            {
                                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile"));
                            }
                            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN)))
                            {
                                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN));
                            }

                            // Writes the archive into LargeFile\<GSTIN> and replaces any earlier
                            // file of the same name.
                            File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN, ExtractZipFileName), txnRespFile.RespObj);
                            await Task.Delay(int.Parse("2000"));
                            // Built by string concatenation, this is the same folder the archive
                            // was just written to under the Windows path separator. The extraction
                            // writes its output into this folder as well.
                            string dir = AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile\\" + GSTIN;
                            // Looks the archive up by exact name in the top folder only. If no
                            // file matches, [0] throws, and the outer catch ends the download.
                            Tar.ExtractTarGz(Directory.GetFiles(dir, ExtractZipFileName)[0], dir);

                            // Every double quote is removed from the extracted text before it is
                            // AES-decrypted with the token's ek key. The JSON file is searched for
                            // in all subfolders, because extraction may place it below dir. The
                            // first match by name is the one used.
                            var IMSupJson =
                            JsonConvert.DeserializeObject<IMSSupplierViewJson>(
                            TPCrypto.AesDecryptData(File.ReadAllText(Directory.GetFiles(dir, ExtractFileName, SearchOption.AllDirectories)[0]).Replace("\"", ""),
                            txnRespFileDetails.RespObj.ek), APITools.jsonSettings);

                            // Only GSTR1 and GSTR1A have extractors. Any other ReturnForm adds
                            // nothing, and the Count checks below then find no rows for that
                            // part.
                            if (ReturnForm == "GSTR1")
                            {
                                // Each extractor reads one section of the JSON into the matching
                                // list of dsGetImsInv. The B2B and amended B2B extractors share
                                // SupB2BInvs, the note extractors share SupCDNR, and so on, so
                                // originals and amendments end up in one list per category.
                                EvviTo.Core.IMSTool.ExtractSupGstr1B2BFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1B2BAFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1CDNRFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1CDNRAFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1EcomB2BFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1EcomURP2BFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1EcomaB2BAFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1EcomaURP2BAFromJson(IMSupJson, dsGetImsInv);

                            }
                            else if (ReturnForm == "GSTR1A")
                            {
                                // Same sequence as the GSTR1 branch, using the GSTR1A versions of
                                // each extractor.
                                EvviTo.Core.IMSTool.ExtractSupGstr1AB2BFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1AB2BAFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1ACDNRFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1ACDNRAFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1AEcomB2BFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1AEcomURP2BFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1AEcomaB2BAFromJson(IMSupJson, dsGetImsInv);
                                EvviTo.Core.IMSTool.ExtractSupGstr1AEcomaURP2BAFromJson(IMSupJson, dsGetImsInv);

                            }


                            // These checks are independent, so for each part every non-empty
                            // category is copied: B2B, CDNR, ecommerce B2B and URP2B.
                            if (dsGetImsInv.SupB2BInvs.Count > 0)
                            {
                                // The target list is created only when it is null. Existing rows
                                // are kept, and new rows are appended without any matching against
                                // them.
                                if (this.DataSource.SupB2BInvs == null)
                                {
                                    this.DataSource.SupB2BInvs = new ObservableCollection<EvviTo.Core.IMSSUPModel.SupB2BInv>();

                                }
                                // Each row is copied field by field into a new object rather than
                                // moved. Wherever an amount expression yields null, the ?? 0d
                                // makes the stored amount 0.
                                foreach (var item in dsGetImsInv.SupB2BInvs)
                                {
                                    var supInvDetail = new EvviTo.Core.IMSSUPModel.SupB2BInv();
                                    supInvDetail.Flag = item.Flag;
                                    supInvDetail.ImsAction = item.ImsAction;
                                    supInvDetail.CGSTAmt = item?.CGSTAmt ?? 0d;
                                    supInvDetail.Checksum = item.Checksum;
                                    supInvDetail.CFS = item.CFS;
                                    supInvDetail.CounterPartyFlag = item.CounterPartyFlag;
                                    supInvDetail.CTIN = item.CTIN;
                                    supInvDetail.CTINTradeName = item.CTINTradeName;
                                    supInvDetail.DifferentialPercent = item.DifferentialPercent;
                                    supInvDetail.ETIN = item.ETIN;
                                    supInvDetail.ETINTradeName = item.ETINTradeName;
                                    // ImsId is taken from the dashboard's DataSource, not from the
                                    // downloaded row, so every copied row points to the record now
                                    // open. Id, by contrast, is copied from the row.
                                    supInvDetail.ImsId = DataSource.ImsId;
                                    supInvDetail.IGSTAmt = item?.IGSTAmt ?? 0d;
                                    supInvDetail.InvCessAmt = item?.InvCessAmt ?? 0d;
                                    supInvDetail.Id = item.Id;
                                    supInvDetail.InvoiceDate = item.InvoiceDate;
                                    supInvDetail.InvoiceNum = item.InvoiceNum;
                                    supInvDetail.InvoiceSourceType = item.InvoiceSourceType;
                                    supInvDetail.InvoiceType = item.InvoiceType;
                                    supInvDetail.InvoiceValue = item?.InvoiceValue ?? 0d;
                                    supInvDetail.IRN = item.IRN;
                                    supInvDetail.IRNDate = item.IRNDate;
                                    supInvDetail.LineNo = item.LineNo;
                                    supInvDetail.OriginalPeriod = item.OriginalPeriod;
                                    supInvDetail.POS = item.POS;
                                    supInvDetail.OriginalPeriod = item.OriginalPeriod;
                                    supInvDetail.Rate = item?.Rate ?? 0d;
                                    supInvDetail.ReverseCharge = item.ReverseCharge;
                                    supInvDetail.SGSTAmt = item?.SGSTAmt ?? 0d;
                                    supInvDetail.TaxableValue = item?.TaxableValue ?? 0d;
                                    DataSource.SupB2BInvs.Add(supInvDetail);
                                }
                            }
                            // Credit and debit note rows carry note fields (NoteNum, NoteDate,
                            // NoteType, NoteValue), DelinkFlag, PreGST and UploadedBy in place of
                            // InvoiceValue. DifferentialPercent also defaults to 0 here, unlike in
                            // the B2B copy.
                            if (dsGetImsInv.SupCDNR.Count > 0)
                            {
                                if (this.DataSource.SupCDNR == null)
                                {
                                    this.DataSource.SupCDNR = new ObservableCollection<EvviTo.Core.IMSSUPModel.SupCDNRDetail>();

                                }
                                // Appended to the existing SupCDNR list in the same way as B2B
                                // rows. Rows from earlier parts, or from an earlier run, stay in
                                // place.
                                foreach (var item in dsGetImsInv.SupCDNR)
                                {

                                    var supplcdnr = new EvviTo.Core.IMSSUPModel.SupCDNRDetail();

                                    supplcdnr.Flag = item.Flag;
                                    supplcdnr.ImsAction = item.ImsAction;
                                    supplcdnr.Id = item.Id;
                                    supplcdnr.CGSTAmt = item?.CGSTAmt ?? 0d;
                                    supplcdnr.CTIN = item.CTIN;
                                    supplcdnr.CTINTradeName = item.CTINTradeName;
                                    supplcdnr.Checksum = item.Checksum;
                                    supplcdnr.CFS = item.CFS;
                                    supplcdnr.CounterPartyFlag = item.CounterPartyFlag;
                                    supplcdnr.DelinkFlag = item.DelinkFlag;
                                    supplcdnr.DifferentialPercent = item?.DifferentialPercent ?? 0d;
                                    supplcdnr.ImsId = DataSource.ImsId;
                                    supplcdnr.IGSTAmt = item?.IGSTAmt ?? 0d;
                                    supplcdnr.InvCessAmt = item?.InvCessAmt ?? 0d;
                                    supplcdnr.InvoiceDate = item.InvoiceDate;
                                    supplcdnr.InvoiceNum = item.InvoiceNum;
                                    supplcdnr.InvoiceSourceType = item.InvoiceSourceType;
                                    supplcdnr.InvoiceType = item.InvoiceType;
                                    supplcdnr.NoteValue = item?.NoteValue ?? 0d;
                                    supplcdnr.IRN = item.IRN;
                                    supplcdnr.IRNDate = item.IRNDate;
                                    supplcdnr.LineNo = item.LineNo;
                                    supplcdnr.NoteDate = item.NoteDate;
                                    supplcdnr.NoteNum = item.NoteNum;
                                    supplcdnr.NoteType = item.NoteType;
                                    supplcdnr.OriginalPeriod = item.OriginalPeriod;
                                    supplcdnr.POS = item.POS;
                                    supplcdnr.PreGST = item.PreGST;
                                    supplcdnr.OriginalPeriod = item.OriginalPeriod;
                                    supplcdnr.Rate = item?.Rate ?? 0d;
                                    supplcdnr.ReverseCharge = item.ReverseCharge;
                                    supplcdnr.SGSTAmt = item?.SGSTAmt ?? 0d;
                                    supplcdnr.TaxableValue = item?.TaxableValue ?? 0d;
                                    supplcdnr.UploadedBy = item.UploadedBy;
                                    DataSource.SupCDNR.Add(supplcdnr);
                                }

                            }
                            // E-commerce B2B rows use ActionFlag instead of Flag and carry both
                            // RTIN and STIN with trade names. They have no IRN, checksum or CTIN
                            // fields.
                            if (dsGetImsInv.SupEcomB2B.Count > 0)
                            {
                                if (this.DataSource.SupEcomB2B == null)
                                {
                                    this.DataSource.SupEcomB2B = new ObservableCollection<EvviTo.Core.IMSSUPModel.SupEcomB2BInv>();
                                }
                                foreach (var item in dsGetImsInv.SupEcomB2B)
                                {
                                    var supEcom = new EvviTo.Core.IMSSUPModel.SupEcomB2BInv();
                                    supEcom.ActionFlag = item.ActionFlag;
                                    supEcom.ImsAction = item.ImsAction;
                                    supEcom.CGSTAmt = item?.CGSTAmt ?? 0d;
                                    supEcom.RTIN = item.RTIN;
                                    supEcom.RTINTradeName = item.RTINTradeName;
                                    supEcom.STIN = item.STIN;
                                    supEcom.STINTradeName = item.STINTradeName;
                                    supEcom.InvoiceType = item.InvoiceType;
                                    supEcom.SupplyType = item.SupplyType;
                                    supEcom.ImsId = DataSource.ImsId;
                                    supEcom.IGSTAmt = item?.IGSTAmt ?? 0d;
                                    supEcom.InvCessAmt = item?.InvCessAmt ?? 0d;
                                    supEcom.Id = item.Id;
                                    supEcom.InvoiceDate = item.InvoiceDate;
                                    supEcom.InvoiceNum = item.InvoiceNum;
                                    supEcom.InvoiceValue = item?.InvoiceValue ?? 0d;
                                    supEcom.LineNo = item.LineNo;
                                    supEcom.POS = item.POS;
                                    supEcom.Rate = item?.Rate ?? 0d;
                                    supEcom.SGSTAmt = item?.SGSTAmt ?? 0d;
                                    supEcom.TaxableValue = item?.TaxableValue ?? 0d;
                                    DataSource.SupEcomB2B.Add(supEcom);
                                }
                            }
                            // Unregistered-recipient e-commerce rows follow the e-commerce B2B
                            // copy but have no STIN fields.
                            if (dsGetImsInv.SupEcomURP2B.Count > 0)
                            {
                                if (this.DataSource.SupEcomURP2B == null)
                                {
                                    this.DataSource.SupEcomURP2B = new ObservableCollection<EvviTo.Core.IMSSUPModel.SupEcomURP2BInv>();
                                }
                                foreach (var item in dsGetImsInv.SupEcomURP2B)
                                {
                                    var supUrp = new EvviTo.Core.IMSSUPModel.SupEcomURP2BInv();
                                    supUrp.ActionFlag = item.ActionFlag;
                                    supUrp.ImsAction = item.ImsAction;
                                    supUrp.CGSTAmt = item?.CGSTAmt ?? 0d;
                                    supUrp.RTIN = item.RTIN;
                                    supUrp.RTINTradeName = item.RTINTradeName;
                                    supUrp.InvoiceType = item.InvoiceType;
                                    supUrp.SupplyType = item.SupplyType;
                                    supUrp.ImsId = DataSource.ImsId;
                                    supUrp.IGSTAmt = item?.IGSTAmt ?? 0d;
                                    supUrp.InvCessAmt = item?.InvCessAmt ?? 0d;
                                    supUrp.Id = item.Id;
                                    supUrp.InvoiceDate = item.InvoiceDate;
                                    supUrp.InvoiceNum = item.InvoiceNum;
                                    supUrp.InvoiceValue = item?.InvoiceValue ?? 0d;
                                    supUrp.LineNo = item.LineNo;
                                    supUrp.POS = item.POS;
                                    supUrp.Rate = item?.Rate ?? 0d;
                                    supUrp.SGSTAmt = item?.SGSTAmt ?? 0d;
                                    supUrp.TaxableValue = item?.TaxableValue ?? 0d;
                                    DataSource.SupEcomURP2B.Add(supUrp);
                                }
                            }


                        }
                        else
                        {
                            // A failed part only records its outcome and the loop moves on to the
                            // next part. A later failing part overwrites this message, and the
                            // final save still runs.
                            ProgressPanel.apiLastAction = txnRespFile.TxnOutcome;
                        }
                    }


                    // One save after all parts are merged. Whether the appended rows reach the
                    // database depends on how DataSource's lists are tracked by DatabaseContext.
                    await DatabaseContext.SaveChangesAsync();
                }
                else if (!txnRespFileDetails.IsSuccess)
                {
                    // The file list could not be obtained, so the GSTN outcome text is shown and
                    // no part is downloaded.
                    ProgressPanel.apiLastAction = txnRespFileDetails.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // The error is logged with ProgressPanel, and the exception is not rethrown, so
                // execution continues below.
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after success, after a reported failure and after a caught exception alike, so
            // the progress state is always cleared.
            InProgress = false;
        }


        #endregion
    }
}
