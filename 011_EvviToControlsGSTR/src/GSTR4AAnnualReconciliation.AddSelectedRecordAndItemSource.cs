/*
 * Copies a row that the reconciliation shows as missing from the purchase register into the saved
 * annual purchase register, and binds each reconciliation grid to its result list. The add action
 * finds or creates the register header for TaxPayerID and FYSavedData. It then inserts a detail
 * row with ReconcilationFlag 1, sets the same flag on the matching rows of the auto-filled B2B,
 * B2BA, CDNR or CDNRA table, and reloads the results through LoadReconcileData.
 * AssignItemSourceToGrid first empties every grid it manages, then fills only the grid under the
 * selected sub-tab of each of the four main tabs. Both methods share ProgressPanel: they set
 * inProgress to true while working and back to false when done.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using EvviTo.API;
using static EvviTo.Core.GSTR4A;
using Syncfusion.Windows.Shared;
using System.Data;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Data.Entity;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {

        /// <summary>
        /// Click handler for a context-menu item on the "not in purchase register" grids. The name
        /// of the grid that was right-clicked picks one of four near-identical branches. They
        /// differ only in which auto-fill table they update, and in whether they match invoice or
        /// note columns. A grid name that matches none of the four does no database work, and the
        /// handler just clears the progress panel.
        /// </summary>
        async private void AddSelectedRecordToPurchaseRegister(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid is reached through the menu item's parent ContextMenu and its
                // PlacementTarget, so one handler serves every grid the menu is attached to. A
                // sender that is not a MenuItem inside a ContextMenu throws an
                // InvalidCastException here, which the catch below logs.
                ContextMenu menuItem = (ContextMenu)((MenuItem)sender).Parent;
                var sfGrid = (SfDataGrid)menuItem.PlacementTarget;
                // The `as` cast yields null when there is no current row or the row is not an
                // AnnualPurchaseRegisterInfo. The branches first read SelectedRecord when they set
                // the progress text, which comes after the header lookup.
                var SelectedRecord = sfGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;

                // Holds the key of the register header that the new detail row will point to. It
                // is set inside whichever branch runs.
                int PurchaseRegisterId = 0;

                // Shows the progress panel for the whole operation. The last line of the method
                // resets it on both the success path and the logged-exception path.
                ProgressPanel.inProgress = true;

                // Clears the last database and API action messages, so nothing left over from an
                // earlier operation shows while this one runs.
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Each `if` tests a different grid name, so at most one branch runs per click even
                // though the tests are not chained with else.
                if (sfGrid.Name == "sfB2bNotInPRDataInv")
                {

                    // Finds the register header for this client and financial year. If several
                    // headers match, FirstOrDefaultAsync takes the first, so all details added
                    // here share one header per client and year.
                    var checkPurchaseRegisterExist = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);

                    if (checkPurchaseRegisterExist != null)
                    {
                        // Reuses the existing header's key, so repeated adds for the same year
                        // attach to the same register.
                        PurchaseRegisterId = checkPurchaseRegisterExist.PurchaseRegisterId;
                    }
                    else
                    {
                        // No header exists yet for this client and year, so one is created with
                        // the client id, year and GSTIN and saved straight away.
                        var AddPurchaseRegister = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        AddPurchaseRegister.ClientId = TaxPayerID;
                        AddPurchaseRegister.FY = FYSavedData;
                        AddPurchaseRegister.GSTIN = GSTIN;

                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AddPurchaseRegister);

                        await DatabaseContextSavedData.SaveChangesAsync();

                        // The key is read only after SaveChangesAsync has run, so any value the
                        // store assigns to the new header is available to the detail row below.
                        PurchaseRegisterId = AddPurchaseRegister.PurchaseRegisterId;

                    }

                    // The progress text names the document being added. The short delay yields to
                    // the dispatcher so the text can render before the database work goes on.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", SelectedRecord.DocumentNumber);
                    await Task.Delay(20);

                    // A new entity is built instead of adding the grid row itself, so the
                    // displayed object is not attached to the context. Every field is copied from
                    // the row except PurchaseRegisterId, which comes from the header, and
                    // ReconcilationFlag, which is forced to 1.
                    var addPurchaseRegisterDetails = new AnnualPurchaseRegisterInfo();

                    addPurchaseRegisterDetails.ActionFlag = SelectedRecord.ActionFlag;
                    addPurchaseRegisterDetails.Cess = SelectedRecord.Cess;
                    addPurchaseRegisterDetails.Cgst = SelectedRecord.Cgst;
                    addPurchaseRegisterDetails.CounterPartyFilingStatus = SelectedRecord.CounterPartyFilingStatus;
                    addPurchaseRegisterDetails.DocumentDate = SelectedRecord.DocumentDate;
                    addPurchaseRegisterDetails.DocumentNumber = SelectedRecord.DocumentNumber;
                    addPurchaseRegisterDetails.DocumentType = SelectedRecord.DocumentType;
                    addPurchaseRegisterDetails.FilingPeriod = SelectedRecord.FilingPeriod;
                    addPurchaseRegisterDetails.FilingPeriodInAnx2 = SelectedRecord.FilingPeriodInAnx2;
                    addPurchaseRegisterDetails.Igst = SelectedRecord.Igst;
                    addPurchaseRegisterDetails.ITCEntitlement = SelectedRecord.ITCEntitlement;
                    addPurchaseRegisterDetails.PurchaseRegisterId = PurchaseRegisterId;
                    addPurchaseRegisterDetails.ReconcilationFlag = 1;
                    addPurchaseRegisterDetails.Sgst = SelectedRecord.Sgst;
                    addPurchaseRegisterDetails.SupplierGstin = SelectedRecord.SupplierGstin;
                    addPurchaseRegisterDetails.TaxableValue = SelectedRecord.TaxableValue;
                    addPurchaseRegisterDetails.TotalAmount = SelectedRecord.TotalAmount;
                    addPurchaseRegisterDetails.TotalTax = SelectedRecord.TotalTax;
                    addPurchaseRegisterDetails.TradeName = SelectedRecord.TradeName;
                    addPurchaseRegisterDetails.TypeOfInwardSupply = SelectedRecord.TypeOfInwardSupply;
                    addPurchaseRegisterDetails.SupplierFilingDate = SelectedRecord.SupplierFilingDate;
                    addPurchaseRegisterDetails.SupplierFilingPeriod = SelectedRecord.SupplierFilingPeriod;
                    addPurchaseRegisterDetails.ITCAvailability = SelectedRecord.ITCAvailability;
                    addPurchaseRegisterDetails.ReasonItcUnavailability = SelectedRecord.ReasonItcUnavailability;

                    // Adds and saves the detail row in the saved-data context. This commit is
                    // separate from the auto-fill update below, so a failure there leaves this row
                    // saved.
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(addPurchaseRegisterDetails);

                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Sets the flag on the in-memory grid row as well, so the row shows as
                    // reconciled before the reload replaces the lists.
                    SelectedRecord.ReconcilationFlag = 1;

                    // Finds the B2B rows for the same invoice. The supplier GSTIN is compared
                    // case- and space-insensitively, because both sides go through ToUpper and
                    // Trim, so "ab12 " matches "AB12". Invoice number and date must match exactly.
                    var checkRecordInGstr4aTable = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == SelectedRecord.SupplierGstin.ToUpper().Trim()
                    && x.InvoiceNumber == SelectedRecord.DocumentNumber && x.InvoiceDate == SelectedRecord.DocumentDate).ToList();

                    if (checkRecordInGstr4aTable != null)
                    {
                        // Flags each matching auto-fill row and saves after each one. With no
                        // match the loop does nothing, and the auto-fill context is not saved.
                        foreach (var item in checkRecordInGstr4aTable)
                        {
                            item.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }


                    // Reloads the reconciliation results once both contexts are saved, so the
                    // grids are rebuilt from the updated flags.
                    await LoadReconcileData(true, false);
                }


                // Same steps as the B2B branch, but the matching rows are flagged in the B2BA
                // auto-fill table.
                if (sfGrid.Name == "sfB2baNotInPRDataInv")
                {

                    // Same header lookup per client and financial year as above. Whichever branch
                    // runs, details for one year share one header.
                    var checkPurchaseRegisterExist = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);

                    if (checkPurchaseRegisterExist != null)
                    {
                        PurchaseRegisterId = checkPurchaseRegisterExist.PurchaseRegisterId;
                    }
                    else
                    {
                        // Creates and saves the missing header before the detail row is built,
                        // because the detail needs the header's key.
                        var AddPurchaseRegister = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        AddPurchaseRegister.ClientId = TaxPayerID;
                        AddPurchaseRegister.FY = FYSavedData;
                        AddPurchaseRegister.GSTIN = GSTIN;

                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AddPurchaseRegister);

                        await DatabaseContextSavedData.SaveChangesAsync();

                        PurchaseRegisterId = AddPurchaseRegister.PurchaseRegisterId;

                    }

                    // Names the document in the progress text and yields briefly so the panel can
                    // update.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", SelectedRecord.DocumentNumber);
                    await Task.Delay(20);

                    // Field-by-field copy of the grid row, with the header key and a
                    // reconciliation flag of 1 in place of the row's own values.
                    var addPurchaseRegisterDetails = new AnnualPurchaseRegisterInfo();

                    addPurchaseRegisterDetails.ActionFlag = SelectedRecord.ActionFlag;
                    addPurchaseRegisterDetails.Cess = SelectedRecord.Cess;
                    addPurchaseRegisterDetails.Cgst = SelectedRecord.Cgst;
                    addPurchaseRegisterDetails.CounterPartyFilingStatus = SelectedRecord.CounterPartyFilingStatus;
                    addPurchaseRegisterDetails.DocumentDate = SelectedRecord.DocumentDate;
                    addPurchaseRegisterDetails.DocumentNumber = SelectedRecord.DocumentNumber;
                    addPurchaseRegisterDetails.DocumentType = SelectedRecord.DocumentType;
                    addPurchaseRegisterDetails.FilingPeriod = SelectedRecord.FilingPeriod;
                    addPurchaseRegisterDetails.FilingPeriodInAnx2 = SelectedRecord.FilingPeriodInAnx2;
                    addPurchaseRegisterDetails.Igst = SelectedRecord.Igst;
                    addPurchaseRegisterDetails.ITCEntitlement = SelectedRecord.ITCEntitlement;
                    addPurchaseRegisterDetails.PurchaseRegisterId = PurchaseRegisterId;
                    addPurchaseRegisterDetails.ReconcilationFlag = 1;
                    addPurchaseRegisterDetails.Sgst = SelectedRecord.Sgst;
                    addPurchaseRegisterDetails.SupplierGstin = SelectedRecord.SupplierGstin;
                    addPurchaseRegisterDetails.TaxableValue = SelectedRecord.TaxableValue;
                    addPurchaseRegisterDetails.TotalAmount = SelectedRecord.TotalAmount;
                    addPurchaseRegisterDetails.TotalTax = SelectedRecord.TotalTax;
                    addPurchaseRegisterDetails.TradeName = SelectedRecord.TradeName;
                    addPurchaseRegisterDetails.TypeOfInwardSupply = SelectedRecord.TypeOfInwardSupply;
                    addPurchaseRegisterDetails.SupplierFilingDate = SelectedRecord.SupplierFilingDate;
                    addPurchaseRegisterDetails.SupplierFilingPeriod = SelectedRecord.SupplierFilingPeriod;
                    addPurchaseRegisterDetails.ITCAvailability = SelectedRecord.ITCAvailability;
                    addPurchaseRegisterDetails.ReasonItcUnavailability = SelectedRecord.ReasonItcUnavailability;

                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(addPurchaseRegisterDetails);

                    // Commits the detail row before the auto-fill table is touched.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    SelectedRecord.ReconcilationFlag = 1;

                    // Matches B2BA rows on the trimmed, upper-cased supplier GSTIN plus the exact
                    // invoice number and date, as the B2B branch does.
                    var checkRecordInGstr4aTable = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == SelectedRecord.SupplierGstin.ToUpper().Trim()
                    && x.InvoiceNumber == SelectedRecord.DocumentNumber && x.InvoiceDate == SelectedRecord.DocumentDate).ToList();

                    if (checkRecordInGstr4aTable != null)
                    {
                        // Flags and saves each matching B2BA row in turn. An empty result saves
                        // nothing.
                        foreach (var item in checkRecordInGstr4aTable)
                        {
                            item.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }

                    // Rebuilds the reconciliation lists so the flagged document no longer shows as
                    // missing from the register.
                    await LoadReconcileData(true, false);
                }


                // Credit and debit note branch. The steps are the same, but the auto-fill match
                // uses the note number and note date instead of the invoice columns.
                if (sfGrid.Name == "sfCdnrNotInPRDataInv")
                {

                    // Looks up, or below creates, the one header per client and financial year
                    // that the new detail will reference.
                    var checkPurchaseRegisterExist = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);

                    if (checkPurchaseRegisterExist != null)
                    {
                        PurchaseRegisterId = checkPurchaseRegisterExist.PurchaseRegisterId;
                    }
                    else
                    {
                        // Header creation is saved on its own, so its key can be read before the
                        // detail row is built.
                        var AddPurchaseRegister = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        AddPurchaseRegister.ClientId = TaxPayerID;
                        AddPurchaseRegister.FY = FYSavedData;
                        AddPurchaseRegister.GSTIN = GSTIN;

                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AddPurchaseRegister);

                        await DatabaseContextSavedData.SaveChangesAsync();

                        PurchaseRegisterId = AddPurchaseRegister.PurchaseRegisterId;

                    }

                    // Progress text and a short yield to the UI before the copy and save.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", SelectedRecord.DocumentNumber);
                    await Task.Delay(20);

                    // Copies the note row into a new detail entity, with the header key and a flag
                    // of 1 instead of the row's own values.
                    var addPurchaseRegisterDetails = new AnnualPurchaseRegisterInfo();

                    addPurchaseRegisterDetails.ActionFlag = SelectedRecord.ActionFlag;
                    addPurchaseRegisterDetails.Cess = SelectedRecord.Cess;
                    addPurchaseRegisterDetails.Cgst = SelectedRecord.Cgst;
                    addPurchaseRegisterDetails.CounterPartyFilingStatus = SelectedRecord.CounterPartyFilingStatus;
                    addPurchaseRegisterDetails.DocumentDate = SelectedRecord.DocumentDate;
                    addPurchaseRegisterDetails.DocumentNumber = SelectedRecord.DocumentNumber;
                    addPurchaseRegisterDetails.DocumentType = SelectedRecord.DocumentType;
                    addPurchaseRegisterDetails.FilingPeriod = SelectedRecord.FilingPeriod;
                    addPurchaseRegisterDetails.FilingPeriodInAnx2 = SelectedRecord.FilingPeriodInAnx2;
                    addPurchaseRegisterDetails.Igst = SelectedRecord.Igst;
                    addPurchaseRegisterDetails.ITCEntitlement = SelectedRecord.ITCEntitlement;
                    addPurchaseRegisterDetails.PurchaseRegisterId = PurchaseRegisterId;
                    addPurchaseRegisterDetails.ReconcilationFlag = 1;
                    addPurchaseRegisterDetails.Sgst = SelectedRecord.Sgst;
                    addPurchaseRegisterDetails.SupplierGstin = SelectedRecord.SupplierGstin;
                    addPurchaseRegisterDetails.TaxableValue = SelectedRecord.TaxableValue;
                    addPurchaseRegisterDetails.TotalAmount = SelectedRecord.TotalAmount;
                    addPurchaseRegisterDetails.TotalTax = SelectedRecord.TotalTax;
                    addPurchaseRegisterDetails.TradeName = SelectedRecord.TradeName;
                    addPurchaseRegisterDetails.TypeOfInwardSupply = SelectedRecord.TypeOfInwardSupply;
                    addPurchaseRegisterDetails.SupplierFilingDate = SelectedRecord.SupplierFilingDate;
                    addPurchaseRegisterDetails.SupplierFilingPeriod = SelectedRecord.SupplierFilingPeriod;
                    addPurchaseRegisterDetails.ITCAvailability = SelectedRecord.ITCAvailability;
                    addPurchaseRegisterDetails.ReasonItcUnavailability = SelectedRecord.ReasonItcUnavailability;

                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(addPurchaseRegisterDetails);

                    // Saves the detail row to the purchase register before the CDNR table is
                    // updated.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    SelectedRecord.ReconcilationFlag = 1;

                    // Matches CDNR rows on the normalised supplier GSTIN, the exact note number
                    // and the exact note date, using DocumentNumber and DocumentDate from the grid
                    // row.
                    var checkRecordInGstr4aTable = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == SelectedRecord.SupplierGstin.ToUpper().Trim()
                    && x.NoteNumber == SelectedRecord.DocumentNumber && x.NoteDate == SelectedRecord.DocumentDate).ToList();

                    if (checkRecordInGstr4aTable != null)
                    {
                        // Sets and saves the flag on each matching note row. An empty result
                        // changes nothing.
                        foreach (var item in checkRecordInGstr4aTable)
                        {
                            item.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }

                    // Reloads the results after both saves, so the grids reflect the new flags.
                    await LoadReconcileData(true, false);
                }


                // Amended-note branch. It follows the CDNR branch, but the matching rows are
                // flagged in the CDNRA auto-fill table.
                if (sfGrid.Name == "sfCdnraNotInPRDataInv")
                {
                    // Finds the register header for this client and year, creating one below when
                    // none exists.
                    var checkPurchaseRegisterExist = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                                            .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);

                    if (checkPurchaseRegisterExist != null)
                    {
                        PurchaseRegisterId = checkPurchaseRegisterExist.PurchaseRegisterId;
                    }
                    else
                    {
                        // The new header is saved at once, so its key is set before the detail
                        // refers to it.
                        var AddPurchaseRegister = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        AddPurchaseRegister.ClientId = TaxPayerID;
                        AddPurchaseRegister.FY = FYSavedData;
                        AddPurchaseRegister.GSTIN = GSTIN;

                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AddPurchaseRegister);

                        await DatabaseContextSavedData.SaveChangesAsync();

                        PurchaseRegisterId = AddPurchaseRegister.PurchaseRegisterId;

                    }

                    // Shows which document is being added and yields briefly so the panel redraws.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", SelectedRecord.DocumentNumber);
                    await Task.Delay(20);

                    // Builds the detail row from the grid row's fields. The header key and a
                    // reconciliation flag of 1 replace the row's own values.
                    var addPurchaseRegisterDetails = new AnnualPurchaseRegisterInfo();

                    addPurchaseRegisterDetails.ActionFlag = SelectedRecord.ActionFlag;
                    addPurchaseRegisterDetails.Cess = SelectedRecord.Cess;
                    addPurchaseRegisterDetails.Cgst = SelectedRecord.Cgst;
                    addPurchaseRegisterDetails.CounterPartyFilingStatus = SelectedRecord.CounterPartyFilingStatus;
                    addPurchaseRegisterDetails.DocumentDate = SelectedRecord.DocumentDate;
                    addPurchaseRegisterDetails.DocumentNumber = SelectedRecord.DocumentNumber;
                    addPurchaseRegisterDetails.DocumentType = SelectedRecord.DocumentType;
                    addPurchaseRegisterDetails.FilingPeriod = SelectedRecord.FilingPeriod;
                    addPurchaseRegisterDetails.FilingPeriodInAnx2 = SelectedRecord.FilingPeriodInAnx2;
                    addPurchaseRegisterDetails.Igst = SelectedRecord.Igst;
                    addPurchaseRegisterDetails.ITCEntitlement = SelectedRecord.ITCEntitlement;
                    addPurchaseRegisterDetails.PurchaseRegisterId = PurchaseRegisterId;
                    addPurchaseRegisterDetails.ReconcilationFlag = 1;
                    addPurchaseRegisterDetails.Sgst = SelectedRecord.Sgst;
                    addPurchaseRegisterDetails.SupplierGstin = SelectedRecord.SupplierGstin;
                    addPurchaseRegisterDetails.TaxableValue = SelectedRecord.TaxableValue;
                    addPurchaseRegisterDetails.TotalAmount = SelectedRecord.TotalAmount;
                    addPurchaseRegisterDetails.TotalTax = SelectedRecord.TotalTax;
                    addPurchaseRegisterDetails.TradeName = SelectedRecord.TradeName;
                    addPurchaseRegisterDetails.TypeOfInwardSupply = SelectedRecord.TypeOfInwardSupply;
                    addPurchaseRegisterDetails.SupplierFilingDate = SelectedRecord.SupplierFilingDate;
                    addPurchaseRegisterDetails.SupplierFilingPeriod = SelectedRecord.SupplierFilingPeriod;
                    addPurchaseRegisterDetails.ITCAvailability = SelectedRecord.ITCAvailability;
                    addPurchaseRegisterDetails.ReasonItcUnavailability = SelectedRecord.ReasonItcUnavailability;

                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(addPurchaseRegisterDetails);

                    // Commits the detail row in the saved-data context.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    SelectedRecord.ReconcilationFlag = 1;

                    // Matches CDNRA rows on the trimmed, upper-cased supplier GSTIN and the exact
                    // note number and date.
                    var checkRecordInGstr4aTable = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == SelectedRecord.SupplierGstin.ToUpper().Trim()
                    && x.NoteNumber == SelectedRecord.DocumentNumber && x.NoteDate == SelectedRecord.DocumentDate).ToList();

                    if (checkRecordInGstr4aTable != null)
                    {
                        // Flags and saves each matching amended-note row one at a time.
                        foreach (var item in checkRecordInGstr4aTable)
                        {
                            item.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }

                    // Refreshes the reconciliation results after both contexts have been written.
                    await LoadReconcileData(true, false);
                }
            }
            catch (Exception ex)
            {
                // Any exception in any step, such as a bad cast, a null row or a failed save, ends
                // the click here and is passed to Logger.DBError with the panel. Saves that
                // already ran are not rolled back.
                Logger.DBError(ex, ProgressPanel);

            }
            // Sits outside the try, so the panel is cleared after a successful add and after a
            // logged exception alike.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Binds the reconciliation grids to their result collections for the sub-tab currently
        /// selected under each of the B2B, B2BA, CDNR and CDNRA main tabs. Grids under sub-tabs
        /// that are not selected stay empty, so only visible grids hold data.
        /// </summary>
        async Task AssignItemSourceToGrid()
        {
            // Shows a loading message and yields briefly, so the panel renders before the grids
            // are rebound.
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Please Wait Loading Data....";
            await Task.Delay(20);

            // Empties every grid first, so a grid bound on an earlier call does not keep showing
            // old results after the selected sub-tab has changed.
            sfB2bExactMatchInv.ItemsSource = null;
            sfB2bPartialMatchInv.ItemsSource = null;
            sfB2bProbableMatchInv.ItemsSource = null;
            sfB2bMismatchInv.ItemsSource = null;
            sfB2bNotInPRDataInv.ItemsSource = null;
            sfB2bNotInGSTR4AInv.ItemsSource = null;

            sfB2baExactMatchInv.ItemsSource = null;
            sfB2baPartialMatchInv.ItemsSource = null;
            sfB2baProbableMatchInv.ItemsSource = null;
            sfB2baMismatchInv.ItemsSource = null;

            sfB2baNotInPRDataInv.ItemsSource = null;

            sfCdnrExactMatchInv.ItemsSource = null;
            sfCdnrPartialMatchInv.ItemsSource = null;
            sfCdnrProbableMatchInv.ItemsSource = null;
            sfCdnrMismatchInv.ItemsSource = null;
            sfCdnrNotInPRDataInv.ItemsSource = null;
            sfCdnrNotInGSTR4AInv.ItemsSource = null;

            sfCdnraExactMatchInv.ItemsSource = null;
            sfCdnraPartialMatchInv.ItemsSource = null;
            sfCdnraProbableMatchInv.ItemsSource = null;
            sfCdnraMismatchInv.ItemsSource = null;
            sfCdnraNotInPRDataInv.ItemsSource = null;

            // Sub-tab index order: 0 exact match, 1 partial match, 2 probable match, 3 mismatch, 4
            // not in purchase register, 5 not in GSTR-4A. Any other index binds nothing.
            switch (tabB2bReconcilationMainTab.SelectedIndex)
            {
                case 0:
                    {
                        sfB2bExactMatchInv.ItemsSource = B2bExactMatch;
                        break;
                    }
                case 1:
                    {
                        sfB2bPartialMatchInv.ItemsSource = B2bPartialMatch;
                        break;
                    }
                case 2:
                    {
                        sfB2bProbableMatchInv.ItemsSource = B2bProbableMatch;
                        break;
                    }
                case 3:
                    {
                        sfB2bMismatchInv.ItemsSource = B2bMismatch;
                        break;
                    }
                case 4:
                    {
                        sfB2bNotInPRDataInv.ItemsSource = B2bNotInPurchaseRegister;
                        break;
                    }

                case 5:
                    {
                        sfB2bNotInGSTR4AInv.ItemsSource = B2bNotInGstr4A;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // B2BA sub-tabs use the same index order for the amendment result lists. An index
            // outside 0 to 5 leaves every grid in this set empty.
            switch (tabB2baReconcilationMainTab.SelectedIndex)
            {
                case 0:
                    {
                        sfB2baExactMatchInv.ItemsSource = B2baExactMatch;
                        break;
                    }
                case 1:
                    {
                        sfB2baPartialMatchInv.ItemsSource = B2baPartialMatch;
                        break;
                    }
                case 2:
                    {
                        sfB2baProbableMatchInv.ItemsSource = B2baProbableMatch;
                        break;
                    }
                case 3:
                    {
                        sfB2baMismatchInv.ItemsSource = B2baMismatch;
                        break;
                    }
                case 4:
                    {
                        sfB2baNotInPRDataInv.ItemsSource = B2baNotInPurchaseRegister;
                        break;
                    }

                case 5:
                    {
                        sfB2bNotInGSTR4AInv.ItemsSource = B2baNotInGstr4A;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // CDNR sub-tabs follow the same six-way index order, for credit and debit notes.
            switch (tabCdnrReconcilationMainTab.SelectedIndex)
            {
                case 0:
                    {
                        sfCdnrExactMatchInv.ItemsSource = CdnrExactMatch;
                        break;
                    }
                case 1:
                    {
                        sfCdnrPartialMatchInv.ItemsSource = CdnrPartialMatch;
                        break;
                    }
                case 2:
                    {
                        sfCdnrProbableMatchInv.ItemsSource = CdnrProbableMatch;
                        break;
                    }
                case 3:
                    {
                        sfCdnrMismatchInv.ItemsSource = CdnrMismatch;
                        break;
                    }
                case 4:
                    {
                        sfCdnrNotInPRDataInv.ItemsSource = CdnrNotInPurchaseRegister;
                        break;
                    }

                case 5:
                    {
                        sfCdnrNotInGSTR4AInv.ItemsSource = CdnrNotInGstr4A;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // CDNRA sub-tabs bind indexes 0 to 4 like the others. Index 5 and any other index bind
            // nothing, so every CDNRA grid stays empty for them.
            switch (tabCdnraReconcilationMainTab.SelectedIndex)
            {
                case 0:
                    {
                        sfCdnraExactMatchInv.ItemsSource = CdnraExactMatch;
                        break;
                    }
                case 1:
                    {
                        sfCdnraPartialMatchInv.ItemsSource = CdnraPartialMatch;
                        break;
                    }
                case 2:
                    {
                        sfCdnraProbableMatchInv.ItemsSource = CdnraProbableMatch;
                        break;
                    }
                case 3:
                    {
                        sfCdnraMismatchInv.ItemsSource = CdnraMismatch;
                        break;
                    }
                case 4:
                    {
                        sfCdnraNotInPRDataInv.ItemsSource = CdnraNotInPurchaseRegister;
                        break;
                    }

                case 5:
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Hides the progress panel once the selected grids are bound. No try block surrounds
            // this method, so this line runs only if no assignment above throws.
            ProgressPanel.inProgress = false;
        }



    }
}
