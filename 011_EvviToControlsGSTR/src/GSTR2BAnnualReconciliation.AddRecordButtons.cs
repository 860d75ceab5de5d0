/*
 * Copies rows from four in-memory lists of supplier documents that are missing from the purchase
 * register (B2BA, CDNR, CDNRA and IMPG/SEZ) into the saved-data purchase register, one button
 * handler per list. Each handler checks the license, then works through its list one row at a
 * time. For each row it looks up the taxpayer's register header for FYSavedData, creating it if
 * missing, and saves a detail row linked to that header. It then flags the matching rows in the
 * auto-fill database and finally reloads the reconciliation data. Every handler shares the
 * ProgressPanel fields, setting inProgress before the work and clearing it when the work ends.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2B;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Handles the B2BA add button. It works only on B2baNotInPurchaseRegister, and matches
        /// auto-fill rows on supplier GSTIN, invoice number and invoice date. The other three
        /// handlers below follow the same steps and differ only in the source list and in the
        /// auto-fill table and fields they match.
        /// </summary>
        async void btnAddRecordToPurchaseRegisterDataForB2ba_Click(object sender, RoutedEventArgs e)
        {
            // In a non-license build the handler shows a message box and stops before touching
            // ProgressPanel or either database.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // When the financial-year license check fails, the handler returns without showing any
            // message of its own.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            // A null list means there is nothing to add, so the handler stops before the progress
            // state is set and needs no reset. An empty list still runs the try block, which does
            // no inserts but does reload the data.
            if (B2baNotInPurchaseRegister == null)
            {
                return;
            }

            // All database work sits inside this try, so any failure is logged and control still
            // reaches the inProgress reset after the catch.
            try
            {
                // The status texts are cleared so that messages from an earlier action do not show
                // during this run.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Rows are processed and committed one at a time, so an exception partway through
                // leaves the earlier rows saved and the later rows untouched.
                foreach (AnnualPurchaseRegisterInfo itemB2baNotInPR in B2baNotInPurchaseRegister)
                {
                    int PurchaseRegisterId = 0;
                    // The header is looked up again for each row. Only the first row of a run can
                    // find no header; once it creates and saves one, the later rows take the else
                    // branch. For example, three rows with no header give one header insert plus
                    // three detail inserts, which is four SaveChangesAsync calls on the saved-data
                    // context.
                    AnnualPurchaseRegisterModel annualPurchaseRegisterModel = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (annualPurchaseRegisterModel == null)
                    {
                        // A new header holds the taxpayer id, the saved-data financial year and
                        // the control's GSTIN.
                        AnnualPurchaseRegisterModel AnnualPurchaseRegData = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        AnnualPurchaseRegData.ClientId = TaxPayerID;
                        AnnualPurchaseRegData.FY = FYSavedData;
                        AnnualPurchaseRegData.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AnnualPurchaseRegData);
                        // The header is saved before its PurchaseRegisterId is read, so any key
                        // the database assigns on insert is in place before the detail row uses
                        // it.
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = AnnualPurchaseRegData.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = annualPurchaseRegisterModel.PurchaseRegisterId;
                    }

                    // The short delay gives the UI a chance to show the new progress text before
                    // the next database call.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemB2baNotInPR.DocumentNumber);
                    await Task.Delay(20);

                    // The detail row is a new object that copies the source row field by field, so
                    // the source row itself is never added to the context.
                    AnnualPurchaseRegisterInfo APRGridData = new AnnualPurchaseRegisterInfo();
                    APRGridData.ActionFlag = itemB2baNotInPR.ActionFlag;
                    APRGridData.Cess = itemB2baNotInPR.Cess;
                    APRGridData.Cgst = itemB2baNotInPR.Cgst;
                    APRGridData.CounterPartyFilingStatus = itemB2baNotInPR.CounterPartyFilingStatus;
                    APRGridData.DocumentDate = itemB2baNotInPR.DocumentDate;
                    APRGridData.DocumentNumber = itemB2baNotInPR.DocumentNumber;
                    APRGridData.DocumentType = itemB2baNotInPR.DocumentType;
                    APRGridData.FilingPeriod = itemB2baNotInPR.FilingPeriod;
                    APRGridData.FilingPeriodInAnx2 = itemB2baNotInPR.FilingPeriodInAnx2;
                    APRGridData.Igst = itemB2baNotInPR.Igst;
                    APRGridData.ITCEntitlement = itemB2baNotInPR.ITCEntitlement;
                    // The detail row is linked to the header found or created above, not to any id
                    // the source row may carry.
                    APRGridData.PurchaseRegisterId = PurchaseRegisterId;
                    // The detail row gets ReconcilationFlag 1 whatever the source row held. The
                    // same value is written to the matching auto-fill rows below.
                    APRGridData.ReconcilationFlag = 1;
                    APRGridData.Sgst = itemB2baNotInPR.Sgst;
                    APRGridData.SupplierGstin = itemB2baNotInPR.SupplierGstin;
                    APRGridData.TaxableValue = itemB2baNotInPR.TaxableValue;
                    APRGridData.TotalAmount = itemB2baNotInPR.TotalAmount;
                    APRGridData.TotalTax = itemB2baNotInPR.TotalTax;
                    APRGridData.TradeName = itemB2baNotInPR.TradeName;
                    APRGridData.TypeOfInwardSupply = itemB2baNotInPR.TypeOfInwardSupply;
                    APRGridData.SupplierFilingDate = itemB2baNotInPR.SupplierFilingDate;
                    APRGridData.SupplierFilingPeriod = itemB2baNotInPR.SupplierFilingPeriod;
                    APRGridData.ITCAvailability = itemB2baNotInPR.ITCAvailability;
                    APRGridData.ReasonItcUnavailability = itemB2baNotInPR.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(APRGridData);
                    // The detail row is committed before the auto-fill rows are flagged. If the
                    // flagging fails, the detail row stays saved while the auto-fill rows keep
                    // their old flag.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // The supplier GSTIN is compared after upper-casing and trimming both sides,
                    // so case and surrounding spaces do not block a match. The invoice number and
                    // date must be exactly equal. This query runs synchronously through ToList.
                    List<DocB2baData> docB2baDataModel = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == itemB2baNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == itemB2baNotInPR.DocumentNumber && x.InvoiceDate == itemB2baNotInPR.DocumentDate).ToList();
                    if (docB2baDataModel != null)
                    {
                        // Every matching auto-fill row is flagged and each one is saved on its
                        // own. With no match, nothing is flagged and the loop goes on to the next
                        // source row.
                        foreach (DocB2baData docB2baData in docB2baDataModel)
                        {
                            docB2baData.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }

                // The reload runs only after all rows are processed without an exception, so the
                // grids then show the added records.
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                await LoadReconcileData(true, false);

                // The success text is reached only when the loop and the reload both complete.
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // Errors from either database context or from the reload are sent to the logger
                // along with the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line runs on both success and failure, because the catch does not rethrow.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Handles the CDNR add button. It reads CdnrNotInPurchaseRegister and matches auto-fill
        /// rows in dbDocCdnr on supplier GSTIN, note number and note date.
        /// </summary>
        async void btnAddRecordToPurchaseRegisterDataForCdnr_Click(object sender, RoutedEventArgs e)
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
            // With a null CDNR list, the handler exits before any progress state is set.
            if (CdnrNotInPurchaseRegister == null)
            {
                return;
            }

            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Each credit/debit note row is processed and committed separately, so rows saved
                // before a failure stay in the register.
                foreach (AnnualPurchaseRegisterInfo itemCdnrNotInPR in CdnrNotInPurchaseRegister)
                {
                    int PurchaseRegisterId = 0;
                    // The register header is shared with the other three handlers, because every
                    // one of them looks it up by TaxPayerID and FYSavedData. A header created by
                    // any handler is reused by the rest.
                    AnnualPurchaseRegisterModel annualPurchaseRegisterModel = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (annualPurchaseRegisterModel == null)
                    {
                        AnnualPurchaseRegisterModel AnnualPurchaseRegData = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        AnnualPurchaseRegData.ClientId = TaxPayerID;
                        AnnualPurchaseRegData.FY = FYSavedData;
                        AnnualPurchaseRegData.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AnnualPurchaseRegData);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = AnnualPurchaseRegData.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = annualPurchaseRegisterModel.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemCdnrNotInPR.DocumentNumber);
                    await Task.Delay(20);

                    AnnualPurchaseRegisterInfo APRGridData = new AnnualPurchaseRegisterInfo();
                    APRGridData.ActionFlag = itemCdnrNotInPR.ActionFlag;
                    APRGridData.Cess = itemCdnrNotInPR.Cess;
                    APRGridData.Cgst = itemCdnrNotInPR.Cgst;
                    APRGridData.CounterPartyFilingStatus = itemCdnrNotInPR.CounterPartyFilingStatus;
                    APRGridData.DocumentDate = itemCdnrNotInPR.DocumentDate;
                    APRGridData.DocumentNumber = itemCdnrNotInPR.DocumentNumber;
                    APRGridData.DocumentType = itemCdnrNotInPR.DocumentType;
                    APRGridData.FilingPeriod = itemCdnrNotInPR.FilingPeriod;
                    APRGridData.FilingPeriodInAnx2 = itemCdnrNotInPR.FilingPeriodInAnx2;
                    APRGridData.Igst = itemCdnrNotInPR.Igst;
                    APRGridData.ITCEntitlement = itemCdnrNotInPR.ITCEntitlement;
                    APRGridData.PurchaseRegisterId = PurchaseRegisterId;
                    // Each inserted note carries ReconcilationFlag 1, the same value written to
                    // its auto-fill counterparts.
                    APRGridData.ReconcilationFlag = 1;
                    APRGridData.Sgst = itemCdnrNotInPR.Sgst;
                    APRGridData.SupplierGstin = itemCdnrNotInPR.SupplierGstin;
                    APRGridData.TaxableValue = itemCdnrNotInPR.TaxableValue;
                    APRGridData.TotalAmount = itemCdnrNotInPR.TotalAmount;
                    APRGridData.TotalTax = itemCdnrNotInPR.TotalTax;
                    APRGridData.TradeName = itemCdnrNotInPR.TradeName;
                    APRGridData.TypeOfInwardSupply = itemCdnrNotInPR.TypeOfInwardSupply;
                    APRGridData.SupplierFilingDate = itemCdnrNotInPR.SupplierFilingDate;
                    APRGridData.SupplierFilingPeriod = itemCdnrNotInPR.SupplierFilingPeriod;
                    APRGridData.ITCAvailability = itemCdnrNotInPR.ITCAvailability;
                    APRGridData.ReasonItcUnavailability = itemCdnrNotInPR.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(APRGridData);
                    // One SaveChangesAsync per note row, so each inserted row is committed before
                    // its auto-fill rows are looked up.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Matches on the note fields NoteNumber and NoteDate against the copied
                    // DocumentNumber and DocumentDate, with the same case-insensitive, trimmed
                    // GSTIN comparison.
                    List<DocCdnrData> docCdnrDataModel = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == itemCdnrNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == itemCdnrNotInPR.DocumentNumber && x.NoteDate == itemCdnrNotInPR.DocumentDate).ToList();
                    if (docCdnrDataModel != null)
                    {
                        // Two auto-fill notes with the same GSTIN, number and date are both
                        // flagged, giving two separate saves on the auto-fill context.
                        foreach (DocCdnrData docCdnrData in docCdnrDataModel)
                        {
                            docCdnrData.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The reconciliation data is reloaded once after the whole list, not after each
                // row.
                await LoadReconcileData(true, false);

                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // A failure skips the reload and the success text, so the grids can still show
                // rows that were already added.
                Logger.DBError(ex, ProgressPanel);
            }
            // Clearing inProgress here ends the busy state whether or not the loop finished.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Handles the CDNRA add button. It reads CdnraNotInPurchaseRegister and flags rows in
        /// dbDocCdnra matched on supplier GSTIN, note number and note date.
        /// </summary>
        async void btnAddRecordToPurchaseRegisterDataForCdnra_Click(object sender, RoutedEventArgs e)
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
            // With a null CDNRA list, the handler stops without changing ProgressPanel.
            if (CdnraNotInPurchaseRegister == null)
            {
                return;
            }

            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                foreach (AnnualPurchaseRegisterInfo itemCdnraNotInPR in CdnraNotInPurchaseRegister)
                {
                    int PurchaseRegisterId = 0;
                    // As in the other handlers, only a missing header leads to an insert;
                    // otherwise its existing id is reused.
                    AnnualPurchaseRegisterModel annualPurchaseRegisterModel = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (annualPurchaseRegisterModel == null)
                    {
                        AnnualPurchaseRegisterModel AnnualPurchaseRegData = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        AnnualPurchaseRegData.ClientId = TaxPayerID;
                        AnnualPurchaseRegData.FY = FYSavedData;
                        AnnualPurchaseRegData.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AnnualPurchaseRegData);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = AnnualPurchaseRegData.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = annualPurchaseRegisterModel.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemCdnraNotInPR.DocumentNumber);
                    await Task.Delay(20);

                    AnnualPurchaseRegisterInfo APRGridData = new AnnualPurchaseRegisterInfo();
                    APRGridData.ActionFlag = itemCdnraNotInPR.ActionFlag;
                    APRGridData.Cess = itemCdnraNotInPR.Cess;
                    APRGridData.Cgst = itemCdnraNotInPR.Cgst;
                    APRGridData.CounterPartyFilingStatus = itemCdnraNotInPR.CounterPartyFilingStatus;
                    APRGridData.DocumentDate = itemCdnraNotInPR.DocumentDate;
                    APRGridData.DocumentNumber = itemCdnraNotInPR.DocumentNumber;
                    APRGridData.DocumentType = itemCdnraNotInPR.DocumentType;
                    APRGridData.FilingPeriod = itemCdnraNotInPR.FilingPeriod;
                    APRGridData.FilingPeriodInAnx2 = itemCdnraNotInPR.FilingPeriodInAnx2;
                    APRGridData.Igst = itemCdnraNotInPR.Igst;
                    APRGridData.ITCEntitlement = itemCdnraNotInPR.ITCEntitlement;
                    APRGridData.PurchaseRegisterId = PurchaseRegisterId;
                    // Amended notes get the same fixed ReconcilationFlag value as the other
                    // document kinds.
                    APRGridData.ReconcilationFlag = 1;
                    APRGridData.Sgst = itemCdnraNotInPR.Sgst;
                    APRGridData.SupplierGstin = itemCdnraNotInPR.SupplierGstin;
                    APRGridData.TaxableValue = itemCdnraNotInPR.TaxableValue;
                    APRGridData.TotalAmount = itemCdnraNotInPR.TotalAmount;
                    APRGridData.TotalTax = itemCdnraNotInPR.TotalTax;
                    APRGridData.TradeName = itemCdnraNotInPR.TradeName;
                    APRGridData.TypeOfInwardSupply = itemCdnraNotInPR.TypeOfInwardSupply;
                    APRGridData.SupplierFilingDate = itemCdnraNotInPR.SupplierFilingDate;
                    APRGridData.SupplierFilingPeriod = itemCdnraNotInPR.SupplierFilingPeriod;
                    APRGridData.ITCAvailability = itemCdnraNotInPR.ITCAvailability;
                    APRGridData.ReasonItcUnavailability = itemCdnraNotInPR.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(APRGridData);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Uses the same match rule as the CDNR handler, but against the amended-note
                    // table.
                    List<DocCdnraData> docCdnraDataModel = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == itemCdnraNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == itemCdnraNotInPR.DocumentNumber && x.NoteDate == itemCdnraNotInPR.DocumentDate).ToList();
                    if (docCdnraDataModel != null)
                    {
                        foreach (DocCdnraData docCdnraData in docCdnraDataModel)
                        {
                            docCdnraData.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }

                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // Refreshes the reconciliation view after every amended note has been added and
                // flagged.
                await LoadReconcileData(true, false);


                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // The busy state is released after success or after a logged failure.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Handles the IMPG/SEZ add button. It reads ImpgSezNotInPurchaseRegister and flags rows in
        /// dbDocImpgSez matched on supplier GSTIN, bill-of-entry number and bill-of-entry date.
        /// </summary>
        async void btnAddRecordToPurchaseRegisterDataForImpgSez_Click(object sender, RoutedEventArgs e)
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
            // With a null IMPG/SEZ list, the handler ends before any work or progress update.
            if (ImpgSezNotInPurchaseRegister == null)
            {
                return;
            }

            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                foreach (AnnualPurchaseRegisterInfo itemImpgSezNotInPR in ImpgSezNotInPurchaseRegister)
                {
                    int PurchaseRegisterId = 0;
                    // Finds or creates the same per-taxpayer, per-year header that the other
                    // handlers use, so import rows land in the same register as the other document
                    // kinds.
                    AnnualPurchaseRegisterModel annualPurchaseRegisterModel = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    if (annualPurchaseRegisterModel == null)
                    {
                        AnnualPurchaseRegisterModel AnnualPurchaseRegData = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        AnnualPurchaseRegData.ClientId = TaxPayerID;
                        AnnualPurchaseRegData.FY = FYSavedData;
                        AnnualPurchaseRegData.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(AnnualPurchaseRegData);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = AnnualPurchaseRegData.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = annualPurchaseRegisterModel.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemImpgSezNotInPR.DocumentNumber);
                    await Task.Delay(20);

                    AnnualPurchaseRegisterInfo APRGridData = new AnnualPurchaseRegisterInfo();
                    APRGridData.ActionFlag = itemImpgSezNotInPR.ActionFlag;
                    APRGridData.Cess = itemImpgSezNotInPR.Cess;
                    APRGridData.Cgst = itemImpgSezNotInPR.Cgst;
                    APRGridData.CounterPartyFilingStatus = itemImpgSezNotInPR.CounterPartyFilingStatus;
                    APRGridData.DocumentDate = itemImpgSezNotInPR.DocumentDate;
                    APRGridData.DocumentNumber = itemImpgSezNotInPR.DocumentNumber;
                    APRGridData.DocumentType = itemImpgSezNotInPR.DocumentType;
                    APRGridData.FilingPeriod = itemImpgSezNotInPR.FilingPeriod;
                    APRGridData.FilingPeriodInAnx2 = itemImpgSezNotInPR.FilingPeriodInAnx2;
                    APRGridData.Igst = itemImpgSezNotInPR.Igst;
                    APRGridData.ITCEntitlement = itemImpgSezNotInPR.ITCEntitlement;
                    APRGridData.PurchaseRegisterId = PurchaseRegisterId;
                    // The inserted import row is given ReconcilationFlag 1, matching the value set
                    // on the auto-fill bill-of-entry rows.
                    APRGridData.ReconcilationFlag = 1;
                    APRGridData.Sgst = itemImpgSezNotInPR.Sgst;
                    APRGridData.SupplierGstin = itemImpgSezNotInPR.SupplierGstin;
                    APRGridData.TaxableValue = itemImpgSezNotInPR.TaxableValue;
                    APRGridData.TotalAmount = itemImpgSezNotInPR.TotalAmount;
                    APRGridData.TotalTax = itemImpgSezNotInPR.TotalTax;
                    APRGridData.TradeName = itemImpgSezNotInPR.TradeName;
                    APRGridData.TypeOfInwardSupply = itemImpgSezNotInPR.TypeOfInwardSupply;
                    APRGridData.SupplierFilingDate = itemImpgSezNotInPR.SupplierFilingDate;
                    APRGridData.SupplierFilingPeriod = itemImpgSezNotInPR.SupplierFilingPeriod;
                    APRGridData.ITCAvailability = itemImpgSezNotInPR.ITCAvailability;
                    APRGridData.ReasonItcUnavailability = itemImpgSezNotInPR.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(APRGridData);
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // The copied DocumentNumber and DocumentDate are compared with
                    // BillOfEntryNumber and BillOfEntryDate, so the source row must hold the
                    // bill-of-entry values in those fields for any match to occur.
                    List<DocImpgSezData> docImpgSezDataModel = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == itemImpgSezNotInPR.SupplierGstin.ToUpper().Trim() && x.BillOfEntryNumber == itemImpgSezNotInPR.DocumentNumber && x.BillOfEntryDate == itemImpgSezNotInPR.DocumentDate).ToList();
                    if (docImpgSezDataModel != null)
                    {
                        foreach (DocImpgSezData docImpgSezData in docImpgSezDataModel)
                        {
                            // Each matched bill-of-entry row is flagged and committed before the
                            // next one.
                            docImpgSezData.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // One reload after the loop updates all reconciliation grids with the newly added
                // import rows.
                await LoadReconcileData(true, false);

                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Resets the busy flag at the end of the IMPG/SEZ run, whether it succeeded or failed.
            ProgressPanel.inProgress = false;
        }

    }
}
