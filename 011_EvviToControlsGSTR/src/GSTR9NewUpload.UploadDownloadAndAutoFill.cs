/*
 * Handles the GSTR9 annual return screen's upload, download and auto-fill actions. It also removes
 * blank rows before they are saved. The upload and download handlers share the same preconditions:
 * a license version and a licensed financial year. Both drive `InProgress` and
 * `ProgressPanel.apiLastAction` so the progress panel shows the current call and its outcome. Both
 * persist through `SaveGSTR9Data`, wrapped in the `SaveDataBegin` and `SaveDataCompleted` events.
 * Download replaces `DataSource` with the portal's copy, tagged "Download Data", while
 * `blnFormLoad` is raised. Auto-fill instead copies selected figures from another `Gstr9` into the
 * table objects already on screen, leaving the `DataSource` reference unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Core.Interfaces;
using EvviTo.Core.Models;
using EvviTo.Utility.Exceptions;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using System.Threading.Tasks;
using System.Data.Entity;
using EvviTo.API.GSTR9_API;
using Newtonsoft.Json;
using System.ComponentModel;
using EvviTo.Core.Gstr3B;
using System.IO.Compression;
using Syncfusion.SfGrid.WPF;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region Methods 

        /// <summary>
        /// Marks for deletion, in the database context, rows that were added in the grids but never
        /// filled in: Table 7 other-reversal rows, Table 17 outward HSN rows and Table 18 inward
        /// HSN rows. Removing from an Entity Framework set only changes the tracked state, so the
        /// rows disappear once the context is next saved. Any exception is swallowed, so removals
        /// already marked before the failure stay marked.
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                if (Table7_DetailsOfItcReversedAndIneligibleItc != null)
                {
                    if (Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal != null)
                    {
                        // A Table 7 row is blank only when description and all four tax amounts
                        // are null; a row with just a description, or just one amount, is kept.
                        var OtherReversals = new List<Gstr9.Table7OtherReversal>();
                        OtherReversals = Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal.Where(x => x.OtherReversalCess == null
                  && x.OtherReversalCgst == null && x.OtherReversalDesc == null && x.OtherReversalIgst == null && x.OtherReversalSgst == null).ToList();

                        if (OtherReversals != null)
                        {
                            // Zero matches removes nothing; exactly one uses `Remove`, several use
                            // `RemoveRange`, so the outcome is the same as removing each match.
                            if (OtherReversals.Count == 1) DatabaseContext.dbGstr9Table7OtherReversal.Remove(OtherReversals.FirstOrDefault());
                            else if (OtherReversals.Count > 1) DatabaseContext.dbGstr9Table7OtherReversal.RemoveRange(OtherReversals);
                        }
                    }

                }


                // Unlike Table 7, the HSN tables are read through `DataSource` and skipped when
                // null or empty.
                if (DataSource.Table17_HsnOutSupplySummary != null && DataSource.Table17_HsnOutSupplySummary.Count > 0)
                {
                    var Table17Records = new List<Gstr9.Table17HsnOutSupplySummary>();
                    // Text fields use `IsNullOrEmpty`, so a cleared cell holding an empty string
                    // still counts as blank. `TaxableValue` must be null, so a row whose only
                    // entry is a taxable value of 0 is kept. For example, HSN empty, UQC empty,
                    // concessional flag empty and taxable value null is removed; the same row with
                    // taxable value 0 stays.
                    Table17Records = DataSource.Table17_HsnOutSupplySummary.Where(x => string.IsNullOrEmpty(x.HsnSac)
                    && string.IsNullOrEmpty(x.UnitOfMeasure) && string.IsNullOrEmpty(x.IsConcesstional) && x.TaxableValue == null).ToList();

                    if (Table17Records != null)
                    {
                        if (Table17Records.Count == 1) DatabaseContext.dbGstr9Table17.Remove(Table17Records.FirstOrDefault());
                        else if (Table17Records.Count > 1) DatabaseContext.dbGstr9Table17.RemoveRange(Table17Records);
                    }



                }

                if (DataSource.Table18_HsnInSupplySummary != null && DataSource.Table18_HsnInSupplySummary.Count > 0)
                {
                    var Table18Records = new List<Gstr9.Table18HsnInSupplySummary>();
                    // Same blank-row rule as Table 17, applied to the inward-supply HSN summary.
                    Table18Records = DataSource.Table18_HsnInSupplySummary.Where(x => string.IsNullOrEmpty(x.HsnSac)
                    && string.IsNullOrEmpty(x.UnitOfMeasure) && string.IsNullOrEmpty(x.IsConcesstional) && x.TaxableValue == null).ToList();

                    if (Table18Records != null)
                    {
                        if (Table18Records.Count == 1) DatabaseContext.dbGstr9Table18.Remove(Table18Records.FirstOrDefault());
                        else if (Table18Records.Count > 1) DatabaseContext.dbGstr9Table18.RemoveRange(Table18Records);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On load, hands the control's filing period to the API session as its return period for
        /// later uploads. The cast requires the session to be an `APISession`; any other
        /// implementation would throw here. `blnFormLoad` is then lowered, marking initial loading
        /// as finished.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                //ReturnPeriod Sending for Upload time in gstr9 
                ((APISession)GstSession).ReturnPeriod = FilingPeriod;
            }
            blnFormLoad = false;
        }
        #endregion Dependent Event
        /// <summary>
        /// Upload flow: check licenses, refuse if already filed, confirm, save locally, call the
        /// upload API, and on success record a return-status row, save both stores and start a
        /// status check. Every exception is logged, and `InProgress` is lowered at the end
        /// whichever path is taken after the checks.
        /// </summary>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            // The license-version check sits outside the try block, so it returns before any
            // progress state is touched.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion)) return;

                // A null `ReturnStatus` counts as not filed and lets the upload continue. The
                // match is a substring test, so any status containing "Return Filed" blocks the
                // upload.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Current edits are saved before uploading, with the begin and completed
                    // events raised around the save.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    // Clearing the last action first means the panel shows only this upload's
                    // outcome, not a leftover message from an earlier call.
                    ProgressPanel.apiLastAction = "";

                    InProgress = true;
                    // Returns the transaction outcome text, a success flag, and the transaction
                    // and reference identifiers used in the status record below.
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    await Task.Delay(50);
                    // On failure only the outcome text is shown. Nothing local changes, and
                    // `InProgress` is lowered after the try block.
                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);

                        // Set before the second `SaveGSTR9Data`, so the stored return carries the
                        // new status.
                        ReturnStatus = "Data Uploaded";

                        ReturnStatusModel retStatusModel = new ReturnStatusModel();
                        retStatusModel.ClientId = TaxPayerID;
                        retStatusModel.GSTIN = GSTIN;
                        // `TransID` is assigned twice; the later assignment from the session's
                        // `TxnID` is the value that is kept.
                        retStatusModel.TransID = txnResp.TransactionID;
                        retStatusModel.FilingPeriod = FilingPeriod;
                        retStatusModel.FormName = "GSTR9";
                        retStatusModel.RefID = txnResp.ReferenceID;
                        retStatusModel.TransID = ((APISession)GstSession).TxnID;

                        // The new status row is added to the status list. `selectedTabIndex` 1
                        // then moves the view to the tab showing it.
                        DataSourceReturnStatus.Add(retStatusModel);
                        selectedTabIndex = 1;

                        // Return-status rows are persisted first, then the GSTR9 data is saved
                        // again to store the changed `ReturnStatus`.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9Data();
                        SaveDataCompleted?.Invoke(sender, e);

                        // The outcome is reapplied because the saves above may have changed what
                        // the panel displays.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        // Invoked directly as a method call, so the status check starts right
                        // after the upload without the user clicking the button.
                        btnCheckReturnStatus_Click(sender, e);

                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            InProgress = false;
        }

        /// <summary>
        /// Download flow: same license checks as upload, but no filed-status check. It fetches the
        /// full GSTR9 from the portal and stores it as the "Download Data" copy for this client and
        /// period. It then loads it into the screen and recomputes totals. The trailing flag reset,
        /// total recalculation and `InProgress` reset run after success, failure or a logged
        /// exception alike.
        /// </summary>
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion)) return;

                ProgressPanel.apiLastAction = "";

                InProgress = true;
                // The last argument is passed as false; its meaning depends on
                // `GetGstr9FullDataAsync`.
                TxnRespWithObj<Gstr9> txnResp = await GetGstr9FullDataAsync(GstSession, GSTIN, FilingPeriod, false);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                if (txnResp.IsSuccess)
                {
                    // The view-mode tag keeps the downloaded copy apart from other GSTR9 records
                    // stored for the same client and period.
                    txnResp.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // Tab index 16 is selected so the downloaded view is shown.
                    selectedTabIndex = 16;
                    if (txnResp.RespObj != null)
                    {
                        // Only the first stored record matching client, period and "Download Data"
                        // is removed, so the new download takes its place rather than being stored
                        // beside it.
                        var gstr9Rec = DatabaseContext.dbGstr9.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (gstr9Rec != null)
                        {
                            DatabaseContext.dbGstr9.Remove(gstr9Rec);
                        }
                        // `blnFormLoad` stays raised while `DataSource` is swapped and saved, and
                        // is lowered after the try block. This mirrors the loaded handler, which
                        // lowers it once loading ends.
                        blnFormLoad = true;
                        DataSource = txnResp.RespObj;
                        // Marking the downloaded object as Added makes the following save insert
                        // it as a new record, not update the removed one.
                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9Data();
                        SaveDataCompleted?.Invoke(this, null);
                        // Rebuilds the objects that depend on the new data source from the
                        // downloaded return.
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
        /// Copies auto-fill figures from the first record of Tables 4, 5, 6, 8 and 9 in `gstr9`
        /// into the table objects this control already holds. Values are assigned field by field
        /// into the existing instances, so anything bound to or tracking those objects sees the new
        /// figures. Fields not listed keep their current values. A table whose source list is null
        /// or empty is left untouched. An exception, for example a null target table object, is
        /// logged through the progress panel; tables copied before it keep their new values and
        /// later tables are not filled.
        /// </summary>
        private void AssignAutoFillDataToDataSource(Gstr9 gstr9)
        {
            try
            {
                // Table 4: every taxable value and tax column of the supply rows, both positive
                // and negative amendments included, is overwritten, even when the source value is
                // null.
                if (gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable != null && gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Count > 0)
                {
                    Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable record = gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.FirstOrDefault();
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cTaxableValue = record.B2cTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cCgst = record.B2cCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cSgst = record.B2cSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cIgst = record.B2cIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2cCess = record.B2cCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bTaxableValue = record.B2bTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bCgst = record.B2bCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bSgst = record.B2bSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bIgst = record.B2bIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.B2bCess = record.B2bCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ExportTaxableValue = record.ExportTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ExportIgst = record.ExportIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ExportCess = record.ExportCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SezTaxableValue = record.SezTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SezIgst = record.SezIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SezCess = record.SezCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportTaxableValue = record.DeemedExportTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportCgst = record.DeemedExportCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportSgst = record.DeemedExportSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportIgst = record.DeemedExportIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DeemedExportCess = record.DeemedExportCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxTaxableValue = record.AdvTaxTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxCgst = record.AdvTaxCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxSgst = record.AdvTaxSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxIgst = record.AdvTaxIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.AdvTaxCess = record.AdvTaxCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargTaxableValue = record.ReverseChargTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargCgst = record.ReverseChargCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargSgst = record.ReverseChargSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargIgst = record.ReverseChargIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ReverseChargCess = record.ReverseChargCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteTaxableValue = record.CreditNoteTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteCgst = record.CreditNoteCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteSgst = record.CreditNoteSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteIgst = record.CreditNoteIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.CreditNoteCess = record.CreditNoteCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteTaxableValue = record.DebitNoteTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteCgst = record.DebitNoteCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteSgst = record.DebitNoteSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteIgst = record.DebitNoteIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.DebitNoteCess = record.DebitNoteCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentTaxableValue = record.PositiveAmendmentTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentCgst = record.PositiveAmendmentCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentSgst = record.PositiveAmendmentSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentIgst = record.PositiveAmendmentIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.PositiveAmendmentCess = record.PositiveAmendmentCess;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentTaxableValue = record.NegativeAmendmentTaxableValue;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentCgst = record.NegativeAmendmentCgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentSgst = record.NegativeAmendmentSgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentIgst = record.NegativeAmendmentIgst;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.NegativeAmendmentCess = record.NegativeAmendmentCess;
                }
                // Table 5 carries only taxable values, so only those are copied.
                if (gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable != null && gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Count > 0)
                {
                    Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable record = gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.FirstOrDefault();
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ZeroRatedSupplyTaxableValue = record.ZeroRatedSupplyTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.SezTaxableValue = record.SezTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ReverseChargeTaxableValue = record.ReverseChargeTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ExemptedTaxableValue = record.ExemptedTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.NilRatedTaxableValue = record.NilRatedTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.NonGstSupplyTaxableValue = record.NonGstSupplyTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.CreditNoteTaxableValue = record.CreditNoteTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.DebitNoteTaxableValue = record.DebitNoteTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.PositiveAmendmentTaxableValue = record.PositiveAmendmentTaxableValue;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.NegativeAmendmentTaxableValue = record.NegativeAmendmentTaxableValue;
                }
                // Table 6 copies the 3B, ISD and other ITC rows in all four taxes. TRAN-1 and
                // TRAN-2 are copied for CGST and SGST only, so any other columns on those rows
                // keep their current values.
                if (gstr9.Table6_DetailsOfItcAvailedDuringFY != null && gstr9.Table6_DetailsOfItcAvailedDuringFY.Count > 0)
                {
                    Gstr9.Table6DetailsOfItcAvailedDuringFY record = gstr9.Table6_DetailsOfItcAvailedDuringFY.FirstOrDefault();
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BCgst = record.Itc3BCgst;
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BSgst = record.Itc3BSgst;
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BIgst = record.Itc3BIgst;
                    Table6_DetailsOfItcAvailedDuringFY.Itc3BCess = record.Itc3BCess;
                    Table6_DetailsOfItcAvailedDuringFY.IsdCgst = record.IsdCgst;
                    Table6_DetailsOfItcAvailedDuringFY.IsdSgst = record.IsdSgst;
                    Table6_DetailsOfItcAvailedDuringFY.IsdIgst = record.IsdIgst;
                    Table6_DetailsOfItcAvailedDuringFY.IsdCess = record.IsdCess;
                    Table6_DetailsOfItcAvailedDuringFY.Tran1Cgst = record.Tran1Cgst;
                    Table6_DetailsOfItcAvailedDuringFY.Tran1Sgst = record.Tran1Sgst;
                    Table6_DetailsOfItcAvailedDuringFY.Tran2Cgst = record.Tran2Cgst;
                    Table6_DetailsOfItcAvailedDuringFY.Tran2Sgst = record.Tran2Sgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcCgst = record.OtherItcCgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcSgst = record.OtherItcSgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcIgst = record.OtherItcIgst;
                    Table6_DetailsOfItcAvailedDuringFY.OtherItcCess = record.OtherItcCess;
                }
                // Only the four GSTR-2A ITC figures of Table 8 are filled; its other fields are
                // left as entered.
                if (gstr9.Table8_OtherItcRelatedInfo != null && gstr9.Table8_OtherItcRelatedInfo.Count > 0)
                {
                    Gstr9.Table8OtherItcRelatedInfo record = gstr9.Table8_OtherItcRelatedInfo.FirstOrDefault();
                    Table8_OtherItcRelatedInfo.Itc2aCgst = record.Itc2aCgst;
                    Table8_OtherItcRelatedInfo.Itc2aSgst = record.Itc2aSgst;
                    Table8_OtherItcRelatedInfo.Itc2aIgst = record.Itc2aIgst;
                    Table8_OtherItcRelatedInfo.Itc2aCess = record.Itc2aCess;
                }
                // Table 9 copies payable amounts and the cash and ITC payments for each tax, then
                // interest and late fees, which are payable and paid by cash only.
                if (gstr9.Table9_DetailsOfTaxPaid != null && gstr9.Table9_DetailsOfTaxPaid.Count > 0)
                {
                    Gstr9.Table9DetailsOfTaxPaid record = gstr9.Table9_DetailsOfTaxPaid.FirstOrDefault();
                    Table9_DetailsOfTaxPaid.IgstTaxPayable = record.IgstTaxPayable;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByCash = record.IgstTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByItcCgst = record.IgstTaxPaidByItcCgst;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByItcSgst = record.IgstTaxPaidByItcSgst;
                    Table9_DetailsOfTaxPaid.IgstTaxPaidByItcIgst = record.IgstTaxPaidByItcIgst;
                    Table9_DetailsOfTaxPaid.CgstTaxPayable = record.CgstTaxPayable;
                    Table9_DetailsOfTaxPaid.CgstTaxPaidByCash = record.CgstTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.CgstTaxPaidByItcCgst = record.CgstTaxPaidByItcCgst;
                    Table9_DetailsOfTaxPaid.CgstTaxPaidByItcIgst = record.CgstTaxPaidByItcIgst;
                    Table9_DetailsOfTaxPaid.SgstTaxPayable = record.SgstTaxPayable;
                    Table9_DetailsOfTaxPaid.SgstTaxPaidByCash = record.SgstTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.SgstTaxPaidByItcSgst = record.SgstTaxPaidByItcSgst;
                    Table9_DetailsOfTaxPaid.SgstTaxPaidByItcIgst = record.SgstTaxPaidByItcIgst;
                    Table9_DetailsOfTaxPaid.CessTaxPayable = record.CessTaxPayable;
                    Table9_DetailsOfTaxPaid.CessTaxPaidByCash = record.CessTaxPaidByCash;
                    Table9_DetailsOfTaxPaid.CessTaxPaidByItcCess = record.CessTaxPaidByItcCess;
                    Table9_DetailsOfTaxPaid.InterestPayable = record.InterestPayable;
                    Table9_DetailsOfTaxPaid.InterestPaidByCash = record.InterestPaidByCash;
                    Table9_DetailsOfTaxPaid.LateFeesPayable = record.LateFeesPayable;
                    Table9_DetailsOfTaxPaid.LateFeesPaidByCash = record.LateFeesPaidByCash;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
        }
    }
}
