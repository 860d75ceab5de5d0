/*
 * Handles cell edits and filter buttons for e-commerce amendment grids. After a cell is edited,
 * each handler takes the edited row and resets or restores its upload flag. When an ID column
 * changed, it fills the trade name from the taxpayer's GSTIN master list. It then recomputes the
 * tax heads, TotalAmount and SupplyType from the row's taxable value, rate, cess, place of supply
 * and, for the URP-to-BA rows, invoice type. The button handlers clear grouping and filters on a
 * named grid, and the error buttons then show only rows whose ctlUploadFlag is "V". Every handler
 * catches and logs exceptions rather than letting them escape.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs when editing of a cell ends on a grid of DBEcomUrpToBaDetail rows. It reads the
        /// row's values once, then writes changes through the grid view's item properties so the
        /// grid sees them. Later steps compute from those starting values, not from what earlier
        /// steps wrote, with two exceptions: the tax-head total and the second SupplyType block
        /// read the row directly.
        /// </summary>
        private void CurrentCellEndEditEcomURP2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // sender is taken as the SfDataGrid. In cell selection mode the row comes from the
                // first selected cell, otherwise from the first selected item, so an empty
                // selection throws and ends in the catch below.
                var dataGrid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.DBEcomUrpToBaDetail editedObj = null;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    editedObj = dataGrid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.DBEcomUrpToBaDetail;
                }
                else
                {
                    editedObj = dataGrid.SelectedItems[0] as EvviTo.Core.Gstr1.DBEcomUrpToBaDetail;
                }
                // A row of any other type gives null from the cast, and the handler stops without
                // changing anything.
                if (editedObj == null) return;
                // Any flag other than "U" is cleared, and the three tab headers are painted black
                // again.
                if ((editedObj?.ctlUploadFlag ?? "") != "U") // Approve record not validate.
                {
                    editedObj.ctlUploadFlag = "";
                    tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                }
                // These snapshots are read after the cell has committed, so they already hold the
                // edited value. Strings default to empty and numbers to 0, so a blank Rate or
                // TaxableValue computes as zero tax instead of failing.
                var POS = editedObj?.POS ?? "";
                var RTIN = editedObj?.RTIN ?? "";
                var ORTIN = editedObj?.OriginalRTIN ?? "";
                var SupplyType = editedObj?.SupplyType ?? ""; 
                var InvoiceType = editedObj?.InvoiceType ?? ""; 
                var ActionFlag = editedObj?.ActionFlag ?? "";

                var Rate = editedObj?.Rate ?? 0;
                var TaxableValue = editedObj?.TaxableValue ?? 0;
                var InvCessAmt = editedObj?.InvCessAmt ?? 0;
                var context = SearchTaxPayerDBContext;
                // On an RTIN edit, the name is looked up synchronously in this taxpayer's GSTIN
                // master list. A non-empty TraderName wins, otherwise LegalName is used. With no
                // matching entry, the existing RTINTradeName is left as it is.
                if (dataGrid.CurrentColumn.MappingName == "RTIN")
                {
                    var Checkkk = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == RTIN);
                    if (Checkkk != null)
                    {
                        if (!string.IsNullOrEmpty(Checkkk.TraderName))
                            editedObj.RTINTradeName = Checkkk?.TraderName ?? "";
                        else
                            editedObj.RTINTradeName = Checkkk?.LegalName ?? "";
                    }
                }
                // Same lookup for OriginalRTIN, filling OriginalRTINTradeName from TraderName or
                // else LegalName.
                if (dataGrid.CurrentColumn.MappingName == "OriginalRTIN")
                {
                    var Checkkk = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == ORTIN);
                    if (Checkkk != null)
                    {
                        if (!string.IsNullOrEmpty(Checkkk.TraderName))
                            editedObj.OriginalRTINTradeName = Checkkk?.TraderName ?? "";
                        else
                            editedObj.OriginalRTINTradeName = Checkkk?.LegalName ?? "";
                    }
                }

                // An ActionFlag that is non-empty and neither "U" nor "N" clears the upload flag.
                // Otherwise a row with a Checksum is marked "U" again, which undoes the reset
                // above for that row. Example: ActionFlag "N" with a Checksum gives "U";
                // ActionFlag "X" with a Checksum gives an empty flag.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    editedObj.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(editedObj.Checksum))
                {
                    editedObj.ctlUploadFlag = "U";
                }
                // A direct edit of a tax head or cess only re-adds the total. The three heads are
                // read from the row after the edit, so the new value counts. Example: TaxableValue
                // 1000, IGST empty, CGST 90, SGST 90 and cess 10 give a TotalAmount of 1190.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var TaxAmount = (editedObj?.IGSTAmt ?? 0) + (editedObj?.CGSTAmt ?? 0) + (editedObj?.SGSTAmt ?? 0);
                    dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + TaxAmount + InvCessAmt, "TotalAmount");
                }
               
                // Rate, TaxableValue and POS also appear in the SupplyType block further down. For
                // those columns both blocks run, except on SEWOP rows, and the later block's values
                // are the ones left on the row.
                if (dataGrid.CurrentColumn.MappingName == "InvoiceType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "RTIN" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // SEWP gets IGST at the rate. SEWOP gets a null IGST, and its TotalAmount
                    // leaves the tax out. Both types are always INTER.
                    if (InvoiceType == "SEWP" || InvoiceType == "SEWOP")
                    {
                        // Example with TaxableValue 1000 and Rate 18: SEWP writes IGST 180 and a
                        // TotalAmount of 1180 plus cess. SEWOP writes a null IGST and a
                        // TotalAmount of 1000 plus cess.
                        if (InvoiceType == "SEWOP") dataGrid.View.GetItemProperties().SetValue(editedObj, null, "IGSTAmt");
                        else
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + (InvoiceType == "SEWOP" ? 0 : Math.Round(TaxableValue * (Rate / 100), 2)) + InvCessAmt, "TotalAmount");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, "INTER", "SupplyType");
                    }
                    else if (InvoiceType == "DE")
                    {
                        // The first two characters of the taxpayer GSTIN and the RTIN are
                        // compared. Different prefixes mean INTER, matching ones mean INTRA. An
                        // RTIN shorter than two characters, including an empty one, gives null
                        // here, which never equals a string, so it takes the INTER branch.
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            // INTER path: IGST takes the full rate on the taxable value, and CGST
                            // and SGST are nulled so no stale split remains.
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, "INTER", "SupplyType");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "IGSTAmt");
                            // INTRA path: the rate is halved between CGST and SGST. Each half is
                            // rounded to two places on its own, and the total adds both rounded
                            // halves. Example: 1000 at 18 gives 90 and 90 with a total of 1180
                            // plus cess; 333.33 at 5 gives 8.33 each with a total of 349.99 plus
                            // cess.
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, "INTRA", "SupplyType");
                        }
                    }
                    else if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        // With no POS, the INTER or INTRA choice falls back to the same
                        // GSTIN-to-RTIN prefix test used for DE rows.
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, "INTER", "SupplyType");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, "INTRA", "SupplyType");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                    {
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, "INTER", "SupplyType");
                    }
                    else
                    {
                        // Matching prefixes mean INTRA. IGSTAmt gets 0 written on the row object
                        // itself, while CGST, SGST, the total and SupplyType go through the view.
                        editedObj.IGSTAmt = 0;
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, "INTRA", "SupplyType");
                    }
                }
                // SupplyType here is read from the row, so an INTER or INTRA just written above
                // decides which branch runs. SEWOP rows keep the split set above.
                if (InvoiceType != "SEWOP" && (dataGrid.CurrentColumn.MappingName == "SupplyType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "POS"))
                {
                    // Only an exact "INTER" takes the IGST path. An empty SupplyType or any other
                    // value falls to the else branch, which also rewrites SupplyType to "INTRA".
                    if ((editedObj.SupplyType ?? "") == "INTER")
                    {
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                        // Like the INTRA branch below, this total adds InvCessAmt.
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // The row is forced to "INTRA" here, so a SupplyType edit to anything
                        // other than "INTER" is replaced, and the tax is split in half as in the
                        // INTRA branches above.
                        dataGrid.View.GetItemProperties().SetValue(editedObj, "INTRA", "SupplyType");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, such as one from an empty selection, is logged here. Values
                // written before the failure stay on the row.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Shows only rows of the B2CA grid whose ctlUploadFlag is "V". The message box only warns
        /// when validation has not run; the filter is still applied after it is closed.
        /// </summary>
        private async void btnEcomB2caErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and every existing filter are removed first, so the "V" predicate is
                // the only filter left on the grid.
                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                sfEcomB2cainv.ClearFilters();
                sfEcomB2cainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                // The view is refreshed so the new predicate takes effect on the displayed rows.
                sfEcomB2cainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Restores the full B2CA grid by removing grouping and all column filters, then refreshing
        /// the view.
        /// </summary>
        private async void btnEcomB2caAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                sfEcomB2cainv.ClearFilters();
                sfEcomB2cainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Follows the same flow as the URP-to-BA handler, for DBEcomB2caDetail rows. STIN takes
        /// the place of RTIN, and there is no invoice type, so the supply type comes from POS or,
        /// when POS is empty, from the row's own SupplyType.
        /// </summary>
        private void CurrentCellEndEditEcomB2CAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The edited row is found the same way as in the handler above: the first selected
                // cell in cell mode, otherwise the first selected item.
                var dataGrid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.DBEcomB2caDetail editedObj = null;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    editedObj = dataGrid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.DBEcomB2caDetail;
                }
                else
                {
                    editedObj = dataGrid.SelectedItems[0] as EvviTo.Core.Gstr1.DBEcomB2caDetail;
                }
                if (editedObj == null) return;
                // Any flag other than "U" is cleared, and the B2CA tab and the two shared tab
                // headers are painted black.
                if ((editedObj?.ctlUploadFlag ?? "") != "U") // Approve record not validate.
                {
                    editedObj.ctlUploadFlag = "";
                    tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                    TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Black;
                }
                // These snapshots are read after the commit with empty or 0 defaults, and they are
                // not refreshed by the writes below.
                var POS = editedObj?.POS ?? "";
                var STIN = editedObj?.STIN ?? "";
                var OriginalSTIN = editedObj?.OriginalSTIN ?? "";
                var SupplyType = editedObj?.SupplyType ?? "";
                var ActionFlag = editedObj?.ActionFlag ?? "";
                var Rate = editedObj?.Rate ?? 0;
                var TaxableValue = editedObj?.TaxableValue ?? 0;
                var InvCessAmt = editedObj?.InvCessAmt ?? 0;
                var context = SearchTaxPayerDBContext;
                // On an STIN edit, STINTradeName is filled from this taxpayer's GSTIN master list,
                // preferring a non-empty TraderName over LegalName. With no match, nothing
                // changes.
                if (dataGrid.CurrentColumn.MappingName == "STIN")
                {
                    var Checkkk = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == STIN);
                    if (Checkkk != null)
                    {
                        if (!string.IsNullOrEmpty(Checkkk.TraderName))
                            editedObj.STINTradeName = Checkkk?.TraderName ?? "";
                        else
                            editedObj.STINTradeName = Checkkk?.LegalName ?? "";
                    }
                }
                // Same lookup for OriginalSTIN, filling OriginalSTINTradeName.
                if (dataGrid.CurrentColumn.MappingName == "OriginalSTIN")
                {
                    var Checkkk = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == OriginalSTIN);
                    if (Checkkk != null)
                    {
                        if (!string.IsNullOrEmpty(Checkkk.TraderName))
                            editedObj.OriginalSTINTradeName = Checkkk?.TraderName ?? "";
                        else
                            editedObj.OriginalSTINTradeName = Checkkk?.LegalName ?? "";
                    }
                }

                // Same rule as in the handler above: an unknown ActionFlag clears the upload flag,
                // otherwise a Checksum restores "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    editedObj.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(editedObj.Checksum))
                {
                    editedObj.ctlUploadFlag = "U";
                }

                // A direct edit of a tax head or cess re-adds TotalAmount from the row's current
                // heads plus the starting taxable value and cess.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var TaxAmount = (editedObj?.IGSTAmt ?? 0) + (editedObj?.CGSTAmt ?? 0) + (editedObj?.SGSTAmt ?? 0);
                    dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + TaxAmount + InvCessAmt, "TotalAmount");
                }

                // Unlike the URP-to-BA handler, an STIN edit does not trigger recomputation; only
                // these four columns do.
                if (dataGrid.CurrentColumn.MappingName == "SupplyType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the SupplyType read at the start decides. That value already
                    // includes a SupplyType edit. Exactly "INTER" gets full IGST, and anything
                    // else is rewritten to "INTRA" with the rate split in half.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (SupplyType == "INTER")
                        {
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(editedObj, "INTRA", "SupplyType");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                    {
                        // With a POS, the GSTIN and POS prefixes decide and SupplyType is
                        // overwritten to match. So whenever a POS is present, a manual SupplyType
                        // edit ends up replaced by the derived value.
                        dataGrid.View.GetItemProperties().SetValue(editedObj, "INTER", "SupplyType");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "SGSTAmt");
                        // This total adds InvCessAmt, as the INTRA totals do.
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Matching prefixes mean INTRA: IGST is nulled and each of CGST and SGST
                        // gets half the rate. Example: 1000 at 12 gives 60 and 60, with a total of
                        // 1120 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(editedObj, "INTRA", "SupplyType");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(editedObj, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Exceptions are logged. Any values set before the failure remain on the row.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same "V" error filter as the B2CA button, on the URP2CA grid. The validation
        /// warning again does not stop the filter from being applied.
        /// </summary>
        private async void btnEcomUrp2caErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and filters are cleared first so only the ctlUploadFlag predicate
                // remains.
                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cainv.ClearFilters();
                sfEcomUrp2cainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomUrp2cainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Shows all URP2CA rows again by clearing grouping and filters and refreshing the view.
        /// </summary>
        private async void btnEcomUrp2caAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cainv.ClearFilters();
                sfEcomUrp2cainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
