/*
 * These handlers, part of the GSTR7Upload partial class, fill in counterparty names, error
 * messages and verification flags for the rows in DataSource.Tds and DataSource.Tdsa.
 * LoadNameFromMaster reads only the local GSTIN master table through SearchTaxPayerDBContext. The
 * two button handlers call SearchTaxpayer once for each row that has a GSTIN, then insert or
 * update that taxpayer's master record, so later master lookups can find the name. Validate also
 * sets GSTINValidationFlag (0 while checking, 1 on success, 2 on failure), while Get Name leaves
 * flags alone. The WhatsApp handler builds a filing notice from the return details and raises the
 * SendWhatsApp event.
 */
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.Data.Entity;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Controls.Shared;
using System.Data;
using static EvviTo.Core.Shared;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Contexts;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        /// <summary>
        /// Builds the notice text and hands it to SendWhatsApp subscribers; the message is not sent
        /// from here.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e) //Custom code for SendWhatsApp Button in UC Only
        {
            try
            {
                // Month "00" is the All entry, and the message needs a single month, so the
                // handler stops before building anything.
                if (Month == "00") { System.Windows.MessageBox.Show("Select the Return Month other than All");  return; }

                // An empty ReturnAckNo means there is no ARN to report, so the handler stops here.
                if (string.IsNullOrEmpty(ReturnAckNo))
                { System.Windows.MessageBox.Show("Return Not Filed"); return; }
                // Turns the numeric Month code into its display name by looking it up in the same
                // list that holds the All entry.
                string month = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name; // Get Month Name by value
                // Only the part of FilingPeriod after its first two characters is used as the
                // year. For example, a FilingPeriod of "042024" gives "{month}-2024" in the text.
                string stringMessage = $"Dear {this.TaxPayerName} ({this.GSTIN}) , Your GSTR-7 for {month}-{FilingPeriod.Substring(2)} has been filed on {ReturnDate} with ARN {ReturnAckNo} ";
                // The null-conditional invoke does nothing when no handler is attached. base64data
                // is empty, so subscribers get text only.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs
                {
                    base64data = "",
                    WhatsAppMsgText = stringMessage
                }); // Custom Content in Event
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Fills names and flags from the local master table only, with no API call. It is static
        /// and works through the control passed in, so it reads that instance's context, taxpayer
        /// and rows.
        /// </summary>
        private static async Task LoadNameFromMaster(GSTR7Upload gstr7upload) //Load Name from Name Master Database table for ExcelView
        {
            try
            {
                // Awaiting the short delay returns control to the caller before the row scan
                // begins.
                await Task.Delay(10);

                // MasterDBCtx stays null when the control has no context. The check on each row
                // then skips every lookup, so the method changes nothing.
                MasterContext MasterDBCtx = null;
                if (gstr7upload.SearchTaxPayerDBContext != null)
                {
                    MasterDBCtx = gstr7upload.SearchTaxPayerDBContext;
                }
                if (gstr7upload.DataSource != null && gstr7upload.DataSource.Tds != null)
                {
                    foreach (var item in gstr7upload.DataSource.Tds)
                    {
                        // Only rows with an InvId above zero are looked up; rows at zero or below
                        // keep their current name and flag.
                        if (item.InvId > 0)
                        {
                            if (MasterDBCtx != null && !string.IsNullOrEmpty(item.GSTIN))
                            {
                                // This lookup matches GSTIN exactly, with no trimming or case
                                // change, and also filters on TaxPayerID. It runs one query for
                                // each qualifying row.
                                GSTINMasterList gstinMasterList = MasterDBCtx.dbGSTINMasterList
                                                .Where(x => x.TPClientId == gstr7upload.TaxPayerID && x.GSTIN == item.GSTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    // TraderName is preferred. When it is empty, LegalName is
                                    // used, so TraderName "" and LegalName "X" gives "X".
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        item.GSTINTradeName = gstinMasterList?.TraderName ?? "";
                                    else
                                        item.GSTINTradeName = gstinMasterList?.LegalName ?? "";

                                    // The flag is only raised to 1 for a record marked "Y". Any
                                    // other value leaves the row's existing flag untouched rather
                                    // than resetting it.
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        item.GSTINValidationFlag = 1;
                                }
                            }
                        }
                    }
                }
                // Same pass for the Tdsa rows, with the same InvId, context and name rules.
                if (gstr7upload.DataSource != null && gstr7upload.DataSource.Tdsa != null)
                {
                    foreach (var item in gstr7upload.DataSource.Tdsa)
                    {
                        if (item.InvId > 0)
                        {
                            if (MasterDBCtx != null && !string.IsNullOrEmpty(item.GSTIN))
                            {
                                GSTINMasterList gstinMasterList = MasterDBCtx.dbGSTINMasterList
                                                .Where(x => x.TPClientId == gstr7upload.TaxPayerID && x.GSTIN == item.GSTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        item.GSTINTradeName = gstinMasterList?.TraderName ?? "";
                                    else
                                        item.GSTINTradeName = gstinMasterList?.LegalName ?? "";

                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        item.GSTINValidationFlag = 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Checks every Tds and Tdsa row that has a GSTIN through SearchTaxpayer. It records a pass
        /// or fail flag on each row and writes verified names into the GSTIN master.
        /// </summary>
        private async void btnValidateGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes LicenseVersion for the current FY before the gate. The handler is refused
            // when the license is false, LicenseYear is empty, or LicenseYear contains "Demo".
            LicenseVersion = CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            if (LicenseVersion == false || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                // This return comes before InProgress is set, so there is no busy state to clear.
                return;
            }
            // InProgress is raised before the confirmation dialog, which is why the No branch must
            // clear it again.
            InProgress = true; ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                if (MessageBox.Show($"Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API.{Environment.NewLine}" +
                                         $"It will also Add / Update in GSTIN Master for verified GSTIN{Environment.NewLine}" +
                                         $"Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Without this reset the control would stay busy after the user declines.
                    InProgress = false;
                    return;
                }

                // One SearchTaxpayer instance is reused for all rows; only SearchGSTIN changes
                // between calls. It gets the database context so it can use the local cache the
                // dialog mentions.
                Common.SearchTaxpayer TPSearch = new Common.SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                // This placeholder is replaced by the result of every search, so it is never read
                // before the first call.
                TxnRespWithObj<SearchTaxPayer> response = new TxnRespWithObj<SearchTaxPayer>();
                ProgressPanel.progressText = "Validating TDS GSTIN...";
                // The short await lets the UI show the new progress text before the loop starts.
                await Task.Delay(200);
                // A null DataSource, a null list or an empty list all give a count of 0, which
                // skips this pass.
                if ((DataSource?.Tds?.Count ?? 0)>0)
                {
                    // Only rows with a GSTIN are taken; any exception ends the
                    // whole run in the catch, and rows after it keep their earlier flags.
                    foreach (var item in DataSource?.Tds.Where(x => !string.IsNullOrEmpty(x.GSTIN)))
                    {
                        item.ErrorMessage = "";
                        // The search uses a trimmed, uppercased copy of the GSTIN. The row's own
                        // GSTIN is not changed.
                        TPSearch.SearchGSTIN = item.GSTIN.Trim().ToUpper();
                        // The flag is reset to 0 before the call, so a row whose search throws is
                        // left at 0.
                        item.GSTINValidationFlag = 0;
                        response = await TPSearch.SearchTaxPayer();
                        if (response.IsSuccess)
                        {
                            // A successful search sets flag 1, and the name follows the same
                            // trade-name-first rule as the master lookup.
                            item.GSTINValidationFlag = 1;
                            if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                item.GSTINTradeName = response?.RespObj?.TradeName ?? "";
                            else
                                item.GSTINTradeName = response?.RespObj?.BusinessLegalName ?? "";
                            //Add GSTIN to GSTIN Master if validation is successful
                            GSTINMasterList gstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID
                                                            && x.GSTIN.ToUpper().Trim() == item.GSTIN.ToUpper().Trim()).FirstOrDefault();
                            // The master lookup compares trimmed, uppercased GSTINs on both sides
                            // for this TaxPayerID, so a stored " ab12 " matches a row value of
                            // "AB12".
                            if (gstinMasterList == null)
                            {
                                // A new record is tagged "Vendor" and marked verified. It stores
                                // item.GSTIN as the row holds it, not the trimmed uppercase search
                                // value.
                                GSTINMasterList gstinNew = new GSTINMasterList();
                                gstinNew.TPClientId = TaxPayerID; gstinNew.GSTIN = item.GSTIN; gstinNew.IsVerified = "Y"; gstinNew.Category = "Vendor";
                                gstinNew.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinNew.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinNew.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinNew);
                                // Changes are saved one row at a time, so records written before a
                                // later exception stay in the database.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                // An existing record is marked verified and both names are
                                // overwritten from the response. Category and GSTIN keep their
                                // stored values.
                                gstinMasterList.IsVerified = "Y"; gstinMasterList.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinMasterList.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinMasterList.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                // Setting the entry to Modified makes SaveChanges write all of the
                                // record's properties back.
                                SearchTaxPayerDBContext.Entry(gstinMasterList).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            // A failed search sets flag 2 and shows the response's TxnOutcome as
                            // the row's error message.
                            item.GSTINValidationFlag = 2;
                            item.ErrorMessage = response.TxnOutcome;
                        }
                    }
                }
                ProgressPanel.progressText = "Validating TDS GSTIN...";
                await Task.Delay(200);
                // The Tdsa pass repeats the Tds steps with the same shared TPSearch and response
                // variables.
                if ((DataSource?.Tdsa?.Count ?? 0)>0)
                {
                    foreach (var item in DataSource?.Tdsa.Where(x => !string.IsNullOrEmpty(x.GSTIN)))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.GSTIN.Trim().ToUpper();
                        item.GSTINValidationFlag = 0;
                        response = await TPSearch.SearchTaxPayer();
                        if (response.IsSuccess)
                        {
                            item.GSTINValidationFlag = 1;
                            if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                item.GSTINTradeName = response?.RespObj?.TradeName ?? "";
                            else
                                item.GSTINTradeName = response?.RespObj?.BusinessLegalName ?? "";
                            GSTINMasterList gstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID
                                                            && x.GSTIN.ToUpper().Trim() == item.GSTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstinMasterList == null)
                            {
                                GSTINMasterList gstinNew = new GSTINMasterList();
                                gstinNew.TPClientId = TaxPayerID; gstinNew.GSTIN = item.GSTIN; gstinNew.IsVerified = "Y"; gstinNew.Category = "Vendor";
                                gstinNew.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinNew.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinNew.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinNew);
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstinMasterList.IsVerified = "Y"; gstinMasterList.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinMasterList.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinMasterList.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(gstinMasterList).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {
                            item.GSTINValidationFlag = 2;
                            item.ErrorMessage = response.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // This line sits after the catch, so it runs whether the loops finish or an exception
            // was logged. It clears the busy state in both cases.
            InProgress = false;
        }

        /// <summary>
        /// Uses the same search and master updates as the validate handler but never touches
        /// GSTINValidationFlag. Rows keep whatever flag they already had, for example one set by
        /// LoadNameFromMaster.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            // Same license gate as the validate handler; a refused run returns before any busy
            // state is set.
            LicenseVersion = CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            if (LicenseVersion == false || string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // InProgress is set before the dialog here too, so declining must clear it.
            InProgress = true; ProgressPanel.progressText = "Validating GSTIN...";
            try
            {
                if (MessageBox.Show($"Get Name from GSTIN function will try to Get Name from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API.{Environment.NewLine}" +
                                         $"It will also Add / Update in GSTIN Master for verified GSTIN{Environment.NewLine}" +
                                         $"Proceed with online validation using API ?", "Get Name from GSTIN using Search TaxPayer API", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Clears the busy state that was set before the dialog.
                    InProgress = false;
                    return;
                }

                // One search object serves both passes, with only SearchGSTIN reassigned for each
                // row.
                Common.SearchTaxpayer TPSearch = new Common.SearchTaxpayer();
                TPSearch.DatabaseContext = SearchTaxPayerDBContext;
                TPSearch.GstSession = GstSession;
                TxnRespWithObj<SearchTaxPayer> response = new TxnRespWithObj<SearchTaxPayer>();
                ProgressPanel.progressText = "Checking TDS GSTIN...";
                // Gives the progress text a chance to render before the first search.
                await Task.Delay(200);
                if ((DataSource?.Tds?.Count ?? 0)>0)
                {
                    // The Tds pass here and the Tdsa pass below both skip rows that have no
                    // GSTIN.
                    foreach (var item in DataSource?.Tds.Where(x => !string.IsNullOrEmpty(x.GSTIN)))
                    {
                        // Only the error message is cleared before the search; the row's flag is
                        // left as it was.
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.GSTIN.Trim().ToUpper();
                        // Each search is awaited in turn, so rows are checked one at a time in
                        // list order.
                        response = await TPSearch.SearchTaxPayer();
                        if (response.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                item.GSTINTradeName = response?.RespObj?.TradeName ?? "";
                            else
                                item.GSTINTradeName = response?.RespObj?.BusinessLegalName ?? "";
                            //Add GSTIN to GSTIN Master if validation is successful
                            GSTINMasterList gstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID
                                                            && x.GSTIN.ToUpper().Trim() == item.GSTIN.ToUpper().Trim()).FirstOrDefault();
                            // A successful search still writes IsVerified "Y" to the master, even
                            // though this handler sets no flag on the row.
                            if (gstinMasterList == null)
                            {
                                GSTINMasterList gstinNew = new GSTINMasterList();
                                gstinNew.TPClientId = TaxPayerID; gstinNew.GSTIN = item.GSTIN; gstinNew.IsVerified = "Y"; gstinNew.Category = "Vendor";
                                
                                gstinNew.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinNew.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinNew.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinNew);
                                // Saved per row, so an exception on a later row does not undo
                                // earlier master writes.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstinMasterList.IsVerified = "Y"; gstinMasterList.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinMasterList.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinMasterList.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                // Marks the whole entity as changed before saving the overwritten
                                // names.
                                SearchTaxPayerDBContext.Entry(gstinMasterList).State = EntityState.Modified;
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {                            
                            // On failure only the error message is set; the row's name and flag
                            // stay as they were.
                            item.ErrorMessage = response.TxnOutcome;
                        }
                    }
                }
                // The Tdsa pass follows the same steps as the Tds pass, after a short await for
                // the progress text.
                ProgressPanel.progressText = "Checking TDSA GSTIN...";
                await Task.Delay(200);
                if ((DataSource?.Tdsa?.Count ?? 0)>0)
                {
                    foreach (var item in DataSource?.Tdsa.Where(x => !string.IsNullOrEmpty(x.GSTIN)))
                    {
                        item.ErrorMessage = "";
                        TPSearch.SearchGSTIN = item.GSTIN.Trim().ToUpper();
                        response = await TPSearch.SearchTaxPayer();
                        if (response.IsSuccess)
                        {
                            if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                item.GSTINTradeName = response?.RespObj?.TradeName ?? "";
                            else
                                item.GSTINTradeName = response?.RespObj?.BusinessLegalName ?? "";
                            // Same trimmed, uppercased GSTIN match for this TaxPayerID as in the
                            // Tds pass.
                            GSTINMasterList gstinMasterList = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID
                                                            && x.GSTIN.ToUpper().Trim() == item.GSTIN.ToUpper().Trim()).FirstOrDefault();
                            if (gstinMasterList == null)
                            {
                                GSTINMasterList gstinNew = new GSTINMasterList();
                                gstinNew.TPClientId = TaxPayerID; gstinNew.GSTIN = item.GSTIN; gstinNew.IsVerified = "Y"; gstinNew.Category = "Vendor";
                                gstinNew.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinNew.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinNew.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.dbGSTINMasterList.Add(gstinNew);
                                // A new "Vendor" record is saved straight away for each Tdsa GSTIN
                                // not already in the master.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                            else
                            {
                                gstinMasterList.IsVerified = "Y"; gstinMasterList.LegalName = response?.RespObj?.BusinessLegalName ?? "";
                                if (!string.IsNullOrEmpty(response?.RespObj?.TradeName ?? ""))
                                    gstinMasterList.TraderName = response?.RespObj?.TradeName ?? "";
                                else
                                    gstinMasterList.TraderName = response?.RespObj?.BusinessLegalName ?? "";
                                SearchTaxPayerDBContext.Entry(gstinMasterList).State = EntityState.Modified;
                                // The existing record's names are overwritten and saved for this
                                // row before the next search.
                                SearchTaxPayerDBContext.SaveChanges();
                            }
                        }
                        else
                        {                            
                            // Failure leaves the name untouched and reports TxnOutcome on the row.
                            item.ErrorMessage = response.TxnOutcome;
                        }
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // Reached after success or a logged exception, ending the busy state either way.
            InProgress = false;
        }
    }
}
