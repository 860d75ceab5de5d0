/*
 * Loads or creates the GSTR-9C record for the current client, filing period and view mode, and
 * files that return through the API. Loading looks up the record, creating and saving a new one if
 * none exists, and makes sure every table collection on it exists. It then exposes the first row
 * of each single-row table through this control's properties and publishes the record as
 * DataSource. Before the totals are recalculated it fills the ARN fields and adds blank grid rows.
 * The flags blnFormLoad and InProgress are held while loading runs. A grid handler grows editable
 * grids when the user presses Down near the end, and the File Return button checks several
 * conditions before calling the filing API and storing the returned acknowledgement.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        #region Grid Events
        /// <summary>
        /// Runs on cell activation, but only acts if the Down key is held at that moment. Using
        /// dynamic lets one handler serve any grid whose ItemsSource has Count and Add.
        /// </summary>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid sfGrid = (SfDataGrid)sender;
                    dynamic lst = sfGrid.ItemsSource;
                    // A new row is appended once the selection is on one of the last two rows;
                    // with 5 items, index 3 or 4 meets 3 >= 5 - 2 and triggers an add.
                    if (sfGrid.SelectedIndex >= lst.Count - 2)
                    {
                        // The new row has the selected row's runtime type, so that type needs a
                        // parameterless constructor. Setting Gstr9CId ties the row to the return
                        // now loaded.
                        dynamic newInstance = Activator.CreateInstance(sfGrid.SelectedItem.GetType());
                        newInstance.Gstr9CId = Gstr9CID;
                        lst.Add(newInstance);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, for example a null SelectedItem, and no row is added.
                Logger.Error(ex);
            }
        }
        #endregion

        #region Data Loading
        /// <summary>
        /// Declared async void, so callers cannot await it or see its exceptions. Errors inside the
        /// try block are logged, and the method goes on to clear the flags and recalculate totals.
        /// </summary>
        public async void LoadGSTR9CData()
        {
            try
            {
                blnFormLoad = true;
                // If the context, the period or the view mode is missing, the method returns
                // without loading anything.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                Logger.Debug("Entered LoadGSTR9CData");
                ProgressPanel.progressText = "Loading...";
                InProgress = true;
                // A record is identified by client, filing period and view mode together, and only
                // the first match is used.
                var ds = DatabaseContext.dbGstr9c.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode==ViewMode);
                if (ds != null)
                {
                    Gstr9CID = ds.Gstr9CId;
                    ProgressPanel.dbLastAction = "GSTR9C Loaded for " + FilingPeriod;
                }
                else
                {
                    // A new record starts with IsAuditor set to "NA". It is saved at once so that
                    // its Gstr9CId is known before any child rows copy it.
                    ds = DatabaseContext.dbGstr9c.Create();
                    ds.ClientId = TaxPayerID;
                    ds.FilingPeriod = FilingPeriod;
                    ds.GSTIN = GSTIN;
                    ds.ViewMode = ViewMode;
                    ds.IsAuditor = "NA";
                    DatabaseContext.dbGstr9c.Add(ds);
                    // Runs before the save, paired with the AddBlankRows call at the end of
                    // loading.
                    RemoveBlankRows();
                    await DatabaseContext.SaveChangesAsync();
                    // Read after SaveChangesAsync so that Gstr9CID holds the value produced by the
                    // save.
                    Gstr9CID = ds.Gstr9CId;
                }
                // Loaded records also have their stored GSTIN replaced with the control's current
                // value.
                ds.GSTIN = GSTIN;
                // Records with an empty IsAuditor get the same "NA" default that new records get.
                if (String.IsNullOrEmpty(ds.IsAuditor))
                {
                    ds.IsAuditor = "NA";
                }
                // Fills the per-table properties and creates any null collections before the
                // record is published through DataSource.
                LoadDatasourceDependentObject(ds);
                DataSource = ds;
                // Raised with null arguments. The checks below read ReturnDate and ReturnAckNo
                // after any handlers have run.
                LoadReturnAckNo?.Invoke(null, null);
                // A stored ARN date or ARN is kept; each is only filled from the control's values
                // when empty.
                if (string.IsNullOrEmpty(DataSource.ArnDate) && !string.IsNullOrEmpty(ReturnDate))
                {
                    DataSource.ArnDate = ReturnDate;
                }
                if (string.IsNullOrEmpty(DataSource.Arn) && !string.IsNullOrEmpty(ReturnAckNo))
                {
                    DataSource.Arn = ReturnAckNo;
                }
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                // Loading errors go to the database log together with the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after both success and caught errors. Totals are recalculated only after
            // blnFormLoad is cleared.
            InProgress = false;
            blnFormLoad = false;
            await CallAllTotalEvent();
        }



        /// <summary>
        /// For each single-row table, if the collection has rows, the first row is exposed through
        /// the matching property and any further rows are ignored. Otherwise the collection is
        /// replaced with a new one holding one new row linked to the record's Gstr9CId, so after a
        /// successful run every such property refers to a row inside the record. If an exception
        /// occurs, the tables after the failing one are left unset and the error is logged.
        /// </summary>
        private void LoadDatasourceDependentObject(Gstr9C ds)
        {
            try
            {
                if (ds.Table5_ReconciliationOfGrossTurnover != null && ds.Table5_ReconciliationOfGrossTurnover.Count > 0)
                {
                    Table5_ReconciliationOfGrossTurnover = (ds.Table5_ReconciliationOfGrossTurnover.FirstOrDefault());
                }
                else
                {
                    ds.Table5_ReconciliationOfGrossTurnover = new System.Collections.ObjectModel.ObservableCollection<Table5ReconciliationOfGrossTurnover>();
                    Table5_ReconciliationOfGrossTurnover = new Table5ReconciliationOfGrossTurnover();
                    Table5_ReconciliationOfGrossTurnover.Gstr9CId = ds.Gstr9CId;
                    ds.Table5_ReconciliationOfGrossTurnover.Add(Table5_ReconciliationOfGrossTurnover);
                }

                if (ds.Table7_ReconciliationOfTaxableTurnover != null && ds.Table7_ReconciliationOfTaxableTurnover.Count > 0)
                {
                    Table7_ReconciliationOfTaxableTurnover = (ds.Table7_ReconciliationOfTaxableTurnover.FirstOrDefault());
                }
                else
                {
                    ds.Table7_ReconciliationOfTaxableTurnover = new System.Collections.ObjectModel.ObservableCollection<Table7ReconciliationOfTaxableTurnover>();
                    Table7_ReconciliationOfTaxableTurnover = new Table7ReconciliationOfTaxableTurnover();
                    Table7_ReconciliationOfTaxableTurnover.Gstr9CId = ds.Gstr9CId;
                    ds.Table7_ReconciliationOfTaxableTurnover.Add(Table7_ReconciliationOfTaxableTurnover);
                }

                if (ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable != null && ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Count > 0)
                {
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = (ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.FirstOrDefault());
                }
                else
                {
                    ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new System.Collections.ObjectModel.ObservableCollection<Table9ReconciliationOfRateWiseLiabilityAndAmtPayable>();
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new Table9ReconciliationOfRateWiseLiabilityAndAmtPayable();
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Gstr9CId = ds.Gstr9CId;
                    ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Add(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable);
                }

                if (ds.Table11_AdditionalAmtPayableButNotPaid != null && ds.Table11_AdditionalAmtPayableButNotPaid.Count > 0)
                {
                    Table11_AdditionalAmtPayableButNotPaid = (ds.Table11_AdditionalAmtPayableButNotPaid.FirstOrDefault());
                }
                else
                {
                    ds.Table11_AdditionalAmtPayableButNotPaid = new System.Collections.ObjectModel.ObservableCollection<Table11AdditionalAmtPayableButNotPaid>();
                    Table11_AdditionalAmtPayableButNotPaid = new Table11AdditionalAmtPayableButNotPaid();
                    Table11_AdditionalAmtPayableButNotPaid.Gstr9CId = ds.Gstr9CId;
                    ds.Table11_AdditionalAmtPayableButNotPaid.Add(Table11_AdditionalAmtPayableButNotPaid);
                }

                if (ds.Table12_ReconciliationOfNetItc != null && ds.Table12_ReconciliationOfNetItc.Count > 0)
                {
                    Table12_ReconciliationOfNetItc = (ds.Table12_ReconciliationOfNetItc.FirstOrDefault());
                }
                else
                {
                    ds.Table12_ReconciliationOfNetItc = new System.Collections.ObjectModel.ObservableCollection<Table12ReconciliationOfNetItc>();
                    Table12_ReconciliationOfNetItc = new Table12ReconciliationOfNetItc();
                    Table12_ReconciliationOfNetItc.Gstr9CId = ds.Gstr9CId;
                    ds.Table12_ReconciliationOfNetItc.Add(Table12_ReconciliationOfNetItc);
                }

                if (ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail != null && ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Count > 0)
                {
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = (ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.FirstOrDefault());
                }
                else
                {
                    ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new System.Collections.ObjectModel.ObservableCollection<Table14ReconciliationOfItcDeclInGstr9WithItcAvail>();
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new Table14ReconciliationOfItcDeclInGstr9WithItcAvail();
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Gstr9CId = ds.Gstr9CId;
                    ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Add(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail);
                }

                if (ds.Table16_TaxPayableOnUnReconciledDifferenceInItc != null && ds.Table16_TaxPayableOnUnReconciledDifferenceInItc.Count > 0)
                {
                    Table16_TaxPayableOnUnReconciledDifferenceInItc = (ds.Table16_TaxPayableOnUnReconciledDifferenceInItc.FirstOrDefault());
                }
                else
                {
                    ds.Table16_TaxPayableOnUnReconciledDifferenceInItc = new System.Collections.ObjectModel.ObservableCollection<Table16TaxPayableOnUnReconciledDifferenceInItc>();
                    Table16_TaxPayableOnUnReconciledDifferenceInItc = new Table16TaxPayableOnUnReconciledDifferenceInItc();
                    Table16_TaxPayableOnUnReconciledDifferenceInItc.Gstr9CId = ds.Gstr9CId;
                    ds.Table16_TaxPayableOnUnReconciledDifferenceInItc.Add(Table16_TaxPayableOnUnReconciledDifferenceInItc);
                }

                if (ds.AuditorRecomOnAdditionalLiability != null && ds.AuditorRecomOnAdditionalLiability.Count > 0)
                {
                    AuditorRecomOnAdditionalLiability = (ds.AuditorRecomOnAdditionalLiability.FirstOrDefault());
                }
                else
                {
                    ds.AuditorRecomOnAdditionalLiability = new System.Collections.ObjectModel.ObservableCollection<AuditorRecommendationOnAdditionalLiability>();
                    AuditorRecomOnAdditionalLiability = new AuditorRecommendationOnAdditionalLiability();
                    AuditorRecomOnAdditionalLiability.Gstr9CId = ds.Gstr9CId;
                    ds.AuditorRecomOnAdditionalLiability.Add(AuditorRecomOnAdditionalLiability);
                }

                // Follows the same first-row-or-seed rule as the tables above, written inline.
                if (ds.ItcCashBalDetails == null || ds.ItcCashBalDetails.Count == 0)
                {
                    ds.ItcCashBalDetails = new System.Collections.ObjectModel.ObservableCollection<ItcCashBalanceDetails> { new ItcCashBalanceDetails { Gstr9CId = ds.Gstr9CId } };
                }
                // Get Balance writes the fetched balance into this row, which is saved with the return.
                ItcCashBalDetails = ds.ItcCashBalDetails.FirstOrDefault();

                // The reasons tables, like DocumentUploadDetails, are multi-row lists. They are
                // only created when null, are left empty and get no seed row.
                if (ds.Table6_ReasonsForReconciled == null)
                {
                    ds.Table6_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<Table6ReasonsForReconcile>();
                }
                if (ds.Table8_ReasonsForReconciled == null)
                {
                    ds.Table8_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<Table8ReasonsForReconcile>();
                }
                if (ds.Table10_ReasonsForReconciled == null)
                {
                    ds.Table10_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<Table10ReasonsForReconcile>();
                }
                if (ds.Table13_ReasonsForReconciled == null)
                {
                    ds.Table13_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<Table13ReasonsForReconcile>();
                }
                if (ds.Table15_ReasonsForReconciled == null)
                {
                    ds.Table15_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<Table15ReasonsForReconcile>();
                }
                if (ds.DocumentUploadDetails == null)
                {
                    ds.DocumentUploadDetails = new System.Collections.ObjectModel.ObservableCollection<DocumentUpload>();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }

        }

        #endregion

        #region Button Events

        /// <summary>
        /// Passes the selection change on to FYChanged subscribers with the original sender and
        /// arguments; nothing is reloaded here.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Passes the selection change on to ViewModeChanged subscribers in the same way.
        /// </summary>
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }




        /// <summary>
        /// Checks run in this order: license, EVC OTP when signing by EVC, PAN of the signer, and
        /// whether the return is already filed. The first check that fails shows its message and
        /// stops.
        /// </summary>
        private async void btnGSTR9CReturn_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
            {
                MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                return;
            }
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }
            // A null ReturnStatus counts as not filed.
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }
            try
            {
                // If the financial-year license check fails, the click ends here without showing a
                // message of its own.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear,FY,LicenseVersion))
                {
                    return;
                }
                // Filing only goes ahead on Yes; on No the method falls through and resets
                // InProgress.
                var msgRes = MessageBox.Show("It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return?", "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgRes == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    // Subscribers to FileGstr9CCompleted get the API result before the control's
                    // own ARN and status fields are updated.
                    TxnRespWithRefAck ret = await FileGSTR9CDetailsWithPayloadAsync(GstSession, FilingPeriod);
                    FileGstr9CCompleted?.Invoke(this, ret);
                    ReturnAckNo = ret.RefOrAckNo;
                    DataSource.Arn = ret.RefOrAckNo;
                    // The filing date comes from the local clock as day/month/four-digit year, and
                    // the same string is written to ReturnDate and DataSource.ArnDate.
                    ReturnDate = (DateTime.Now).ToString("dd/MM/yyyy");
                    DataSource.ArnDate = (DateTime.Now).ToString("dd/MM/yyyy");
                    // Arn and ArnDate are written even when no acknowledgement came back. The
                    // status only becomes read-only when RefOrAckNo is non-empty.
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = ret.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // API failures are logged to the progress panel, and InProgress is reset on the
                // next line in every case.
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        #endregion

    }
}
