/*
 * Four click handlers copy the rows that the loaded reconciliation lists as missing from the
 * purchase register into the saved purchase register of the current taxpayer. The four kinds are
 * B2B invoices, amended invoices, credit or debit notes and amended notes. After copying, each
 * handler sets ReconcilationFlag to 1 on the matching rows of the auto-filled return tables. Every
 * handler follows the same order: licence gates, a null check on its list, a progress panel reset,
 * then per item a header lookup or creation, a detail insert and save, and the flagging of
 * returned rows. Register data goes through DatabaseContextSavedData and return data through
 * DatabaseContextAutoFill, and each context is saved on its own. When the loop ends,
 * LoadReconcileData(true, false) reloads the data the handlers read.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Dynamic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.ComponentModel;
using Newtonsoft.Json.Linq;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {


        /// <summary>
        /// Copies every B2B invoice listed as missing from the purchase register into the register
        /// for this client and year, then marks the matching returned invoices as reconciled. This
        /// only runs in the licensed version and for a financial year the licence covers.
        /// </summary>
        private async void btnAddRecordToPurchaseRegisterDataForB2b_Click(object sender, RoutedEventArgs e)
        {
            // An unlicensed copy is stopped with a message before any progress state or database
            // is touched.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // The year check is made against FYAutoFill, while the rows below are written under
            // FYSavedData; when the check fails this handler shows nothing itself and just
            // returns.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            // A null list means no reconciliation data has been loaded yet, so there is nothing to
            // copy.
            if (B2bNotInPurchaseRegister is null) return;
            // The try spans both the copying loop and the final reload, so an error in the reload
            // is caught and logged the same way as one during copying.
            try
            {
                // inProgress is set before the first awaited call, and the three text fields are
                // emptied so messages from an earlier action are not shown alongside this one.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // An empty list skips the loop but still reloads the data and reports success. For
                // example, with three items and no header yet, the first pass creates the header
                // and the next two reuse its PurchaseRegisterId, which gives three detail rows
                // under one header.
                foreach (var itemB2bNotInPR in B2bNotInPurchaseRegister)
                {
                    // The lookup runs once per item and a new register is created for the same
                    // FYSavedData, so the row created for one item is found again for the next.
                    var t1 = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    // Both branches below assign this id, which ties the detail row of this pass
                    // to the header found or created for TaxPayerID and FYSavedData.
                    int PurchaseRegisterId;
                    // A missing register for this client and year is created on demand and saved
                    // at once, so the generated PurchaseRegisterId exists before any detail row
                    // refers to it.
                    if (t1 == null) {
                        // Create only builds the entity instance from the set; nothing is stored
                        // until the Add and the save that follow.
                        var t2 = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        t2.ClientId = TaxPayerID;
                        t2.FY = FYSavedData;
                        // The header takes the control's GSTIN only when it is first created; an
                        // existing header keeps whatever GSTIN it already holds.
                        t2.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(t2);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = t2.PurchaseRegisterId;
                    }
                    else {
                        // An existing header is reused as it is, and none of its fields are
                        // updated here.
                        PurchaseRegisterId = t1.PurchaseRegisterId;
                    }

                    // The text names the current document so that a long run shows which item is
                    // being written.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemB2bNotInPR.DocumentNumber);
                    // The short delay yields to the dispatcher so the progress text can repaint
                    // before the next database call.
                    await Task.Delay(20);
                    // Values are copied field by field from the reconciliation row. The two values
                    // not taken from it are PurchaseRegisterId, set to the header found above, and
                    // ReconcilationFlag, fixed at 1, the same value given to the matched returned
                    // rows below.
                    AnnualPurchaseRegisterInfo PurchaseRegister = new AnnualPurchaseRegisterInfo
                    {
                        ActionFlag = itemB2bNotInPR.ActionFlag,
                        Cess = itemB2bNotInPR.Cess,
                        Cgst = itemB2bNotInPR.Cgst,
                        CounterPartyFilingStatus = itemB2bNotInPR.CounterPartyFilingStatus,
                        DocumentDate = itemB2bNotInPR.DocumentDate,
                        DocumentNumber = itemB2bNotInPR.DocumentNumber,
                        DocumentType = itemB2bNotInPR.DocumentType,
                        FilingPeriod = itemB2bNotInPR.FilingPeriod,
                        FilingPeriodInAnx2 = itemB2bNotInPR.FilingPeriodInAnx2,
                        Igst = itemB2bNotInPR.Igst,
                        ITCEntitlement = itemB2bNotInPR.ITCEntitlement,
                        PurchaseRegisterId = PurchaseRegisterId,
                        ReconcilationFlag = 1,
                        Sgst = itemB2bNotInPR.Sgst,
                        SupplierGstin = itemB2bNotInPR.SupplierGstin,
                        TaxableValue = itemB2bNotInPR.TaxableValue,
                        TotalAmount = itemB2bNotInPR.TotalAmount,
                        TotalTax = itemB2bNotInPR.TotalTax,
                        TradeName = itemB2bNotInPR.TradeName,
                        TypeOfInwardSupply = itemB2bNotInPR.TypeOfInwardSupply,
                        SupplierFilingDate = itemB2bNotInPR.SupplierFilingDate,
                        SupplierFilingPeriod = itemB2bNotInPR.SupplierFilingPeriod,
                        ITCAvailability = itemB2bNotInPR.ITCAvailability,
                        ReasonItcUnavailability = itemB2bNotInPR.ReasonItcUnavailability
                    };
                    // The detail row is saved before the returned records are flagged; if the
                    // flagging step throws, the copy stays in the register while its source is
                    // still unflagged.
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(PurchaseRegister);
                    // If this save throws, control goes to the catch before any returned row for
                    // this item is flagged.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Matching example: a returned row with Ctin " ab12 " and a register row with
                    // SupplierGstin "AB12" compare equal, because both sides are upper-cased and
                    // trimmed before the comparison.
                    List<GSTR4A.B2b> t4;
                    // The supplier GSTIN is matched case- and space-insensitively, but invoice
                    // number and date must match exactly; a number that differs only by spacing or
                    // case is not flagged.
                    t4 = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == itemB2bNotInPR.SupplierGstin.ToUpper().Trim()
                                                            && x.InvoiceNumber == itemB2bNotInPR.DocumentNumber
                                                            && x.InvoiceDate == itemB2bNotInPR.DocumentDate).ToList();
                    // ToList never returns null, so this check always passes; an empty result
                    // simply flags nothing.
                    if (t4 != null)
                    {
                        // Every match is flagged, so duplicates of the same invoice in the return
                        // table are all marked by a single copied row.
                        foreach (var record in t4)
                        {
                            // The change is tracked by DatabaseContextAutoFill and reaches the
                            // database only with the save that follows.
                            record.ReconcilationFlag = 1;
                            // Changes are saved once per record, so a failure partway leaves the
                            // earlier records of this item flagged.
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }
                // After the loop, the reconciliation data is reloaded so the grids drop the rows
                // that were just added.
                ProgressPanel.progressText = "Refreshing Updated Data...";
                // This pause lets the refresh text show before the reload begins.
                await Task.Delay(20);
                // The reload is awaited inside the try; if it throws, the catch runs and the
                // success text on the next line is never set.
                await LoadReconcileData(true,false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // Any failure stops the whole loop; items already processed stay saved, and the
                // rest are not added.
                Logger.DBError(ex, ProgressPanel);
            }
            // The progress panel is cleared outside the catch, so it is reset on both success and
            // failure.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Does the same as the B2B handler, but for amended invoices, which are matched against
        /// the B2BA table.
        /// </summary>
        private async void btnAddRecordToPurchaseRegisterDataForB2ba_Click(object sender, RoutedEventArgs e)
        {
            // The same two licence gates as in the B2B handler guard this one, in the same order,
            // before the list is read.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            // A null list returns here, before the progress panel is switched on, so nothing
            // visible changes.
            if (B2baNotInPurchaseRegister is null) return;
            try
            {
                // From here until the final reset, inProgress stays true across every await in the
                // loop and the reload.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Each item is one row from the amended-invoice list, and the header query below
                // runs again for every item.
                foreach (var itemB2baNotInPR in B2baNotInPurchaseRegister)
                {
                    // As in the B2B handler, the register is looked up and created for
                    // FYSavedData.
                    var t1 = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    int PurchaseRegisterId;
                    if (t1 == null)
                    {
                        var t2 = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        t2.ClientId = TaxPayerID;
                        t2.FY = FYSavedData;
                        t2.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(t2);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = t2.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = t1.PurchaseRegisterId;
                    }

                    // Progress shows the amended document's number, taken from DocumentNumber of
                    // the reconciliation row.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemB2baNotInPR.DocumentNumber);
                    await Task.Delay(20);
                    // The amended row is copied with the same field list, and the same fixed
                    // ReconcilationFlag of 1, as in the B2B handler.
                    AnnualPurchaseRegisterInfo PurchaseRegister = new AnnualPurchaseRegisterInfo
                    {
                        ActionFlag = itemB2baNotInPR.ActionFlag,
                        Cess = itemB2baNotInPR.Cess,
                        Cgst = itemB2baNotInPR.Cgst,
                        CounterPartyFilingStatus = itemB2baNotInPR.CounterPartyFilingStatus,
                        DocumentDate = itemB2baNotInPR.DocumentDate,
                        DocumentNumber = itemB2baNotInPR.DocumentNumber,
                        DocumentType = itemB2baNotInPR.DocumentType,
                        FilingPeriod = itemB2baNotInPR.FilingPeriod,
                        FilingPeriodInAnx2 = itemB2baNotInPR.FilingPeriodInAnx2,
                        Igst = itemB2baNotInPR.Igst,
                        ITCEntitlement = itemB2baNotInPR.ITCEntitlement,
                        PurchaseRegisterId = PurchaseRegisterId,
                        ReconcilationFlag = 1,
                        Sgst = itemB2baNotInPR.Sgst,
                        SupplierGstin = itemB2baNotInPR.SupplierGstin,
                        TaxableValue = itemB2baNotInPR.TaxableValue,
                        TotalAmount = itemB2baNotInPR.TotalAmount,
                        TotalTax = itemB2baNotInPR.TotalTax,
                        TradeName = itemB2baNotInPR.TradeName,
                        TypeOfInwardSupply = itemB2baNotInPR.TypeOfInwardSupply,
                        SupplierFilingDate = itemB2baNotInPR.SupplierFilingDate,
                        SupplierFilingPeriod = itemB2baNotInPR.SupplierFilingPeriod,
                        ITCAvailability = itemB2baNotInPR.ITCAvailability,
                        ReasonItcUnavailability = itemB2baNotInPR.ReasonItcUnavailability
                    };
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(PurchaseRegister);
                    // This save commits the detail row through DatabaseContextSavedData only; the
                    // B2BA rows are changed through the other context below.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Matches come only from dbB2BA, the amended-invoice table, so a row in dbB2B
                    // with the same number and date is left unflagged by this handler.
                    List<GSTR4A.B2ba> t4;
                    // Amended invoices are matched on supplier GSTIN, invoice number and invoice
                    // date, using the same case and trimming rules as for B2B.
                    t4 = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == itemB2baNotInPR.SupplierGstin.ToUpper().Trim()
                                                            && x.InvoiceNumber == itemB2baNotInPR.DocumentNumber
                                                            && x.InvoiceDate == itemB2baNotInPR.DocumentDate).ToList();
                    // As with the other ToList calls here, the list can be empty but not null.
                    if (t4 != null)
                    {
                        foreach (var record in t4)
                        {
                            record.ReconcilationFlag = 1;
                            // One save per matched record means that, for example, two matching
                            // B2BA rows are written in two separate saves.
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }
                // The refresh text replaces the per-document text once the last item has been
                // handled.
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // Passing (true, false) matches the B2B handler, so all four handlers end with the
                // same reload call.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // Errors from either context, or from the reload, all reach this one handler.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Does the same as the B2B handler, but for credit and debit notes; returned notes are
        /// matched on note number and note date.
        /// </summary>
        private async void btnAddRecordToPurchaseRegisterDataForCdnr_Click(object sender, RoutedEventArgs e)
        {
            // The same licence gate and message as in the invoice handlers.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            // The list read here holds the credit and debit notes that are missing from the
            // register.
            if (CdnrNotInPurchaseRegister is null) return;
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Each note becomes one register row, stored under DocumentNumber and DocumentDate
                // in the same way as an invoice.
                foreach (var itemCdnrNotInPR in CdnrNotInPurchaseRegister)
                {
                    // This uses the same lookup-and-create-by-FYSavedData pattern as the other
                    // handlers.
                    var t1 = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    int PurchaseRegisterId;
                    if (t1 == null)
                    {
                        var t2 = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        t2.ClientId = TaxPayerID;
                        t2.FY = FYSavedData;
                        t2.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(t2);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = t2.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = t1.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemCdnrNotInPR.DocumentNumber);
                    await Task.Delay(20);
                    // Notes are written into the same detail table, and with the same field list,
                    // as invoices.
                    AnnualPurchaseRegisterInfo PurchaseRegister = new AnnualPurchaseRegisterInfo
                    {
                        ActionFlag = itemCdnrNotInPR.ActionFlag,
                        Cess = itemCdnrNotInPR.Cess,
                        Cgst = itemCdnrNotInPR.Cgst,
                        CounterPartyFilingStatus = itemCdnrNotInPR.CounterPartyFilingStatus,
                        DocumentDate = itemCdnrNotInPR.DocumentDate,
                        DocumentNumber = itemCdnrNotInPR.DocumentNumber,
                        DocumentType = itemCdnrNotInPR.DocumentType,
                        FilingPeriod = itemCdnrNotInPR.FilingPeriod,
                        FilingPeriodInAnx2 = itemCdnrNotInPR.FilingPeriodInAnx2,
                        Igst = itemCdnrNotInPR.Igst,
                        ITCEntitlement = itemCdnrNotInPR.ITCEntitlement,
                        PurchaseRegisterId = PurchaseRegisterId,
                        ReconcilationFlag = 1,
                        Sgst = itemCdnrNotInPR.Sgst,
                        SupplierGstin = itemCdnrNotInPR.SupplierGstin,
                        TaxableValue = itemCdnrNotInPR.TaxableValue,
                        TotalAmount = itemCdnrNotInPR.TotalAmount,
                        TotalTax = itemCdnrNotInPR.TotalTax,
                        TradeName = itemCdnrNotInPR.TradeName,
                        TypeOfInwardSupply = itemCdnrNotInPR.TypeOfInwardSupply,
                        SupplierFilingDate = itemCdnrNotInPR.SupplierFilingDate,
                        SupplierFilingPeriod = itemCdnrNotInPR.SupplierFilingPeriod,
                        ITCAvailability = itemCdnrNotInPR.ITCAvailability,
                        ReasonItcUnavailability = itemCdnrNotInPR.ReasonItcUnavailability
                    };
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(PurchaseRegister);
                    // The note is saved to the register before the CDNR rows are touched, in the
                    // same order as in the invoice handlers.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Example: a register row with DocumentNumber "N1" flags only those CDNR rows
                    // whose NoteNumber is "N1" and whose NoteDate equals the row's DocumentDate.
                    List<GSTR4A.Cdnr> t4;
                    // The document number and date in the register are compared with NoteNumber
                    // and NoteDate, because notes keep their identifiers in those columns.
                    t4 = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == itemCdnrNotInPR.SupplierGstin.ToUpper().Trim()
                                                            && x.NoteNumber == itemCdnrNotInPR.DocumentNumber
                                                            && x.NoteDate == itemCdnrNotInPR.DocumentDate).ToList();
                    // When nothing matches, the note stays copied to the register but no CDNR row
                    // is flagged.
                    if (t4 != null)
                    {
                        foreach (var record in t4)
                        {
                            record.ReconcilationFlag = 1;
                            // Each flagged note is saved before the next one is changed.
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // This is the same reload call that the invoice handlers use.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // A failure in this handler is logged in the same way, with the progress panel
                // passed along.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Does the same as the CDNR handler, but for amended credit and debit notes from the CDNRA
        /// table.
        /// </summary>
        private async void btnAddRecordToPurchaseRegisterDataForCdnra_Click(object sender, RoutedEventArgs e)
        {
            // The same licence gate as in the other three handlers.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // As elsewhere, the year check uses FYAutoFill even though the writes go under
            // FYSavedData.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            // A null list ends the handler without a message, before any progress is shown.
            if (CdnraNotInPurchaseRegister is null) return;
            try
            {
                // The progress fields are reset exactly as in the other handlers.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Each amended note produces one register row, and its matches are flagged in
                // dbCDNRA.
                foreach (var itemCdnraNotInPR in CdnraNotInPurchaseRegister)
                {
                    // This uses the same lookup-and-create-by-FYSavedData pattern as the other
                    // handlers.
                    var t1 = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    int PurchaseRegisterId;
                    if (t1 == null)
                    {
                        var t2 = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        t2.ClientId = TaxPayerID;
                        t2.FY = FYSavedData;
                        t2.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(t2);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = t2.PurchaseRegisterId;
                    }
                    else
                    {
                        PurchaseRegisterId = t1.PurchaseRegisterId;
                    }

                    // Shows the DocumentNumber of the amended note being written.
                    ProgressPanel.progressText = string.Format("Adding Document No. {0}", itemCdnraNotInPR.DocumentNumber);
                    await Task.Delay(20);
                    // This is the same copy as in the CDNR handler, with ReconcilationFlag fixed
                    // at 1 and the header id from this pass.
                    AnnualPurchaseRegisterInfo PurchaseRegister = new AnnualPurchaseRegisterInfo
                    {
                        ActionFlag = itemCdnraNotInPR.ActionFlag,
                        Cess = itemCdnraNotInPR.Cess,
                        Cgst = itemCdnraNotInPR.Cgst,
                        CounterPartyFilingStatus = itemCdnraNotInPR.CounterPartyFilingStatus,
                        DocumentDate = itemCdnraNotInPR.DocumentDate,
                        DocumentNumber = itemCdnraNotInPR.DocumentNumber,
                        DocumentType = itemCdnraNotInPR.DocumentType,
                        FilingPeriod = itemCdnraNotInPR.FilingPeriod,
                        FilingPeriodInAnx2 = itemCdnraNotInPR.FilingPeriodInAnx2,
                        Igst = itemCdnraNotInPR.Igst,
                        ITCEntitlement = itemCdnraNotInPR.ITCEntitlement,
                        PurchaseRegisterId = PurchaseRegisterId,
                        ReconcilationFlag = 1,
                        Sgst = itemCdnraNotInPR.Sgst,
                        SupplierGstin = itemCdnraNotInPR.SupplierGstin,
                        TaxableValue = itemCdnraNotInPR.TaxableValue,
                        TotalAmount = itemCdnraNotInPR.TotalAmount,
                        TotalTax = itemCdnraNotInPR.TotalTax,
                        TradeName = itemCdnraNotInPR.TradeName,
                        TypeOfInwardSupply = itemCdnraNotInPR.TypeOfInwardSupply,
                        SupplierFilingDate = itemCdnraNotInPR.SupplierFilingDate,
                        SupplierFilingPeriod = itemCdnraNotInPR.SupplierFilingPeriod,
                        ITCAvailability = itemCdnraNotInPR.ITCAvailability,
                        ReasonItcUnavailability = itemCdnraNotInPR.ReasonItcUnavailability
                    };
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(PurchaseRegister);
                    // The note is saved before flagging, as in the other handlers.
                    await DatabaseContextSavedData.SaveChangesAsync();

                    // Only dbCDNRA is searched, so a dbCDNR row with the same note number and date
                    // stays unflagged.
                    List<GSTR4A.Cdnra> t4;
                    // Amended notes are matched on supplier GSTIN, note number and note date; all
                    // matching rows are flagged, with one save per row.
                    t4 = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == itemCdnraNotInPR.SupplierGstin.ToUpper().Trim()
                                                            && x.NoteNumber == itemCdnraNotInPR.DocumentNumber
                                                            && x.NoteDate == itemCdnraNotInPR.DocumentDate).ToList();
                    if (t4 != null)
                    {
                        foreach (var record in t4)
                        {
                            record.ReconcilationFlag = 1;
                            // Saves are made per row here too, so a failure partway leaves the
                            // earlier amended notes of this item flagged.
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The final reload refreshes the reconciliation data after the rows added and
                // flagged in this run.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // Same logging call as in the other handlers.
                Logger.DBError(ex, ProgressPanel);
            }
            // The panel leaves its busy state here on every path that entered the try.
            ProgressPanel.inProgress = false;
        }
    }
}
