/*
 * Keeps the B2B and credit/debit-note reconciliation grids on a GSTR-1 upload control in step with
 * user edits, and runs the reconciliation itself. The two cell-end-edit handlers copy an edited
 * action flag to every line of the same invoice and recompute the tax split and total for the
 * edited row. The not-in-saved-data handler can also copy a row into the Saved Data (Sales
 * Register) set and reload. The CDN button copies every not-in-saved note the same way. The
 * reconcile button rebuilds the eight B2B and CDN result collections, fills them, counts them and
 * rebinds the grids.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region B2B

        /// <summary>
        /// Runs after a cell edit is committed in the B2B mismatch grid. It branches on the edited
        /// column: the action flag, the tax amounts, or the inputs that drive the tax split.
        /// </summary>
        private void CurrentCellEndEditB2bMisMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfGrid = sender as SfDataGrid;
                // The row is taken from the edited cell, so it does not depend on the selection.
                Gstr1.B2BInv record = sfGrid.CurrentCellInfo.RowData as Gstr1.B2BInv;
                if (record == null)
                {
                    return;
                }

                // The values are read after the edit is committed, so the edited column already
                // holds its new value. Missing numbers count as 0 in the sums below.
                string CTIN = record?.CTIN ?? "";
                string Checksum = record?.CheckSum ?? "";
                string ActionFlag= record?.ActionFlag ?? "";
                string InvNo = record?.InvoiceNum ?? "";
                string POS = record?.POS ?? "";
                double Rate = record?.Rate ?? 0;
                double TaxableValue = record?.TaxableValue ?? 0;
                double Cess = record?.InvCessAmt ?? 0;

                // Only rows that carry a portal checksum may take an action flag. For those rows
                // the new flag spreads to the invoice's other lines.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // An empty checksum marks a row that was not downloaded from the portal. The
                    // flag is cleared again so the edit does not stick.
                    if (string.IsNullOrEmpty(Checksum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        record.ActionFlag = "";
                        return;
                    }
                    else
                    {
                        List<Gstr1.B2BInv> b2bRecords = new List<Gstr1.B2BInv>();
                        // The flag is copied to every line of the same invoice, not only the
                        // edited one. Lines are matched on CTIN and invoice number, ignoring case
                        // and surrounding spaces. Lines whose ctlUploadFlag is non-empty are
                        // skipped and keep their own flag. A null CTIN or InvoiceNum on any row
                        // throws here, and the catch reports it.
                        b2bRecords = B2BMismatchData.Where(x => x.CTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() &&
                        x.InvoiceNum.ToString().Trim().ToUpper() == InvNo.ToString().Trim().ToUpper() && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                        // Each matched line gets the edited row's flag, and the edited row matches
                        // itself. So the list always holds that row unless its own ctlUploadFlag
                        // is set.
                        for (int i = 0; i < b2bRecords.Count; i++)
                        {
                            b2bRecords[i].ActionFlag = ActionFlag;
                        }
                    }
                }

                // A hand-edited tax amount changes only the total; the other amounts are not
                // rebalanced.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = record?.IGSTAmt ?? 0;
                    double CGST = record?.CGSTAmt ?? 0;
                    double SGST = record?.SGSTAmt ?? 0;
                    // Total is taxable value plus every tax head plus cess. For example, 1000 +
                    // IGST 180 + 0 + 0 + cess 10 gives 1190.
                    sfGrid.View.GetItemProperties().SetValue(record, (TaxableValue + IGST + CGST + SGST + Cess), "TotalAmount");
                }
                // Changing rate, taxable value or party GSTIN overwrites any hand-entered tax
                // amounts with computed ones.
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue" || sfGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // The first two characters of GSTIN and CTIN are compared to choose the tax
                    // split. When they differ, the full rate goes to IGST. When they match, the
                    // rate is split evenly between CGST and SGST. If CTIN is shorter than two
                    // characters, Substring throws and the catch below reports it, with
                    // nothing recalculated.
                    if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                    {
                        // Inter-state case. For 1000 at rate 18, IGST is round(1000 × 0.18, 2) =
                        // 180, CGST and SGST are set to null, and the total is 1180 plus cess.
                        sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100),2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess, "TotalAmount");
                    }
                    else
                    {
                        // Intra-state case. For 1000 at rate 18, CGST and SGST are each round(1000
                        // × 0.18 × 0.5, 2) = 90, so the total is 1180 plus cess. Each half is
                        // rounded separately, so their sum can differ from the rounded full tax by
                        // a paisa.
                        sfGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.50,2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.50,2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.50,2) + Math.Round(TaxableValue * (Rate / 100) * 0.50,2) + Cess, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged against the progress panel and the edit itself stays in
                // the grid, whether or not recalculation finished.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Counterpart of the mismatch handler for the not-in-saved-data grid. Setting the flag to
        /// "A" can also copy the row into Saved Data. The amount branches here return after
        /// updating.
        /// </summary>
        private async void CurrentCellEndEditB2bNotInSavedDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Without a database context nothing is done, not even the total recalculation.
                if (DatabaseContext == null)
                {
                    return;
                }

                SfDataGrid sfGrid = sender as SfDataGrid;
                // As in the mismatch grid, the row comes from the edited cell, so it does not
                // depend on the selection.
                Gstr1.B2BInv record = sfGrid.CurrentCellInfo.RowData as Gstr1.B2BInv;
                if (record == null)
                {
                    return;
                }

                string CTIN = record?.CTIN ?? "";
                string Checksum = record?.CheckSum ?? "";
                string ActionFlag = record?.ActionFlag ?? "";
                string InvNo = record?.InvoiceNum ?? "";
                string POS = record?.POS ?? "";
                double Rate = record?.Rate ?? 0;
                double TaxableValue = record?.TaxableValue ?? 0;
                double Cess = record?.InvCessAmt ?? 0;

                // The column name is read null-tolerantly here, so a grid with no current column
                // falls through every branch without throwing.
                if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(Checksum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        record.ActionFlag = "";
                        return;
                    }

                    // Same propagation rule as the mismatch grid: lines are matched on CTIN and
                    // invoice number, ignoring case and spaces, and lines with an upload flag are
                    // skipped.
                    List<Gstr1.B2BInv> b2bRecords = new List<Gstr1.B2BInv>();
                    b2bRecords = B2BNotInSavedData.Where(x => x.CTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() &&
                    x.InvoiceNum.ToString().Trim().ToUpper() == InvNo.ToString().Trim().ToUpper() && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();
                    for (int i = 0; i < b2bRecords.Count; i++)
                    {
                        b2bRecords[i].ActionFlag = ActionFlag;
                    }

                    // Only the exact uppercase value "A" offers the add-to-Saved-Data step. Any
                    // other flag only propagates.
                    if (ActionFlag == "A")
                    {
                        if (System.Windows.MessageBox.Show("Do you want to Add the selected Invoice in Saved Data(Sales Register)?", "Add Record to Saved Data (Sales Register)", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            int Gstr1ID = 0;
                            // The Saved Data header is looked up for this client and filing
                            // period, excluding GSTR1A forms. If none exists, Gstr1ID stays 0 and
                            // the new line is stored under that id.
                            Gstr1 tempGstr1 = DatabaseContext.dbGstr1.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == "Saved Data");
                            if (tempGstr1 != null)
                            {
                                Gstr1ID = tempGstr1.Gstr1Id;
                            }

                            // A new entity is built field by field rather than re-adding the grid
                            // row, so the row shown in the grid is not itself inserted.
                            Gstr1.B2BInv invRecord = new Gstr1.B2BInv();
                            invRecord.ActionFlag = record.ActionFlag;
                            invRecord.CGSTAmt = record.CGSTAmt;
                            invRecord.CheckSum = record.CheckSum;
                            invRecord.CounterPartyFilingStatus = record.CounterPartyFilingStatus;
                            invRecord.CounterPartyFlag = record.CounterPartyFlag;
                            invRecord.CTIN = record.CTIN;
                            invRecord.ctlUploadFlag = record.ctlUploadFlag;
                            invRecord.Gstr1Id = Gstr1ID;
                            invRecord.IGSTAmt = record.IGSTAmt;
                            invRecord.InvCessAmt = record.InvCessAmt;
                            invRecord.InvoiceDate = record.InvoiceDate;
                            invRecord.InvoiceNum = record.InvoiceNum;
                            invRecord.InvoiceType = record.InvoiceType;
                            invRecord.InvoiceValue = record.InvoiceValue;
                            invRecord.LineNo = record.LineNo;
                            invRecord.OriginalPeriod = record.OriginalPeriod;
                            invRecord.POS = record.POS;
                            invRecord.Rate = record.Rate;
                            // ReconcilationFlag 1 marks the line as added through reconciliation
                            // rather than entered in the register.
                            invRecord.ReconcilationFlag = 1;
                            invRecord.ReverseCharge = record.ReverseCharge;
                            invRecord.SGSTAmt = record.SGSTAmt;
                            invRecord.TaxableValue = record.TaxableValue;
                            invRecord.TotalAmount = record.TotalAmount;
                            invRecord.UploadedBy = record.UploadedBy;
                            invRecord.ViewMode = record.ViewMode;
                            // Only the edited row is copied, not the other lines of the invoice
                            // that just received the same flag.
                            DatabaseContext.dbGstr1B2BInv.Add(invRecord);
                            DatabaseContext.SaveChanges();
                            // The source row is flagged too. The second SaveChanges persists that
                            // flag only as far as the context tracks this row.
                            record.ReconcilationFlag = 1;
                            DatabaseContext.SaveChanges();
                            // The reconcile data is reloaded after the insert. The grids then show
                            // state fetched again from the database rather than the edited
                            // in-memory rows.
                            await LoadReconcileData(true,false);
                        }
                    }
                }

                // Same total formula as the mismatch grid. For example, 500 + CGST 45 + SGST 45 +
                // cess 0 gives 590.
                if (sfGrid?.CurrentColumn?.MappingName == "IGSTAmt" || sfGrid?.CurrentColumn?.MappingName == "CGSTAmt" || sfGrid?.CurrentColumn?.MappingName == "SGSTAmt" || sfGrid?.CurrentColumn?.MappingName == "InvCessAmt")
                {
                    double IGST = record?.IGSTAmt ?? 0;
                    double CGST = record?.CGSTAmt ?? 0;
                    double SGST = record?.SGSTAmt ?? 0;
                    sfGrid.View.GetItemProperties().SetValue(record, (TaxableValue + IGST + CGST + SGST + Cess), "TotalAmount");
                    return;
                }
                // Same state-code test and rounding as the mismatch grid. A CTIN shorter than two
                // characters throws in Substring and is logged by the catch.
                if (sfGrid?.CurrentColumn?.MappingName == "Rate" || sfGrid?.CurrentColumn?.MappingName == "TaxableValue" || sfGrid?.CurrentColumn?.MappingName == "CTIN")
                {
                    if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                    {
                        sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + Cess, "TotalAmount");
                        return;
                    }
                    else
                    {
                        sfGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.50, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.50, 2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.50, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.50, 2) + Cess, "TotalAmount");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion


        #region CDN 
        /// <summary>
        /// Copies every note in CDNNotInSavedData into the Saved Data CDN table, one save per note,
        /// then reloads the reconciliation.
        /// </summary>
        private async void btnAddRecordToSavedDataForCDN_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                System.Windows.MessageBox.Show("This facility available only in License Version");
                return;
            }
            // The licence must cover the current financial year as well as being a licensed
            // version.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
            {
                System.Windows.MessageBox.Show(string.Format("Your License is valid only up to F.Y. {0}", FY));
                return;
            }

            // A null collection means reconciliation has not run yet, so there is nothing to add.
            if (CDNNotInSavedData == null)
            {
                return;
            }

            try
            {
                // The progress panel is set busy and its texts cleared before work starts, and it
                // is reset after the catch. An exception part-way therefore still clears the busy
                // state.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Declared outside the loop, so if a later lookup finds no header the id from an
                // earlier iteration is kept. If no lookup ever succeeds it stays 0.
                int intGstr1SavedDataID = 0;
                foreach (var item in (CDNNotInSavedData))
                {
                    // The header is queried again for every note. The result depends only on
                    // client and period, so each query normally returns the same row.
                    Gstr1 tempGstr1 = await DatabaseContext.dbGstr1.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == FilingPeriod && s.ViewMode == "Saved Data");
                    if (tempGstr1 != null)
                    {
                        intGstr1SavedDataID = tempGstr1.Gstr1Id;
                    }

                    ProgressPanel.progressText = string.Format("Adding Note No. {0}", item.NoteNum);
                    // Awaiting the delay yields to the UI thread so the new progress text can be
                    // drawn.
                    await Task.Delay(20);
                    Gstr1.CreditDebitRegistredDealer crdr = new Gstr1.CreditDebitRegistredDealer();
                    // The portal action flag is cleared on the copy, unlike the B2B path, which
                    // carries the edited flag over.
                    crdr.ActionFlag = "";
                    crdr.CDNApplicableTo = item.CDNApplicableTo;
                    crdr.CGSTAmt = item.CGSTAmt;
                    crdr.CheckSum = item.CheckSum;
                    crdr.CounterPartyFilingStatus = item.CounterPartyFilingStatus;
                    crdr.CounterPartyFlag = item.CounterPartyFlag;
                    crdr.CGSTIN = item.CGSTIN;
                    crdr.ctlUploadFlag = item.ctlUploadFlag;
                    crdr.Gstr1Id = intGstr1SavedDataID;
                    crdr.IGSTAmt = item.IGSTAmt;
                    crdr.InvCessAmt = item.InvCessAmt;
                    crdr.InvoiceDate = item.InvoiceDate;
                    crdr.InvoiceNum = item.InvoiceNum;
                    crdr.LineNo = item.LineNo;
                    crdr.NoteDate = item.NoteDate;
                    crdr.NoteNum = item.NoteNum;
                    crdr.NoteType = item.NoteType;
                    crdr.InvoiceValue = item.InvoiceValue;
                    crdr.OriginalPeriod = item.OriginalPeriod;
                    crdr.PreGSTRegime = item.PreGSTRegime;
                    crdr.Rate = item.Rate;
                    crdr.Reason = item.Reason;
                    crdr.ReconcilationFlag = 1;
                    crdr.SGSTAmt = item.SGSTAmt;
                    crdr.TaxableValue = item.TaxableValue;
                    crdr.TotalAmount = item.TotalAmount;
                    // The new note and the source item's flag change are saved together in the
                    // next call.
                    DatabaseContext.dbGstr1CDNR.Add(crdr);
                    item.ReconcilationFlag = 1;                    
                    // Saving per note means that, if a later note fails, the earlier notes stay
                    // stored, and the catch reports the failure.
                    await DatabaseContext.SaveChangesAsync();
                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The reload refreshes the note list the loop just walked, so it is not modified
                // while being enumerated.
                await LoadReconcileData(true,false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }
        #endregion

        /// <summary>
        /// Full reconciliation: save pending edits, load both data sets, rebuild the B2B and CDN
        /// result sets, count them and bind the grids.
        /// </summary>
        private async void btnReconcileData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" is treated as no month chosen, and the method leaves without any
                // message.
                if (Month == "00")
                {
                    return;
                }

                if (this.DatabaseContext == null)
                {
                    return;
                }

                if (!LicenseVersion)
                {
                    System.Windows.MessageBox.Show("This facility available only in License Version");
                    return;
                }

                // Pending edits are saved before loading, so reconciliation compares against what
                // was just saved.
                btnSave_Click(sender, e);
                // The flags passed here differ from the (true, false) used by the add handlers
                // after an insert.
                await LoadReconcileData(false, true);
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "B2B Reconciliation In Process...";
                await Task.Delay(20);

                // All four B2B result collections are replaced with empty ones before the matching
                // step, so results from an earlier run never carry over.
                B2BMatchData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.B2BInv>();
                B2BMismatchData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.B2BInv>();
                B2BNotInDownloadData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.B2BInv>();
                B2BNotInSavedData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.B2BInv>();

                // The overwrite question is asked only when rounding match is checked. Otherwise
                // it stays false and is not used.
                bool OverwriteAmountInSavedData = false;
                if (chkMatchWithRounding.IsChecked.Value == true && System.Windows.MessageBox.Show("Whether to overwrite amount in Saved Data [Sales Register] with Amount in Download Data in case of Match with Rounding? ", "Whether to Overwrite Saved Data?", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    OverwriteAmountInSavedData = true;
                }

                // The checkbox chooses between rounding-tolerant and exact matching. The same
                // choice applies to CDN below, so both sections use one mode.
                if (chkMatchWithRounding.IsChecked.Value == true)
                {
                    ReconcilationOfB2BDataWithRounding(OverwriteAmountInSavedData);
                }
                else
                {
                    ReconcilationOfB2BDataExactMatch();
                }

                // The CDN collections are rebuilt the same way as B2B, after B2B matching has
                // finished.
                ProgressPanel.progressText = "CDN Reconciliation In Process...";
                CDNMatchData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                CDNMismatchData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                CDNNotInDownloadData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                CDNNotInSavedData = new System.Collections.ObjectModel.ObservableCollection<Gstr1.CreditDebitRegistredDealer>();

                if (chkMatchWithRounding.IsChecked.Value == true)
                {
                    ReconcilationOfCDNDataWithRounding(OverwriteAmountInSavedData);
                }
                else
                {
                    ReconcilationOfCDNDataExactMatch();
                }

                ProgressPanel.progressText = "";
                await Task.Delay(20);

                ProgressPanel.progressText = "Processing B2B Records...";
                await Task.Delay(20);
                // Counting runs after both matching steps, and B2B is counted before CDN.
                await ProcessB2BDataAndCount();

                ProgressPanel.progressText = "Processing CDN Records...";
                await Task.Delay(20);

                await ProcessCDNDataAndCount();
               
                await Task.Delay(20);

                // The grids are bound last, once all eight collections are filled and counted.
                await AssignItemSourceToGrid();
                
                ProgressPanel.apiLastAction = "Reconciliation of Data Completed Successfully.";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after success or a logged exception. The early returns above skip it, but they
            // happen before the panel is set busy.
            ProgressPanel.inProgress = false;
        }
    }
}
