/*
 * Fetches GSTR-2 auto-filled data from the GST portal through download tokens, and recalculates
 * tax columns after edits in the e-commerce grid. LoadTokenDetailsData reads token records from
 * the last two days for the taxpayer and filing period into the sfTokenDetail grid.
 * DownloadDataFromToten runs from a button whose DataContext is one of those token records. It
 * first saves the current return, then asks the API for the file URLs behind the token. Each file
 * is downloaded, unpacked under LargeFile\<GSTIN>, decrypted and parsed, and its B2B, credit/debit
 * and e-commerce rows are copied into DataSource before one final save. Both async methods drive
 * the shared InProgress flag and the ProgressPanel text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// If B2B/B2BA/CDN/CDNA data for Filling Period and GSTIN pair has ever been downloaded or uploaded
        /// using tool then Download Token will be found and that will be used.
        /// 
        /// If no token is available then tax payer will be asked to first upload data using GST portal. 
        /// </summary>
        public async Task LoadTokenDetailsData()
        {
            // The whole body is guarded, so any failure, including a database error, goes to the
            // catch and the busy flag is still cleared afterwards.
            try
            {
                // Tokens are loaded only for a specific month (Month "00" is excluded) and only in
                // the "Auto Filled Data" view; otherwise the only effect is InProgress being
                // cleared at the end.
                if (Month != "00"
                    && ViewMode == "Auto Filled Data")
                {
                    // Load shows errors, sometimes Database and Fillings is null here, this code will prevent that
                    if (DatabaseReturnStatusContext is null
                    || string.IsNullOrEmpty(FilingPeriod)
                    || string.IsNullOrEmpty(ViewMode))
                    {
                        // Returning here skips the load entirely; InProgress has not been set yet,
                        // so nothing needs resetting.
                        return;
                    }
                    Logger.Debug("Entered LoadTokenDetailsData");

                    // Marks the control busy before the query; the reset after the catch ends both
                    // the success and the failure paths idle.
                    this.InProgress = true;
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                    // The source is reset first, so if the query yields nothing the grid gets an
                    // empty collection rather than the previous token list.
                    DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();
                    // Only tokens from the last 48 hours are shown. For example, at 15:00 a token
                    // stamped at 14:59 two days earlier is excluded, while one stamped at 15:01 is
                    // kept.
                    DateTime FromDate = DateTime.Now.AddDays(-2);
                    // Matches on taxpayer id, the current filing period, form "GSTR2" and the date
                    // cutoff; the results are materialized so the grid binds to an in-memory
                    // collection.
                    List<DownloadTokenDetailModel>? downloadtokenDetails = await DatabaseReturnStatusContext.dbDownloadTokenDetail
                        .Where(s => s.ClientId == TaxPayerID
                            && s.FilingPeriod == this.FilingPeriod
                            && s.FormName == "GSTR2"
                            && s.TokenDate >= FromDate)
                        .ToListAsync();
                    if (downloadtokenDetails != null)
                    {
                        DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>(downloadtokenDetails);
                    }
                    // Clearing ItemsSource before assigning the new collection makes the grid drop
                    // its old binding and rebuild its rows from the new source.
                    sfTokenDetail.ItemsSource = null;
                    sfTokenDetail.ItemsSource = DataSourceTokenDetails;
                    // Clears any progress message left over from an earlier operation.
                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited LoadTokenDetailsData");
                }
            }
            catch (Exception ex)
            {
                // The exception is handed to Logger.DBError together with ProgressPanel.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs on every path that reaches it, including the skipped-view case.
            this.InProgress = false;
        }

        /// <summary>
        /// This method will download data from Gstn portal
        /// </summary>
        /// 
        /// <remarks>
        /// This code should be matched with the code in GenerateGSTR2CTL
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void DownloadDataFromToten(object sender, RoutedEventArgs e)
        {
            // Any exception from saving, the API calls, file handling or decryption lands in the
            // catch below. Rows already appended to DataSource before such a failure stay in
            // memory without the final save.
            try
            {

                // Get DownloadTokenFromTokanNo
                DownloadTokenDetailModel downloadTokenDetailModel = (sender as Button).DataContext as DownloadTokenDetailModel;
                // The token record is the DataContext of the clicked button, so each row's button
                // downloads data for its own token number.
                string tokenNo = downloadTokenDetailModel.TokenNo;
                // Cleared so that any outcome shown afterwards belongs to this run only.
                ProgressPanel.apiLastAction = "";

                //First save the data
                await SaveGSTR2Data();

                //Progress Text Update
                this.InProgress = true;
                // SaveGSTR2Data has already been awaited before InProgress is set, so that save
                // completes before any download starts or any rows are appended.
                ProgressPanel.progressText = "Checking Token Status from GSTN...";
                // The short await lets the dispatcher render the progress text before the network
                // calls begin.
                await Task.Delay(20);

                // Get the file Details from Token and loop it
                var txnRespFileDetails = await SharedAPI.GetAllFileDetailsFromToken(GstSession, GSTIN, FilingPeriod, tokenNo, LogUploadDownloadJson);

                // A failed token lookup skips all downloads and reports the API outcome in the
                // else branch.
                if (txnRespFileDetails.IsSuccess)
                {
                    // InProgress is cleared here because this return leaves the method before the
                    // reset at its end.
                    if (txnRespFileDetails.RespObj is null)
                    {
                        this.InProgress = false;
                        return;
                    }

                    // One Gstr2 container is stamped with the current period, GSTIN, view mode and
                    // taxpayer. It is created once, before the loop, and reused for every
                    // downloaded file.
                    var dsGetGstr2 = new Gstr2();
                    dsGetGstr2.FilingPeriod = this.FilingPeriod;
                    dsGetGstr2.GSTIN = this.GSTIN;
                    dsGetGstr2.ViewMode = this.ViewMode;
                    dsGetGstr2.ClientId = TaxPayerID;

                    // Each entry in urls is one file part of the token's data; the parts are
                    // fetched and processed one at a time, in order.
                    foreach (FileDetailResponse.FileDetail fileDtl in txnRespFileDetails.RespObj.urls)
                    {
                        // A failed download does not stop the loop; its outcome is recorded and
                        // the next part is tried.
                        var txnRespFile = await AspAPI.DownloadGstrLargeFile(GstSession, fileDtl, this.LogUploadDownloadJson, "");
                        if (txnRespFile.IsSuccess)
                        {
                            string DownloadedURL = fileDtl.ul;
                            // Splitting the URL on '/' gives the scheme, an empty entry, the host
                            // and then the path segments, so index 5 is the third path segment.
                            // The text after '?' is dropped, leaving the archive's file name.
                            string ExtractZipFileName = DownloadedURL.Split('/')[5].Split('?')[0];
                            // The extracted JSON is looked up by the archive's name with "tar.gz"
                            // replaced by "json"; for example, "part1.tar.gz" becomes
                            // "part1.json".
                            string ExtractFileName = DownloadedURL.Split('/')[5].Split('?')[0].Replace("tar.gz", "json");

                            // These folders are under the application base directory, where
                            // extraction below reads from.
                            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile")))
                            {
                                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile"));
                            }
                            // The GSTIN subfolder is created on demand, so downloaded files of
                            // different GSTINs stay apart.
                            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN)))
                            {
                                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN));
                            }
                            // WriteAllBytes overwrites an existing file of the same name, so a
                            // repeated download replaces the earlier archive.
                            File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LargeFile", GSTIN, ExtractZipFileName), txnRespFile.RespObj);

                            // Waits two seconds after writing the archive before extraction
                            // starts.
                            await Task.Delay(2000);
                            // Points to the same GSTIN folder created above, built with backslash
                            // separators.
                            string MainLargeFilePath = $"{AppDomain.CurrentDomain.BaseDirectory}\\LargeFile\\{GSTIN}";
                            // GetFiles, with the exact file name as its pattern, finds the archive
                            // just written; [0] throws if it is missing, and the outer catch
                            // handles that. Extraction writes into the same folder.
                            Tar.ExtractTarGz($"{Directory.GetFiles(MainLargeFilePath, ExtractZipFileName)[0]}", MainLargeFilePath);
                            // The extracted JSON is searched for anywhere under the folder. All
                            // double-quote characters are stripped from its text, and the rest is
                            // AES-decrypted with the ek key from the file-details response. The
                            // result is then deserialized into Gstr2Json with the shared API
                            // settings.
                            Gstr2Json Json = JsonConvert.DeserializeObject<Gstr2Json>(TPCrypto.AesDecryptData(File.ReadAllText(Directory.GetFiles(MainLargeFilePath, ExtractFileName, SearchOption.AllDirectories)[0]).Replace("\"", ""), txnRespFileDetails.RespObj.ek), APITools.jsonSettings)!;

                            // The three extractors fill the B2B, credit/debit and e-commerce
                            // collections of the shared container from the parsed JSON.
                            GSTR2Tools.ExtractB2BFromJSon(Json, dsGetGstr2);
                            GSTR2Tools.ExtractCDNFromJSon(Json, dsGetGstr2);
                            GSTR2Tools.ExtractECOMFromJSon(Json, dsGetGstr2);

                            // Each parsed B2B row is copied field by field into a new object, so
                            // the added row carries this return's Gstr2Id, upload flag "U" and the
                            // "Auto Filled Data" view mode. Amounts written with "?? 0" become 0
                            // when null.
                            if (dsGetGstr2.B2BInvs.Count > 0)
                            {
                                // The target collection may be null when the return has no rows of
                                // this kind yet, so it is created on first use.
                                if (DataSource.B2BInvs == null)
                                {
                                    DataSource.B2BInvs = new ObservableCollection<Gstr2.B2BInv>();
                                }
                                foreach (var dr in dsGetGstr2.B2BInvs)
                                {
                                    var obj = new Gstr2.B2BInv();
                                    obj.ActionFlag = dr.ActionFlag;
                                    obj.AmendmentType = dr.AmendmentType;
                                    obj.CGSTAmt = dr?.CGSTAmt ?? 0;
                                    obj.CheckSum = dr.CheckSum;
                                    obj.CounterPartyFilingStatus = dr.CounterPartyFilingStatus;
                                    obj.CounterPartyFlag = dr.CounterPartyFlag;
                                    obj.CTIN = dr.CTIN;
                                    obj.CTINTradeName = dr.CTINTradeName;
                                    // "U" marks a row as downloaded from the portal. The
                                    // e-commerce cell-edit handler leaves this flag alone, and it
                                    // copies action flags only to rows whose flag is empty.
                                    obj.ctlUploadFlag = "U";
                                    obj.DateOfCancellationOfSupplier = dr.DateOfCancellationOfSupplier;
                                    obj.DateOfFilingGstr1Or5OfSupplier = dr.DateOfFilingGstr1Or5OfSupplier;
                                    obj.DifferentialPercentage = dr?.DifferentialPercentage ?? 0;
                                    obj.FilingPeriod = dr?.FilingPeriod;
                                    obj.FilingPeriodOfGstr1Or5OfSupplier = dr.FilingPeriodOfGstr1Or5OfSupplier;
                                    obj.Flag = dr.Flag;
                                    // Links the new row to the return currently loaded in
                                    // DataSource rather than to any id in the downloaded data.
                                    obj.Gstr2Id = DataSource.Gstr2Id;
                                    obj.Gstr3BFilingStatus = dr.Gstr3BFilingStatus;
                                    obj.IGSTAmt = dr?.IGSTAmt ?? 0;
                                    obj.InvCessAmt = dr?.InvCessAmt ?? 0;
                                    obj.InvoiceDate = dr.InvoiceDate;
                                    obj.InvoiceNum = dr.InvoiceNum;
                                    obj.InvoiceType = dr.InvoiceType;
                                    obj.InvoiceValue = dr?.InvoiceValue ?? 0;
                                    obj.ITCEligibilityType = dr.ITCEligibilityType;
                                    obj.LineNo = dr.LineNo;
                                    obj.OriginalPeriod = dr.OriginalPeriod;
                                    obj.POS = dr.POS;
                                    obj.Rate = dr?.Rate ?? 0;
                                    obj.ReconcilationFlag = dr.ReconcilationFlag;
                                    obj.ReturnPeriodInWhichOriginalInvoiceIsVisible = dr.ReturnPeriodInWhichOriginalInvoiceIsVisible;
                                    obj.ReverseCharge = dr.ReverseCharge;
                                    obj.SGSTAmt = dr?.SGSTAmt ?? 0;
                                    obj.TaxableValue = dr?.TaxableValue ?? 0;
                                    obj.TotalITCAvailableCess = dr?.TotalITCAvailableCess ?? 0;
                                    obj.TotalITCAvailableCGST = dr?.TotalITCAvailableCGST ?? 0;
                                    obj.TotalITCAvailableIGST = dr?.TotalITCAvailableIGST ?? 0;
                                    obj.TotalITCAvailableSGST = dr?.TotalITCAvailableSGST ?? 0;
                                    obj.UploadedBy = dr.UploadedBy;
                                    obj.ViewMode = "Auto Filled Data";
                                    DataSource.B2BInvs.Add(obj);
                                }
                            }

                            // Credit and debit notes are copied the same way, adding note number,
                            // date, type, value, delink flag and reason. CGSTAmt is copied as it
                            // stands, while most other amounts fall back to 0.
                            if (dsGetGstr2.CreditDebits.Count > 0)
                            {
                                if (DataSource.CreditDebits == null)
                                {
                                    DataSource.CreditDebits = new ObservableCollection<Gstr2.CreditDebit>();
                                }
                                foreach (var dr in dsGetGstr2.CreditDebits)
                                {
                                    var obj = new Gstr2.CreditDebit();
                                    obj.ActionFlag = dr.ActionFlag;
                                    obj.AmendmentType = dr.AmendmentType;
                                    obj.CDNApplicableTo = dr.CDNApplicableTo;
                                    obj.CGSTAmt = dr.CGSTAmt;
                                    obj.CheckSum = dr.CheckSum;
                                    obj.CounterPartyFilingStatus = dr.CounterPartyFilingStatus;
                                    obj.CounterPartyFlag = dr.CounterPartyFlag;
                                    obj.CTIN = dr.CTIN;
                                    obj.CTINTradeName = dr.CTINTradeName;
                                    obj.ctlUploadFlag = "U";
                                    obj.DateOfCancellationOfSupplier = dr.DateOfCancellationOfSupplier;
                                    obj.DateOfFilingGstr1Or5OfSupplier = dr.DateOfFilingGstr1Or5OfSupplier;
                                    obj.DelinkFlag = dr.DelinkFlag;
                                    obj.DifferentialPercentage = dr?.DifferentialPercentage ?? 0;
                                    obj.FilingPeriod = dr.FilingPeriod;
                                    obj.FilingPeriodOfGstr1Or5OfSupplier = dr.FilingPeriodOfGstr1Or5OfSupplier;
                                    obj.Flag = dr.Flag;
                                    obj.Gstr2Id = DataSource.Gstr2Id;
                                    obj.Gstr3BFilingStatus = dr.Gstr3BFilingStatus;
                                    obj.IGSTAmt = dr?.IGSTAmt ?? 0;
                                    obj.InvCessAmt = dr?.InvCessAmt ?? 0;
                                    obj.InvoiceDate = dr.InvoiceDate;
                                    obj.InvoiceNum = dr.InvoiceNum;
                                    obj.InvoiceType = dr.InvoiceType;
                                    obj.ITCEligibilityType = dr.ITCEligibilityType;
                                    obj.LineNo = dr.LineNo;
                                    obj.NoteDate = dr.NoteDate;
                                    obj.NoteNum = dr.NoteNum;
                                    obj.NoteType = dr.NoteType;
                                    obj.NoteValue = dr?.NoteValue ?? 0;
                                    obj.OriginalPeriod = dr.OriginalPeriod;
                                    obj.PlaceOfSupply = dr.PlaceOfSupply;
                                    obj.PreGSTRegime = dr.PreGSTRegime;
                                    obj.Rate = dr?.Rate ?? 0;
                                    obj.Reason = dr.Reason;
                                    obj.ReconcilationFlag = dr.ReconcilationFlag;
                                    obj.ReturnPeriodInWhichOriginalInvoiceIsVisible = dr.ReturnPeriodInWhichOriginalInvoiceIsVisible;
                                    obj.ReverseCharge = dr.ReverseCharge;
                                    obj.SGSTAmt = dr?.SGSTAmt ?? 0;
                                    obj.TaxableValue = dr?.TaxableValue ?? 0;
                                    obj.TotalITCAvailableCess = dr?.TotalITCAvailableCess ?? 0;
                                    obj.TotalITCAvailableCGST = dr?.TotalITCAvailableCGST ?? 0;
                                    obj.TotalITCAvailableIGST = dr?.TotalITCAvailableIGST ?? 0;
                                    obj.TotalITCAvailableSGST = dr?.TotalITCAvailableSGST ?? 0;
                                    obj.UploadedBy = dr.UploadedBy;
                                    obj.ViewMode = "Auto Filled Data";
                                    DataSource.CreditDebits.Add(obj);
                                }
                            }

                            // E-commerce rows follow the same pattern but carry no ITC totals, ITC
                            // eligibility or differential percentage.
                            if (dsGetGstr2.EcomInvs.Count > 0)
                            {
                                if (DataSource.EcomInvs == null)
                                {
                                    DataSource.EcomInvs = new ObservableCollection<Gstr2.EcomDetails>();
                                }

                                foreach (var dr in dsGetGstr2.EcomInvs)
                                {
                                    var obj = new Gstr2.EcomDetails();
                                    obj.ActionFlag = dr.ActionFlag;
                                    obj.AmendmentType = dr.AmendmentType;
                                    obj.CGSTAmt = dr?.CGSTAmt ?? 0;
                                    obj.CheckSum = dr.CheckSum;
                                    obj.CounterPartyFilingStatus = dr.CounterPartyFilingStatus;
                                    obj.CounterPartyFlag = dr.CounterPartyFlag;
                                    obj.CTIN = dr.CTIN;
                                    obj.CTINTradeName = dr.CTINTradeName;
                                    obj.ctlUploadFlag = "U";
                                    obj.DateOfCancellationOfSupplier = dr.DateOfCancellationOfSupplier;
                                    obj.DateOfFilingGstr1Or5OfSupplier = dr.DateOfFilingGstr1Or5OfSupplier;
                                    obj.FilingPeriod = dr?.FilingPeriod;
                                    obj.FilingPeriodOfGstr1Or5OfSupplier = dr.FilingPeriodOfGstr1Or5OfSupplier;
                                    obj.Flag = dr.Flag;
                                    obj.Gstr2Id = DataSource.Gstr2Id;
                                    obj.Gstr3BFilingStatus = dr.Gstr3BFilingStatus;
                                    obj.IGSTAmt = dr?.IGSTAmt ?? 0;
                                    obj.InvCessAmt = dr?.InvCessAmt ?? 0;
                                    obj.InvoiceDate = dr.InvoiceDate;
                                    obj.InvoiceNum = dr.InvoiceNum;
                                    obj.InvoiceType = dr.InvoiceType;
                                    obj.InvoiceValue = dr?.InvoiceValue ?? 0;
                                    obj.LineNo = dr.LineNo;
                                    obj.OriginalPeriod = dr.OriginalPeriod;
                                    obj.POS = dr.POS;
                                    obj.Rate = dr?.Rate ?? 0;
                                    obj.ReconcilationFlag = dr.ReconcilationFlag;
                                    obj.ReturnPeriodInWhichOriginalInvoiceIsVisible = dr.ReturnPeriodInWhichOriginalInvoiceIsVisible;
                                    obj.ReverseCharge = dr.ReverseCharge;
                                    obj.SGSTAmt = dr?.SGSTAmt ?? 0;
                                    obj.TaxableValue = dr?.TaxableValue ?? 0;
                                    obj.UploadedBy = dr.UploadedBy;
                                    obj.ViewMode = "Auto Filled Data";
                                    DataSource.EcomInvs.Add(obj);
                                }
                            }
                        }
                        else
                        {
                            // Each failure overwrites apiLastAction, so only the latest failed
                            // part's outcome stays visible.
                            ProgressPanel.apiLastAction = txnRespFile.TxnOutcome;
                        }
                    }
                    // One save on DatabaseContext runs after all parts have been processed, even
                    // when some of them failed.
                    await DatabaseContext.SaveChangesAsync();

                }
                else
                {
                    // A failure of the token lookup itself is reported through the progress panel,
                    // and nothing is downloaded.
                    ProgressPanel.apiLastAction = txnRespFileDetails.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Cleared after the catch, so the control leaves the busy state both on success and
            // after a logged error.
            this.InProgress = false;
        }

        /// <summary>
        /// Opens the PDF named "Generate GSTR-2A Json From Tally.pdf" in the application base
        /// directory by passing its path to explorer.exe. A failure to start the process is only
        /// logged.
        /// </summary>
        private void btnHowToGenerateGstr2AJsonFromTally_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("explorer.exe", AppDomain.CurrentDomain.BaseDirectory + "Generate GSTR-2A Json From Tally.pdf");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs when editing of a cell in the e-commerce grid ends, and updates the edited row
        /// according to which column was edited. Several branches can apply to one edit; for
        /// example, a CTIN edit both refreshes the trade name and recalculates tax.
        /// </summary>
        private void CurrentCellEndEditECOMEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // A cell-edit handler for the e-commerce grid. It recalculates dependent columns
                // from the row's current values. Any exception is swallowed by the catch at the
                // end.
                var dataGrid = (sender as SfDataGrid);
                Gstr2.EcomDetails? obj = null;
                // The row is taken from the edited cell, so it does not depend on the selection.
                obj = dataGrid.CurrentCellInfo.RowData as Gstr2.EcomDetails;

                // If there is no current row, or it is of another type, there is nothing to
                // update.
                if (obj is null)
                {
                    return;
                }
                // An edited row that did not come from the portal ("U") gets an empty upload flag.
                if ((obj?.ctlUploadFlag ?? "") != "U")
                {
                    obj.ctlUploadFlag = "";
                    // The B2B tab header's text colour is also set back to black.
                    this.tabB2B.Foreground = Brushes.Black;
                }

                // These values are read once, after the edit has been committed, and later
                // branches do not re-read them; the trade name set below does not change them.
                var CTIN = obj?.CTIN ?? "";
                var checkSum = obj?.CheckSum ?? "";
                var ActionFlag = obj?.ActionFlag ?? "";
                var InvNo = obj?.InvoiceNum ?? "";
                var pos = obj?.POS;
                var Rate = obj?.Rate ?? 0;
                var TaxbleValue = obj?.TaxableValue ?? 0;
                var invCessAmt = obj?.InvCessAmt ?? 0;
                // Supplier names are looked up in the taxpayer search context.
                var tdbc = SearchTaxPayerDBContext;

                if (dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // The supplier is looked up in this taxpayer's GSTIN master list. The trade
                    // name is preferred, and the legal name is used when the trade name is empty;
                    // if no entry matches, the existing name is kept.
                    GSTINMasterList gstinMaster = tdbc.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == CTIN).FirstOrDefault();
                    if (gstinMaster is not null)
                    {
                        if (!string.IsNullOrEmpty(gstinMaster.TraderName))
                        {
                            obj.CTINTradeName = gstinMaster?.TraderName ?? "";
                        }
                        else
                        {
                            obj.CTINTradeName = gstinMaster?.LegalName ?? "";
                        }
                    }

                }
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // An empty checksum marks a row that did not come from the portal. The action
                    // is rejected and cleared, and the handler returns, so tax recalculation is
                    // skipped.
                    if (string.IsNullOrEmpty(checkSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        obj.ActionFlag = "";
                        return;
                    }
                    var ListGstr2 = new List<Gstr2.EcomDetails>();
                    // The chosen action is copied to every line of the same supplier and invoice
                    // whose upload flag is null or empty.
                    ListGstr2 = DataSource.EcomInvs.Where(x => x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList().ToList();
                    for (int i = 0; i < ListGstr2.Count; i++)
                    {
                        ListGstr2[i].ActionFlag = ActionFlag;
                    }
                }
                // Editing any tax amount only rebuilds TotalAmount as taxable value plus IGST,
                // CGST, SGST and cess; for example, 1000 + 0 + 90 + 90 + 10 gives 1190. The three
                // tax amounts are read fresh here, while the taxable value and cess come from the
                // earlier snapshot.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var IGSTAmt = obj?.IGSTAmt ?? 0;
                    var CGSTAmt = obj?.CGSTAmt ?? 0;
                    var SGSTAmt = obj?.SGSTAmt ?? 0;

                    // The value is set through the grid view's item properties under the property
                    // name "TotalAmount".
                    dataGrid.View.GetItemProperties().SetValue(obj, TaxbleValue + IGSTAmt + CGSTAmt + SGSTAmt + invCessAmt, "TotalAmount");
                }
                // this.GSTIN needs at least two characters; a shorter value makes Substring throw,
                // and the empty catch then ends the handler silently.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // The first two characters of a GSTIN are the state code. When they differ the
                    // supply is inter-state and all tax goes to IGST; otherwise it is split
                    // equally between CGST and SGST. A CTIN shorter than two characters gives
                    // null, so it takes IGST.
                    if (this.GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // Inter-state example: a taxable value of 1000 at rate 18 gives IGST of
                        // round(1000 × 0.18, 2) = 180, clears CGST and SGST to null, and gives a
                        // total of 1180 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(obj, Math.Round(TaxbleValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(obj, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(obj, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(obj, TaxbleValue + Math.Round(TaxbleValue * (Rate / 100), 2) + invCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Intra-state example: a taxable value of 1000 at rate 18 gives CGST and
                        // SGST of 90 each and clears IGST. Each half is rounded separately before
                        // the total of 1180 plus cess is formed.
                        dataGrid.View.GetItemProperties().SetValue(obj, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(obj, Math.Round(TaxbleValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(obj, Math.Round(TaxbleValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(obj, TaxbleValue + Math.Round((TaxbleValue * (Rate / 100) * 0.5), 2) + Math.Round((TaxbleValue * (Rate / 100) * 0.5), 2) + invCessAmt, "TotalAmount");
                    }
                }
            }
            catch
            {
            }
        }
    }
}
