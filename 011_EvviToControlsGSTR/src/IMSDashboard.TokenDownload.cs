/*
 * Downloads the IMS data behind a token the user picks on the dashboard and appends it to the
 * dashboard's DataSource. The button handler saves the current data first. It then asks GSTN for
 * the file parts and the decryption key behind the token. For each part it downloads a tar.gz
 * archive, stores it in a per-GSTIN folder under the application directory, extracts it, and
 * decrypts and deserializes the JSON inside. IMSTool extraction methods fill a scratch IMSModel
 * one category at a time, and each batch is copied into the matching DataSource collection. One
 * database save follows all the parts; failures go to ProgressPanel.apiLastAction or the logger,
 * and the busy flag is cleared at the end.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard : ApiUCBase, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Click handler for a token row's download button; it is async void, so the surrounding
        /// try/catch is what keeps an exception from any step (network, file, decryption, parsing)
        /// from escaping to the dispatcher, and turns it into a logged error instead.
        /// </summary>
        async void DownloadDataFromToken(object sender, RoutedEventArgs e)
        {
            try
            {
                // The token model comes from the clicked button's DataContext, so the handler only
                // works on buttons bound to a DownloadTokenDetailModel row; any other sender or
                // context gives null here, the next line throws, and the catch block logs it.
                DownloadTokenDetailModel txnReceivedTokenModel = (sender as Button).DataContext as DownloadTokenDetailModel;
                var TokenNo = txnReceivedTokenModel.TokenNo;
                // Cleared at the start so no message from an earlier run is left showing; after
                // this run it holds the outcome of the last failing call, or stays empty when
                // nothing failed.
                ProgressPanel.apiLastAction = "";
                // Pending dashboard data is saved before any new rows are appended; if this save
                // throws, the catch logs it and no download is attempted.
                await SaveIMSData();
                // InProgress is set only after the save, and it is reset unconditionally at the
                // end of the method, after the try/catch.
                InProgress = true;
                ProgressPanel.progressText = "Checking Token Status from GSTN...";
                // The short await yields to the dispatcher so the new progress text can be drawn
                // before the network call starts.
                await Task.Delay(20);
                // Asks GSTN which files belong to the token; the response carries the list of part
                // URLs in urls and the key ek that every part is decrypted with below.
                var txnRespFileDetails = await IMSAPI.GetIMSFileDetailsFromToken(GstSession, GSTIN, TokenNo, LogUploadDownloadJson);
                // On failure, nothing is downloaded and the outcome text is shown instead (see the
                // else branch at the end).
                if (txnRespFileDetails.IsSuccess)
                {
                    // A successful call with a null RespObj falls through: no rows are added,
                    // nothing is saved, and apiLastAction stays empty.
                    if (txnRespFileDetails.RespObj != null)
                    {
                        // Scratch model that the IMSTool extractors fill; it is created once
                        // before the loop and shared by every part, and only its collections are
                        // read afterwards. It takes ImsId and GSTIN from the dashboard, IMSType
                        // "IN", an empty FilingPeriod and the taxpayer id as ClientId.
                        var dsIMS = new IMSModel();
                        dsIMS.ImsId = DataSource.ImsId;
                        dsIMS.IMSType = "IN";
                        dsIMS.GSTIN = GSTIN;
                        dsIMS.FilingPeriod = "";
                        dsIMS.ClientId = TaxPayerID;
                        // Parts are processed one after another. A part that fails to download
                        // only records its outcome; the loop still goes on to the next part.
                        foreach (var fileDtl in txnRespFileDetails.RespObj.urls)
                        {
                            // Fetches the raw bytes of one part, returned in RespObj on success.
                            var txnRespFile = await AspAPI.DownloadGstrLargeFile(GstSession, fileDtl, LogUploadDownloadJson);
                            if (txnRespFile.IsSuccess)
                            {
                                var txnURL = fileDtl.ul;
                                var ExtractZipFileName = txnURL.Split('/')[5].Split('?')[0];
                                // Same segment with "tar.gz" replaced by "json", so "part1.tar.gz"
                                // becomes "part1.json". This is the name searched for after
                                // extraction.
                                var ExtractFileName = txnURL.Split('/')[5].Split('?')[0].Replace("tar.gz", "json");
                                // These paths are under the application base directory, where the
                                // extraction below reads from. Each taxpayer gets its own subfolder,
                                // which keeps parts of different GSTINs apart.
                                if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile")))
                                {
                                    // Created on first use; the GSTIN subfolder is created in a
                                    // separate step below.
                                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile"));
                                }
                                if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN)))
                                {
                                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN));
                                }
                                // WriteAllBytes replaces any file of the same name, so downloading
                                // the same token again overwrites the earlier archive instead of
                                // failing.
                                File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN, ExtractZipFileName), txnRespFile.RespObj);
                                // Pauses two seconds after each write before extracting, so every
                                // part adds at least that much to the total run time.
                                await Task.Delay(2000);
                                // The archive is read back from the same folder under the
                                // application base directory.
                                var curLoc = AppDomain.CurrentDomain.BaseDirectory + "\\LargeFile\\" + GSTIN;
                                // The archive name is used as a search pattern in the taxpayer
                                // folder, and the first hit is extracted into that same folder.
                                Tar.ExtractTarGz((Directory.GetFiles(curLoc, ExtractZipFileName)[0]), curLoc);
                                // The search also looks in subfolders, so the JSON is found
                                // whether the archive keeps it at its root or in a directory.
                                // Double quotes are stripped, so file content that is one quoted
                                // string becomes the bare payload the decryptor expects. No match
                                // throws and is logged.
                                var JsonText = File.ReadAllText(Directory.GetFiles(curLoc, ExtractFileName, SearchOption.AllDirectories)[0]).Replace("\"", "");

                                // Each part is decrypted with the key ek from the token's file
                                // details and then deserialized with the shared API JSON settings
                                // into the IMS JSON model.
                                var dsResponse = JsonConvert.DeserializeObject<EvviTo.JsonModels.IMSJson>(TPCrypto.AesDecryptData(JsonText, txnRespFileDetails.RespObj.ek), APITools.jsonSettings);
                                // Fills dsIMS.B2BInvs from the decrypted response; the block below
                                // copies the entries into the dashboard data.
                                IMSTool.ExtractB2BFromJSon(dsResponse, dsIMS);
                                // The Count check keeps an empty collection from being created in
                                // DataSource when a part has no entries of this kind; the same
                                // pattern is repeated for every category below.
                                if (dsIMS.B2BInvs.Count > 0)
                                {
                                    // DataSource collections are created on first use and never
                                    // cleared here. Downloaded rows are appended after whatever
                                    // the dashboard already holds.
                                    if (DataSource.B2BInvs == null)
                                    {
                                        DataSource.B2BInvs = new ObservableCollection<IMSModel.B2BInv>();
                                    }
                                    foreach (var item in dsIMS.B2BInvs)
                                    {
                                        // Each row is copied into a new object tagged with the
                                        // dashboard's ImsId. Null text fields become "" and null
                                        // amounts become 0, while dates are copied as they are.
                                        DataSource.B2BInvs.Add(new IMSModel.B2BInv
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            InvoiceDate = item.InvoiceDate,
                                            InvoiceNum = item?.InvoiceNum ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceType = item?.InvoiceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ??0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // Amended B2B entries follow the same copy pattern, adding the
                                // original invoice number and date alongside the amended ones.
                                IMSTool.ExtractB2BAFromJSon(dsResponse, dsIMS);
                                if (dsIMS.B2BAInvs.Count > 0)
                                {
                                    if (DataSource.B2BAInvs == null)
                                    {
                                        DataSource.B2BAInvs = new ObservableCollection<IMSModel.B2BAInv>();
                                    }
                                    foreach (var item in dsIMS.B2BAInvs)
                                    {
                                        DataSource.B2BAInvs.Add(new IMSModel.B2BAInv
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            InvoiceDate = item.InvoiceDate,
                                            OrgInvoiceDate = item.OrgInvoiceDate,
                                            InvoiceNum = item?.InvoiceNum ?? "",
                                            OrgInvoiceNum = item?.OrgInvoiceNum ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceType = item?.InvoiceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0,
                                        });
                                    }
                                }
                                // Credit notes: this pass and the debit-note pass below both read
                                // dsIMS.B2BCDNR and both write into DataSource.B2BCDNR. The
                                // NoteType filter, "C" here and "D" there, decides which rows each
                                // pass copies.
                                IMSTool.ExtractB2BCNFromJSon(dsResponse, dsIMS);
                                if (dsIMS.B2BCDNR.Count > 0)
                                {
                                    if (DataSource.B2BCDNR == null)
                                    {
                                        DataSource.B2BCDNR = new ObservableCollection<IMSModel.B2BCreditDebit>();
                                    }
                                    // Only entries with NoteType exactly "C" are copied in this
                                    // pass; any other value is left for the debit pass or skipped.
                                    foreach (var item in dsIMS.B2BCDNR.Where(x => x.NoteType == "C"))
                                    {
                                        DataSource.B2BCDNR.Add(new IMSModel.B2BCreditDebit
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            NoteDate = item.NoteDate,
                                            NoteNum = item?.NoteNum ?? "",
                                            NoteType = item?.NoteType ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceType = item?.InvoiceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // Amended credit notes follow the same scheme through
                                // dsIMS.B2BCDNRA, filtered on NoteType "C", and carry the original
                                // note number and date as well.
                                IMSTool.ExtractB2BCNAFromJSon(dsResponse, dsIMS);
                                if (dsIMS.B2BCDNRA.Count > 0)
                                {
                                    if (DataSource.B2BCDNRA == null)
                                    {
                                        DataSource.B2BCDNRA = new ObservableCollection<IMSModel.B2BCreditDebitAmendment>();
                                    }
                                    // NoteType "C" only; the "D" rows of this collection are
                                    // copied in the amended debit-note pass further down.
                                    foreach (var item in dsIMS.B2BCDNRA.Where(x => x.NoteType == "C"))
                                    {
                                        DataSource.B2BCDNRA.Add(new IMSModel.B2BCreditDebitAmendment
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            NoteDate = item.NoteDate,
                                            OrgNoteDate = item.OrgNoteDate,
                                            NoteNum = item?.NoteNum ?? "",
                                            NoteType = item?.NoteType ?? "",
                                            OrgNoteNum = item?.OrgNoteNum ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceType = item?.InvoiceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // Debit notes land in the same DataSource.B2BCDNR as credit notes,
                                // so that collection holds both kinds, told apart by NoteType.
                                IMSTool.ExtractB2BDNFromJSon(dsResponse, dsIMS);
                                if (dsIMS.B2BCDNR.Count > 0)
                                {
                                    if (DataSource.B2BCDNR == null)
                                    {
                                        DataSource.B2BCDNR = new ObservableCollection<IMSModel.B2BCreditDebit>();
                                    }
                                    // NoteType exactly "D" only, mirroring the "C" filter of the
                                    // credit-note pass.
                                    foreach (var item in dsIMS.B2BCDNR.Where(x => x.NoteType == "D"))
                                    {
                                        DataSource.B2BCDNR.Add(new IMSModel.B2BCreditDebit
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            NoteDate = item.NoteDate,
                                            NoteNum = item?.NoteNum ?? "",
                                            NoteType = item?.NoteType ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceType = item?.InvoiceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // Amended debit notes go into DataSource.B2BCDNRA next to the
                                // amended credit notes, again told apart by NoteType.
                                IMSTool.ExtractB2BDNAFromJSon(dsResponse, dsIMS);
                                if (dsIMS.B2BCDNRA.Count > 0)
                                {
                                    if (DataSource.B2BCDNRA == null)
                                    {
                                        DataSource.B2BCDNRA = new ObservableCollection<IMSModel.B2BCreditDebitAmendment>();
                                    }
                                    // Rows with NoteType "D" only; the Count test above is on the
                                    // whole collection, so the loop may still copy nothing.
                                    foreach (var item in dsIMS.B2BCDNRA.Where(x => x.NoteType == "D"))
                                    {
                                        DataSource.B2BCDNRA.Add(new IMSModel.B2BCreditDebitAmendment
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            NoteDate = item.NoteDate,
                                            OrgNoteDate = item.OrgNoteDate,
                                            NoteNum = item?.NoteNum ?? "",
                                            NoteType = item?.NoteType ?? "",
                                            OrgNoteNum = item?.OrgNoteNum ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceType = item?.InvoiceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // E-commerce entries use the same copy pattern as B2B, without an
                                // InvoiceType field.
                                IMSTool.ExtractEcomFromJSon(dsResponse, dsIMS);
                                if (dsIMS.EcomInvs.Count > 0)
                                {
                                    if (DataSource.EcomInvs == null)
                                    {
                                        DataSource.EcomInvs = new ObservableCollection<IMSModel.EcomDetails>();
                                    }
                                    foreach (var item in dsIMS.EcomInvs)
                                    {
                                        DataSource.EcomInvs.Add(new IMSModel.EcomDetails
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            InvoiceDate = item.InvoiceDate,
                                            InvoiceNum = item?.InvoiceNum ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // Amended e-commerce entries also carry the original invoice
                                // number and date.
                                IMSTool.ExtractEcomaFromJSon(dsResponse, dsIMS);
                                if (dsIMS.EcomaInvs.Count > 0)
                                {
                                    if (DataSource.EcomaInvs == null)
                                    {
                                        DataSource.EcomaInvs = new ObservableCollection<IMSModel.EcomaDetails>();
                                    }
                                    foreach (var item in dsIMS.EcomaInvs)
                                    {
                                        DataSource.EcomaInvs.Add(new IMSModel.EcomaDetails
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            CGSTAmt = item?.CGSTAmt ?? 0,
                                            CheckSum = item?.CheckSum ?? "",
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            InvoiceDate = item.InvoiceDate,
                                            OrgInvoiceDate = item.OrgInvoiceDate,
                                            InvoiceNum = item?.InvoiceNum ?? "",
                                            OrgInvoiceNum = item?.OrgInvoiceNum ?? "",
                                            InvoiceSourceType = item?.InvoiceSourceType ?? "",
                                            InvoiceValue = item?.InvoiceValue ?? 0,
                                            InvReturnPeriod = item?.InvReturnPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? "",
                                            POS = item?.POS ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SGSTAmt = item?.SGSTAmt ?? 0,
                                            STIN = item?.STIN ?? "",
                                            SupplierFilingStatus = item?.SupplierFilingStatus ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0
                                        });
                                    }
                                }
                                // Import entries use a different field set: RTIN, reference id and
                                // date, port code and bill-of-entry number and date, and only IGST
                                // and cess amounts. They have no CGST or SGST fields.
                                IMSTool.ExtractIMPGFromJSon(dsResponse, dsIMS);
                                if (dsIMS.ImpgInvs.Count > 0)
                                {
                                    if (DataSource.ImpgInvs == null)
                                    {
                                        DataSource.ImpgInvs = new ObservableCollection<IMSModel.IMPGDetail>();
                                    }
                                    foreach (var item in dsIMS.ImpgInvs)
                                    {
                                        DataSource.ImpgInvs.Add(new IMSModel.IMPGDetail
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            RTIN = item?.RTIN ?? "",
                                            ReferenceId = item?.ReferenceId ?? "",
                                            CheckSum = item?.CheckSum ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            ReferenceDate = item.ReferenceDate,
                                            PortCode = item?.PortCode ?? "",
                                            BoeNo = item?.BoeNo ?? "",
                                            BoeDate = item.BoeDate,
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SupplierRetPeriod = item?.SupplierRetPeriod ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? ""
                                        });
                                    }
                                }
                                // Amended import entries add the amendment type, the reversal and
                                // ITC-reduction flags, and the declared IGST and cess, which
                                // default to 0 when null.
                                IMSTool.ExtractIMPGAFromJSon(dsResponse, dsIMS);
                                if (dsIMS.ImpgaInvs.Count > 0)
                                {
                                    if (DataSource.ImpgaInvs == null)
                                    {
                                        DataSource.ImpgaInvs = new ObservableCollection<IMSModel.IMPGADetail>();
                                    }
                                    foreach (var item in dsIMS.ImpgaInvs)
                                    {
                                        DataSource.ImpgaInvs.Add(new IMSModel.IMPGADetail
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            RTIN = item?.RTIN ?? "",
                                            ReferenceId = item?.ReferenceId ?? "",
                                            CheckSum = item?.CheckSum ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            ReferenceDate = item.ReferenceDate,
                                            PortCode = item?.PortCode ?? "",
                                            BoeNo = item?.BoeNo ?? "",
                                            BoeDate = item.BoeDate,
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SupplierRetPeriod = item?.SupplierRetPeriod ?? "",
                                            AmendType = item?.AmendType ?? "",
                                            IsReversal = item?.IsReversal ?? "",
                                            IsItcRedReq = item?.IsItcRedReq ?? "",
                                            DeclIgst = item?.DeclIgst ?? 0,
                                            DeclCess = item?.DeclCess ?? 0,

                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? ""
                                        });
                                    }
                                }
                                // Import entries from SEZ units add the SEZ GSTN reference id and
                                // the legal name to the import field set.
                                IMSTool.ExtractIMPGSezFromJSon(dsResponse, dsIMS);
                                if (dsIMS.ImpgSezInvs.Count > 0)
                                {
                                    if (DataSource.ImpgSezInvs == null)
                                    {
                                        DataSource.ImpgSezInvs = new ObservableCollection<IMSModel.IMPGSezDetail>();
                                    }
                                    foreach (var item in dsIMS.ImpgSezInvs)
                                    {
                                        DataSource.ImpgSezInvs.Add(new IMSModel.IMPGSezDetail
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            RTIN = item?.RTIN ?? "",
                                            ReferenceId = item?.ReferenceId ?? "",
                                            CheckSum = item?.CheckSum ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            ReferenceDate = item.ReferenceDate,
                                            PortCode = item?.PortCode ?? "",
                                            BoeNo = item?.BoeNo ?? "",
                                            BoeDate = item.BoeDate,
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SupplierRetPeriod = item?.SupplierRetPeriod ?? "",
                                            SezGstnRefId = item?.SezGstnRefId ?? "",
                                            LegalName = item?.LegalName ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? ""
                                        });
                                    }
                                }
                                // Amended SEZ import entries are copied with the same fields as
                                // the unamended SEZ entries.
                                IMSTool.ExtractIMPGSezaFromJSon(dsResponse, dsIMS);
                                if (dsIMS.ImpgSezaInvs.Count > 0)
                                {
                                    if (DataSource.ImpgSezaInvs == null)
                                    {
                                        DataSource.ImpgSezaInvs = new ObservableCollection<IMSModel.IMPGSezaDetail>();
                                    }
                                    foreach (var item in dsIMS.ImpgSezaInvs)
                                    {
                                        DataSource.ImpgSezaInvs.Add(new IMSModel.IMPGSezaDetail
                                        {
                                            ActionFlag = item?.ActionFlag ?? "",
                                            PrevActionFlag = item?.PrevActionFlag ?? "",
                                            RTIN = item?.RTIN ?? "",
                                            ReferenceId = item?.ReferenceId ?? "",
                                            CheckSum = item?.CheckSum ?? "",
                                            TaxableValue = item?.TaxableValue ?? 0,
                                            IGSTAmt = item?.IGSTAmt ?? 0,
                                            ImsId = DataSource.ImsId,
                                            InvCessAmt = item?.InvCessAmt ?? 0,
                                            ReferenceDate = item.ReferenceDate,
                                            PortCode = item?.PortCode ?? "",
                                            BoeNo = item?.BoeNo ?? "",
                                            BoeDate = item.BoeDate,
                                            ReasonOrRemark = item?.ReasonOrRemark ?? "",
                                            SupplierRetPeriod = item?.SupplierRetPeriod ?? "",
                                            SezGstnRefId = item?.SezGstnRefId ?? "",
                                            LegalName = item?.LegalName ?? "",
                                            IsPendingActionBlocked = item?.IsPendingActionBlocked ?? ""
                                        });
                                    }
                                }
                            }
                            else
                            {
                                // A failed part leaves its outcome text here and is skipped. A
                                // later failure overwrites this message, so only the last one is
                                // shown.
                                ProgressPanel.apiLastAction = txnRespFile.TxnOutcome;
                            }
                        }
                        // One save after all parts commits the rows appended from every part
                        // together. An exception partway through the loop jumps to the catch and
                        // skips this save, leaving the appended rows unsaved.
                        await DatabaseContext.SaveChangesAsync();
                    }
                }
                else
                {
                    // The outcome of the failed token-details call is shown, and no part is
                    // downloaded.
                    ProgressPanel.apiLastAction = txnRespFileDetails.TxnOutcome;
                }
            }
            catch (Exception Ex)
            {
                // Any exception from the steps above is logged through the progress panel, and the
                // method then goes on to clear the busy flag.
                Logger.DBError(Ex, ProgressPanel);
            }
            // Sits after the try/catch so the busy state ends on success, on a reported failure
            // and after a logged exception alike.
            InProgress = false;
        }

    }

}
