using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Downloads the Table 8A supplier-invoice details for the return from the portal, merges
        /// them into Table8ADetails, saves, then fills supplier trade names from the GSTIN master
        /// list. It never throws: on an exception it logs and returns a result with IsSuccess false
        /// and an empty TxnOutcome.
        /// </summary>
        public async Task<TxnRespWithObj<Core.Gstr9.Get8ADetails>> GetGstr9Table8ADetailsFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithObj<Core.Gstr9.Get8ADetails> allTxnResp = new TxnRespWithObj<Core.Gstr9.Get8ADetails>
            {
                IsSuccess = false,
                TxnOutcome = ""
            };
            try
            {
                ProgressPanel.progressText = "Requesting  Data...";
                // The portal is sent the short year form. For example, FY "2019-2020" becomes
                // "2019-20" because "-20" is replaced with "-". An empty file number asks for the
                // whole response in one call.
                var txnResp = await GSTR9API.Gstr9Get8ADetailsAsync(ApiSession, "Get 8A Details", GSTIN, FY.Replace("-20", "-"), "", LogUploadDownloadJson, "");
                if (txnResp.IsSuccess == true)
                {
                    if (txnResp.RespObj != null)
                    {
                        // The stored 8A record for this return is removed before the fresh data is
                        // extracted. The removal only reaches the database at SaveChangesAsync
                        // below, so an exception before that leaves the stored record in place.
                        var gstr9Records = DatabaseContext.dbGstr9Get8ADetails.Where(x => x.Gstr9Id == Gstr9ID).FirstOrDefault();
                        if (gstr9Records != null)
                        {
                            DatabaseContext.dbGstr9Get8ADetails.Remove(gstr9Records);

                            if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                                Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                            else
                            {
                                DataSource.DetailsOfSection8A = new ObservableCollection<Core.Gstr9.Get8ADetails>();
                                Table8ADetails = new Core.Gstr9.Get8ADetails();
                                Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                                // A newly created 8A entry is numbered as document 1.
                                Table8ADetails.DocumentId = 1;
                                DataSource.DetailsOfSection8A.Add(Table8ADetails);
                            }
                        }


                        // Extraction fills Table8ADetails in place, so the RespObj returned to the
                        // caller is the same object the screen's DataSource holds.
                        GSTR9Tools.ExtractGet8ADetailFromJSon(txnResp.RespObj, Table8ADetails);
                        allTxnResp.IsSuccess = true;
                        allTxnResp.RespObj = Table8ADetails;
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                    else if (txnResp.TotalNoOfJsonFiles > 0)
                    {
                        // When the first reply carries no object but reports a file count, the
                        // data is split across numbered JSON files.
                        var gstr9Rec = DatabaseContext.dbGstr9Get8ADetails.Where(x => x.Gstr9Id == Gstr9ID).FirstOrDefault();
                        if (gstr9Rec != null)
                        {
                            DatabaseContext.dbGstr9Get8ADetails.Remove(gstr9Rec);

                            if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                                Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                            else
                            {
                                DataSource.DetailsOfSection8A = new ObservableCollection<Core.Gstr9.Get8ADetails>();
                                Table8ADetails = new Core.Gstr9.Get8ADetails();
                                Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                                Table8ADetails.DocumentId = 1;
                                DataSource.DetailsOfSection8A.Add(Table8ADetails);
                                // Files are requested one by one, numbered 1 to
                                // TotalNoOfJsonFiles, and each one is merged into the same
                                // Table8ADetails. A file that fails or comes back empty is skipped
                                // and does not stop the loop. One good file is enough to mark the
                                // whole call successful.
                                for (int i = 1; i <= txnResp.TotalNoOfJsonFiles; i++)
                                {
                                    ProgressPanel.progressText = string.Format("Requesting  Data for Json file {0}...", i);
                                    var txnResp2 = await GSTR9API.Gstr9Get8ADetailsAsync(ApiSession, "Get 8A Details", GSTIN, FY.Replace("-20", "-"), i.ToString(), LogUploadDownloadJson, "");
                                    if (txnResp2.IsSuccess == true)
                                    {
                                        if (txnResp2.RespObj != null)
                                        {
                                            GSTR9Tools.ExtractGet8ADetailFromJSon(txnResp2.RespObj, Table8ADetails);
                                            allTxnResp.IsSuccess = true;
                                            allTxnResp.RespObj = Table8ADetails;
                                            allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // This commits the removal queued above together with any other tracked
                    // changes in DatabaseContext. It runs whenever the first call succeeded, even
                    // if nothing was extracted.
                    await DatabaseContext.SaveChangesAsync();

                    {
                        // Table8ADetails is picked again here so the name fill below always works
                        // on the first entry of the DataSource. If there is none, an empty entry
                        // is created. Unlike the entries created above, this one gets no
                        // DocumentId.
                        if (DataSource.DetailsOfSection8A != null && DataSource.DetailsOfSection8A.Count > 0)
                            Table8ADetails = DataSource.DetailsOfSection8A.FirstOrDefault();
                        else
                        {
                            DataSource.DetailsOfSection8A = new ObservableCollection<Core.Gstr9.Get8ADetails>();
                            Table8ADetails = new Core.Gstr9.Get8ADetails();
                            Table8ADetails.Gstr9Id = DataSource.Gstr9Id;
                            DataSource.DetailsOfSection8A.Add(Table8ADetails);
                        }

                        if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.B2B)
                            {
                                // Only rows with a positive Id get a trade name. Rows with Id 0 or
                                // less are left as they are.
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        // The master lookup is scoped to the current taxpayer
                                        // client and matches on the trimmed supplier GSTIN, with
                                        // one query per row. The trade name is preferred and the
                                        // legal name is the fallback. When no master row matches,
                                        // the existing SupplierGstinTradeName is kept.
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }

                        // This uses the same trade-name fill as B2B, applied to the amended
                        // invoices.
                        if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.B2BA)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }

                        // This uses the same trade-name fill, applied to the credit/debit notes.
                        if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.CDN)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }

                        // This uses the same trade-name fill, applied to the amended credit/debit
                        // notes.
                        if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                        {
                            foreach (var sec in Table8ADetails.CDNA)
                            {
                                if (sec.Id > 0)
                                {
                                    if (SearchTaxPayerDBContext != null && !string.IsNullOrEmpty(sec.SupplierGstin))
                                    {
                                        var recMaster = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == sec.SupplierGstin.Trim()).FirstOrDefault();
                                        if (recMaster != null)
                                        {
                                            if (!string.IsNullOrEmpty(recMaster?.TraderName ?? ""))
                                                sec.SupplierGstinTradeName = (recMaster?.TraderName ?? "");
                                            else
                                                sec.SupplierGstinTradeName = (recMaster?.LegalName ?? "");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When the first call fails, the portal's own outcome text is passed back and
                    // nothing is removed or saved.
                    allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return allTxnResp;
        }

        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The acknowledgement number is the only sign of filing checked here. Without it,
                // no message is raised.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                string msg = string.Format("Dear {0} ({1}) , Your GSTR-9 for F.Y. {2} has been filed on {3} with ARN {4} ", TaxPayerName, GSTIN, FY, ReturnDate, ReturnAckNo);

                CiEntitySendWhatsAppMsgEventArgs args = new CiEntitySendWhatsAppMsgEventArgs();
                // The empty attachment means only the text is sent.
                args.base64data = "";
                args.WhatsAppMsgText = msg;
                // If no handler is attached to SendWhatsApp, nothing is sent and no error is
                // shown.
                SendWhatsApp?.Invoke(sender, args);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void btnValidateTable17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool noError = true;

                if (DataSource.Table17_HsnOutSupplySummary != null && DataSource.Table17_HsnOutSupplySummary.Count > 0)
                {
                    foreach (var rec in DataSource.Table17_HsnOutSupplySummary)
                    {
                        // Errors are cleared on every row before any check runs, so messages from
                        // an earlier validation do not pile up. Each check below appends its text,
                        // joined by ", ", and marks the row with ErrorCode "Error".
                        rec.ErrorCode = "";
                        rec.ErrorMessage = "";
                    }

                    foreach (var item in DataSource.Table17_HsnOutSupplySummary)
                    {
                        if (string.IsNullOrEmpty(item.IsConcesstional))
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Flag to Identify Concession (Y/N) is not provided.";
                            else
                                item.ErrorMessage += ", Flag to Identify Concession (Y/N) is not provided.";
                        }
                        // HSN length is measured after trimming, and 4 to 8 characters pass. Only
                        // the length is tested here, not turnover or whether the characters are
                        // digits.
                        if (string.IsNullOrEmpty(item.HsnSac))
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "HSN not provided.";
                            else
                                item.ErrorMessage += ", HSN not provided.";
                        }
                        else if (item.HsnSac.Trim().Length < 4)
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                            else
                                item.ErrorMessage += ", Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                        }
                        else if (item.HsnSac.Trim().Length > 8)
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Invalid HSN. HSN can not be more than 8 digit.";
                            else
                                item.ErrorMessage += ", Invalid HSN. HSN can not be more than 8 digit.";
                        }

                        if (!string.IsNullOrEmpty(item.HsnSac) && !string.IsNullOrEmpty(item.UnitOfMeasure))
                        {
                            // The match includes the row itself, which is why the count must
                            // exceed 1. Every row in a duplicate group gets flagged, not just the
                            // later ones. Rate and the concession flag must also be equal, and two
                            // null rates count as equal.
                            var Table17_DuplicateList = DataSource.Table17_HsnOutSupplySummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == item.HsnSac.Trim()
                                    && x.Rate == item.Rate && (x.UnitOfMeasure ?? "").Trim() == item.UnitOfMeasure.Trim() && x.IsConcesstional == item.IsConcesstional).ToList();
                            if (Table17_DuplicateList != null && Table17_DuplicateList.Count() > 1)
                            {
                                noError = false;
                                item.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(item.ErrorMessage))
                                    item.ErrorMessage = "Duplicate Entry found for Combination of HSN + UQC + Rate";
                                else
                                    item.ErrorMessage += ", Duplicate Entry found for Combination of HSN + UQC + Rate";
                            }
                        }

                        // HSN codes starting with "99" are treated as services. The prefix test
                        // uses the untrimmed value, so a leading space makes a service code count
                        // as goods.
                        if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && item.Quantity != null)
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Quantity must not be provided for Service HSN.";
                            else
                                item.ErrorMessage += ", Quantity must not be provided for Service HSN.";
                        }
                        // For goods, a null quantity is treated as 0 and fails this check.
                        // Negative quantities are not caught here.
                        if (!string.IsNullOrEmpty(item.HsnSac) && !item.HsnSac.StartsWith("99") && (item.Quantity ?? 0) == 0)
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                            else
                                item.ErrorMessage += ", Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                        }

                        // Expected tax is the taxable value times the rate, compared with the sum
                        // of IGST, CGST and SGST, where nulls count as 0. For example, 1000 at
                        // rate 18 gives 180. Stated tax of 175 differs by 5 and passes, while 169
                        // differs by 11 and is flagged. Cess is not part of the sum.
                        double Tax = Math.Round((item.TaxableValue ?? 0) * ((item.Rate ?? 0) / 100.0), 2);
                        double tax = Math.Round((item.Igst ?? 0) + (item.Cgst ?? 0) + (item.Sgst ?? 0), 2);

                        var Difference = Tax - tax;
                        if (Difference < 0)
                            Difference = -Difference;

                        // The tolerance is in rupees and the comparison is strict, so a difference
                        // of exactly 10 passes.
                        var MaxError = 10;
                        if (Difference > MaxError)
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = string.Format("Difference between Taxable Value * Rate and Total Tax  > {0} Rs.", MaxError);
                            else
                                item.ErrorMessage += string.Format(", Difference between Taxable Value * Rate and Total Tax  > {0} Rs.", MaxError);
                        }

                        // Services must leave UQC blank and goods must supply it. Because of the
                        // else, a row fails at most one of these two checks.
                        if (!string.IsNullOrEmpty(item.HsnSac) && item.HsnSac.StartsWith("99") && !string.IsNullOrEmpty(item.UnitOfMeasure))//Not Null 
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                            else
                                item.ErrorMessage += ", UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                        }
                        else if (!string.IsNullOrEmpty(item.HsnSac) && !item.HsnSac.StartsWith("99") && string.IsNullOrEmpty(item.UnitOfMeasure))//Null or Empty
                        {
                            noError = false;
                            item.ErrorCode = "Error";
                            if (string.IsNullOrEmpty(item.ErrorMessage))
                                item.ErrorMessage = "UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN";
                            else
                                item.ErrorMessage += ", UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN.";
                        }
                    }
                    // This result message only appears when the table has rows. An empty or null
                    // table gives no message at all.
                    if (noError == true)
                        MessageBox.Show("Data Validated Successfully. No Error found.");
                    else
                        MessageBox.Show("Error found in few records marks with color.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
