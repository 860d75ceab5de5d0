/*
 * Reconciles GSTR-1 B2B invoices between downloaded and saved data, and recalculates tax amounts
 * when cells are edited in the reconcile grids. The two button handlers copy downloaded or
 * unmatched invoice rows into "Saved Data" rows through DatabaseContext. They set
 * ReconcilationFlag to 1 on both the source and the written row, then call LoadReconcileData(true,
 * false) once after the loop. The two CurrentCellEndEdit handlers work only on the edited row's
 * in-memory values through the grid's item properties, and on flag propagation within
 * B2BNotInDownloadData or B2BMatchData. Every handler reports exceptions with Logger.DBError on
 * ProgressPanel, and the button handlers also switch ProgressPanel.inProgress on and off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Timers;
using GenerateUDIN;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using EvviTo.Core;
using EvviTo.Controls;
using System.Data.Entity;
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Overwrites the saved invoice rows in B2BMismatchData with their downloaded counterparts,
        /// or inserts new saved rows where no counterpart exists.
        /// </summary>
        private async void btnReplaceAllSavedDataWithDownloadDataForMismatchB2b_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null list returns before ProgressPanel is touched, so no progress state is shown
            // or reset.
            if (B2BMismatchData == null)
                return;

            try
            {
                // Clears the panel's texts so messages from an earlier run do not stay on screen
                // during this one.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Only the download side is iterated. The sort by CTIN, date, number and rate sets
                // the order in which invoices appear in the progress text and are written.
                List<EvviTo.Core.Gstr1.B2BInv> lstB2bData = B2BMismatchData.Where(x => x.ViewMode == "Download Data")
                        .OrderBy(x => x.CTIN).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum).ThenBy(x => x.Rate).ToList();

                if (lstB2bData != null)
                {
                    foreach (EvviTo.Core.Gstr1.B2BInv B2BDownloadItem in lstB2bData)
                    {
                        ProgressPanel.progressText = string.Format("Processing Download Inv No. {0}", B2BDownloadItem.InvoiceNum);
                        // The short await gives the UI thread a chance to render the progress text
                        // before the next database work.
                        await Task.Delay(20);

                        // A saved row matches on CTIN and invoice number, both trimmed and
                        // upper-cased, plus an exact Rate. For example, download "ab12 " at 18
                        // matches saved "AB12" at 18 but not "AB12" at 12. InvoiceDate is not
                        // compared.
                        EvviTo.Core.Gstr1.B2BInv B2BSavedItem = B2BMismatchData.FirstOrDefault(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2BDownloadItem.CTIN.ToString().Trim().ToUpper()
                                    && x.InvoiceNum.ToString().Trim().ToUpper() == B2BDownloadItem.InvoiceNum.ToString().Trim().ToUpper() && x.Rate == B2BDownloadItem.Rate);

                        // A matched row is updated in place, so its key and Gstr1Id stay as they
                        // were and only the copied fields change.
                        if (B2BSavedItem != null)
                        {
                            B2BSavedItem.CGSTAmt = B2BDownloadItem.CGSTAmt;
                            B2BSavedItem.CheckSum = B2BDownloadItem.CheckSum;
                            B2BSavedItem.CounterPartyFlag = B2BDownloadItem.CounterPartyFlag;
                            B2BSavedItem.CTIN = B2BDownloadItem.CTIN;
                            B2BSavedItem.ctlUploadFlag = B2BDownloadItem.ctlUploadFlag;
                            B2BSavedItem.IGSTAmt = B2BDownloadItem.IGSTAmt;
                            B2BSavedItem.InvCessAmt = B2BDownloadItem.InvCessAmt;
                            B2BSavedItem.InvoiceDate = B2BDownloadItem.InvoiceDate;
                            B2BSavedItem.InvoiceNum = B2BDownloadItem.InvoiceNum;
                            B2BSavedItem.InvoiceType = B2BDownloadItem.InvoiceType;
                            B2BSavedItem.InvoiceValue = B2BDownloadItem.InvoiceValue;
                            B2BSavedItem.LineNo = B2BDownloadItem.LineNo;
                            B2BSavedItem.OriginalPeriod = B2BDownloadItem.OriginalPeriod;
                            B2BSavedItem.POS = B2BDownloadItem.POS;
                            B2BSavedItem.Rate = B2BDownloadItem.Rate;
                            B2BSavedItem.InvoiceSourceType = B2BDownloadItem.InvoiceSourceType;
                            B2BSavedItem.IRN = B2BDownloadItem.IRN;
                            B2BSavedItem.IrnGenDate = B2BDownloadItem.IrnGenDate;
                            B2BSavedItem.EInvoiceStatus = B2BDownloadItem.EInvoiceStatus;
                            B2BSavedItem.AutoDraftStatus = B2BDownloadItem.AutoDraftStatus;
                            B2BSavedItem.AutoDraftedDate = B2BDownloadItem.AutoDraftedDate;
                            // Value 1 marks the row as reconciled. The same value is written on
                            // the download row below, so both sides carry the flag.
                            B2BSavedItem.ReconcilationFlag = 1;
                            B2BSavedItem.ReverseCharge = B2BDownloadItem.ReverseCharge;
                            B2BSavedItem.SGSTAmt = B2BDownloadItem.SGSTAmt;
                            B2BSavedItem.TaxableValue = B2BDownloadItem.TaxableValue;
                            B2BSavedItem.UploadedBy = B2BDownloadItem.UploadedBy;
                            // Saves after each row rather than once at the end, so rows handled
                            // before an exception stay written when the catch runs.
                            await DatabaseContext.SaveChangesAsync();

                            // The download row gets its flag after the saved row is written, and a
                            // separate save follows.
                            B2BDownloadItem.ReconcilationFlag = 1;
                            await DatabaseContext.SaveChangesAsync();

                        }
                        else
                        {
                            // With no saved row at this rate, a new "Saved Data" row is built from
                            // the download row.
                            EvviTo.Core.Gstr1.B2BInv oB2BInv = new EvviTo.Core.Gstr1.B2BInv();
                            // Gstr1Id comes from any saved row with the same CTIN and invoice
                            // number, ignoring rate, and falls back to 0. For example, if the
                            // saved invoice has only a 12% line and the download has an 18% line,
                            // the new row takes the 12% line's Gstr1Id.
                            oB2BInv.Gstr1Id = B2BMismatchData.Where(x => x.ViewMode == "Saved Data" && x.CTIN.ToString().Trim().ToUpper() == B2BDownloadItem.CTIN.ToString().Trim().ToUpper()
                                    && x.InvoiceNum.ToString().Trim().ToUpper() == B2BDownloadItem.InvoiceNum.ToString().Trim().ToUpper()).FirstOrDefault()?.Gstr1Id ?? 0;
                            oB2BInv.ViewMode = "Saved Data";
                            oB2BInv.CGSTAmt = B2BDownloadItem.CGSTAmt;
                            oB2BInv.CheckSum = B2BDownloadItem.CheckSum;
                            oB2BInv.CounterPartyFlag = B2BDownloadItem.CounterPartyFlag;
                            oB2BInv.CTIN = B2BDownloadItem.CTIN;
                            oB2BInv.ctlUploadFlag = B2BDownloadItem.ctlUploadFlag;
                            oB2BInv.IGSTAmt = B2BDownloadItem.IGSTAmt;
                            oB2BInv.InvCessAmt = B2BDownloadItem.InvCessAmt;
                            oB2BInv.InvoiceDate = B2BDownloadItem.InvoiceDate;
                            oB2BInv.InvoiceNum = B2BDownloadItem.InvoiceNum;
                            oB2BInv.InvoiceType = B2BDownloadItem.InvoiceType;
                            oB2BInv.InvoiceValue = B2BDownloadItem.InvoiceValue;
                            oB2BInv.LineNo = B2BDownloadItem.LineNo;
                            oB2BInv.OriginalPeriod = B2BDownloadItem.OriginalPeriod;
                            oB2BInv.POS = B2BDownloadItem.POS;
                            oB2BInv.Rate = B2BDownloadItem.Rate;
                            oB2BInv.InvoiceSourceType = B2BDownloadItem.InvoiceSourceType;
                            oB2BInv.IRN = B2BDownloadItem.IRN;
                            oB2BInv.IrnGenDate = B2BDownloadItem.IrnGenDate;
                            oB2BInv.EInvoiceStatus = B2BDownloadItem.EInvoiceStatus;
                            oB2BInv.AutoDraftStatus = B2BDownloadItem.AutoDraftStatus;
                            oB2BInv.AutoDraftedDate = B2BDownloadItem.AutoDraftedDate;
                            oB2BInv.ReconcilationFlag = 1;
                            oB2BInv.ReverseCharge = B2BDownloadItem.ReverseCharge;
                            oB2BInv.SGSTAmt = B2BDownloadItem.SGSTAmt;
                            oB2BInv.TaxableValue = B2BDownloadItem.TaxableValue;
                            oB2BInv.UploadedBy = B2BDownloadItem.UploadedBy;
                            // Adding to the set and then saving inserts the row. The new row does
                            // not join B2BMismatchData, so later download items in this loop
                            // cannot match it.
                            DatabaseContext.dbGstr1B2BInv.Add(oB2BInv);
                            await DatabaseContext.SaveChangesAsync();

                            B2BDownloadItem.ReconcilationFlag = 1;
                            await DatabaseContext.SaveChangesAsync();

                        }
                    }

                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);

                    // The reload runs once after all rows, so the grids show the updated data only
                    // when the loop finishes.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Download Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Errors end the loop at the failing row. Earlier rows stay saved and the reload
                // is skipped.
                Logger.DBError(ex, ProgressPanel);
            }
            finally
            {
                // The finally clears the busy state whether the loop finished or threw.
                ProgressPanel.inProgress = false;
            }
        }

        /// <summary>
        /// Copies every row of B2BNotInSavedData into new "Saved Data" rows under the current
        /// filing period's saved GSTR-1 record, then reloads the reconcile data.
        /// </summary>
        private async void btnAddRecordToSavedDataForB2b_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both license checks run before the null check, so an unlicensed user sees the
            // message even when there is nothing to add.
            if (!LicenseVersion)
            {
                System.Windows.MessageBox.Show("This facility available only in License Version");
                return;
            }

            // Shared.CheckFYLicenseAvailable decides, from LicenseYear, FY and LicenseVersion,
            // whether this financial year is covered.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
            {
                System.Windows.MessageBox.Show(string.Format("Your License is valid up to {0}", LicenseYear));
                return;
            }

            if (B2BNotInSavedData == null)
                return;

            try
            {
                // Holds the parent record id. It stays 0 when no saved GSTR-1 record is found, and
                // new rows then get Gstr1Id 0.
                int intGstr1IDSavedData = 0;
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                foreach (EvviTo.Core.Gstr1.B2BInv item in B2BNotInSavedData)
                {
                    // Looks up the saved-data GSTR-1 record for this client and filing period,
                    // excluding form GSTR1A. The same query runs again for each item.
                    EvviTo.Core.Gstr1 oGstr1SavedData = await DatabaseContext.dbGstr1.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod
                        && s.ViewMode == "Saved Data");

                    if (oGstr1SavedData != null)
                    {
                        intGstr1IDSavedData = oGstr1SavedData.Gstr1Id;
                    }

                    ProgressPanel.progressText = string.Format("Adding Inv No. {0}", item.InvoiceNum);
                    await Task.Delay(20);

                    EvviTo.Core.Gstr1.B2BInv oB2BInv = new EvviTo.Core.Gstr1.B2BInv();
                    // ActionFlag is cleared on the copy, and Gstr1Id comes from the looked-up
                    // record instead of the source row.
                    oB2BInv.ActionFlag = "";
                    oB2BInv.CGSTAmt = item.CGSTAmt;
                    oB2BInv.CheckSum = item.CheckSum;
                    oB2BInv.CounterPartyFilingStatus = item.CounterPartyFilingStatus;
                    oB2BInv.CounterPartyFlag = item.CounterPartyFlag;
                    oB2BInv.CTIN = item.CTIN;
                    oB2BInv.ctlUploadFlag = item.ctlUploadFlag;
                    oB2BInv.Gstr1Id = intGstr1IDSavedData;
                    oB2BInv.IGSTAmt = item.IGSTAmt;
                    oB2BInv.InvCessAmt = item.InvCessAmt;
                    oB2BInv.InvoiceDate = item.InvoiceDate;
                    oB2BInv.InvoiceNum = item.InvoiceNum;
                    oB2BInv.InvoiceType = item.InvoiceType;
                    oB2BInv.InvoiceValue = item.InvoiceValue;
                    oB2BInv.LineNo = item.LineNo;
                    oB2BInv.OriginalPeriod = item.OriginalPeriod;
                    oB2BInv.POS = item.POS;
                    oB2BInv.Rate = item.Rate;
                    oB2BInv.ReconcilationFlag = 1;
                    oB2BInv.ReverseCharge = item.ReverseCharge;
                    oB2BInv.SGSTAmt = item.SGSTAmt;
                    oB2BInv.TaxableValue = item.TaxableValue;
                    // TotalAmount is copied here, while the overwrite handler does not copy it.
                    oB2BInv.TotalAmount = item.TotalAmount;
                    oB2BInv.UploadedBy = item.UploadedBy;
                    // The copy is stored as saved data, as in the overwrite handler.
                    oB2BInv.ViewMode = "Saved Data";
                    DatabaseContext.dbGstr1B2BInv.Add(oB2BInv);
                    await DatabaseContext.SaveChangesAsync();

                    // Marks the source row as reconciled after its copy is saved, and saves that
                    // flag separately.
                    item.ReconcilationFlag = 1;
                    await DatabaseContext.SaveChangesAsync();

                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // Reloads once after every row is added, with the same arguments the overwrite
                // handler uses.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex)
            {
                // Rows added before a failure stay in the database, and the reload is skipped.
                Logger.DBError(ex, ProgressPanel);
            }
            finally
            {
                ProgressPanel.inProgress = false;
            }
        }
        /// <summary>
        /// This handler recalculates amounts after a cell edit in the not-in-download grid. It acts
        /// on the edited cell's row. Any exception here is reported in the progress panel.
        /// </summary>
        private void CurrentCellEndEditB2bNotInDownloadDataEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The edited grid arrives as sender, so this handler works for whichever grid
                // raised the event.
                SfDataGrid SfAnx1 = sender as SfDataGrid;

                // A row whose data is not a B2BInv, such as a non-data row, ends the handler
                // without changes.
                EvviTo.Core.Gstr1.B2BInv selectedInv = SfAnx1.CurrentCellInfo.RowData as EvviTo.Core.Gstr1.B2BInv;
                if (selectedInv == null)
                    return;

                // The values are read here, after the edit is committed, so the formulas below use
                // the new values. Missing text becomes "" and missing numbers become 0.
                string CTIN = selectedInv?.CTIN ?? "";
                string CheckSum = selectedInv?.CheckSum ?? "";
                string ActionFlag = selectedInv?.ActionFlag ?? "";
                string InvNo = selectedInv?.InvoiceNum ?? "";
                string POS = selectedInv?.POS ?? "";
                Double Rate = selectedInv?.Rate ?? 0;
                Double TaxableValue = selectedInv?.TaxableValue ?? 0;
                Double InvCessAmt = selectedInv?.InvCessAmt ?? 0;


                // An action flag only applies to rows downloaded from the portal, which carry a
                // CheckSum.
                if (SfAnx1.CurrentColumn.MappingName == "ActionFlag")
                {
                    // A row without a CheckSum has its flag cleared after the message.
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        selectedInv.ActionFlag = "";
                    }
                    else
                    {
                        List<EvviTo.Core.Gstr1.B2BInv> lstB2Binv = new List<EvviTo.Core.Gstr1.B2BInv>();
                        // The flag is copied to every row of the same invoice with an empty
                        // ctlUploadFlag, so all rate lines of one invoice carry one action. A null
                        // InvoiceNum counts as "" here.
                        lstB2Binv = B2BNotInDownloadData.Where(x => (x.CTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper())
                                    && ((x.InvoiceNum ?? "").Trim().ToUpper()) == InvNo.ToString().Trim().ToUpper() && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();

                        for (int i = 0; i < lstB2Binv.Count; i++)
                        {
                            lstB2Binv[i].ActionFlag = ActionFlag;
                        }
                    }
                }

                // After editing a tax or cess amount, TotalAmount is rebuilt from the row's
                // current amounts, with a null amount counted as 0. For example, taxable 1000 with
                // CGST 90, SGST 90 and no IGST or cess gives 1180.
                if ((SfAnx1.CurrentColumn.MappingName == "IGSTAmt") || (SfAnx1.CurrentColumn.MappingName == "CGSTAmt") || (SfAnx1.CurrentColumn.MappingName == "SGSTAmt")
                    || (SfAnx1.CurrentColumn.MappingName == "InvCessAmt"))
                {
                    Double dIGSTAmt = selectedInv?.IGSTAmt ?? 0;
                    Double dCGSTAmt = selectedInv?.CGSTAmt ?? 0;
                    Double dSGSTAmt = selectedInv?.SGSTAmt ?? 0;

                    // Setting the value through the view's item properties lets the grid show the
                    // new total.
                    SfAnx1.View.GetItemProperties().SetValue(selectedInv, TaxableValue + dIGSTAmt + dCGSTAmt + dSGSTAmt + InvCessAmt, "TotalAmount");
                }


                // Editing rate, taxable value or CTIN recomputes the tax split from scratch. The
                // first two characters of GSTIN and CTIN decide inter-state or intra-state. Either
                // string shorter than two characters throws, and the catch reports it.
                if ((SfAnx1.CurrentColumn.MappingName == "Rate") || (SfAnx1.CurrentColumn.MappingName == "TaxableValue") || (SfAnx1.CurrentColumn.MappingName == "CTIN"))
                {
                    if (GSTIN.Substring(0, 2) != CTIN.ToString().Substring(0, 2))
                    {
                        // Different prefixes put all tax in IGST and clear CGST and SGST. For
                        // example, taxable 1000 at rate 18 gives IGST 180 and, with no cess, a
                        // total of 1180.
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, null, "CGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, null, "SGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Same prefixes clear IGST and split the tax into two halves, each rounded
                        // to 2 places. For example, taxable 1000 at rate 12 gives CGST 60, SGST 60
                        // and a total of 1120 plus cess.
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, null, "IGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        // The total adds the two rounded halves, so it matches the CGST and SGST
                        // shown on the row.
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a failed cast of sender, go to the progress panel, and the
                // row keeps whatever values were already set.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// This handler applies the same rules as the not-in-download handler, but to the matched
        /// grid and its B2BMatchData list. Any exception here is reported in the progress panel.
        /// </summary>
        private void CurrentCellEndEditB2bMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Same steps as the not-in-download handler. Only the list used to spread the
                // action flag differs.
                SfDataGrid SfAnx1 = sender as SfDataGrid;

                // A non-invoice row ends the handler without changes.
                EvviTo.Core.Gstr1.B2BInv selectedInv = SfAnx1.CurrentCellInfo.RowData as EvviTo.Core.Gstr1.B2BInv;
                if (selectedInv == null)
                    return;

                // The values are read after the edit is committed, with "" and 0 as defaults.
                string CTIN = selectedInv?.CTIN ?? "";
                string CheckSum = selectedInv?.CheckSum ?? "";
                string ActionFlag = selectedInv?.ActionFlag ?? "";
                string InvNo = selectedInv?.InvoiceNum ?? "";
                string POS = selectedInv?.POS ?? "";
                Double Rate = selectedInv?.Rate ?? 0;
                Double TaxableValue = selectedInv?.TaxableValue ?? 0;
                Double InvCessAmt = selectedInv?.InvCessAmt ?? 0;

                if (SfAnx1.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Only rows with a CheckSum came from the portal. Others have the flag
                    // cleared.
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        selectedInv.ActionFlag = "";
                    }
                    else
                    {
                        List<EvviTo.Core.Gstr1.B2BInv> lstB2Binv = new List<EvviTo.Core.Gstr1.B2BInv>();
                        // The flag spreads to rows in B2BMatchData with the same CTIN and invoice
                        // number and an empty ctlUploadFlag. Unlike the other handler, InvoiceNum
                        // is not defaulted to "" before ToString here.
                        lstB2Binv = B2BMatchData.Where(x => (x.CTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper())
                                    && (x.InvoiceNum.ToString().Trim().ToUpper()) == InvNo.ToString().Trim().ToUpper() && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList();

                        for (int i = 0; i < lstB2Binv.Count; i++)
                        {
                            lstB2Binv[i].ActionFlag = ActionFlag;
                        }
                    }
                }

                // After a tax or cess amount edit, TotalAmount is the taxable value plus all
                // amounts, with nulls counted as 0.
                if ((SfAnx1.CurrentColumn.MappingName == "IGSTAmt") || (SfAnx1.CurrentColumn.MappingName == "CGSTAmt") || (SfAnx1.CurrentColumn.MappingName == "SGSTAmt")
                    || (SfAnx1.CurrentColumn.MappingName == "InvCessAmt"))
                {
                    Double dIGSTAmt = selectedInv?.IGSTAmt ?? 0;
                    Double dCGSTAmt = selectedInv?.CGSTAmt ?? 0;
                    Double dSGSTAmt = selectedInv?.SGSTAmt ?? 0;

                    SfAnx1.View.GetItemProperties().SetValue(selectedInv, TaxableValue + dIGSTAmt + dCGSTAmt + dSGSTAmt + InvCessAmt, "TotalAmount");
                }


                // A rate, taxable value or CTIN edit recomputes the split from the first two
                // characters of GSTIN and CTIN.
                if ((SfAnx1.CurrentColumn.MappingName == "Rate") || (SfAnx1.CurrentColumn.MappingName == "TaxableValue") || (SfAnx1.CurrentColumn.MappingName == "CTIN"))
                {
                    if (GSTIN.Substring(0, 2) != CTIN.ToString().Substring(0,2))
                    {
                        // Inter-state: IGST equals taxable times rate over 100, rounded to 2
                        // places. For example, 500 at rate 5 gives 25.
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, Math.Round(TaxableValue * (Rate/100), 2), "IGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, null, "CGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, null, "SGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Intra-state: each half is rounded on its own, and the total adds both
                        // halves plus cess.
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, null, "IGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        SfAnx1.View.GetItemProperties().SetValue(selectedInv, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged to the progress panel, and any values already set on the row
                // stay.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }

}
