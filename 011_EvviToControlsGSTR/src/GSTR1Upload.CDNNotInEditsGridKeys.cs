/*
 * Keeps the totals and tax split of credit/debit note rows in the reconciliation grids in step
 * with user edits, and carries an action flag to every line of the same note. In the grid of rows
 * missing from saved data, flag "A" can also copy the row into the saved GSTR-1 data through
 * DatabaseContext and then reload the grids. The Delete-key handlers clear the current cell and
 * then call the end-edit handler for the row's type with null event args. This works because those
 * handlers read the row and column from the grid's current cell and never use the args. The
 * handlers share GSTIN, TaxPayerID, FilingPeriod, DatabaseContext and the CDNNotInSavedData and
 * CDNNotInDownloadData lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.Entity;
using EvviTo.Controls;
using EvviTo.Core;
using System.Windows.Controls.Primitives;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using static EvviTo.Core.Gstr1;
    using EvviTo.Core;


    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// End-edit handler for the grid of notes missing from saved data. Its branches form an
        /// else-if chain keyed on the edited column, so at most one runs. Only the "A" action
        /// touches the database. It is also called from GridKeyDownNotInSavedDataEvent without
        /// being awaited, so that caller moves on at the first await.
        /// </summary>
        private async void CurrentCellEndEditCDNNotInSavedDataEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // With no context the method returns before any branch runs, so even the tax and
                // total recalculation is skipped in this grid.
                if (DatabaseContext == null)
                {
                    return;
                }
                SfDataGrid sfGrid = (sender as SfDataGrid);
                // This handler reads the row from the current cell, as the other CDN handlers do.
                CreditDebitRegistredDealer rowData = sfGrid.CurrentCellInfo.RowData as CreditDebitRegistredDealer;
                if (rowData == null)
                {
                    return;
                }
                // Values are read after the edit has been committed, so Rate, TaxableValue and
                // Cess already hold the new cell value. Null numbers become 0, so a cleared Rate
                // gives zero tax.
                string CTIN = rowData?.CGSTIN ?? "";
                string CheckSum = rowData?.CheckSum ?? "";
                string Notenum = rowData?.NoteNum ?? "";
                // A null NoteDate stays null here, so the edit is still processed.
                DateTime? NoteDate = rowData?.NoteDate;
                string ActionFlag = rowData?.ActionFlag ?? "";
                double Rate = rowData?.Rate ?? 0;
                double TaxableValue = rowData?.TaxableValue ?? 0;
                double Cess = rowData?.InvCessAmt ?? 0;
                // The column is compared through null-conditionals, so a missing current column
                // falls through every branch without effect.
                if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "ActionFlag")
                {
                    // Only rows carrying a CheckSum can take an action. For others the flag is
                    // wiped and the method stops before any sibling row is touched.
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowData.ActionFlag = "";
                        return;
                    }
                    List<CreditDebitRegistredDealer> records = new List<CreditDebitRegistredDealer>();
                    // GSTIN and note number are compared after trimming and upper-casing, so "
                    // 27ab " matches "27AB". NoteDate is compared exactly, and a null date only
                    // matches another null. This gathers every line of the note, for example one
                    // line per rate.
                    records = new List<CreditDebitRegistredDealer>(CDNNotInSavedData.Where(
                        x => (x.CGSTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper()
                        && x.NoteNum.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper()
                        && x.NoteDate == NoteDate)).ToList());
                    // The flag is only set in memory on the matched rows. Nothing is saved at this
                    // point.
                    for (int i = 0; i < records.Count; i++)
                    {
                        records[i].ActionFlag = ActionFlag;
                    }
                    // Any flag other than "A" stops after the propagation above. "A" also needs a
                    // Yes answer, and No leaves the propagated flags in place.
                    if (ActionFlag == "A")
                    {
                        if (System.Windows.MessageBox.Show("Do you want to Add the selected Invoice in Saved Data(Sales Register)?", "Add Record to Purchase Register", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                        {
                            int gstr1Id = 0;
                            // The header is the saved-data GSTR-1 entry for this client and
                            // period, leaving out the GSTR1A form. If none exists, gstr1Id stays 0
                            // and the new row is stored with Gstr1Id 0.
                            Gstr1 gst1 = DatabaseContext.dbGstr1.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == "Saved Data");
                            if (gst1 != null)
                            {
                                gstr1Id = gst1.Gstr1Id;
                            }
                            // The new entity copies the grid row field by field, but takes the
                            // header's Gstr1Id and a fixed ReconcilationFlag of 1 instead of the
                            // row's own values.
                            CreditDebitRegistredDealer insertRecord = new CreditDebitRegistredDealer();
                            insertRecord.ActionFlag = rowData.ActionFlag;
                            insertRecord.CDNApplicableTo = rowData.CDNApplicableTo;

                            insertRecord.CGSTAmt = rowData.CGSTAmt;
                            insertRecord.CheckSum = rowData.CheckSum;
                            insertRecord.CounterPartyFilingStatus = rowData.CounterPartyFilingStatus;
                            insertRecord.CounterPartyFlag = rowData.CounterPartyFlag;
                            insertRecord.CGSTIN = rowData.CGSTIN;
                            insertRecord.ctlUploadFlag = rowData.ctlUploadFlag;
                            insertRecord.Gstr1Id = gstr1Id;
                            insertRecord.IGSTAmt = rowData.IGSTAmt;
                            insertRecord.InvCessAmt = rowData.InvCessAmt;
                            insertRecord.InvoiceDate = rowData.InvoiceDate;
                            insertRecord.InvoiceNum = rowData.InvoiceNum;
                            insertRecord.LineNo = rowData.LineNo;
                            insertRecord.NoteDate = rowData.NoteDate;
                            insertRecord.NoteNum = rowData.NoteNum;
                            insertRecord.NoteType = rowData.NoteType;
                            insertRecord.InvoiceValue = rowData.InvoiceValue;
                            insertRecord.OriginalPeriod = rowData.OriginalPeriod;
                            insertRecord.PreGSTRegime = rowData.PreGSTRegime;
                            insertRecord.Rate = rowData.Rate;
                            insertRecord.Reason = rowData.Reason;
                            insertRecord.ReconcilationFlag = Convert.ToByte(1);
                            insertRecord.SGSTAmt = rowData.SGSTAmt;
                            insertRecord.TaxableValue = rowData.TaxableValue;
                            insertRecord.TotalAmount = rowData.TotalAmount;
                            // The first SaveChanges writes the inserted row. The second writes the
                            // source row's new flag only if Entity Framework is tracking that row
                            // in DatabaseContext.
                            DatabaseContext.dbGstr1CDNR.Add(insertRecord);
                            DatabaseContext.SaveChanges();
                            rowData.ReconcilationFlag = Convert.ToByte(1);
                            DatabaseContext.SaveChanges();
                            // Reloading rebuilds the reconciliation lists, so the grids show the
                            // inserted row and the flagged source row.
                            await LoadReconcileData(true, false);
                        }
                    }
                }
                else if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt1 = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt1 = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt1 = rowData?.SGSTAmt ?? 0;
                    // Writing through the view's item properties, rather than the object, lets the
                    // grid view see the change.
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + IGSTAmt1 + CGSTAmt1 + SGSTAmt1 + Cess, "TotalAmount");
                }
                else if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "Rate" || (sfGrid?.CurrentColumn?.MappingName ?? "") == "TaxableValue" || (sfGrid?.CurrentColumn?.MappingName ?? "") == "CGSTIN")
                {
                    // The first two characters of each GSTIN are compared. If they differ, the
                    // full rate goes to IGST and CGST/SGST are cleared. If they match, the rate is
                    // split evenly between CGST and SGST and IGST is cleared. Example: taxable
                    // 1000 at rate 18 gives IGST 180 and total 1180 plus cess, or CGST 90 and SGST
                    // 90 with the same total. A counterparty GSTIN shorter than two characters
                    // makes Substring throw, and the catch reports it with no changes made.
                    if (GSTIN.Substring(0, 2) != (CTIN?.ToString()?.Substring(0, 2)))
                    {
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "CGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "SGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess, "TotalAmount");
                    }
                    else
                    {
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "IGSTAmt");
                        // Each half is rounded to two places on its own. The CGST plus SGST figure
                        // can therefore differ by a paisa from the rounded full-rate tax that the
                        // IGST branch would give.
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * ((Rate / 100)) * 0.5, 2), "CGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * ((Rate / 100)) * 0.5, 2), "SGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Cess, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including a short GSTIN in Substring, are logged with the progress panel
                // and leave the row as far as it got.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// End-edit logic for the rows missing from download data. It has no database check and
        /// never saves. It is the handler that GridKeyDownNotInDownloadDataEvent calls for CDN
        /// rows.
        /// </summary>
        private void CurrentCellEndEditCDNNotInGstAutoFillEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfGrid = sender as SfDataGrid;
                // The row is taken from the edited cell, so it does not depend on the selection.
                var rowData = sfGrid.CurrentCellInfo.RowData as CreditDebitRegistredDealer;
                if (rowData == null)
                {
                    return;
                }
                string CTIN = rowData?.CGSTIN ?? "";
                string CheckSum = rowData?.CheckSum ?? "";
                string Notenum = rowData?.NoteNum ?? "";
                DateTime? NoteDate = rowData?.NoteDate;
                string ActionFlag = rowData?.ActionFlag ?? "";
                // Unlike the saved-data variant, this branch does not return after the message.
                // The column checks below cannot match ActionFlag, so nothing further runs.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowData.ActionFlag = "";
                    }
                    else
                    {
                        List<CreditDebitRegistredDealer> records = new List<CreditDebitRegistredDealer>();
                        // Same matching on trimmed, upper-cased GSTIN and note number plus exact
                        // NoteDate, this time over CDNNotInDownloadData. Every line of the note
                        // gets the edited flag.
                        records = new List<CreditDebitRegistredDealer>(CDNNotInDownloadData.Where(
                            x => (x.CGSTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper()
                            && x.NoteNum.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper()
                            && x.NoteDate == NoteDate)).ToList());
                        for (int i = 0; i < records.Count; i++)
                        {
                            records[i].ActionFlag = ActionFlag;
                        }
                    }
                }
                // These are read after the ActionFlag branch. Each value falls back to 0 when
                // null, so a cleared TaxableValue yields a total of just the taxes and cess.
                double Rate = rowData?.Rate ?? 0;
                double TaxableValue = rowData?.TaxableValue ?? 0;
                double Cess = rowData?.InvCessAmt ?? 0;
                // This and the next check are separate ifs, but their column sets do not overlap,
                // so at most one runs.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt1 = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt1 = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt1 = rowData?.SGSTAmt ?? 0;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + IGSTAmt1 + CGSTAmt1 + SGSTAmt1 + Cess, "TotalAmount");
                }
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue" || sfGrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    // Inter-state when the first two GSTIN characters differ, intra-state when
                    // they match, as in the saved-data handler. A counterparty GSTIN shorter than
                    // two characters throws here and the catch logs it.
                    if (this.GSTIN.Substring(0, 2) != (CTIN?.ToString()?.Substring(0, 2)))
                    {
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "CGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "SGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess, "TotalAmount");
                    }
                    else
                    {
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "IGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        // Example for an intra-state row: taxable 500 at rate 12 gives CGST 30 and
                        // SGST 30, so TotalAmount is 560 plus cess.
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Cess, "TotalAmount");
                    }                    
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// On Delete in the download-data grid, the current cell's value is set to null. The row's
        /// end-edit logic then runs again so the taxes and totals follow the cleared value.
        /// Example: deleting Rate on an inter-state CDN row makes Rate read as 0, which sets IGST
        /// to 0 and the total to taxable plus cess.
        /// </summary>
        private void GridKeyDownNotInDownloadDataEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid sfgrid = (SfDataGrid)sender;
                    // The row and the column both come from the current cell.
                    var dataRow = sfgrid.CurrentItem;
                    // The value is only nulled when it is not already null. The recalculation
                    // below runs either way.
                    if (sfgrid.View.GetPropertyAccessProvider().GetValue(dataRow, sfgrid.CurrentColumn.MappingName) != null)
                    {
                        string columnName = sfgrid.CurrentColumn.MappingName;
                        PropertyDescriptorExtensions.SetValue(sfgrid.View.GetItemProperties(), dataRow, null, columnName);
                    }
                    // Dispatch is by the runtime type name of the current item, and any other type
                    // is only cleared. The null event args are fine because the handlers read
                    // everything from the current cell.
                    switch (sfgrid?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bNotInDownloadDataEvent(sender, null);
                            break;
                        case "CreditDebitRegistredDealer":
                            CurrentCellEndEditCDNNotInGstAutoFillEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception rr)
            {
                // Key-handler errors go to Logger.Error without the progress panel that the
                // end-edit handlers pass.
                Logger.Error(rr);
            }
        }

        /// <summary>
        /// This handler applies the same ActionFlag propagation and tax recalculation to
        /// CDNNotInDownloadData as the auto-fill handler. It also has no database access.
        /// </summary>
        private void CurrentCellEndEditCDNNotInDownloadDataEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfGrid = sender as SfDataGrid;
                var rowData = sfGrid.CurrentCellInfo.RowData as CreditDebitRegistredDealer;
                if (rowData == null)
                {
                    return;
                }
                string CTIN = rowData?.CGSTIN ?? "";
                string CheckSum = rowData?.CheckSum ?? "";
                string Notenum = rowData?.NoteNum ?? "";
                DateTime? NoteDate = rowData?.NoteDate;
                string ActionFlag = rowData?.ActionFlag ?? "";
                // Without a CheckSum the flag is cleared and nothing else changes. With one, every
                // line of the same note takes the edited flag.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        rowData.ActionFlag = "";
                    }
                    else
                    {
                        List<CreditDebitRegistredDealer> records = new List<CreditDebitRegistredDealer>();
                        records = new List<CreditDebitRegistredDealer>(
                            CDNNotInDownloadData.Where(
                        x => (x.CGSTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper()
                        && x.NoteNum.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper()
                        && x.NoteDate == NoteDate)).ToList());
                        for (int i = 0; i < records.Count; i++)
                        {
                            records[i].ActionFlag = ActionFlag;
                        }
                    }
                }
                // These values are read after any flag change. Rate, taxable value and cess count
                // as 0 when null.
                double Rate = rowData?.Rate ?? 0;
                double TaxableValue = rowData?.TaxableValue ?? 0;
                double Cess = rowData?.InvCessAmt ?? 0;
                // Directly edited tax columns only refresh TotalAmount, as the sum of taxable
                // value, the three taxes and cess.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt1 = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt1 = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt1 = rowData?.SGSTAmt ?? 0;
                    PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + IGSTAmt1 + CGSTAmt1 + SGSTAmt1 + Cess, "TotalAmount");
                }
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue" || sfGrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    // Same state-code split. A blank counterparty GSTIN throws in Substring, and
                    // the catch reports it and leaves the tax cells as they were.
                    if (this.GSTIN.Substring(0, 2) != (CTIN?.ToString()?.Substring(0, 2)))
                    {
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "CGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "SGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess, "TotalAmount");
                    }
                    else
                    {
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, null, "IGSTAmt");
                        // Example: taxable 2000 at rate 5 gives CGST 50 and SGST 50, so
                        // TotalAmount is 2100 plus cess.
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        PropertyDescriptorExtensions.SetValue(sfGrid.View.GetItemProperties(), rowData, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Cess, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// A tab switch in either reconciliation tab control rebinds the grids through
        /// AssignItemSourceToGrid.
        /// </summary>
        private async void tabB2bReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        private async void tabCdnReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        /// <summary>
        /// Delete handling for the matched grid. It clears the current cell and then re-runs that
        /// grid's end-edit handler for the row's type, so dependent amounts are recomputed.
        /// </summary>
        private void GridKeyDownMatchEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid sfgrid = (SfDataGrid)sender;
                    var dataRow = sfgrid.CurrentItem;
                    // The same non-null check as the other key handlers, so clearing an empty cell
                    // still triggers the recomputation.
                    if (sfgrid.View.GetPropertyAccessProvider().GetValue(dataRow, sfgrid.CurrentColumn.MappingName) != null)
                    {
                        string columnName = sfgrid.CurrentColumn.MappingName;
                        PropertyDescriptorExtensions.SetValue(sfgrid.View.GetItemProperties(), dataRow, null, columnName);
                    }

                    switch (sfgrid?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bMatchInvEvent(sender, null);
                            break;
                        case "CreditDebitRegistredDealer":
                            CurrentCellEndEditCDNMatchEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception rr)
            {
                Logger.Error(rr);
            }
        }
        /// <summary>
        /// Delete handling for the mismatch grid. It follows the same clear-then-recompute order,
        /// dispatching CDN rows to CurrentCellEndEditCDNMismatchEvent.
        /// </summary>
        private void GridKeyDownMisMatchEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid sfgrid = (SfDataGrid)sender;
                    var dataRow = sfgrid.CurrentItem;
                    if (sfgrid.View.GetPropertyAccessProvider().GetValue(dataRow, sfgrid.CurrentColumn.MappingName) != null)
                    {
                        string columnName = sfgrid.CurrentColumn.MappingName;
                        PropertyDescriptorExtensions.SetValue(sfgrid.View.GetItemProperties(), dataRow, null, columnName);
                    }
                    switch (sfgrid?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bMisMatchInvEvent(sender, null);
                            break;

                        case "CreditDebitRegistredDealer":
                            CurrentCellEndEditCDNMismatchEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.Error(ee);
            }
        }
        /// <summary>
        /// Delete handling for the grid of rows missing from saved data. For CDN rows it calls the
        /// async saved-data handler, which does nothing when DatabaseContext is null.
        /// </summary>
        private void GridKeyDownNotInSavedDataEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid sfgrid = (SfDataGrid)sender;
                    var dataRow = sfgrid.CurrentItem;
                    if (sfgrid.View.GetPropertyAccessProvider().GetValue(dataRow, sfgrid.CurrentColumn.MappingName) != null)
                    {
                        string columnName = sfgrid.CurrentColumn.MappingName;
                        // Deleting in the ActionFlag column sets the flag to null. The handler
                        // then reads it as an empty string and spreads that to every line of the
                        // note, which are all rows matched on GSTIN, note number and date. A flag
                        // of "" is not "A", so no row is inserted.
                        PropertyDescriptorExtensions.SetValue(sfgrid.View.GetItemProperties(), dataRow, null, columnName);
                    }
                    switch (sfgrid?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bNotInSavedDataInvEvent(sender, null);
                            break;
                        // The call is not awaited, because the handler returns void. Any database
                        // insert and reload finishes after this key handler has returned.
                        case "CreditDebitRegistredDealer":
                            CurrentCellEndEditCDNNotInSavedDataEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception rr)
            {
                Logger.Error(rr);
            }
        }
    }
}
