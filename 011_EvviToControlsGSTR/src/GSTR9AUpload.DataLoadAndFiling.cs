/*
 * Loads or creates the GSTR9A record for the current taxpayer, filing period and view mode, gives
 * each return section one working row, and handles grid editing and filing of the return.
 * LoadGSTR9AData finds or saves the record, stores its key in Gstr9AID, and calls
 * LoadDatasourceDependentObject to fill the section properties. It then assigns DataSource, raises
 * LoadReturnAckNo and recalculates totals. The grid handlers add blank rows stamped with Gstr9AID,
 * so they depend on a load having set that key first. btnGSTR9AReturn_Click runs a series of
 * checks, files through FileGSTR9ADetailsWithPayloadAsync, and records the acknowledgement number
 * and status.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Licensing;
using Syncfusion.Pdf;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Syncfusion.UI.Xaml.Grid;
using System.Net.NetworkInformation;
using System.Data.Entity;
using Syncfusion.Data.Extensions;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        /// <summary>
        /// Appends one blank row per copied clipboard line to the grid's source. It writes no cell
        /// values itself; each new row is stamped with the loaded Gstr9AID.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                #region Checking Records Count
                // Splitting on "\n" leaves one extra element, so the count is reduced by one. For
                // example, "a\nb\n" gives three parts and adds two rows, while "a\nb" without a
                // trailing newline gives two parts and adds only one row.
                var allCopiedText = Regex.Split(Clipboard.GetText(), "\\n");
                int allCopiedTextCount = allCopiedText.Count() - 1;
                #endregion
                SfDataGrid sfgrid = sender as SfDataGrid;
                dynamic source = sfgrid.ItemsSource;
                // If the grid has no current item, this throws. The error is logged and no rows
                // are added.
                var currentItemType = sfgrid.CurrentItem.GetType();
                for (int loopCount = 0; loopCount < allCopiedTextCount; loopCount++)
                {
                    // The row type needs a public parameterless constructor and a Gstr9AId
                    // property. Because the object is dynamic, a missing property fails only at
                    // run time and lands in the catch.
                    dynamic classObj = Activator.CreateInstance(currentItemType);
                    classObj.Gstr9AId = Gstr9AID;
                    // ItemsSource is used dynamically, so it must expose an Add method, such as an
                    // ObservableCollection does.
                    source.Add(classObj);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Delete clears the value in the current cell and leaves the row in place. The row is the
        /// grid's current item, so grouping, filtering or selection cannot redirect the clear.
        /// </summary>
        private void GridKeyDownEvent(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Only the Delete key is handled; every other key passes through untouched.
                if (e.Key == Key.Delete)
                {
                    SfDataGrid dgrid = sender as SfDataGrid;
                    object record = dgrid.CurrentItem;
                    // The value is read through the view's property accessor, so a cell that is
                    // already null is left alone.
                    if (dgrid.View.GetPropertyAccessProvider().GetValue(record, dgrid.CurrentColumn.MappingName) != null)
                    {
                        var currentitem = dgrid.CurrentColumn.MappingName;
                        // The value is written back through the same item properties, so the row
                        // stays in the collection with only this column cleared.
                        dgrid.View.GetItemProperties().SetValue(record, null, currentitem);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs on every current-cell activation, but it only acts while the Down arrow is held.
        /// Activating a cell with the mouse or Tab therefore never adds a row.
        /// </summary>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                #region Adding Rows
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid sfgrid = sender as SfDataGrid;
                    dynamic source = sfgrid.ItemsSource;
                    dynamic itemsCount = source.Count;
                    // A row is added when the selection is within the last two rows. With 5 items,
                    // the threshold is 5 - 2 = 3, so index 3 or 4 appends a sixth row.
                    if (sfgrid.SelectedIndex >= itemsCount - 2)
                    {
                        // The new row copies the type of the selected row, not of the current
                        // item. If nothing is selected, this throws and the error is logged.
                        object row = sfgrid.SelectedItem;
                        var itemType = row.GetType();
                        dynamic classObj = Activator.CreateInstance(itemType);
                        classObj.Gstr9AId = Gstr9AID;
                        source.Add(classObj);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Declared async void, so callers cannot await it. Errors are caught inside and reported
        /// through the progress panel.
        /// </summary>
        public async void LoadGSTR9AData()
        {
            try
            {
                // blnFormLoad stays true while data is being loaded and is cleared at the end.
                blnFormLoad = true;
                // Returning here leaves the try before the reset at the end of the method.
                // blnFormLoad stays true, and totals are not recalculated.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode)) return;
                Logger.Debug("Entered LoadGSTR9AData");

                ProgressPanel.progressText = "Loading...";
                InProgress = true;
                // Looks up a record by client, filing period and view mode. If duplicates exist,
                // only the first match is used.
                Core.Gstr9A ds = DatabaseContext.dbGstr9a.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode==ViewMode).FirstOrDefault();
                if (ds != null)
                {
                    Gstr9AID = ds.Gstr9AId;
                    ProgressPanel.dbLastAction = "GSTR9A Loaded for " + FilingPeriod;
                }
                else
                {
                    ds = DatabaseContext.dbGstr9a.Create();//Note: Create version return Proxy not the original object.
                    ds.ClientId = TaxPayerID;
                    ds.FilingPeriod = FilingPeriod;
                    ds.GSTIN = GSTIN;
                    ds.ViewMode = ViewMode;
                    DatabaseContext.dbGstr9a.Add(ds);
                    // The record is saved before its key is read, because Entity Framework fills
                    // the generated Gstr9AId only after SaveChanges.
                    await DatabaseContext.SaveChangesAsync();
                    Gstr9AID = ds.Gstr9AId;
                }

                // GSTIN is overwritten on loaded records as well. This only changes the tracked
                // entity and does not save it.
                ds.GSTIN = GSTIN;

                // Section rows are set up before DataSource is assigned, so every section property
                // already holds a row when DataSource changes.
                LoadDatasourceDependentObject(ds);

                DataSource = ds;
                // Raised with a null sender and null arguments, after DataSource is set.
                LoadReturnAckNo?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after success and after a caught error alike, but not after the early return
            // above.
            InProgress = false;
            blnFormLoad = false;
            // Totals are recalculated only after blnFormLoad is cleared.
            CallAllTotalEvent();
        }

        /// <summary>
        /// Every section follows the same pattern. If the collection has rows, its first row
        /// becomes the section property. Otherwise a new collection with one new row, linked by
        /// Gstr9AId, is attached to the record. Any extra rows stay in the collection but are not
        /// exposed here, and nothing is saved in this method.
        /// </summary>
        private void LoadDatasourceDependentObject(Core.Gstr9A ds)
        {
            try
            {
                #region Load Table6_DetailsOfTaxableOutwordSupplies
                if (ds.Table6_DetailsOfTaxableOutwordSupplies != null && ds.Table6_DetailsOfTaxableOutwordSupplies.Count > 0)
                    Table6_DetailsOfTaxableOutwordSupplies = ds.Table6_DetailsOfTaxableOutwordSupplies.FirstOrDefault();
                else
                {
                    // The collection is replaced both when it is null and when it is non-null but
                    // empty.
                    ds.Table6_DetailsOfTaxableOutwordSupplies = new ObservableCollection<Core.Gstr9A.Table6DetailsOfTaxableOutwordSupplies>();
                    Table6_DetailsOfTaxableOutwordSupplies = new Core.Gstr9A.Table6DetailsOfTaxableOutwordSupplies();
                    Table6_DetailsOfTaxableOutwordSupplies.Gstr9AId = ds.Gstr9AId;
                    ds.Table6_DetailsOfTaxableOutwordSupplies.Add(Table6_DetailsOfTaxableOutwordSupplies);
                }
                #endregion

                #region Load Table7_DetailsOfInwardSuppliesTaxWithReverseCharge
                if (ds.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge != null && ds.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.Count > 0)
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge = ds.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault();
                else
                {
                    ds.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge = new ObservableCollection<Core.Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge>();
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge = new Core.Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge();
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.Gstr9AId = ds.Gstr9AId;
                    ds.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.Add(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge);
                }
                #endregion

                #region Load Table8_DetailsOfInwardSupplies
                if (ds.Table8_DetailsOfInwardSupplies != null && ds.Table8_DetailsOfInwardSupplies.Count > 0)
                    Table8_DetailsOfInwardSupplies = ds.Table8_DetailsOfInwardSupplies.FirstOrDefault();
                else
                {
                    // The collection type Table8DetailsOfInwardSuppliesTax differs in name from
                    // the property. The property still holds that collection's first or new row.
                    ds.Table8_DetailsOfInwardSupplies = new ObservableCollection<Core.Gstr9A.Table8DetailsOfInwardSuppliesTax>();
                    Table8_DetailsOfInwardSupplies = new Core.Gstr9A.Table8DetailsOfInwardSuppliesTax();
                    Table8_DetailsOfInwardSupplies.Gstr9AId = ds.Gstr9AId;
                    ds.Table8_DetailsOfInwardSupplies.Add(Table8_DetailsOfInwardSupplies);
                }
                #endregion

                #region Load Table9_DetailsOfTaxesPaid
                if (ds.Table9_DetailsOfTaxesPaid != null && ds.Table9_DetailsOfTaxesPaid.Count > 0)
                    Table9_DetailsOfTaxesPaid = ds.Table9_DetailsOfTaxesPaid.FirstOrDefault();
                else
                {
                    ds.Table9_DetailsOfTaxesPaid = new ObservableCollection<Core.Gstr9A.Table9DetailsOfTaxesPaid>();
                    Table9_DetailsOfTaxesPaid = new Core.Gstr9A.Table9DetailsOfTaxesPaid();
                    Table9_DetailsOfTaxesPaid.Gstr9AId= ds.Gstr9AId;
                    ds.Table9_DetailsOfTaxesPaid.Add(Table9_DetailsOfTaxesPaid);
                }
                #endregion

                #region Load Table10_PrevYearTranDeclaredInCurrentFY
                if (ds.Table10_PrevYearTranDeclaredInCurrentFY != null && ds.Table10_PrevYearTranDeclaredInCurrentFY.Count > 0)
                    Table10_PrevYearTranDeclaredInCurrentFY = ds.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault();
                else
                {
                    ds.Table10_PrevYearTranDeclaredInCurrentFY = new ObservableCollection<Core.Gstr9A.Table10PrevYearTranDeclaredInCurrentFY>();
                    Table10_PrevYearTranDeclaredInCurrentFY = new Core.Gstr9A.Table10PrevYearTranDeclaredInCurrentFY();
                    Table10_PrevYearTranDeclaredInCurrentFY.Gstr9AId = ds.Gstr9AId;
                    ds.Table10_PrevYearTranDeclaredInCurrentFY.Add(Table10_PrevYearTranDeclaredInCurrentFY);
                }
                #endregion

                #region Load Table14_DifferentialTaxPaid
                if (ds.Table14_DifferentialTaxPaid != null && ds.Table14_DifferentialTaxPaid.Count > 0)
                    Table14_DifferentialTaxPaid = ds.Table14_DifferentialTaxPaid.FirstOrDefault();
                else
                {
                    ds.Table14_DifferentialTaxPaid = new ObservableCollection<Core.Gstr9A.Table14DifferentialTaxPaid>();
                    Table14_DifferentialTaxPaid = new Core.Gstr9A.Table14DifferentialTaxPaid();
                    Table14_DifferentialTaxPaid.Gstr9AId = ds.Gstr9AId;
                    ds.Table14_DifferentialTaxPaid.Add(Table14_DifferentialTaxPaid);
                }
                #endregion

                #region Load Table15_OtherInfoDemandsAndRefunds
                if (ds.Table15_OtherInfoDemandsAndRefunds != null && ds.Table15_OtherInfoDemandsAndRefunds.Count > 0)
                    Table15_OtherInfoDemandsAndRefunds = ds.Table15_OtherInfoDemandsAndRefunds.FirstOrDefault();
                else
                {
                    ds.Table15_OtherInfoDemandsAndRefunds = new ObservableCollection<Core.Gstr9A.Table15OtherInfoDemandsAndRefunds>();
                    Table15_OtherInfoDemandsAndRefunds = new Core.Gstr9A.Table15OtherInfoDemandsAndRefunds();
                    Table15_OtherInfoDemandsAndRefunds.Gstr9AId = ds.Gstr9AId;
                    ds.Table15_OtherInfoDemandsAndRefunds.Add(Table15_OtherInfoDemandsAndRefunds);
                }
                #endregion

                #region Load Table16_DetailsOfCreditReversedOrAvailed
                if (ds.Table16_DetailsOfCreditReversedOrAvailed != null && ds.Table16_DetailsOfCreditReversedOrAvailed.Count > 0)
                    Table16_DetailsOfCreditReversedOrAvailed = ds.Table16_DetailsOfCreditReversedOrAvailed.FirstOrDefault();
                else
                {
                    ds.Table16_DetailsOfCreditReversedOrAvailed = new ObservableCollection<Core.Gstr9A.Table16DetailsOfCreditReversedOrAvailed>();
                    Table16_DetailsOfCreditReversedOrAvailed = new Core.Gstr9A.Table16DetailsOfCreditReversedOrAvailed();
                    Table16_DetailsOfCreditReversedOrAvailed.Gstr9AId = ds.Gstr9AId;
                    ds.Table16_DetailsOfCreditReversedOrAvailed.Add(Table16_DetailsOfCreditReversedOrAvailed);
                }
                #endregion

                #region Load ItcCashBalDetails
                // The cash and ITC balance section follows the same rule as the tables above it.
                if (ds.ItcCashBalDetails != null && ds.ItcCashBalDetails.Count > 0)
                    ItcCashBalDetails = ds.ItcCashBalDetails.FirstOrDefault();
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<Core.Gstr9A.ItcCashBalanceDetails>();
                    ItcCashBalDetails = new Core.Gstr9A.ItcCashBalanceDetails();
                    ItcCashBalDetails.Gstr9AId = ds.Gstr9AId;
                    ds.ItcCashBalDetails.Add(ItcCashBalDetails);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception stops the remaining sections. Sections handled before it keep their
                // values, and later ones keep whatever they held before.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Forwards the financial year selection change unchanged, with the same sender and
        /// arguments.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Forwards the view mode selection change unchanged, with the same sender and arguments.
        /// </summary>
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Checks run in order, and the first one that fails shows a message and returns. These
        /// early returns happen before InProgress is set, so no cleanup is needed.
        /// </summary>
        private async void btnGSTR9AReturn_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            // An OTP is required only when SignType is "EVC". Other sign types skip this check.
            if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
            {
                MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                return;
            }
            // SignID must be set for every sign type.
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }
            // Any status containing "Return Filed" blocks filing. A null status passes this check.
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }

            // A null IsNil means the Nil Return choice was never made. A null DataSource also
            // fails here.
            if (DataSource?.IsNil == null)
            {
                MessageBox.Show("Please select the Whether Return is Nil Return ?  (Yes or No) in Basic Details before filing the Return.");
                return;
            }

            try
            {
                // When the license check fails, the method returns with no message of its own.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }

                // Answering No leaves every value unchanged.
                if (MessageBox.Show("It is recommended to check the Download and check Final Data before Filing the Return using DSC. Do you want to File Return?", "File Return with DSC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    #region File Return
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    // Files using the current GST session and filing period. The response carries
                    // both the acknowledgement number and the outcome text.
                    TxnRespWithRefAck ret = await FileGSTR9ADetailsWithPayloadAsync(GstSession, FilingPeriod);
                    // Subscribers get the raw response before the acknowledgement number and
                    // status are updated here.
                    FileGstr9ACompleted?.Invoke(this, ret);
                    ReturnAckNo = ret.RefOrAckNo;
                    // The filing date is always set to the local date in dd/MM/yyyy format, even
                    // when no acknowledgement number came back.
                    ReturnDate = DateTime.Now.ToString("dd/MM/yyyy");

                    // The status becomes read-only filed only when an acknowledgement number was
                    // returned. Otherwise the previous status stays in place.
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                        ReturnStatus = "Return Filed (Read Only)";

                    ProgressPanel.apiLastAction = ret.TxnOutcome;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Filing errors are logged to the progress panel. The status and acknowledgement
                // number keep whatever values were assigned before the error.
                Logger.APIError(ex, ProgressPanel);
            }
            // Runs after both success and failure, so the progress indicator is always cleared
            // once filing starts.
            InProgress = false;
        }
    }
}
