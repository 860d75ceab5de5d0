/*
 * Handles edits and a bulk overwrite for credit/debit note rows in two reconciliation grids, one
 * bound to CDNMatchData and one to CDNMismatchData. The two cell-end-edit handlers run the same
 * logic on their own collection. After an edit they either copy an action flag to every line of
 * the same note, recompute TotalAmount from the tax amounts, or recompute the IGST versus
 * CGST/SGST split. The click handler walks the mismatched "Download Data" rows and copies each
 * onto a matching "Saved Data" row, or adds a new saved row. It saves through DatabaseContext,
 * marks both rows reconciled, then reloads the reconciliation data. Progress goes to ProgressPanel
 * and exceptions go to Logger.DBError.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using Syncfusion.UI.Xaml.Grid;

using Syncfusion.XlsIO;


using Microsoft.Win32;





using System.Security.Cryptography;
using System.Windows.Threading;

using System.Threading.Tasks;

using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Shared;
using System.Windows.Markup;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when a cell edit ends in the matched-notes grid. It reads the row's values once
        /// into locals, with null numbers as 0 and null strings as "". It then branches on the
        /// edited column's MappingName. The three column groups do not overlap, so at most one
        /// branch acts per edit.
        /// </summary>
        private void CurrentCellEndEditCDNMatchEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfdatagrid = sender as SfDataGrid;
                // The edited row is taken from the current cell, so it does not depend on the
                // selection.
                var arx = sfdatagrid.CurrentCellInfo.RowData as CreditDebitRegistredDealer;

                // Rows that are not credit/debit note records, or an empty current row, are
                // ignored.
                if (arx == null) { return; }

                var CTIN = arx?.CGSTIN ?? "";
                var CheckSum = arx?.CheckSum ?? "";
                var Notenum = arx?.NoteNum ?? "";
                // A missing rate becomes 0, so the tax recalculation below then yields zero tax.
                double Rtenum = arx?.Rate ?? 0;
                // A null NoteDate stays null here, so the amounts below are still recalculated.
                DateTime? NoteDate = arx?.NoteDate;
                double TaxableVal = arx?.TaxableValue ?? 0;
                double InvCessAmt = arx?.InvCessAmt ?? 0;
                // This is the flag as it stands on the row when the handler runs, and it is what
                // gets copied to the note's other lines.
                var CheckActionFlag = arx?.ActionFlag ?? "";

                if (sfdatagrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // Only rows carrying a CheckSum may have an action. For other rows the flag is
                    // cleared and nothing is propagated.
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        arx.ActionFlag = "";
                        return;
                    }
                    List<CreditDebitRegistredDealer> List_ = new List<CreditDebitRegistredDealer>();

                    // Note lines are grouped by CGSTIN and NoteNum, compared trimmed and
                    // upper-cased, and by exact NoteDate (two null dates match). The edited row is
                    // part of the group, so every rate line of that note ends up with the same
                    // flag.
                    List_ = new List<CreditDebitRegistredDealer>(CDNMatchData.Where(
                    x => x.CGSTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() &&
                         x.NoteNum.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper() &&
                         x.NoteDate == NoteDate).
                         ToList());
                    for (int i = 0; i < List_.Count; i++)
                    {
                        List_[i].ActionFlag = CheckActionFlag;
                    }
                }
                // When any tax amount is edited, the total is rebuilt from the row's current
                // values. Example: taxable 1000, IGST 180, no CGST/SGST, cess 10 gives 1190.
                if (sfdatagrid.CurrentColumn.MappingName == "IGSTAmt" ||
                    sfdatagrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    sfdatagrid.CurrentColumn.MappingName == "SGSTAmt" ||
                    sfdatagrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double
                        IGSTAmt = arx?.IGSTAmt ?? 0,
                        CGSTAmt = arx?.CGSTAmt ?? 0,
                        SGSTAmt = arx?.SGSTAmt ?? 0;


                    // Values are written through the grid view's property accessors by mapping
                    // name rather than directly on the object.
                    sfdatagrid.View.GetItemProperties()
                        .SetValue(arx, TaxableVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
                // A change to rate, taxable value or counterparty GSTIN discards the stored tax
                // amounts and derives them again from taxable value and rate.
                if (sfdatagrid.CurrentColumn.MappingName == "Rate" ||
                    sfdatagrid.CurrentColumn.MappingName == "TaxableValue" ||
                    sfdatagrid.CurrentColumn.MappingName == "CGSTIN"
                    )
                {
                    // Intra- versus inter-state is decided by comparing the first two characters
                    // of this return's GSTIN with the counterparty CGSTIN. A CTIN shorter than two
                    // characters throws here and the catch reports it and drops the whole edit.
                    if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                    {
                        // Inter-state case: the whole tax goes to IGST, rounded to 2 places, and
                        // CGST/SGST are set to null. Example: taxable 1000 at rate 18 gives IGST
                        // 180 and total 1180 plus cess.
                        sfdatagrid.View.GetItemProperties().SetValue(arx, Math.Round((TaxableVal * (Rtenum / 100)),2), "IGSTAmt");
                        sfdatagrid.View.GetItemProperties().SetValue(arx, null, "CGSTAmt");
                        sfdatagrid.View.GetItemProperties().SetValue(arx, null, "SGSTAmt");
                        sfdatagrid.View.GetItemProperties()
                            .SetValue(arx, TaxableVal + Math.Round((TaxableVal * (Rtenum / 100)), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Intra-state case: IGST is cleared and the tax is split evenly into CGST
                        // and SGST.
                        sfdatagrid.View.GetItemProperties().SetValue(arx, null, "IGSTAmt");

                        // Each half is rounded separately. Example: taxable 333 at rate 18 gives
                        // 59.94 tax, so CGST 29.97 and SGST 29.97.
                        sfdatagrid.View.GetItemProperties().SetValue(arx, Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2), "CGSTAmt");
                        sfdatagrid.View.GetItemProperties().SetValue(arx, Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2), "SGSTAmt");

                        // The total uses the two separately rounded halves, so it equals CGST plus
                        // SGST as stored. In the example above it is 333 + 29.97 + 29.97 = 392.94
                        // plus cess.
                        sfdatagrid.View.GetItemProperties().SetValue(arx, TaxableVal +  Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2) +  Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception ends the handler. Values already set on the row before the failure
                // stay set.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Overwrites saved note lines with downloaded ones for every mismatched "Download Data"
        /// row. Each row is processed and saved one at a time, and the reconciliation view is
        /// refreshed at the end.
        /// </summary>
        private async void btnReplaceAllSavedDataWithDownloadDataForMismatchCDN_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens, not even the progress display, when the mismatch set has not been
            // loaded.
            if (CDNMismatchData == null)
                return;
            try
            {
                // The progress panel is reset before work starts. The same panel is switched off
                // after the try block on both success and failure.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Download rows are processed in CGSTIN, NoteDate, NoteNum, Rate order, which is
                // also the order the progress text shows them.
                var DownloadData = CDNMismatchData.Where(x => x.ViewMode == "Download Data")
                                                      .OrderBy(x => x.CGSTIN)
                                                      .ThenBy(x => x.NoteDate)
                                                      .ThenBy(x => x.NoteNum)
                                                      .ThenBy(x => x.Rate)
                                                      .ToList();

                if (DownloadData != null)
                {
                    foreach (var CDNDownloadDataItem in DownloadData)
                    {
                        ProgressPanel.progressText = $"Processing Download Data Note No. {CDNDownloadDataItem.NoteNum}";
                        // The short delay yields to the UI so the progress text can be drawn
                        // between rows.
                        await Task.Delay(20);

                        // A saved line matches on CGSTIN and NoteNum, trimmed and upper-cased, and
                        // on exact Rate. NoteDate is not compared, and only the first match is
                        // overwritten.
                        var matchingRecord = CDNMismatchData.FirstOrDefault
                                             (x => x.ViewMode == "Saved Data" &&
                                             x.CGSTIN.ToString().Trim().ToUpper() == CDNDownloadDataItem.CGSTIN.ToString().Trim().ToUpper() &&
                                             x.NoteNum.ToString().Trim().ToUpper() == CDNDownloadDataItem.NoteNum.ToString().Trim().ToUpper() &&
                                             x.Rate == CDNDownloadDataItem.Rate);

                        if (matchingRecord != null)
                        {
                            // All downloaded fields are copied onto the saved row. Its ViewMode,
                            // Gstr1Id and ActionFlag are left as they were.
                            matchingRecord.CDNApplicableTo = CDNDownloadDataItem.CDNApplicableTo;
                            matchingRecord.CGSTAmt = CDNDownloadDataItem.CGSTAmt;
                            matchingRecord.CheckSum = CDNDownloadDataItem.CheckSum;
                            matchingRecord.CounterPartyFlag = CDNDownloadDataItem.CounterPartyFlag;
                            matchingRecord.CGSTIN = CDNDownloadDataItem.CGSTIN;
                            matchingRecord.ctlUploadFlag = CDNDownloadDataItem.ctlUploadFlag;
                            matchingRecord.IGSTAmt = CDNDownloadDataItem.IGSTAmt;
                            matchingRecord.InvCessAmt = CDNDownloadDataItem.InvCessAmt;
                            matchingRecord.InvoiceDate = CDNDownloadDataItem.InvoiceDate;
                            matchingRecord.InvoiceNum = CDNDownloadDataItem.InvoiceNum;
                            matchingRecord.LineNo = CDNDownloadDataItem.LineNo;
                            matchingRecord.NoteDate = CDNDownloadDataItem.NoteDate;
                            matchingRecord.NoteNum = CDNDownloadDataItem.NoteNum;
                            matchingRecord.NoteType = CDNDownloadDataItem.NoteType;
                            matchingRecord.InvoiceValue = CDNDownloadDataItem.InvoiceValue;
                            matchingRecord.OriginalPeriod = CDNDownloadDataItem.OriginalPeriod;
                            matchingRecord.PreGSTRegime = CDNDownloadDataItem.PreGSTRegime;
                            matchingRecord.Rate = CDNDownloadDataItem.Rate;
                            matchingRecord.InvoiceSourceType = CDNDownloadDataItem.InvoiceSourceType;
                            matchingRecord.IRN = CDNDownloadDataItem.IRN;
                            matchingRecord.IrnGenDate = CDNDownloadDataItem.IrnGenDate;
                            matchingRecord.EInvoiceStatus = CDNDownloadDataItem.EInvoiceStatus;
                            matchingRecord.AutoDraftStatus = CDNDownloadDataItem.AutoDraftStatus;
                            matchingRecord.AutoDraftedDate = CDNDownloadDataItem.AutoDraftedDate;
                            matchingRecord.Reason = CDNDownloadDataItem.Reason;
                            // Setting ReconcilationFlag to 1 marks the saved line as reconciled.
                            matchingRecord.ReconcilationFlag = 1;
                            matchingRecord.SGSTAmt = CDNDownloadDataItem.SGSTAmt;
                            matchingRecord.TaxableValue = CDNDownloadDataItem.TaxableValue;
                            matchingRecord.UploadedBy = CDNDownloadDataItem.UploadedBy;


                            // The saved row is written first. The download row is flagged and
                            // saved in a second call, so each matched pair costs two saves.
                            await DatabaseContext.SaveChangesAsync();

                            CDNDownloadDataItem.ReconcilationFlag = 1;
                            await DatabaseContext.SaveChangesAsync();
                        }
                        else
                        {
                            // No saved line has this rate, so a new saved line is built from the
                            // download row.
                            CreditDebitRegistredDealer Saved_Indi_CDN = new CreditDebitRegistredDealer();

                            // The new line borrows Gstr1Id from any saved line of the same CGSTIN
                            // and NoteNum, whatever its rate, or 0 if none exists. Example: saved
                            // note N1 at 12% exists and the download has N1 at 18%, so the new 18%
                            // line gets N1's Gstr1Id.
                            Saved_Indi_CDN.Gstr1Id = CDNMismatchData.FirstOrDefault(x => x.ViewMode == "Saved Data" &&
                                                    x.CGSTIN.ToString().Trim().ToUpper() == CDNDownloadDataItem.CGSTIN.ToString().Trim().ToUpper() &&
                                                    x.NoteNum.ToString().Trim().ToUpper() == CDNDownloadDataItem.NoteNum.ToString().Trim().ToUpper())?.Gstr1Id ?? 0;

                            Saved_Indi_CDN.ViewMode = "Saved Data";
                            Saved_Indi_CDN.CDNApplicableTo = CDNDownloadDataItem.CDNApplicableTo;
                            Saved_Indi_CDN.CGSTAmt = CDNDownloadDataItem.CGSTAmt;
                            Saved_Indi_CDN.CheckSum = CDNDownloadDataItem.CheckSum;
                            Saved_Indi_CDN.CounterPartyFlag = CDNDownloadDataItem.CounterPartyFlag;
                            Saved_Indi_CDN.CGSTIN = CDNDownloadDataItem.CGSTIN;
                            Saved_Indi_CDN.ctlUploadFlag = CDNDownloadDataItem.ctlUploadFlag;
                            Saved_Indi_CDN.IGSTAmt = CDNDownloadDataItem.IGSTAmt;
                            Saved_Indi_CDN.InvCessAmt = CDNDownloadDataItem.InvCessAmt;
                            Saved_Indi_CDN.InvoiceDate = CDNDownloadDataItem.InvoiceDate;
                            Saved_Indi_CDN.InvoiceNum = CDNDownloadDataItem.InvoiceNum;
                            Saved_Indi_CDN.LineNo = CDNDownloadDataItem.LineNo;
                            Saved_Indi_CDN.NoteDate = CDNDownloadDataItem.NoteDate;
                            Saved_Indi_CDN.NoteNum = CDNDownloadDataItem.NoteNum;
                            Saved_Indi_CDN.NoteType = CDNDownloadDataItem.NoteType;
                            Saved_Indi_CDN.InvoiceValue = CDNDownloadDataItem.InvoiceValue;
                            Saved_Indi_CDN.OriginalPeriod = CDNDownloadDataItem.OriginalPeriod;
                            Saved_Indi_CDN.PreGSTRegime = CDNDownloadDataItem.PreGSTRegime;
                            Saved_Indi_CDN.Rate = CDNDownloadDataItem.Rate;
                            Saved_Indi_CDN.InvoiceSourceType = CDNDownloadDataItem.InvoiceSourceType;
                            Saved_Indi_CDN.IRN = CDNDownloadDataItem.IRN;
                            Saved_Indi_CDN.IrnGenDate = CDNDownloadDataItem.IrnGenDate;
                            Saved_Indi_CDN.EInvoiceStatus = CDNDownloadDataItem.EInvoiceStatus;
                            Saved_Indi_CDN.AutoDraftStatus = CDNDownloadDataItem.AutoDraftStatus;
                            Saved_Indi_CDN.AutoDraftedDate = CDNDownloadDataItem.AutoDraftedDate;
                            Saved_Indi_CDN.Reason = CDNDownloadDataItem.Reason;
                            Saved_Indi_CDN.ReconcilationFlag = 1;
                            Saved_Indi_CDN.SGSTAmt = CDNDownloadDataItem.SGSTAmt;
                            Saved_Indi_CDN.TaxableValue = CDNDownloadDataItem.TaxableValue;
                            Saved_Indi_CDN.UploadedBy = CDNDownloadDataItem.UploadedBy;

                            // The new line is added to the credit/debit note set of the context
                            // before saving.
                            DatabaseContext.dbGstr1CDNR.Add(Saved_Indi_CDN);
                            await DatabaseContext.SaveChangesAsync();

                            CDNDownloadDataItem.ReconcilationFlag = 1;
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }


                    // The reload runs only after every download row has been handled, so the grids
                    // show the overwritten data together.
                    ProgressPanel.progressText = $"Refreshing Updated Data...";
                    await Task.Delay(20);
                    await LoadReconcileData(true, false);

                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Download Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop. Rows saved before it stay saved and no refresh is
                // done.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Same edit logic as the matched-grid handler, but flag propagation searches
        /// CDNMismatchData.
        /// </summary>
        private void CurrentCellEndEditCDNMismatchEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfdatagrid = sender as SfDataGrid;
                var arx = sfdatagrid.CurrentCellInfo.RowData as CreditDebitRegistredDealer;

                if (arx == null) { return; }

                var CTIN = arx?.CGSTIN ?? "";
                var CheckSum = arx?.CheckSum ?? "";
                var Notenum = arx?.NoteNum ?? "";
                double Rtenum = arx?.Rate ?? 0;
                DateTime? NoteDate = arx?.NoteDate;
                double TaxableVal = arx?.TaxableValue ?? 0;
                double InvCessAmt = arx?.InvCessAmt ?? 0;
                var CheckActionFlag = arx?.ActionFlag ?? "";


                if (sfdatagrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(CheckSum))
                    {
                        MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        arx.ActionFlag = "";
                        return;
                    }
                    List<CreditDebitRegistredDealer> List_ = new List<CreditDebitRegistredDealer>();

                    // The group is not filtered by ViewMode, so both the "Saved Data" and
                    // "Download Data" lines of the same note get the flag.
                    List_ = new List<CreditDebitRegistredDealer>(CDNMismatchData.Where(
                     x => x.CGSTIN.ToString().Trim().ToUpper() == CTIN.ToString().Trim().ToUpper() &&
                          x.NoteNum.ToString().Trim().ToUpper() == Notenum.ToString().Trim().ToUpper() &&
                          x.NoteDate == NoteDate).ToList());
                    for (int i = 0; i < List_.Count; i++)
                    {
                        List_[i].ActionFlag = CheckActionFlag;
                    }
                }
                if (sfdatagrid.CurrentColumn.MappingName == "IGSTAmt" ||
                    sfdatagrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    sfdatagrid.CurrentColumn.MappingName == "SGSTAmt" ||
                   sfdatagrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double
                        IGSTAmt = arx?.IGSTAmt ?? 0,
                        CGSTAmt = arx?.CGSTAmt ?? 0,
                        SGSTAmt = arx?.SGSTAmt ?? 0;


                    sfdatagrid.View.GetItemProperties()
                        .SetValue(arx, TaxableVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
                // Same recalculation as the matched grid: the state prefix of this return's GSTIN
                // compared with the counterparty's decides IGST versus the CGST/SGST split.
                if (sfdatagrid.CurrentColumn.MappingName == "Rate" ||
                    sfdatagrid.CurrentColumn.MappingName == "TaxableValue" ||
                    sfdatagrid.CurrentColumn.MappingName == "CGSTIN")
                {
                    if (GSTIN.Substring(0, 2) != CTIN?.ToString()?.Substring(0, 2))
                    {
                        sfdatagrid.View.GetItemProperties().SetValue(arx, Math.Round((TaxableVal * (Rtenum / 100)), 2), "IGSTAmt");
                        sfdatagrid.View.GetItemProperties().SetValue(arx, null, "CGSTAmt");
                        sfdatagrid.View.GetItemProperties().SetValue(arx, null, "SGSTAmt");
                        sfdatagrid.View.GetItemProperties()
                            .SetValue(arx, TaxableVal + Math.Round((TaxableVal * (Rtenum / 100)), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        sfdatagrid.View.GetItemProperties().SetValue(arx, null, "IGSTAmt");

                        sfdatagrid.View.GetItemProperties().SetValue(arx, Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2), "CGSTAmt");
                        sfdatagrid.View.GetItemProperties().SetValue(arx, Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2), "SGSTAmt");

                        sfdatagrid.View.GetItemProperties().SetValue(arx, TaxableVal + Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2) + Math.Round((TaxableVal * (Rtenum / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged to the progress panel, and any values already written to the
                // row remain.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
