/*
 * Overwrites mismatched purchase register rows in ImpgSezMismatch with the auto-filled rows that
 * share their supplier GSTIN, document type "I", document number and date, and then reloads the
 * reconciliation view. The auto-filled rows are walked in order, and each one is paired with the
 * first register row still holding ReconcilationFlag 4. The pair gets its fields copied and is
 * saved through DatabaseContextSavedData. Stored dbDocImpgSez records with the same keys are then
 * flagged through DatabaseContextAutoFill. ProgressPanel holds the busy flag and status text
 * across the awaits.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Charts;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {

        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchImpgSez_Click(object sender, RoutedEventArgs e)
        {//ImpgSez
            try
            {
                // Returning here happens before ProgressPanel is touched, so no busy state is left
                // set.
                if (ImpgSezMismatch is null)
                    return;


                // Clears the previous action's texts so stale messages don't show during this run.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Sorted by GSTIN, then date, then number; for example, two documents from one
                // supplier dated 1 and 5 of a month are processed in that order.
                var dbData = ImpgSezMismatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                if (dbData != null)
                {
                    foreach (AnnualPurchaseRegisterInfo ImpgSezAutoFillItem in dbData)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", ImpgSezAutoFillItem.DocumentNumber);
                        // Awaiting a short delay yields to the UI so the progress text can render
                        // between documents.
                        await Task.Delay(20);

                         AnnualPurchaseRegisterInfo ImpgSezPurchaseRegisterItem = new AnnualPurchaseRegisterInfo();
                        // The register row must still carry flag 4, so a row already overwritten
                        // earlier in this loop (now flag 1) can't be paired twice; GSTIN compare
                        // ignores case, document number ignores case and surrounding spaces, while
                        // date and type must be equal.
                        if(chkMatchWithRounding.IsChecked.Value)
                            ImpgSezPurchaseRegisterItem = ImpgSezMismatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 && (x.SupplierGstin.ToUpper() == ImpgSezAutoFillItem.SupplierGstin.ToUpper()) && x.DocumentType == ImpgSezAutoFillItem.DocumentType && (x.DocumentType == "I") && x.DocumentNumber.Trim().ToUpper() == ImpgSezAutoFillItem.DocumentNumber.Trim().ToUpper() && (x.DocumentDate == ImpgSezAutoFillItem.DocumentDate));
                        else
                            ImpgSezPurchaseRegisterItem = ImpgSezMismatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 && (x.SupplierGstin.ToUpper() == ImpgSezAutoFillItem.SupplierGstin.ToUpper()) && x.DocumentType == ImpgSezAutoFillItem.DocumentType && (x.DocumentType == "I") && x.DocumentNumber.Trim().ToUpper() == ImpgSezAutoFillItem.DocumentNumber.Trim().ToUpper() && (x.DocumentDate == ImpgSezAutoFillItem.DocumentDate));

                        if (ImpgSezPurchaseRegisterItem != null)
                        {
                            ImpgSezPurchaseRegisterItem.ActionFlag = ImpgSezAutoFillItem.ActionFlag;
                            ImpgSezPurchaseRegisterItem.Cess = ImpgSezAutoFillItem.Cess;
                            ImpgSezPurchaseRegisterItem.Cgst = ImpgSezAutoFillItem.Cgst;
                            ImpgSezPurchaseRegisterItem.CounterPartyFilingStatus = ImpgSezAutoFillItem.CounterPartyFilingStatus;
                            ImpgSezPurchaseRegisterItem.DocumentDate = ImpgSezAutoFillItem.DocumentDate;
                            // The register row takes the auto-filled number exactly, so " ab12"
                            // becomes "AB12" if that is the auto-filled spelling.
                            ImpgSezPurchaseRegisterItem.DocumentNumber = ImpgSezAutoFillItem.DocumentNumber;
                            ImpgSezPurchaseRegisterItem.DocumentType = ImpgSezAutoFillItem.DocumentType;
                            ImpgSezPurchaseRegisterItem.Igst = ImpgSezAutoFillItem.Igst;
                            ImpgSezPurchaseRegisterItem.ITCEntitlement = ImpgSezAutoFillItem.ITCEntitlement;
                            ImpgSezPurchaseRegisterItem.Sgst = ImpgSezAutoFillItem.Sgst;
                            ImpgSezPurchaseRegisterItem.SupplierGstin = ImpgSezAutoFillItem.SupplierGstin;
                            ImpgSezPurchaseRegisterItem.TaxableValue = ImpgSezAutoFillItem.TaxableValue;
                            ImpgSezPurchaseRegisterItem.TotalAmount = ImpgSezAutoFillItem.TotalAmount;
                            ImpgSezPurchaseRegisterItem.TotalTax = ImpgSezAutoFillItem.TotalTax;
                            ImpgSezPurchaseRegisterItem.TradeName = ImpgSezAutoFillItem.TradeName;
                            ImpgSezPurchaseRegisterItem.SupplierFilingDate = ImpgSezAutoFillItem.SupplierFilingDate;
                            ImpgSezPurchaseRegisterItem.SupplierFilingPeriod = ImpgSezAutoFillItem.SupplierFilingPeriod;
                            ImpgSezPurchaseRegisterItem.ITCAvailability = ImpgSezAutoFillItem.ITCAvailability;
                            ImpgSezPurchaseRegisterItem.ReasonItcUnavailability = ImpgSezAutoFillItem.ReasonItcUnavailability;
                            ImpgSezAutoFillItem.ReconcilationFlag = 1;//Placed this after ImpgSezAutoFillItem.SupplierGstin to avoid collection has changed error
                            ImpgSezPurchaseRegisterItem.ReconcilationFlag = 1;//Placed this after ImpgSezAutoFillItem.SupplierGstin to avoid collection has changed error
                            // The register's FilingPeriodInAnx2 is filled from the auto-filled
                            // FilingPeriod, not from a field of the same name.
                            ImpgSezPurchaseRegisterItem.FilingPeriodInAnx2 = ImpgSezAutoFillItem.FilingPeriod;
                            // Saved once per document, so if a later document throws, earlier
                            // overwrites are already committed and only the catch below runs.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Ctin is trimmed and upper-cased, but BillOfEntryNumber must equal
                            // DocumentNumber exactly, so a stored "ab12" won't be found for
                            // "AB12".
                            List<DocImpgSezData> autofillRecords = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == ImpgSezAutoFillItem.SupplierGstin.ToUpper().Trim() && (x.BillOfEntryNumber == ImpgSezAutoFillItem.DocumentNumber && x.BillOfEntryDate == ImpgSezAutoFillItem.DocumentDate)).ToList();
                            if (autofillRecords != null)
                            {
                                foreach (DocImpgSezData autofillrec in autofillRecords)
                                {
                                    autofillrec.ReconcilationFlag = 1;
                                    // Each record is saved on its own, so a failure midway leaves
                                    // the records before it flagged.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }

                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads only once, after all documents, so the grids reflect every overwrite
                    // together.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }

            }
            catch (Exception ex)
            {
                // Any failure from the loop, the saves or the reload lands here, and the success
                // message above is not set.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and a caught failure, so the busy state is always cleared
            // once it was set.
            ProgressPanel.inProgress = false;
        }
    }
}
