/*
 * Copies the row a user right-clicked in one of two reconciliation grids into the saved-data
 * database, chosen by grid name: a B2B invoice or a credit/debit note. The copy is attached to the
 * GSTR-2 header for the current client and the record's filing period, and that header is created
 * first if none exists. The source record is then flagged as reconciled through the auto-fill
 * context, and the reconciliation view is reloaded. Progress-panel state brackets the work, and
 * any exception is logged to the panel.
 */
namespace EvviTo.Controls.GSTR
{
    using Controls.Common;
    using Core;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Syncfusion.UI.Xaml.Grid;

    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {        
        /// <summary>
        /// This is an async void event handler, so the try/catch below is the only place where its
        /// exceptions are handled.
        /// </summary>
        private async void AddSelectedRecordToPurchaseRegister(object sender, RoutedEventArgs e)
        {
            try
            {
                // The progress flags and texts are reset before any work starts, and inProgress is
                // cleared after the try/catch, so both the success path and the logged-error path
                // end with the panel idle.
                ProgressPanel.inProgress = true;
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "";

                // The sender's Parent is the ContextMenu, and that menu's PlacementTarget is the
                // grid it was opened on. Any other sender shape makes these casts throw, which the
                // catch block logs.
                var selecteditem = (System.Windows.Controls.ContextMenu)((System.Windows.Controls.MenuItem)sender).Parent;
                SfDataGrid sfGrid = (SfDataGrid)selecteditem.PlacementTarget;

                // The grid name alone picks which entity type is copied. For any other grid,
                // nothing is written and only the progress state toggles.
                if (sfGrid.Name == "sfB2bNotInSavedDataInv")
                {
                    // This reads the row under the current cell, not the grid's selection. If that
                    // row is not a B2BInv, for example when no cell is current, nothing happens.
                    if (sfGrid.CurrentCellInfo.RowData is EvviTo.Core.Gstr2.B2BInv record)
                    {
                        var gstr2Id = 0;
                        // The header is matched on client, filing period and the literal "Saved
                        // Data" view mode. FirstOrDefault means that if several headers match, the
                        // first one returned is used.
                        var gstr2Record = DatabaseContextSavedData.dbGstr2.FirstOrDefault(s => s.ClientId == this.TaxPayerID && s.FilingPeriod == record.FilingPeriod && s.ViewMode == "Saved Data");
                        if (gstr2Record != null)
                        {
                            gstr2Id = gstr2Record.Gstr2Id;
                        }
                        else
                        {
                            gstr2Record = DatabaseContextSavedData.dbGstr2.Create();
                            gstr2Record.ClientId = this.TaxPayerID;
                            gstr2Record.FilingPeriod = record.FilingPeriod;
                            gstr2Record.GSTIN = this.GSTIN;
                            gstr2Record.ViewMode = "Saved Data";
                            DatabaseContextSavedData.dbGstr2.Add(gstr2Record);
                            // The new header is saved immediately, before Gstr2Id is read on the
                            // next line, so the child row gets the header's identifier as it
                            // stands after the insert.
                            DatabaseContextSavedData.SaveChanges();
                            gstr2Id = gstr2Record.Gstr2Id;
                        }

                        // A new object is built and filled field by field, and the source record
                        // itself is only flagged. The copy goes to the saved-data context while
                        // the original stays with the auto-fill context.
                        var gstr2B2bInv = new EvviTo.Core.Gstr2.B2BInv();

                        gstr2B2bInv.ActionFlag = record.ActionFlag;
                        gstr2B2bInv.CGSTAmt = record.CGSTAmt;
                        gstr2B2bInv.CheckSum = record.CheckSum;
                        gstr2B2bInv.CounterPartyFilingStatus = record.CounterPartyFilingStatus;
                        gstr2B2bInv.CounterPartyFlag = record.CounterPartyFlag;
                        gstr2B2bInv.CTIN = record.CTIN;
                        gstr2B2bInv.ctlUploadFlag = record.ctlUploadFlag;
                        gstr2B2bInv.FilingPeriod = record.FilingPeriod;
                        gstr2B2bInv.Gstr2Id = gstr2Id;
                        gstr2B2bInv.IGSTAmt = record.IGSTAmt;
                        gstr2B2bInv.InvCessAmt = record.InvCessAmt;
                        gstr2B2bInv.InvoiceDate = record.InvoiceDate;
                        gstr2B2bInv.InvoiceNum = record.InvoiceNum;
                        gstr2B2bInv.InvoiceType = record.InvoiceType;
                        gstr2B2bInv.InvoiceValue = record.InvoiceValue;
                        gstr2B2bInv.ITCEligibilityType = record.ITCEligibilityType;
                        gstr2B2bInv.LineNo = record.LineNo;
                        gstr2B2bInv.OriginalPeriod = record.OriginalPeriod;
                        gstr2B2bInv.POS = record.POS;
                        gstr2B2bInv.Rate = record.Rate;
                        // Both the copy and the source (flagged after the save below) carry
                        // ReconcilationFlag 1 rather than the source's earlier value.
                        gstr2B2bInv.ReconcilationFlag = 1;
                        gstr2B2bInv.ReverseCharge = record.ReverseCharge;
                        gstr2B2bInv.SGSTAmt = record.SGSTAmt;
                        gstr2B2bInv.TaxableValue = record.TaxableValue;
                        gstr2B2bInv.TotalAmount = record.TotalAmount;
                        gstr2B2bInv.TotalITCAvailableCess = record.TotalITCAvailableCess;
                        gstr2B2bInv.TotalITCAvailableCGST = record.TotalITCAvailableCGST;
                        gstr2B2bInv.TotalITCAvailableIGST = record.TotalITCAvailableIGST;
                        gstr2B2bInv.TotalITCAvailableSGST = record.TotalITCAvailableSGST;
                        gstr2B2bInv.UploadedBy = record.UploadedBy;
                        // This must match the "Saved Data" string used in the header lookup,
                        // because the header and its child rows are read under the same view mode.
                        gstr2B2bInv.ViewMode = "Saved Data";

                        DatabaseContextSavedData.dbGstr2B2BInv.Add(gstr2B2bInv);
                        // The copy is committed to the saved-data store before the source is
                        // flagged and saved through the separate auto-fill context.
                        DatabaseContextSavedData.SaveChanges();
                        record.ReconcilationFlag = 1;
                        DatabaseContextAutoFill.SaveChanges();
                        // The reconciliation data is reloaded with the arguments (true, false) so
                        // the grids are rebuilt after both saves.
                        await LoadReconcileData(true, false);
                    }
                }
                // This is a separate if rather than an else-if, but a grid has one name, so at
                // most one branch runs per click.
                if (sfGrid.Name == "sfCdnNotInSavedDataRecord")
                {
                    // This branch follows the same pattern as the invoice branch, applied to
                    // credit/debit notes.
                    if (sfGrid.CurrentCellInfo.RowData is EvviTo.Core.Gstr2.CreditDebit record)
                    {
                        var gstr2Id = 0;
                        // The header lookup and creation repeat the invoice branch exactly, so
                        // both record types share one "Saved Data" header per client and filing
                        // period.
                        var gstr2Record = DatabaseContextSavedData.dbGstr2.FirstOrDefault(s => s.ClientId == this.TaxPayerID && s.FilingPeriod == record.FilingPeriod && s.ViewMode == "Saved Data");
                        if (gstr2Record != null)
                        {
                            gstr2Id = gstr2Record.Gstr2Id;
                        }
                        else
                        {
                            gstr2Record = DatabaseContextSavedData.dbGstr2.Create();
                            gstr2Record.ClientId = this.TaxPayerID;
                            gstr2Record.FilingPeriod = record.FilingPeriod;
                            gstr2Record.GSTIN = this.GSTIN;
                            gstr2Record.ViewMode = "Saved Data";
                            DatabaseContextSavedData.dbGstr2.Add(gstr2Record);
                            DatabaseContextSavedData.SaveChanges();
                            gstr2Id = gstr2Record.Gstr2Id;
                        }

                        // In addition to the invoice fields, the note copy carries the note
                        // number, date, type, value, reason, pre-GST flag, applicability and place
                        // of supply.
                        var credit = new EvviTo.Core.Gstr2.CreditDebit();
                        credit.ActionFlag = record.ActionFlag;
                        credit.CDNApplicableTo = record.CDNApplicableTo;
                        credit.CGSTAmt = record.CGSTAmt;
                        credit.CheckSum = record.CheckSum;
                        credit.CounterPartyFilingStatus = record.CounterPartyFilingStatus;
                        credit.CounterPartyFlag = record.CounterPartyFlag;
                        credit.CTIN = record.CTIN;
                        credit.ctlUploadFlag = record.ctlUploadFlag;
                        credit.FilingPeriod = record.FilingPeriod;
                        credit.Gstr2Id = gstr2Id;
                        credit.IGSTAmt = record.IGSTAmt;
                        credit.InvCessAmt = record.InvCessAmt;
                        credit.InvoiceDate = record.InvoiceDate;
                        credit.InvoiceNum = record.InvoiceNum;
                        credit.ITCEligibilityType = record.ITCEligibilityType;
                        credit.LineNo = record.LineNo;
                        credit.NoteDate = record.NoteDate;
                        credit.NoteNum = record.NoteNum;
                        credit.NoteType = record.NoteType;
                        credit.NoteValue = record.NoteValue;
                        credit.OriginalPeriod = record.OriginalPeriod;
                        credit.PreGSTRegime = record.PreGSTRegime;
                        credit.Rate = record.Rate;
                        credit.Reason = record.Reason;
                        credit.ReconcilationFlag = 1;
                        credit.SGSTAmt = record.SGSTAmt;
                        credit.TaxableValue = record.TaxableValue;
                        credit.TotalAmount = record.TotalAmount;
                        credit.ReverseCharge = record.ReverseCharge;
                        credit.PlaceOfSupply = record.PlaceOfSupply;
                        credit.TotalITCAvailableCess = record.TotalITCAvailableCess;
                        credit.TotalITCAvailableCGST = record.TotalITCAvailableCGST;
                        credit.TotalITCAvailableIGST = record.TotalITCAvailableIGST;
                        credit.TotalITCAvailableSGST = record.TotalITCAvailableSGST;
                        // Both the header lookup and any later reads under this view mode depend
                        // on this exact string.
                        credit.ViewMode = "Saved Data";
                        DatabaseContextSavedData.dbGstr2CDN.Add(credit);
                        DatabaseContextSavedData.SaveChanges();
                        // The source note is flagged only after the copy has been saved, mirroring
                        // the order used for invoices.
                        record.ReconcilationFlag = 1;
                        DatabaseContextAutoFill.SaveChanges();
                        await LoadReconcileData(true, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through the progress panel. Nothing is rolled back, so saves
                // that completed before the exception stay in place.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line sits outside the try block, so it runs whether the work completed or an
            // error was logged.
            ProgressPanel.inProgress = false;
        }
    }
}
