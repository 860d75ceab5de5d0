/*
 * Copies one row from a reconciliation grid into the saved annual purchase register and sets the
 * reconciliation flag on the matching downloaded supplier records. The handler finds the grid from
 * the context menu's placement target and picks one of five branches by the grid's name. In each
 * branch it gets or creates the register header for the current client and financial year, inserts
 * a detail row copied from the selected row, then flags the matching records in the auto-fill
 * database. The two contexts are written in that order with separate saves, and the reconciliation
 * data is reloaded last. A shared progress panel is switched on at the start and off at the end,
 * including after a logged error.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Syncfusion.UI.Xaml.Grid;

using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region Manual Performing Action From Context Menu

        /// <summary>
        /// Add Selected Row from Grid To Purchase Register
        /// </summary>
        private async void AddSelectedRecordToPurchaseRegister(object sender, RoutedEventArgs e)
        {
            // The method is async void, so this try block is the only place its exceptions can be
            // handled; anything escaping it would go to the dispatcher instead of the logger.
            try
            {
                // The menu item's parent is the context menu, and its placement target is the grid
                // the menu was opened on; both casts throw if the handler is wired to a different
                // kind of sender, and the catch below logs that.
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid sfGrid = (SfDataGrid)contextMenu.PlacementTarget;

                // The row under the current cell is used, not the selection list. If that row is
                // not an AnnualPurchaseRegisterInfo, selectedRow is null and the first access to
                // it in a matching branch throws; by then a new register header may already have
                // been saved, and the exception is logged.
                AnnualPurchaseRegisterInfo selectedRow = sfGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;

                // Stays 0 until a branch sets it from an existing or newly saved register header;
                // every branch sets it before building the detail, so no detail is written with 0
                // from here.
                int PurchaseRegisterId = 0;
                // Turns the shared progress panel on and clears its last database and API action
                // texts; inProgress is turned off again after the try/catch, whether or not an
                // error was logged.
                ProgressPanel.inProgress = true;
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Exactly one branch runs, chosen by the grid's XAML name; the five branches
                // differ only in which downloaded table is flagged and which of its number and
                // date fields are matched. A grid with any other name does nothing but toggle the
                // progress panel.
                if (sfGrid.Name == "sfB2bNotInPRDataInv")
                {
                    // One register header is looked up per client and financial year;
                    // FirstOrDefaultAsync takes the first match, so if several headers exist for
                    // the pair, the detail goes to whichever one the store returns first.
                    var existingPr = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (existingPr != null)
                    {
                        PurchaseRegisterId = existingPr.PurchaseRegisterId;
                    }
                    else
                    {
                        // Create builds the entity through the set rather than with new, so EF can
                        // supply a proxy; the header must be saved before the detail is built
                        // because the detail needs its PurchaseRegisterId.
                        AnnualPurchaseRegisterModel pr = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        pr.ClientId = TaxPayerID;
                        pr.FY = FYSavedData;
                        pr.GSTIN = base.GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(pr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        // Read after SaveChangesAsync so that, when the key is generated by the
                        // database, its value has already been written back onto pr; reading it
                        // before the save would give the default value.
                        PurchaseRegisterId = pr.PurchaseRegisterId;
                    }

                    // Shows which document is being added; this is the first place selectedRow is
                    // dereferenced in the branch.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", selectedRow.DocumentNumber);
                    // The short await returns control to the UI thread's dispatcher so the
                    // progress text can be drawn before the insert continues.
                    await Task.Delay(20);
                    AnnualPurchaseRegisterInfo prdetails = new AnnualPurchaseRegisterInfo();

                    // Each field is copied one by one from the grid row into a fresh entity, and
                    // it is this new entity that is added to the saved-data context, not
                    // selectedRow itself. Example: a row with DocumentNumber INV-17 and TotalTax
                    // 180 yields a detail with the same number and tax, linked to the header found
                    // above.
                    prdetails.ActionFlag = selectedRow.ActionFlag;
                    prdetails.Cess = selectedRow.Cess;
                    prdetails.Cgst = selectedRow.Cgst;
                    prdetails.CounterPartyFilingStatus = selectedRow.CounterPartyFilingStatus;
                    prdetails.DocumentDate = selectedRow.DocumentDate;
                    prdetails.DocumentNumber = selectedRow.DocumentNumber;
                    prdetails.DocumentType = selectedRow.DocumentType;
                    prdetails.FilingPeriod = selectedRow.FilingPeriod;
                    prdetails.FilingPeriodInAnx2 = selectedRow.FilingPeriodInAnx2;
                    prdetails.Igst = selectedRow.Igst;
                    prdetails.ITCEntitlement = selectedRow.ITCEntitlement;
                    // Links the detail to the header found or created above, replacing whatever
                    // register id the grid row carried.
                    prdetails.PurchaseRegisterId = PurchaseRegisterId;
                    // The new detail is stored already flagged as reconciled with value 1, the
                    // same value set on the grid row and on the downloaded records below.
                    prdetails.ReconcilationFlag = 1;
                    prdetails.Sgst = selectedRow.Sgst;
                    prdetails.SupplierGstin = selectedRow.SupplierGstin;
                    prdetails.TaxableValue = selectedRow.TaxableValue;
                    prdetails.TotalAmount = selectedRow.TotalAmount;
                    prdetails.TotalTax = selectedRow.TotalTax;
                    prdetails.TradeName = selectedRow.TradeName;
                    prdetails.TypeOfInwardSupply = selectedRow.TypeOfInwardSupply;
                    prdetails.SupplierFilingDate = selectedRow.SupplierFilingDate;
                    prdetails.SupplierFilingPeriod = selectedRow.SupplierFilingPeriod;
                    prdetails.ITCAvailability = selectedRow.ITCAvailability;
                    prdetails.ReasonItcUnavailability = selectedRow.ReasonItcUnavailability;
                    // This save commits the detail on its own. The flag updates in the auto-fill
                    // context are saved separately afterwards, so a failure there leaves the
                    // detail in place while the downloaded records stay unflagged.
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(prdetails);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Updates the in-memory grid row as well, so it reads as reconciled even
                    // before the reload at the end of the branch.
                    selectedRow.ReconcilationFlag = 1;

                    // Matches downloaded records on supplier GSTIN, ignoring case and surrounding
                    // spaces on both sides, plus the exact document number and date; several
                    // records can match, and every one found is flagged. Example: ' ab12 ' and
                    // 'AB12' compare equal, but a date differing by a day does not match.
                    List<DocB2bData> gstr2b = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == selectedRow.SupplierGstin.ToUpper().Trim()
                                     && x.InvoiceNumber == selectedRow.DocumentNumber
                                     && x.InvoiceDate == selectedRow.DocumentDate).ToList();

                    if (gstr2b != null)
                    {
                        foreach (DocB2bData inv in gstr2b)
                        {
                            inv.ReconcilationFlag = 1;
                            // Saves once per matched record; with no matches the loop body never
                            // runs and nothing is written to the auto-fill context.
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                    // Reloads the reconciliation data after both contexts have been saved, so the
                    // grids rebuild from the updated flags; this is skipped if any earlier step
                    // throws.
                    await LoadReconcileData(true, false);
                }
                else if (sfGrid.Name == "sfB2baNotInPRDataInv")
                {
                    // Same header lookup as the first branch, for the sfB2baNotInPRDataInv grid;
                    // the detail copy below is identical, and only the flagged table differs.
                    var existingPr = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (existingPr != null)
                    {
                        PurchaseRegisterId = existingPr.PurchaseRegisterId;
                    }
                    else
                    {
                        AnnualPurchaseRegisterModel pr = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        pr.ClientId = TaxPayerID;
                        pr.FY = FYSavedData;
                        pr.GSTIN = base.GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(pr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = pr.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", selectedRow.DocumentNumber);
                    await Task.Delay(20);
                    AnnualPurchaseRegisterInfo prdetails = new AnnualPurchaseRegisterInfo();

                    prdetails.ActionFlag = selectedRow.ActionFlag;
                    prdetails.Cess = selectedRow.Cess;
                    prdetails.Cgst = selectedRow.Cgst;
                    prdetails.CounterPartyFilingStatus = selectedRow.CounterPartyFilingStatus;
                    prdetails.DocumentDate = selectedRow.DocumentDate;
                    prdetails.DocumentNumber = selectedRow.DocumentNumber;
                    prdetails.DocumentType = selectedRow.DocumentType;
                    prdetails.FilingPeriod = selectedRow.FilingPeriod;
                    prdetails.FilingPeriodInAnx2 = selectedRow.FilingPeriodInAnx2;
                    prdetails.Igst = selectedRow.Igst;
                    prdetails.ITCEntitlement = selectedRow.ITCEntitlement;
                    prdetails.PurchaseRegisterId = PurchaseRegisterId;
                    prdetails.ReconcilationFlag = 1;
                    prdetails.Sgst = selectedRow.Sgst;
                    prdetails.SupplierGstin = selectedRow.SupplierGstin;
                    prdetails.TaxableValue = selectedRow.TaxableValue;
                    prdetails.TotalAmount = selectedRow.TotalAmount;
                    prdetails.TotalTax = selectedRow.TotalTax;
                    prdetails.TradeName = selectedRow.TradeName;
                    prdetails.TypeOfInwardSupply = selectedRow.TypeOfInwardSupply;
                    prdetails.SupplierFilingDate = selectedRow.SupplierFilingDate;
                    prdetails.SupplierFilingPeriod = selectedRow.SupplierFilingPeriod;
                    prdetails.ITCAvailability = selectedRow.ITCAvailability;
                    prdetails.ReasonItcUnavailability = selectedRow.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(prdetails);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    selectedRow.ReconcilationFlag = 1;

                    // Flags records in the dbDocB2ba table, using the same GSTIN, invoice number
                    // and invoice date matching as the first branch.
                    List<DocB2baData> gstr2ba = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == selectedRow.SupplierGstin.ToUpper().Trim()
                                     && x.InvoiceNumber == selectedRow.DocumentNumber
                                     && x.InvoiceDate == selectedRow.DocumentDate).ToList();

                    if (gstr2ba != null)
                    {
                        foreach (DocB2baData inv in gstr2ba)
                        {
                            inv.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                    await LoadReconcileData(true, false);
                }
                else if (sfGrid.Name == "sfCdnrNotInPRDataInv")
                {
                    // The header lookup and detail copy repeat the first branch unchanged; this
                    // branch differs in matching note fields rather than invoice fields.
                    var existingPr = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (existingPr != null)
                    {
                        PurchaseRegisterId = existingPr.PurchaseRegisterId;
                    }
                    else
                    {
                        AnnualPurchaseRegisterModel pr = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        pr.ClientId = TaxPayerID;
                        pr.FY = FYSavedData;
                        pr.GSTIN = base.GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(pr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = pr.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", selectedRow.DocumentNumber);
                    await Task.Delay(20);
                    AnnualPurchaseRegisterInfo prdetails = new AnnualPurchaseRegisterInfo();

                    prdetails.ActionFlag = selectedRow.ActionFlag;
                    prdetails.Cess = selectedRow.Cess;
                    prdetails.Cgst = selectedRow.Cgst;
                    prdetails.CounterPartyFilingStatus = selectedRow.CounterPartyFilingStatus;
                    prdetails.DocumentDate = selectedRow.DocumentDate;
                    prdetails.DocumentNumber = selectedRow.DocumentNumber;
                    prdetails.DocumentType = selectedRow.DocumentType;
                    prdetails.FilingPeriod = selectedRow.FilingPeriod;
                    prdetails.FilingPeriodInAnx2 = selectedRow.FilingPeriodInAnx2;
                    prdetails.Igst = selectedRow.Igst;
                    prdetails.ITCEntitlement = selectedRow.ITCEntitlement;
                    prdetails.PurchaseRegisterId = PurchaseRegisterId;
                    prdetails.ReconcilationFlag = 1;
                    prdetails.Sgst = selectedRow.Sgst;
                    prdetails.SupplierGstin = selectedRow.SupplierGstin;
                    prdetails.TaxableValue = selectedRow.TaxableValue;
                    prdetails.TotalAmount = selectedRow.TotalAmount;
                    prdetails.TotalTax = selectedRow.TotalTax;
                    prdetails.TradeName = selectedRow.TradeName;
                    prdetails.TypeOfInwardSupply = selectedRow.TypeOfInwardSupply;
                    prdetails.SupplierFilingDate = selectedRow.SupplierFilingDate;
                    prdetails.SupplierFilingPeriod = selectedRow.SupplierFilingPeriod;
                    prdetails.ITCAvailability = selectedRow.ITCAvailability;
                    prdetails.ReasonItcUnavailability = selectedRow.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(prdetails);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    selectedRow.ReconcilationFlag = 1;

                    // For this table the document number and date are compared with NoteNumber and
                    // NoteDate instead of invoice fields, and the GSTIN comparison is unchanged.
                    List<DocCdnrData> gstr2cdnr = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == selectedRow.SupplierGstin.ToUpper().Trim()
                                    && x.NoteNumber == selectedRow.DocumentNumber
                                    && x.NoteDate == selectedRow.DocumentDate).ToList();

                    if (gstr2cdnr != null)
                    {
                        foreach (DocCdnrData inv in gstr2cdnr)
                        {
                            inv.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                    await LoadReconcileData(true, false);
                }
                else if (sfGrid.Name == "sfCdnraNotInPRDataInv")
                {
                    var existingPr = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (existingPr != null)
                    {
                        PurchaseRegisterId = existingPr.PurchaseRegisterId;
                    }
                    else
                    {
                        AnnualPurchaseRegisterModel pr = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        pr.ClientId = TaxPayerID;
                        pr.FY = FYSavedData;
                        pr.GSTIN = base.GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(pr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = pr.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", selectedRow.DocumentNumber);
                    await Task.Delay(20);
                    AnnualPurchaseRegisterInfo prdetails = new AnnualPurchaseRegisterInfo();

                    prdetails.ActionFlag = selectedRow.ActionFlag;
                    prdetails.Cess = selectedRow.Cess;
                    prdetails.Cgst = selectedRow.Cgst;
                    prdetails.CounterPartyFilingStatus = selectedRow.CounterPartyFilingStatus;
                    prdetails.DocumentDate = selectedRow.DocumentDate;
                    prdetails.DocumentNumber = selectedRow.DocumentNumber;
                    prdetails.DocumentType = selectedRow.DocumentType;
                    prdetails.FilingPeriod = selectedRow.FilingPeriod;
                    prdetails.FilingPeriodInAnx2 = selectedRow.FilingPeriodInAnx2;
                    prdetails.Igst = selectedRow.Igst;
                    prdetails.ITCEntitlement = selectedRow.ITCEntitlement;
                    prdetails.PurchaseRegisterId = PurchaseRegisterId;
                    prdetails.ReconcilationFlag = 1;
                    prdetails.Sgst = selectedRow.Sgst;
                    prdetails.SupplierGstin = selectedRow.SupplierGstin;
                    prdetails.TaxableValue = selectedRow.TaxableValue;
                    prdetails.TotalAmount = selectedRow.TotalAmount;
                    prdetails.TotalTax = selectedRow.TotalTax;
                    prdetails.TradeName = selectedRow.TradeName;
                    prdetails.TypeOfInwardSupply = selectedRow.TypeOfInwardSupply;
                    prdetails.SupplierFilingDate = selectedRow.SupplierFilingDate;
                    prdetails.SupplierFilingPeriod = selectedRow.SupplierFilingPeriod;
                    prdetails.ITCAvailability = selectedRow.ITCAvailability;
                    prdetails.ReasonItcUnavailability = selectedRow.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(prdetails);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    selectedRow.ReconcilationFlag = 1;

                    // Uses the same note-number and note-date match as the previous branch,
                    // against the dbDocCdnra table.
                    List<DocCdnraData> gstr2cdnra = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == selectedRow.SupplierGstin.ToUpper().Trim()
                                     && x.NoteNumber == selectedRow.DocumentNumber
                                     && x.NoteDate == selectedRow.DocumentDate).ToList();

                    if (gstr2cdnra != null)
                    {
                        foreach (DocCdnraData inv in gstr2cdnra)
                        {
                            inv.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                    await LoadReconcileData(true, false);
                }
                else if (sfGrid.Name == "sfImpgSezNotInPRDataInv")
                {
                    // The last branch again repeats the header lookup and detail copy; only its
                    // matching fields below are different.
                    var existingPr = await DatabaseContextSavedData.dbAnnualPurchaseRegister
                        .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (existingPr != null)
                    {
                        PurchaseRegisterId = existingPr.PurchaseRegisterId;
                    }
                    else
                    {
                        AnnualPurchaseRegisterModel pr = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();

                        pr.ClientId = TaxPayerID;
                        pr.FY = FYSavedData;
                        pr.GSTIN = base.GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(pr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = pr.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", selectedRow.DocumentNumber);
                    await Task.Delay(20);
                    AnnualPurchaseRegisterInfo prdetails = new AnnualPurchaseRegisterInfo();

                    prdetails.ActionFlag = selectedRow.ActionFlag;
                    prdetails.Cess = selectedRow.Cess;
                    prdetails.Cgst = selectedRow.Cgst;
                    prdetails.CounterPartyFilingStatus = selectedRow.CounterPartyFilingStatus;
                    prdetails.DocumentDate = selectedRow.DocumentDate;
                    prdetails.DocumentNumber = selectedRow.DocumentNumber;
                    prdetails.DocumentType = selectedRow.DocumentType;
                    prdetails.FilingPeriod = selectedRow.FilingPeriod;
                    prdetails.FilingPeriodInAnx2 = selectedRow.FilingPeriodInAnx2;
                    prdetails.Igst = selectedRow.Igst;
                    prdetails.ITCEntitlement = selectedRow.ITCEntitlement;
                    prdetails.PurchaseRegisterId = PurchaseRegisterId;
                    prdetails.ReconcilationFlag = 1;
                    prdetails.Sgst = selectedRow.Sgst;
                    prdetails.SupplierGstin = selectedRow.SupplierGstin;
                    prdetails.TaxableValue = selectedRow.TaxableValue;
                    prdetails.TotalAmount = selectedRow.TotalAmount;
                    prdetails.TotalTax = selectedRow.TotalTax;
                    prdetails.TradeName = selectedRow.TradeName;
                    prdetails.TypeOfInwardSupply = selectedRow.TypeOfInwardSupply;
                    prdetails.SupplierFilingDate = selectedRow.SupplierFilingDate;
                    prdetails.SupplierFilingPeriod = selectedRow.SupplierFilingPeriod;
                    prdetails.ITCAvailability = selectedRow.ITCAvailability;
                    prdetails.ReasonItcUnavailability = selectedRow.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(prdetails);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    selectedRow.ReconcilationFlag = 1;

                    // Here the row's document number and date are matched against
                    // BillOfEntryNumber and BillOfEntryDate, so a record is flagged only when both
                    // equal the grid row's values exactly and the GSTIN matches.
                    List<DocImpgSezData> gstr2impgsez = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == selectedRow.SupplierGstin.ToUpper().Trim()
                                     && x.BillOfEntryNumber == selectedRow.DocumentNumber
                                     && x.BillOfEntryDate == selectedRow.DocumentDate).ToList();

                    if (gstr2impgsez != null)
                    {
                        foreach (DocImpgSezData inv in gstr2impgsez)
                        {
                            inv.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                    await LoadReconcileData(true, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure in a branch, including a null row or a failed save, is passed to the
                // logger together with the progress panel; changes already saved before the
                // failure remain.
                Logger.DBError(ex, ProgressPanel);
            }
            // Placed outside the try so the panel is cleared after success, after a logged error,
            // and also when no branch matched.
            ProgressPanel.inProgress = false;

        }
        #endregion Manual Performing Action From Context Menu
    }
}
