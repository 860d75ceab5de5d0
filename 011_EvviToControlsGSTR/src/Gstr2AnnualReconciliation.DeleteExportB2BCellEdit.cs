/*
 * Handles the context-menu and cell-edit events of the reconciliation grids in this user control.
 * The delete-all handler finds the grid behind the clicked context menu and picks its schedule by
 * grid name. It refuses the auto-filled schedules and, for the others, marks the schedule's stored
 * rows as Deleted in the saved-data context. The preview and export items pass the event straight
 * to SharedMethod. The two B2B cell-end-edit handlers recompute tax, total and ITC columns from
 * the edited row and copy an action flag to every line of one invoice. The not-in-saved-data
 * handler can also copy a row into the saved data and reload the grids. Each handler catches and
 * logs its own exceptions.
 */
using GenerateUDIN;

using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;

using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Handles the context-menu item that deletes a whole schedule. The grid is found from the
        /// menu, not passed in. Nothing happens until the user confirms. The switch on the grid
        /// name decides whether deleting is allowed and which backing list is used. This method
        /// only sets entity states to Deleted. It does not call SaveChanges on either context, and
        /// it does not remove the rows from the bound lists.
        /// </summary>
        private void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender must be a MenuItem whose parent is a ContextMenu. If it is not, a
                // null dereference follows and the exception is logged by the catch below.
                var GetPopupMen = (sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu;
                // The context menu's PlacementTarget is cast directly to SfGridBase, so a target
                // of another type throws InvalidCastException instead of giving null.
                var GetGrid = ((Syncfusion.UI.Xaml.Grid.SfGridBase)(GetPopupMen.PlacementTarget)) as SfDataGrid;
                var items = GetGrid.ItemsSource as IEnumerable<object>;

                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The delete runs only when at least one row is selected, although it removes
                    // all matching rows and not only the selected ones. With nothing selected, no
                    // success message is shown.
                    if (GetGrid.SelectedItems.Count() > 0)
                    {
                        // The grid name selects the schedule. A name that matches no case falls
                        // through and still shows the success message below.
                        switch (GetGrid.Name)
                        {
                            // Match grids and not-in-saved-data grids return early with a refusal,
                            // so the success message after the switch is skipped for them.
                            case "sfB2bMatchInv":
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                return;

                            case "sfB2bMisMatchInv":
                                // The type of the first selected item is compared by its runtime
                                // type name. If it is not "B2BInv", nothing is marked, but the
                                // success message is still shown.
                                if (GetGrid.SelectedItems[0].GetType().Name == "B2BInv")
                                {
                                    // Only rows with Id > 0 and ViewMode "Saved Data" are taken.
                                    // Because the list is already filtered this way, every row in
                                    // the loop below goes through the saved-data branch.
                                    var Temp = B2BMismatchData.Where(x => x.Id > 0).ToList().Where(x => x.ViewMode == "Saved Data").ToList();
                                    if (Temp != null)
                                    {
                                        // The loop empties a local copy, taking the first element
                                        // each time. The bound B2BMismatchData list itself is left
                                        // unchanged.
                                        while (Temp.Count() > 0)
                                        {
                                            if (Temp[0].ViewMode == "Saved Data")
                                            {
                                                // Setting State to Deleted through Entry attaches
                                                // the row to this context if it is not already
                                                // tracked. The row is removed from the database only
                                                // when this context is saved.
                                                DatabaseContextSavedData.Entry(Temp[0]).State = EntityState.Deleted;
                                            }
                                            else
                                            {
                                                DatabaseContextAutoFill.Entry(Temp[0]).State = EntityState.Deleted;
                                            }
                                            Temp.Remove(Temp[0]);
                                        }
                                    }
                                }
                                break;

                            case "sfB2bNotInSavedDataInv":
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                return;

                            case "sfB2bNotInGSTAutoFillInv":
                                if (GetGrid.SelectedItems[0].GetType().Name == "B2BInv")
                                {
                                    // Every row with Id > 0 in this list is marked, with no
                                    // ViewMode filter. Rows with Id 0 or less are skipped.
                                    var Temp = B2BNotInGSTAutoFillData.Where(x => x.Id > 0).ToList();
                                    if (Temp != null)
                                    {
                                        while (Temp.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry(Temp[0]).State = EntityState.Deleted;
                                            Temp.Remove(Temp[0]);
                                        }
                                    }
                                }
                                break;

                            // Credit/debit note grids follow the same pattern as the B2B ones.
                            // Match and not-in-saved-data grids are refused, and the other two are
                            // marked in the saved-data context.
                            case "sfCdnMatchRecord":
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                return;

                            case "sfCdnMismatchRecord":
                                // The check here compares against the "CreditDebit" type name, not
                                // "B2BInv".
                                if (GetGrid.SelectedItems[0].GetType().Name == "CreditDebit")
                                {
                                    var Temp = CDNMismatchData.Where(x => x.Id > 0).ToList().Where(x => x.ViewMode == "Saved Data").ToList();
                                    if (Temp != null)
                                    {
                                        while (Temp.Count() > 0)
                                        {
                                            if (Temp[0].ViewMode == "Saved Data")
                                            {
                                                DatabaseContextSavedData.Entry(Temp[0]).State = EntityState.Deleted;
                                            }
                                            else
                                            {
                                                DatabaseContextAutoFill.Entry(Temp[0]).State = EntityState.Deleted;
                                            }
                                            Temp.Remove(Temp[0]);
                                        }
                                    }
                                }
                                break;

                            case "sfCdnNotInSavedDataRecord":
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                return;

                            case "sfCdnNotInGstAutoFillDataRecord":
                                if (GetGrid.SelectedItems[0].GetType().Name == "CreditDebit")
                                {
                                    // As in the B2B not-in-autofill case, all rows with Id > 0 are
                                    // marked, whatever their ViewMode.
                                    var Temp = CDNNotInGSTAutoFillData.Where(x => x.Id > 0).ToList();
                                    if (Temp != null)
                                    {
                                        while (Temp.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry(Temp[0]).State = EntityState.Deleted;
                                            Temp.Remove(Temp[0]);
                                        }
                                    }
                                }
                                break;
                        }
                        // This message is shown after the switch.
                        MessageBox.Show("All Rows Deleted Successfully.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so entries already marked before a failure keep
                // their Deleted state in the context.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Passes the preview request to SharedMethod and logs any exception instead of letting it
        /// reach the UI.
        /// </summary>
        private void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.OnPreviewSheetClick(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The PDF export is done by SharedMethod with the same sender and event arguments. A
        /// failure is logged and shown to no one here.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Passes the Excel export to SharedMethod. As with the other menu handlers, any exception
        /// is logged and swallowed.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        #region B2B Mis-Match Invoices
        /// <summary>
        /// Recalculates dependent columns after a cell edit in the B2B mismatch grid. The row comes
        /// from the current cell. Any exception is reported, and a failed recalculation leaves the
        /// row half updated.
        /// </summary>
        private void CurrentCellEndEditB2bMisMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The edited row is read from the grid's current cell, not from the event
                // arguments. A row that is not a B2BInv skips all processing.
                SfDataGrid sfGrid = sender as SfDataGrid;
                B2BInv record = sfGrid.CurrentCellInfo.RowData as B2BInv;
                if (record != null)
                {
                    // The row values are captured once, after the edit has been committed. Nulls
                    // become "" or 0, so the calculations below never see null inputs.
                    var CTIN = record?.CTIN ?? "";
                    var CheckSum = record?.CheckSum ?? "";
                    var ActionFlag = record?.ActionFlag ?? "";
                    var InvNo = record?.InvoiceNum ?? "";
                    var pos = record?.POS;
                    var ItcElgType = record?.ITCEligibilityType ?? "";
                    var Rate = record?.Rate ?? 0;
                    var TaxableValue = record?.TaxableValue ?? 0;
                    var Cess = record?.InvCessAmt ?? 0;

                    // The checks below test separate column names, so at most one branch runs for
                    // any single edit.
                    if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                    {
                        // A row with an empty CheckSum has its action flag cleared at once, and
                        // the method returns before any recalculation.
                        if (string.IsNullOrEmpty(CheckSum))
                        {
                            MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                            record.ActionFlag = "";
                            return;
                        }
                        else
                        {
                            List<B2BInv> Temp = new List<B2BInv>();
                            // The flag is copied to every line of the same invoice. CTIN and
                            // invoice number are matched after trimming and ignoring case, so
                            // "ab12 " matches "AB12". Lines already marked for upload (a non-empty
                            // ctlUploadFlag) keep their flag. A row whose CTIN or InvoiceNum is
                            // null never matches.
                            Temp = B2BMismatchData.Where(x => x.CTIN?.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() && x.InvoiceNum?.ToString().Trim().ToUpper() == InvNo.ToString().Trim().ToUpper()).ToList().Where(x => x.ctlUploadFlag == "").ToList();
                            for (int i = 0; i < Temp.Count(); i++)
                            {
                                Temp[i].ActionFlag = ActionFlag;
                            }
                        }
                    }
                    // For "ip" or "is", the four ITC-available amounts copy the row's current tax
                    // amounts. Any other value, including an empty one, sets all four to 0.
                    if (sfGrid.CurrentColumn.MappingName == "ITCEligibilityType")
                    {
                        if (ItcElgType == "ip" || ItcElgType == "is")
                        {
                            record.TotalITCAvailableCess = record.InvCessAmt;
                            record.TotalITCAvailableCGST = record.CGSTAmt;
                            record.TotalITCAvailableIGST = record.IGSTAmt;
                            record.TotalITCAvailableSGST = record.SGSTAmt;
                        }
                        else
                        {
                            record.TotalITCAvailableCess = 0;
                            record.TotalITCAvailableCGST = 0;
                            record.TotalITCAvailableIGST = 0;
                            record.TotalITCAvailableSGST = 0;
                        }
                    }
                    // After a manual tax edit, TotalAmount is rebuilt from the captured
                    // TaxableValue and Cess plus the three tax columns, with null taxes read as 0.
                    if (sfGrid.CurrentColumn.MappingName == "IGSTAmt"
                        || sfGrid.CurrentColumn.MappingName == "CGSTAmt"
                        || sfGrid.CurrentColumn.MappingName == "SGSTAmt"
                        || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                    {
                        var IGSTAmt = record?.IGSTAmt ?? 0;
                        var CGSTAmt = record?.CGSTAmt ?? 0;
                        var SGSTAmt = record?.SGSTAmt ?? 0;

                        // The value is set through the view's item properties rather than the
                        // record property. Example: 1000 + 0 + 90 + 90 + 5 gives 1185.
                        sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + Cess, "TotalAmount");
                    }

                    if (
                        sfGrid.CurrentColumn.MappingName == "Rate"
                        || sfGrid.CurrentColumn.MappingName == "TaxableValue"
                        || sfGrid.CurrentColumn.MappingName == "CTIN"
                        )
                    {
                        // If the first two characters (the state code) of the company GSTIN and
                        // the supplier CTIN differ, the supply counts as inter-state and only IGST
                        // applies. Otherwise the tax is split equally between CGST and SGST. A
                        // CTIN shorter than two characters gives null, so it takes IGST.
                        if (GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                        {
                            // Inter-state example: TaxableValue 1000 at Rate 18 gives IGST
                            // Round(1000 × 0.18, 2) = 180. CGST and SGST are cleared, and
                            // TotalAmount = 1000 + 180 + Cess.
                            sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, null, "SGSTAmt");
                            // GSTIN must have at least two characters. Otherwise the Substring
                            // call above throws and the catch reports the exception.
                            sfGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                            // Intra-state example: 1000 at Rate 18 gives CGST and SGST each
                            // Round(1000 × 0.18 × 0.5, 2) = 90. IGST is cleared, and TotalAmount =
                            // 1000 + 90 + 90 + Cess = 1180 + Cess.
                            sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Cess, "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is passed to DBError together with ProgressPanel. Values already
                // set on the row before the failure remain.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion
        #region B2B Not In Saved Data
        /// <summary>
        /// Handles edits in the grid of rows missing from the saved data. It is async void, so the
        /// awaited reload runs after the handler returns to the grid, and exceptions are caught
        /// only inside this try block. Its branches form an else-if chain on the edited column
        /// name.
        /// </summary>
        private async void CurrentCellEndEditB2bNotInSavedDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // With no saved-data context there is nothing to write to, so every edit in this
                // grid is ignored, even one that only needs a recalculation.
                if (DatabaseContextSavedData == null)
                {
                    return;
                }

                SfDataGrid sfGrid = sender as SfDataGrid;
                // As in the mismatch handler, the row comes from the current cell, and a row that
                // is not a B2BInv does nothing.
                B2BInv record = sfGrid.CurrentCellInfo.RowData as B2BInv;
                if (record != null)
                {
                    var CTIN = record?.CTIN ?? "";
                    var CheckSum = record?.CheckSum ?? "";
                    var ActionFlag = record?.ActionFlag ?? "";
                    var InvNo = record?.InvoiceNum ?? "";
                    var pos = record?.POS;
                    var ItcElgType = record?.ITCEligibilityType ?? "";
                    var Rate = record?.Rate ?? 0;
                    var TaxableValue = record?.TaxableValue ?? 0;
                    var Cess = record?.InvCessAmt ?? 0;

                    // MappingName is read with null checks, so a missing current column falls
                    // through to the later branches instead of throwing here.
                    if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "ActionFlag")
                    {
                        if (string.IsNullOrEmpty(CheckSum))
                        {
                            MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                            record.ActionFlag = "";
                            return;
                        }
                        // When CheckSum is present, the new flag is copied to every line of the
                        // same invoice in B2BNotInSavedData. Matching uses trimmed, upper-cased
                        // CTIN and invoice number, and only lines with an empty ctlUploadFlag
                        // change.
                        List<B2BInv> Temp = new List<B2BInv>();
                        Temp = B2BNotInSavedData.Where(x => x.CTIN?.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() && x.InvoiceNum?.ToString().Trim().ToUpper() == InvNo.ToString().Trim().ToUpper()).ToList().Where(x => x.ctlUploadFlag == "").ToList();
                        for (int i = 0; i < Temp.Count(); i++)
                        {
                            Temp[i].ActionFlag = ActionFlag;
                        }
                        // Only the flag "A" offers to add the invoice to the saved data. Other
                        // flags are just propagated.
                        if (ActionFlag == "A")
                        {
                            var Response = MessageBox.Show("Do you want to Add the selected Invoice in Saved Data(Purchase Register)?", "Add Record to Purchase Register", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (Response == MessageBoxResult.Yes)
                            {
                                // The saved-data header is looked up by client, the row's
                                // FilingPeriod and ViewMode "Saved Data". Its Gstr2Id becomes the
                                // parent key of the copied line.
                                int ifMonthExists = 0;

                                var TestSum = DatabaseContextSavedData.dbGstr2.FirstOrDefault(x => x.ClientId == TaxPayerID && x.FilingPeriod == record.FilingPeriod && x.ViewMode == "Saved Data");
                                if (TestSum != null)
                                {
                                    ifMonthExists = TestSum.Gstr2Id;
                                }
                                else
                                {
                                    // When no header exists for that period, one is created with
                                    // this client's GSTIN.
                                    EvviTo.Core.Gstr2 PRez = DatabaseContextSavedData.dbGstr2.Create();
                                    PRez.ClientId = TaxPayerID;
                                    PRez.FilingPeriod = record.FilingPeriod;
                                    PRez.GSTIN = GSTIN;
                                    PRez.ViewMode = "Saved Data";
                                    DatabaseContextSavedData.dbGstr2.Add(PRez);
                                    // SaveChanges runs before Gstr2Id is read, so the id used
                                    // below is the one the context has after the insert.
                                    DatabaseContextSavedData.SaveChanges();
                                    ifMonthExists = PRez.Gstr2Id;
                                }
                                // Only the edited line is copied, not the other lines of the same
                                // invoice that received the flag. The copy is a new entity with
                                // every field taken from the source row.
                                B2BInv b2b = new B2BInv();

                                b2b.ActionFlag = record.ActionFlag;
                                b2b.CGSTAmt = record.CGSTAmt;
                                b2b.CheckSum = record.CheckSum;
                                b2b.CounterPartyFilingStatus = record.CounterPartyFilingStatus;
                                b2b.CounterPartyFlag = record.CounterPartyFlag;
                                b2b.CTIN = record.CTIN;
                                b2b.ctlUploadFlag = record.ctlUploadFlag;
                                b2b.FilingPeriod = record.FilingPeriod;
                                b2b.Gstr2Id = ifMonthExists;
                                b2b.IGSTAmt = record.IGSTAmt;
                                b2b.InvCessAmt = record.InvCessAmt;
                                b2b.InvoiceDate = record.InvoiceDate;
                                b2b.InvoiceNum = record.InvoiceNum;
                                b2b.InvoiceType = record.InvoiceType;
                                b2b.InvoiceValue = record.InvoiceValue;
                                b2b.ITCEligibilityType = record.ITCEligibilityType;
                                b2b.LineNo = record.LineNo;
                                b2b.OriginalPeriod = record.OriginalPeriod;
                                b2b.POS = record.POS;
                                b2b.Rate = record.Rate;
                                // ReconcilationFlag is set to 1 on both the copy and the source
                                // row, marking the pair as reconciled.
                                b2b.ReconcilationFlag = 1;
                                b2b.ReverseCharge = record.ReverseCharge;
                                b2b.SGSTAmt = record.SGSTAmt;
                                b2b.TaxableValue = record.TaxableValue;
                                b2b.TotalAmount = record.TotalAmount;
                                b2b.TotalITCAvailableCess = record.TotalITCAvailableCess;
                                b2b.TotalITCAvailableCGST = record.TotalITCAvailableCGST;
                                b2b.TotalITCAvailableIGST = record.TotalITCAvailableIGST;
                                b2b.TotalITCAvailableSGST = record.TotalITCAvailableSGST;
                                b2b.UploadedBy = record.UploadedBy;
                                // ViewMode is set to "Saved Data" whatever mode the portal row
                                // had, so the copy belongs to the saved data.
                                b2b.ViewMode = "Saved Data";
                                // The copy is added to the saved-data context and saved at once,
                                // before the source row is touched.
                                DatabaseContextSavedData.dbGstr2B2BInv.Add(b2b);
                                DatabaseContextSavedData.SaveChanges();

                                record.ReconcilationFlag = 1;
                                // The source row's flag change is written through the autofill
                                // context. If that save fails, the saved-data copy stays stored.
                                DatabaseContextAutoFill.SaveChanges();

                                // After both saves, LoadReconcileData(true, false) reloads the
                                // grids.
                                await LoadReconcileData(true, false);
                            }
                        }
                    }
                    else if (sfGrid.CurrentColumn.MappingName == "ITCEligibilityType")
                    {
                        // Same ITC rule as in the mismatch grid: "ip" or "is" copies the tax
                        // amounts, and anything else sets them to 0.
                        if (ItcElgType == "ip" || ItcElgType == "is")
                        {
                            record.TotalITCAvailableCess = record.InvCessAmt;
                            record.TotalITCAvailableCGST = record.CGSTAmt;
                            record.TotalITCAvailableIGST = record.IGSTAmt;
                            record.TotalITCAvailableSGST = record.SGSTAmt;
                        }
                        else
                        {
                            record.TotalITCAvailableCess = 0;
                            record.TotalITCAvailableCGST = 0;
                            record.TotalITCAvailableIGST = 0;
                            record.TotalITCAvailableSGST = 0;
                        }
                    }
                    else if (sfGrid?.CurrentColumn?.MappingName == "IGSTAmt"
                        || sfGrid?.CurrentColumn?.MappingName == "CGSTAmt"
                        || sfGrid?.CurrentColumn?.MappingName == "SGSTAmt"
                        || sfGrid?.CurrentColumn?.MappingName == "InvCessAmt")
                    {
                        var IGSTAmt = record?.IGSTAmt ?? 0;
                        var CGSTAmt = record?.CGSTAmt ?? 0;
                        var SGSTAmt = record?.SGSTAmt ?? 0;

                        // TotalAmount = TaxableValue + IGST + CGST + SGST + Cess, with null
                        // amounts read as 0.
                        sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + Cess, "TotalAmount");
                    }

                    else if (sfGrid?.CurrentColumn?.MappingName == "Rate"
                        || sfGrid?.CurrentColumn?.MappingName == "TaxableValue"
                        || sfGrid?.CurrentColumn?.MappingName == "CTIN")
                    {
                        // Same state-code test as the mismatch handler. A CTIN shorter than two
                        // characters is treated as inter-state.
                        if (GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                        {
                            // Example: TaxableValue 500 at Rate 12 gives IGST Round(500 × 0.12, 2)
                            // = 60 and TotalAmount 560 + Cess. CGST and SGST are set to null.
                            sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess, "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                            // Example: 500 at Rate 12 gives CGST and SGST each Round(500 × 0.12 ×
                            // 0.5, 2) = 30, so TotalAmount = 500 + 30 + 30 + Cess = 560 + Cess.
                            sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Cess, "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Database and other errors from the add-to-saved-data path end up here. Only the
                // saves that had already completed remain.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

    }
}
