/*
 * Handles cell edits, Delete keys and buttons on the annual GSTR-2 reconciliation view for
 * credit/debit note rows. When an edit ends, a handler reads the edited CreditDebit row, copies
 * its action mark to rows of the same note and recomputes the ITC-available, tax and total
 * amounts. For the "A" action it also copies the note into the saved-data context under a Gstr2
 * header for the note's filing period. Delete-key handlers clear the current cell and then rerun
 * the matching end-edit handler, so dependent amounts follow the cleared value. Saving writes the
 * AutoFill context and then the SavedData context; resetting reloads the data and then saves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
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
        /// One static logger is shared by every instance of this control and named after its
        /// declaring type. Errors go through DBError with ProgressPanel inside the edit and button
        /// handlers, and through Error inside the key handlers.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #region CDN Reconciliation
        #endregion
        /// <summary>
        /// Runs when a cell edit ends in the grid whose rows can be added to the saved data
        /// (purchase register). The branches are chained with else-if, so only the branch for the
        /// edited column runs. Amount recalculation writes through the grid view's item properties,
        /// so the grid shows the new values at once. The EventArgs is never read, so the Delete-key
        /// handler can call this method with null.
        /// </summary>
        private async void CurrentCellEndEditCDNNotInSavedDataEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Without a saved-data context the handler stops before any recalculation, not
                // just before the add step.
                if (DatabaseContextSavedData == null)
                {
                    return;
                }
                SfDataGrid sfGrid = sender as SfDataGrid;

                // The row comes from the grid's current cell, not from the event. A row of any
                // other type, such as B2BInv, casts to null and the handler returns.
                CreditDebit CDN = sfGrid.CurrentCellInfo.RowData as CreditDebit;
                if (CDN == null)
                {
                    return;
                }

                // Values are read once, after the edit has been committed. Null strings become ""
                // and null amounts become 0, so the formulas below never see null.
                string CTIN = CDN?.CTIN ?? "";
                string CheckSum = CDN?.CheckSum ?? "";
                string Notenum = CDN?.NoteNum ?? "";
                string ItcElgType = CDN?.ITCEligibilityType ?? "";
                // A null NoteDate stays null here, so the amounts below are still recalculated.
                DateTime? NoteDate = CDN.NoteDate;
                string Action = CDN?.ActionFlag ?? "";
                double Rate = CDN?.Rate ?? 0;
                double TaxableValue = CDN?.TaxableValue ?? 0;
                double Cess = CDN?.InvCessAmt ?? 0;




                // A grid with no current column maps to "", so it matches none of the branches.
                if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "ActionFlag")
                {
                    // Only rows that carry a CheckSum can take an action. For any other row the
                    // flag is reset to "" and the handler returns, so nothing is copied to other
                    // rows.
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        CDN.ActionFlag = "";
                        return;
                    }
                    var AmendedCell = new List<CreditDebit>();
                    // Rows belong to the same note when the trimmed, upper-cased CTIN and note
                    // number match and the note date is equal. So "ab12 " and "AB12" are treated
                    // as one note. Rows with no GSTIN or note number never match.
                    AmendedCell = new List<CreditDebit>(CDNNotInSavedData.Where(x => x.CTIN?.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() && x.NoteNum?.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper() && x.NoteDate == NoteDate).ToList());

                    //Mark action in Records whick in CreditDebit Table
                    for (int i = 0; i < AmendedCell.Count; i++)//Get the amended cell on each Card
                    {
                        // The edited row is in this list as well. If its flag was cleared to "",
                        // for example by the Delete key, every row of the same note is cleared
                        // too.
                        AmendedCell[i].ActionFlag = Action;
                    }

                    // Only "A" leads to a database write. Any other flag value is copied to the
                    // matching rows and nothing more.
                    if (Action == "A")
                    {
                        if (MessageBox.Show("Do you want to Add the selected Invoice in Saved Data(Purchase Register)?", "Add Record to Purchase Register", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // Finds the Saved Data header for this client and filing period, or
                            // creates one if there is none.
                            int Gstr2Id = 0;

                            // Fetch Gstr2 Id for the record's filing period
                            var objGstr2 = DatabaseContextSavedData.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == CDN.FilingPeriod && s.ViewMode == "Saved Data").FirstOrDefault();
                            //If Respective Month GSTR-2 Not available then Create Gstr2 first and retrieve Gstr2Id.

                            if (objGstr2 != null)
                            {
                                Gstr2Id = objGstr2.Gstr2Id;
                            }
                            else
                            {
                                // The new header is saved at once so that Gstr2Id holds a
                                // generated key before the note row below points to it.
                                objGstr2 = DatabaseContextSavedData.dbGstr2.Create();
                                objGstr2.ClientId = TaxPayerID;
                                objGstr2.FilingPeriod = CDN.FilingPeriod;
                                objGstr2.GSTIN = GSTIN;
                                objGstr2.ViewMode = "Saved Data";
                                DatabaseContextSavedData.dbGstr2.Add(objGstr2);
                                DatabaseContextSavedData.SaveChanges();
                                Gstr2Id = objGstr2.Gstr2Id;
                            }

                            //SaveData   
                            var savedData =  new CreditDebit();
                            // The note is copied field by field into a new CreditDebit object, so
                            // the saved-data context adds a new row instead of taking over the
                            // grid's row object. The copy gets ReconcilationFlag 1 and the Gstr2Id
                            // found or created above.
                            savedData.ActionFlag= CDN.ActionFlag;
                            savedData.CDNApplicableTo= CDN.CDNApplicableTo;
                            savedData.CGSTAmt= CDN.CGSTAmt;
                            savedData.CheckSum= CDN.CheckSum;
                            savedData.CounterPartyFilingStatus= CDN.CounterPartyFilingStatus;
                            savedData.CounterPartyFlag= CDN.CounterPartyFlag;
                            savedData.CTIN=   CDN.CTIN;
                            savedData.ctlUploadFlag= CDN.ctlUploadFlag;
                            savedData.FilingPeriod=   CDN.FilingPeriod;
                            savedData.Gstr2Id= Gstr2Id;
                            savedData.IGSTAmt=   CDN.IGSTAmt;
                            savedData.InvCessAmt= CDN.InvCessAmt;
                            savedData.InvoiceDate = CDN.InvoiceDate;
                            savedData.InvoiceNum = CDN.InvoiceNum;
                            savedData.ITCEligibilityType = CDN.ITCEligibilityType;
                            savedData.LineNo = CDN.LineNo;
                            savedData.NoteDate = CDN.NoteDate;
                            savedData.NoteNum = CDN.NoteNum;
                            savedData.NoteType = CDN.NoteType;
                            savedData.NoteValue = CDN.NoteValue;
                            savedData.OriginalPeriod = CDN.OriginalPeriod;
                            savedData.PreGSTRegime = CDN.PreGSTRegime;
                            savedData.Rate = CDN.Rate;
                            savedData.Reason = CDN.Reason;
                            savedData.ReconcilationFlag =1;
                            savedData.SGSTAmt = CDN.SGSTAmt;
                            savedData.TaxableValue = CDN.TaxableValue;
                            savedData.TotalAmount = CDN.TotalAmount;
                            savedData.ReverseCharge = CDN.ReverseCharge;
                            savedData.PlaceOfSupply = CDN.PlaceOfSupply;
                            savedData.TotalITCAvailableCess = CDN.TotalITCAvailableCess;
                            savedData.TotalITCAvailableCGST = CDN.TotalITCAvailableCGST;
                            savedData.TotalITCAvailableIGST = CDN.TotalITCAvailableIGST;
                            savedData.TotalITCAvailableSGST = CDN.TotalITCAvailableSGST;


                            // The copy is written right away, inside the handler, rather than
                            // waiting for the Save button.
                            DatabaseContextSavedData.dbGstr2CDN.Add(savedData);
                            DatabaseContextSavedData.SaveChanges();

                            //Update Reconcile Flag - 1 in CDN
                            CDN.ReconcilationFlag = 1;
                            // The grid row's ReconcilationFlag of 1 is written through the
                            // AutoFill context. The reload that follows then rebuilds the grids
                            // from the stored data.
                            DatabaseContextAutoFill.SaveChanges();

                            //Reload
                            await LoadReconcileData(true, false);
                        }
                    }


                }

                else if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "ITCEligibilityType")
                {
                    // The match is case-sensitive: only "ip" and "is" copy the tax amounts into
                    // the ITC-available fields. Any other value, including "" or "IP", sets all
                    // four fields to 0.
                    if (ItcElgType == "ip" || ItcElgType == "is")
                    {
                        CDN.TotalITCAvailableCess = CDN.InvCessAmt;
                        CDN.TotalITCAvailableCGST = CDN.CGSTAmt;
                        CDN.TotalITCAvailableIGST = CDN.IGSTAmt;
                        CDN.TotalITCAvailableSGST = CDN.SGSTAmt;
                    }
                    else
                    {
                        CDN.TotalITCAvailableCess = 0;
                        CDN.TotalITCAvailableCGST = 0;
                        CDN.TotalITCAvailableIGST = 0;
                        CDN.TotalITCAvailableSGST = 0;
                    }
                }
                else if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    // The total is taxable value plus the three tax amounts plus cess, with null
                    // amounts counted as 0. For example, taxable 500, IGST 90, no CGST or SGST and
                    // cess 5 gives a total of 595.
                    double IGSTAmt = CDN?.IGSTAmt ?? 0;
                    double CGSTAmt = CDN?.CGSTAmt ?? 0;
                    double SGSTAmt = CDN?.SGSTAmt ?? 0;
                    sfGrid.View.GetItemProperties().SetValue(CDN, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + Cess, "TotalAmount");

                }
                else if ((sfGrid?.CurrentColumn?.MappingName ?? "") == "Rate" || (sfGrid?.CurrentColumn?.MappingName ?? "") == "TaxableValue" || (sfGrid?.CurrentColumn?.MappingName ?? "") == "CTIN")
                {
                    // When the first two characters of the business GSTIN and the supplier CTIN
                    // differ, the whole tax goes to IGST. When they match, it is split equally
                    // between CGST and SGST. For example, 1000 at rate 18 gives IGST 180 and a
                    // total of 1180 plus cess. In the same state it gives CGST 90 and SGST 90. A
                    // CTIN shorter than two characters gives null, so it takes IGST.
                    if (GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        sfGrid.View.GetItemProperties().SetValue(CDN, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, null, "SGSTAmt");

                        // The total recomputes the same rounded IGST instead of reading back the
                        // value just set. Both give the same number, because the inputs come from
                        // the same snapshot.
                        sfGrid.View.GetItemProperties().SetValue(CDN, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + Cess, "TotalAmount");
                    }
                    else
                    {
                        sfGrid.View.GetItemProperties().SetValue(CDN, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2), "SGSTAmt");

                        // Each half is rounded on its own, and the total adds the two rounded
                        // halves. For example, 250 at rate 5 gives CGST 6.25 and SGST 6.25, so the
                        // total is 262.5 plus cess.
                        sfGrid.View.GetItemProperties().SetValue(CDN, TaxableValue + Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2) + Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2) + Cess, "TotalAmount");
                    }

                }

            }
            catch (Exception ex)
            {
                // Any exception, including a failed save, is logged and shown through the progress
                // panel, and the grid keeps whatever values were already set.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Handles edits in the grid of register notes that are missing from the portal data. The
        /// row comes from the current cell. An action mark is spread to matching rows, but nothing
        /// is added to any database.
        /// </summary>
        private void CurrentCellEndEditCDNNotInGstAutoFillEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // This handler has no check for a null saved-data context, because it never writes to
            // a database.
            try
            {
                SfDataGrid sfGrid = sender as SfDataGrid;

                CreditDebit CDN = sfGrid.CurrentCellInfo.RowData as CreditDebit;
                if (CDN == null)
                {
                    return;
                }
                string CTIN = CDN?.CTIN ?? "";
                string CheckSum = CDN?.CheckSum ?? "";
                string Notenum = CDN?.NoteNum ?? "";
                string ItcElgType = CDN?.ITCEligibilityType ?? "";
                DateTime? NoteDate = CDN.NoteDate;
                string Action = CDN?.ActionFlag ?? "";




                // Unlike the other handler, an empty CheckSum does not return. The flag is cleared
                // and the column checks below still run, but none of them match ActionFlag.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        CDN.ActionFlag = "";
                    }
                    else
                    {
                        var AmendedCell = new List<CreditDebit>();
                        // The same matching rule as in the other handler is applied, but to the
                        // CDNNotInGSTAutoFillData collection.
                        AmendedCell = new List<CreditDebit>(CDNNotInGSTAutoFillData.Where(x => x.CTIN?.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() && x.NoteNum?.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper() && x.NoteDate == NoteDate).ToList());

                        //Mark action in Records whick in CreditDebit Table
                        for (int i = 0; i < AmendedCell.Count; i++)//Get the amended cell on each Card
                        {
                            AmendedCell[i].ActionFlag = Action;
                        }
                    }

                }

                // These are separate if statements, not else-if. Each one tests the column name,
                // so only one of them can still match.
                if (sfGrid.CurrentColumn.MappingName == "ITCEligibilityType")
                {
                    if (ItcElgType == "ip" || ItcElgType == "is")
                    {
                        CDN.TotalITCAvailableCess = CDN.InvCessAmt;
                        CDN.TotalITCAvailableCGST = CDN.CGSTAmt;
                        CDN.TotalITCAvailableIGST = CDN.IGSTAmt;
                        CDN.TotalITCAvailableSGST = CDN.SGSTAmt;
                    }
                    else
                    {
                        CDN.TotalITCAvailableCess = 0;
                        CDN.TotalITCAvailableCGST = 0;
                        CDN.TotalITCAvailableIGST = 0;
                        CDN.TotalITCAvailableSGST = 0;
                    }
                }
                // Rate, taxable value and cess are read after the ITC branch. That branch leaves
                // them unchanged, so they hold the committed edit.
                double Rate = CDN?.Rate ?? 0;
                double TaxableValue = CDN?.TaxableValue ?? 0;
                double Cess = CDN?.InvCessAmt ?? 0;

                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt =CDN?.IGSTAmt ?? 0;
                    double CGSTAmt = CDN?.CGSTAmt ?? 0;
                    double SGSTAmt = CDN?.SGSTAmt ?? 0;
                    // The sum is the same as in the other handler: for example, 1000 taxable, CGST
                    // 25, SGST 25 and cess 0 gives 1050.
                    sfGrid.View.GetItemProperties().SetValue(CDN, TaxableValue + IGSTAmt + CGSTAmt+SGSTAmt+ Cess, "TotalAmount");

                }
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue" || sfGrid.CurrentColumn.MappingName == "CTIN")
                {
                    if (GSTIN.Substring(0, 2) != (CTIN.Length >= 2 ? CTIN.Substring(0, 2) : null))
                    {
                        // For example, 250 at rate 5 with a different state prefix gives IGST
                        // 12.5, clears CGST and SGST, and gives a total of 262.5 plus cess.
                        sfGrid.View.GetItemProperties().SetValue(CDN, Math.Round((TaxableValue) * (Rate / 100), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + Cess, "TotalAmount");
                    }
                    else
                    {
                        sfGrid.View.GetItemProperties().SetValue(CDN, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, Math.Round((TaxableValue) * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(CDN, Math.Round((TaxableValue) * (Rate / 100) * 0.5, 2), "SGSTAmt");

                        sfGrid.View.GetItemProperties().SetValue(CDN, TaxableValue + Math.Round((TaxableValue) * (Rate / 100) * 0.5, 2) + Math.Round((TaxableValue) * (Rate / 100) * 0.5, 2) + Cess, "TotalAmount");
                    }

                }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }



        #region Analyse
        /// <summary>
        /// Reloads the reconciliation data with the same arguments that the add action uses after
        /// it saves.
        /// </summary>
        private async void btnViewExistingReconcileData_Click(object sender, RoutedEventArgs e)
        {
            await LoadReconcileData(true, false);
        }

        #endregion
        #region ButtonClick

        /// <summary>
        /// Forwards the change to the FYAutoFillChanged subscribers; with none, nothing happens.
        /// </summary>
        private void FYAutoFillSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYAutoFillChanged?.Invoke(sender, e);
        }
        /// <summary>
        /// Forwards the change to the FYSavedDataChanged subscribers; with none, nothing happens.
        /// </summary>
        private void FYSavedDataSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYSavedDataChanged?.Invoke(sender, e);
        }
        //KeyEvents
        private void GridKeyDownMatchEvent(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Delete key is handled. It clears the current cell and then reruns the
                // end-edit handler for this grid, so totals and ITC amounts follow the cleared
                // value.
                if (e.Key == Key.Delete)
                {
                    SfDataGrid cmt = (SfDataGrid)sender;
                    var selectedData = cmt.CurrentCellInfo.RowData;
                    // A cell that is already null is not written again, but the end-edit handler
                    // below still runs.
                    if (cmt.View.GetPropertyAccessProvider().GetValue(selectedData, cmt.CurrentColumn.MappingName) != null)
                    {
                        var currentColumn = cmt.CurrentColumn.MappingName;
                        cmt.View.GetItemProperties().SetValue(selectedData, null, currentColumn);
                    }
                    
                    // The handler is chosen by the runtime type name of the current item. Rows of
                    // any other type, or no current item, only get the cell cleared.
                    switch (cmt?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bMatchInvEvent(sender, null);
                            break;
                        case "CreditDebit":
                            CurrentCellEndEditCDNMatchEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles the Delete key in the same way as the handler above, but reruns the mismatch
        /// end-edit handlers.
        /// </summary>
        private void GridKeyDownMisMatchEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid cmt = (SfDataGrid)sender;
                    var selectedData = cmt.CurrentCellInfo.RowData;
                    if (cmt.View.GetPropertyAccessProvider().GetValue(selectedData, cmt.CurrentColumn.MappingName) != null)
                    {
                        var currentColumn = cmt.CurrentColumn.MappingName;
                        cmt.View.GetItemProperties().SetValue(selectedData, null, currentColumn);
                    }
                    switch (cmt?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bMisMatchInvEvent(sender, null);
                            break;
                        case "CreditDebit":
                            CurrentCellEndEditCDNMismatchEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles the Delete key in the same way, then reruns the add-capable end-edit handler.
        /// Clearing the ActionFlag cell therefore clears the flag on every row of the same note.
        /// </summary>
        private void GridKeyDownNotInSavedDataEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid cmt = (SfDataGrid)sender;
                    var selectedData = cmt.CurrentCellInfo.RowData;
                    if (cmt.View.GetPropertyAccessProvider().GetValue(selectedData, cmt.CurrentColumn.MappingName) != null)
                    {
                        var currentColumn = cmt.CurrentColumn.MappingName;
                        cmt.View.GetItemProperties().SetValue(selectedData, null, currentColumn);
                    }
                    switch (cmt?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bNotInSavedDataInvEvent(sender, null);
                            break;
                        case "CreditDebit":
                            CurrentCellEndEditCDNNotInSavedDataEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles the Delete key in the same way, then reruns the end-edit handlers of the grid of
        /// register rows.
        /// </summary>
        private void GridKeyDownNotInGSTAutoFillEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid cmt = (SfDataGrid)sender;
                    var selectedData = cmt.CurrentCellInfo.RowData;
                    if (cmt.View.GetPropertyAccessProvider().GetValue(selectedData, cmt.CurrentColumn.MappingName) != null)
                    {
                        var currentColumn = cmt.CurrentColumn.MappingName;
                        cmt.View.GetItemProperties().SetValue(selectedData, null, currentColumn);
                    }
                    switch (cmt?.CurrentItem?.GetType()?.Name ?? "")
                    {
                        case "B2BInv":
                            CurrentCellEndEditB2bNotInGSTAutoFillInvEvent(sender, null);
                            break;
                        case "CreditDebit":
                            CurrentCellEndEditCDNNotInGstAutoFillEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
       

        #endregion
        #region Save and ResetFlag
        bool InUpdate = false;
        /// <summary>
        /// Saves the AutoFill context first and then the SavedData context. If the first save
        /// throws, the second is not tried. InProgress is set back to false outside the try, so it
        /// is reset even after an error.
        /// </summary>
        private async void btnSaveData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered btnSaveData_Click");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                
                await DatabaseContextAutoFill.SaveChangesAsync();
                await DatabaseContextSavedData.SaveChangesAsync();
             
                ProgressPanel.dbLastAction = "Data Saved Successfully.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited btnSaveData_Click");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Runs only in the license version and only when Shared.CheckFYLicenseAvailable accepts
        /// the AutoFill financial year. It reloads the data with the second argument true and then
        /// starts the save handler for both contexts.
        /// </summary>
        private async void btnResetReconciliationFlag_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!LicenseVersion)
                {
                    MessageBox.Show("This facility available only in License Version");
                    return;
                }
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
                {
                    return;
                }
              
                await LoadReconcileData(true, true);
                btnSaveData_Click(sender, e);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion
    }
}
