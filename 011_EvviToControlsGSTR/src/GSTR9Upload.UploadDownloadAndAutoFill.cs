/*
 * Drives the GSTR-9 screen's server actions: uploading the stored return, downloading the filed
 * copy, and auto-filling tables from the GST server, plus a pass that marks empty grid rows for
 * deletion. Each button handler checks licence or return status, shows progress through InProgress
 * and ProgressPanel, awaits a server call, and on success saves through SaveGSTR9Data, bracketed
 * by the SaveDataBegin and SaveDataCompleted events. The handlers share DataSource and its
 * per-table objects, ReturnStatus, FilingPeriod, GstSession and blnFormLoad, which is held true
 * while server data is written into the form. Download replaces DataSource outright, while
 * auto-fill copies values into the existing table objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
using System.Data.Entity;
using EvviTo.API;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        #region Ribbon Button events

        /// <summary>
        /// Hands rows that hold no data to the context's Remove or RemoveRange, so they are marked
        /// for deletion; nothing is written to the database here. A table with no blank rows is
        /// left alone, one blank row goes through Remove, and several go through RemoveRange. Any
        /// exception is swallowed. Because a single try covers all three tables, a failure in one
        /// table skips the tables after it.
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                // Table 7 takes its rows from the control's own Table7 object, while Tables 17 and
                // 18 take theirs from DataSource.
                if ((Table7_DetailsOfItcReversedAndIneligibleItc != null) && (Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal != null))
                {
                    List<Gstr9.Table7OtherReversal> items = new List<Gstr9.Table7OtherReversal>();
                    // A row is blank only when all five reversal fields are null. For example, a
                    // row with just a description typed in is kept, because OtherReversalDesc is
                    // not null.
                    items = new List<Gstr9.Table7OtherReversal>(Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal.Where(x => x.OtherReversalCess == null &&
                                                                                                                                        x.OtherReversalCgst == null &&
                                                                                                                                        x.OtherReversalDesc == null &&
                                                                                                                                        x.OtherReversalIgst == null &&
                                                                                                                                        x.OtherReversalSgst == null).ToList());
                    if (items != null)
                    {
                        if (items.Count == 1)
                        {
                            DatabaseContext.dbGstr9Table7OtherReversal.Remove(items.FirstOrDefault());
                        }
                        else if (items.Count > 1)
                        {
                            DatabaseContext.dbGstr9Table7OtherReversal.RemoveRange(items);
                        }
                    }
                }

                if (DataSource.Table17_HsnOutSupplySummary != null && DataSource.Table17_HsnOutSupplySummary.Count > 0)
                {
                    List<Gstr9.Table17HsnOutSupplySummary> items = new List<Gstr9.Table17HsnOutSupplySummary>();
                    // Only these four fields are tested: HSN/SAC, unit and concessional flag must
                    // be null or empty and the taxable value null. A row matching all four is
                    // removed whatever its other fields hold.
                    items = new List<Gstr9.Table17HsnOutSupplySummary>(DataSource.Table17_HsnOutSupplySummary.Where(x => string.IsNullOrEmpty(x.HsnSac) &&
                                                                                                                     string.IsNullOrEmpty(x.UnitOfMeasure) &&
                                                                                                                     string.IsNullOrEmpty(x.IsConcesstional) &&
                                                                                                                     x.TaxableValue == null).ToList());
                    if (items != null)
                    {
                        if (items.Count == 1)
                        {
                            DatabaseContext.dbGstr9Table17.Remove(items.FirstOrDefault());
                        }
                        else if (items.Count > 1)
                        {
                            DatabaseContext.dbGstr9Table17.RemoveRange(items);
                        }
                    }
                }

                if (DataSource.Table18_HsnInSupplySummary != null && DataSource.Table18_HsnInSupplySummary.Count > 0)
                {
                    List<Gstr9.Table18HsnInSupplySummary> items = new List<Gstr9.Table18HsnInSupplySummary>();
                    // Applies the same four-field test as Table 17 to the inward HSN summary.
                    items = new List<Gstr9.Table18HsnInSupplySummary>(DataSource.Table18_HsnInSupplySummary.Where(x => string.IsNullOrEmpty(x.HsnSac) &&
                                                                                                                     string.IsNullOrEmpty(x.UnitOfMeasure) &&
                                                                                                                     string.IsNullOrEmpty(x.IsConcesstional) &&
                                                                                                                     x.TaxableValue == null).ToList());
                    if (items != null)
                    {
                        if (items.Count == 1)
                        {
                            DatabaseContext.dbGstr9Table18.Remove(items.FirstOrDefault());
                        }
                        else if (items.Count > 1)
                        {
                            DatabaseContext.dbGstr9Table18.RemoveRange(items);
                        }
                    }
                }
            }
            catch { }
        }
        
        /// <summary>
        /// On load, copies the control's filing period into the session's ReturnPeriod. It also
        /// clears blnFormLoad, which the download and auto-fill handlers set only while writing
        /// server data.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
            }
            blnFormLoad = false;
        }

        /// <summary>
        /// Uploads the return. It requires the licensed version and an FY licence, refuses once
        /// ReturnStatus contains "Return Filed", and asks for confirmation. On success it records a
        /// status row, saves it, and then saves the form data again. Errors are logged with
        /// ProgressPanel and InProgress is reset. The early returns leave before InProgress is set,
        /// so nothing needs resetting on those paths.
        /// </summary>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Ends the handler when the licence does not cover this financial year, before
                // anything is saved or sent.
                if (Shared.CheckFYLicenseAvailable(LicenseYear,FY,LicenseVersion) == false)
                { return; }
                
                // A null ReturnStatus counts as not filed, so the upload goes ahead. "Submitted"
                // is not tested here, unlike in auto-fill.
                if (this.ReturnStatus != null ? this.ReturnStatus.Contains("Return Filed") : false)
                {
                    System.Windows.MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // Answering No skips both the save and the upload and falls through to the
                // InProgress reset.
                if (System.Windows.MessageBox.Show("Do you want to upload the data?", "Upload Data", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    this.SaveDataBegin?.Invoke(sender, e);
                    // The form is saved before uploading, because the upload call receives only
                    // the session and period, not the in-memory form.
                    await SaveGSTR9Data();
                    this.SaveDataCompleted?.Invoke(sender, e);

                    // Clearing the last action first means the panel shows only this upload's
                    // outcome.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // The short await yields the UI thread, letting pending work such as showing
                    // the outcome text run before the success branch.
                    await Task.Delay(50);
                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);
                        // Only a status containing "Return Filed" blocks the next upload, so this
                        // value still allows a repeat upload.
                        ReturnStatus = "Data Uploaded";

                        // One status row is built per successful upload, holding the portal's
                        // reference and the session's transaction id for this client, GSTIN,
                        // period and form.
                        ReturnStatusModel model = new ReturnStatusModel();
                        model.ClientId = TaxPayerID;
                        model.GSTIN = GSTIN;
                        model.TransID = txnResp.TransactionID;
                        model.FilingPeriod = FilingPeriod;
                        model.FormName = "GSTR9";
                        model.RefID = txnResp.ReferenceID;
                        model.TransID = GstSession.TxnID;
                        // With no loaded list the row is dropped: the status save below fails and
                        // leaves the stored rows unchanged, so this upload is not recorded, and
                        // only the data save takes effect.
                        DataSourceReturnStatus?.Add(model);
                        selectedTabIndex = 1;

                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        // Saves the form data a second time, after the status row is stored, and
                        // raises the same begin and completed events as the first save.
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Reached after success, failure, or a declined confirmation.
            InProgress = false;
        }

        /// <summary>
        /// Downloads the full return, passing false as the last argument where auto-fill passes
        /// true. It stores the result as the client's "Download Data" copy for the period. An
        /// existing copy for the same client and period is removed and the new object is added in
        /// the same save, so one such copy remains. DataSource is replaced by the downloaded
        /// object, and the dependent objects are rebuilt from it. After the try, blnFormLoad is
        /// cleared, totals are recalculated and InProgress is reset, even when the server call
        /// fails; the licence returns skip these steps.
        /// </summary>
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                { return; }

                ProgressPanel.apiLastAction = "";
                InProgress = true;
                var txnResp = await GetGstr9FullDataAsync(GstSession, GSTIN, FilingPeriod, false);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                
                if (txnResp.IsSuccess)
                {
                    // The tag is set before the completion event, so listeners and the stored row
                    // both see "Download Data", which is also the key the lookup below matches.
                    txnResp.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    selectedTabIndex = 16;

                    if (txnResp.RespObj != null)
                    {
                        // Matches on client, period and the "Download Data" tag only. Rows with
                        // any other ViewMode, such as the "Saved Data" tag used by auto-fill, stay
                        // in place.
                        Gstr9 objGstr9 = DatabaseContext.dbGstr9.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (objGstr9 != null)
                        {
                            DatabaseContext.dbGstr9.Remove(objGstr9);
                        }

                        // Stays true through the save and the rebuild of dependent objects, and is
                        // cleared after the try.
                        blnFormLoad = true;
                        DataSource = txnResp.RespObj;

                        // Marking the new object Added makes the save insert it as a new row,
                        // alongside the deletion of the old copy queued above.
                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9Data();
                        SaveDataCompleted?.Invoke(this, null);
                        // The per-table objects are rebuilt from the response only after the save
                        // has completed.
                        LoadDatasourceDependentObject(txnResp.RespObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            blnFormLoad = false;
            CallAllTotalEvent();
            InProgress = false;
        }

        /// <summary>
        /// Auto-fills the return from the GST server. It is blocked when ReturnStatus contains
        /// "Return Filed" or "Submitted"; a null status lets it proceed. After confirmation it
        /// fetches data with the last argument true and copies selected fields of Tables 4, 5, 6, 8
        /// and 9 into the current DataSource, then saves. Other tables and fields keep what the
        /// user entered. After the try, InProgress and blnFormLoad are cleared and totals are
        /// recalculated.
        /// </summary>
        private async void btnAutoFillGSTR9_Click(object sender, RoutedEventArgs e)
        {
            // Clears both the API and database outcomes, so no earlier result stays on the panel.
            ProgressPanel.apiLastAction = ""; ProgressPanel.dbLastAction = "";
            if ((ReturnStatus != null ? ReturnStatus.Contains("Return Filed") : false) || (ReturnStatus != null ? ReturnStatus.Contains("Submitted") : false))
            {
                System.Windows.MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }

            try
            {
                // A No answer returns inside the try before InProgress is set, so the cleanup at
                // the end is not needed on that path.
                if (System.Windows.MessageBox.Show("Continue with Auto Fill GSTR-9 Data from GST Server?", "Auto Fill GSTR-9 Data", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.No) { return; }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                var txnResp = await GetGstr9FullDataAsync(GstSession, GSTIN, FilingPeriod, true);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                if (txnResp.IsSuccess)
                {
                    // Only AutoFillCompleted listeners see this tag. The copy below moves table
                    // fields, not ViewMode, so DataSource keeps its own tag.
                    txnResp.RespObj.ViewMode = "Saved Data";
                    AutoFillCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.RespObj != null)
                    {
                        // Stays true while the values are copied and saved, and is cleared after
                        // the try.
                        blnFormLoad = true;
                        AssignAutoFillDataToDataSource(txnResp.RespObj);
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9Data();
                        SaveDataCompleted?.Invoke(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the server call or the save are logged through APIError; upload logs
                // through DBError and download through Error.
                Logger.APIError(ex, ProgressPanel);
            }

            InProgress = false;
            blnFormLoad = false;
            CallAllTotalEvent();
        }

        /// <summary>
        /// Copies server values field by field into the form's existing table objects for Tables 4,
        /// 5, 6, 8 and 9. For each table only the first element of the incoming list is read, and a
        /// null or empty list leaves that table untouched. Copied values overwrite the target,
        /// nulls included, so a field the server returns as null clears a user entry. One try
        /// covers all five tables: if one throws, for example on a null target object, the tables
        /// after it are not copied.
        /// </summary>
        private void AssignAutoFillDataToDataSource(Gstr9 gstr9)
        {
            try
            {
                #region Bind Table4_DetailsOfAdvInOutDuringFyTaxPayable

                if (gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable != null &&
                    gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Count > 0)
                {
                    // Later elements are ignored. For example, if two rows arrive, only the first
                    // row's values are used.
                    Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable item = gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.FirstOrDefault();

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cTaxableValue = item.B2cTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cCgst = item.B2cCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cSgst = item.B2cSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cIgst = item.B2cIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cCess = item.B2cCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bTaxableValue = item.B2bTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bCgst = item.B2bCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bSgst = item.B2bSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bIgst = item.B2bIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bCess = item.B2bCess;

                    // Export and SEZ carry only taxable value, IGST and cess, so no CGST or SGST
                    // is copied for them.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ExportTaxableValue = item.ExportTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ExportIgst = item.ExportIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ExportCess = item.ExportCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SezTaxableValue = item.SezTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SezIgst = item.SezIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SezCess = item.SezCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportTaxableValue = item.DeemedExportTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportCgst = item.DeemedExportCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportSgst = item.DeemedExportSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportIgst = item.DeemedExportIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportCess = item.DeemedExportCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxTaxableValue = item.AdvTaxTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxCgst = item.AdvTaxCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxSgst = item.AdvTaxSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxIgst = item.AdvTaxIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxCess = item.AdvTaxCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargTaxableValue = item.ReverseChargTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargCgst = item.ReverseChargCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargSgst = item.ReverseChargSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargIgst = item.ReverseChargIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargCess = item.ReverseChargCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteTaxableValue = item.CreditNoteTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteCgst = item.CreditNoteCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteSgst = item.CreditNoteSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteIgst = item.CreditNoteIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteCess = item.CreditNoteCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteTaxableValue = item.DebitNoteTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteCgst = item.DebitNoteCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteSgst = item.DebitNoteSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteIgst = item.DebitNoteIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteCess = item.DebitNoteCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentTaxableValue = item.PositiveAmendmentTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentCgst = item.PositiveAmendmentCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentSgst = item.PositiveAmendmentSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentIgst = item.PositiveAmendmentIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentCess = item.PositiveAmendmentCess;

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentTaxableValue = item.NegativeAmendmentTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentCgst = item.NegativeAmendmentCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentSgst = item.NegativeAmendmentSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentIgst = item.NegativeAmendmentIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentCess = item.NegativeAmendmentCess;
                }

                #endregion

                #region Bind Table5_DetailsOfOutSupplyDuringFyNoTaxPayable

                if (gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable != null &&
                    gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Count > 0)
                {
                    Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable item = gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.FirstOrDefault();

                    // Table 5 holds taxable values only, with no tax columns.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ZeroRatedSupplyTaxableValue = item.ZeroRatedSupplyTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.SezTaxableValue = item.SezTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ReverseChargeTaxableValue = item.ReverseChargeTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ExemptedTaxableValue = item.ExemptedTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.NilRatedTaxableValue = item.NilRatedTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.NonGstSupplyTaxableValue = item.NonGstSupplyTaxableValue;

                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.CreditNoteTaxableValue = item.CreditNoteTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.DebitNoteTaxableValue = item.DebitNoteTaxableValue;

                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.PositiveAmendmentTaxableValue = item.PositiveAmendmentTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.NegativeAmendmentTaxableValue = item.NegativeAmendmentTaxableValue;
                }

                #endregion

                #region Bind Table6_DetailsOfItcAvailedDuringFY

                if (gstr9.Table6_DetailsOfItcAvailedDuringFY != null &&
                    gstr9.Table6_DetailsOfItcAvailedDuringFY.Count > 0)
                {
                    Gstr9.Table6DetailsOfItcAvailedDuringFY item = gstr9.Table6_DetailsOfItcAvailedDuringFY.FirstOrDefault();

                    // Only the 3B, ISD, transition and other-ITC amounts are copied, so any other
                    // Table 6 field keeps its current value. The transition entries carry CGST and
                    // SGST only.
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BCgst = item.Itc3BCgst;
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BSgst = item.Itc3BSgst;
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BIgst = item.Itc3BIgst;
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BCess = item.Itc3BCess;

                    Table6_DetailsOfItcAvailedDuringFY.IsdCgst = item.IsdCgst;
                    Table6_DetailsOfItcAvailedDuringFY.IsdSgst = item.IsdSgst;
                    Table6_DetailsOfItcAvailedDuringFY.IsdIgst = item.IsdIgst;
                    Table6_DetailsOfItcAvailedDuringFY.IsdCess = item.IsdCess;

                    Table6_DetailsOfItcAvailedDuringFY.Tran1Cgst = item.Tran1Cgst;
                    Table6_DetailsOfItcAvailedDuringFY.Tran1Sgst = item.Tran1Sgst;
                    Table6_DetailsOfItcAvailedDuringFY.Tran2Cgst = item.Tran2Cgst;
                    Table6_DetailsOfItcAvailedDuringFY.Tran2Sgst = item.Tran2Sgst;

                    Table6_DetailsOfItcAvailedDuringFY.OtherItcCgst = item.OtherItcCgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcSgst = item.OtherItcSgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcIgst = item.OtherItcIgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcCess = item.OtherItcCess;
                }

                #endregion

                #region Bind Table8_OtherItcRelatedInfo

                if (gstr9.Table8_OtherItcRelatedInfo != null &&
                    gstr9.Table8_OtherItcRelatedInfo.Count > 0)
                {
                    Gstr9.Table8OtherItcRelatedInfo item = gstr9.Table8_OtherItcRelatedInfo.FirstOrDefault();

                    // Only the four 2A ITC amounts are copied; other Table 8 fields are left as
                    // they are.
                    Table8_OtherItcRelatedInfo.Itc2aCgst = item.Itc2aCgst;
                    Table8_OtherItcRelatedInfo.Itc2aSgst = item.Itc2aSgst;
                    Table8_OtherItcRelatedInfo.Itc2aIgst = item.Itc2aIgst;
                    Table8_OtherItcRelatedInfo.Itc2aCess = item.Itc2aCess;
                }

                #endregion

                #region Bind Table9_DetailsOfTaxPaid

                if (gstr9.Table9_DetailsOfTaxPaid != null &&
                    gstr9.Table9_DetailsOfTaxPaid.Count > 0)
                {
                    Gstr9.Table9DetailsOfTaxPaid item = gstr9.Table9_DetailsOfTaxPaid.FirstOrDefault();

                    // Each payable is paired with how it was paid. IGST is paid by cash or by ITC
                    // of IGST, CGST or SGST. CGST is paid by cash or by ITC of CGST or IGST. SGST
                    // is paid by cash or by ITC of SGST or IGST. Cess is paid by cash or by cess
                    // ITC.
                    Table9_DetailsOfTaxPaid.IgstTaxPayable = item.IgstTaxPayable;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByCash = item.IgstTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByItcCgst = item.IgstTaxPaidByItcCgst;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByItcSgst = item.IgstTaxPaidByItcSgst;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByItcIgst = item.IgstTaxPaidByItcIgst;

                    Table9_DetailsOfTaxPaid.CgstTaxPayable = item.CgstTaxPayable;
                    Table9_DetailsOfTaxPaid.CgstTaxPaidByCash = item.CgstTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.CgstTaxPaidByItcCgst = item.CgstTaxPaidByItcCgst;
                    Table9_DetailsOfTaxPaid.CgstTaxPaidByItcIgst = item.CgstTaxPaidByItcIgst;

                    Table9_DetailsOfTaxPaid.SgstTaxPayable = item.SgstTaxPayable;
                    Table9_DetailsOfTaxPaid.SgstTaxPaidByCash = item.SgstTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.SgstTaxPaidByItcSgst = item.SgstTaxPaidByItcSgst;
                    Table9_DetailsOfTaxPaid.SgstTaxPaidByItcIgst = item.SgstTaxPaidByItcIgst;

                    Table9_DetailsOfTaxPaid.CessTaxPayable = item.CessTaxPayable;
                    Table9_DetailsOfTaxPaid.CessTaxPaidByCash = item.CessTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.CessTaxPaidByItcCess = item.CessTaxPaidByItcCess;

                    // Interest and late fees carry only a payable amount and a cash-paid amount.
                    Table9_DetailsOfTaxPaid.InterestPayable = item.InterestPayable;
                    Table9_DetailsOfTaxPaid.InterestPaidByCash = item.InterestPaidByCash;

                    Table9_DetailsOfTaxPaid.LateFeesPayable = item.LateFeesPayable;
                    Table9_DetailsOfTaxPaid.LateFeesPaidByCash = item.LateFeesPaidByCash;
                }

                #endregion

            }
            catch (Exception ex)
            {
                // The error is logged and the method returns normally. The caller then still
                // saves, so tables copied before the failure are stored.
                Logger.APIError(ex, ProgressPanel);
            }
        }

        #endregion
    }
}
