/*
 * Keeps rows of two e-commerce amendment grids consistent as cells are edited, and switches two
 * other grids between showing all rows and only rows whose ctlUploadFlag is "V". Each end-edit
 * handler takes the edited row from the grid's selection and resets or sets its ctlUploadFlag. It
 * then fills trade names from the taxpayer's GSTIN master list and recomputes IGST, CGST, SGST,
 * TotalAmount and SupplyType through the grid view's item properties. The handlers share the
 * control's GSTIN, TaxPayerID and SearchTaxPayerDBContext, and each logs any exception instead of
 * letting it leave the handler.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.SharedModel;
using static System.Net.WebRequestMethods;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region private methods

        /// <summary>
        /// Runs when a cell edit ends on a DBEcomUrpToBaDetail grid. Which column was edited
        /// decides the work: an RTIN or OriginalRTIN edit fills the matching trade name, and a
        /// manual tax edit only re-adds the total. An InvoiceType, Rate, TaxableValue, RTIN or POS
        /// edit recomputes the whole tax split. A SupplyType, Rate, TaxableValue or POS edit is
        /// then split again by SupplyType. Writes go through View.GetItemProperties().SetValue so
        /// the grid view receives them, and several blocks can run for one edit, later ones
        /// overwriting earlier ones.
        /// </summary>
        private void CurrentCellEndEditEcomURP2BAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfdata = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                EvviTo.Core.Gstr1.DBEcomUrpToBaDetail rowData = null;
                // The row comes from the first selected cell in cell selection mode, otherwise
                // from the first selected item. An empty selection makes the index throw, and the
                // catch at the end logs it.
                if (sfdata.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    rowData = sfdata.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.DBEcomUrpToBaDetail;
                }
                else
                {
                    rowData = sfdata.SelectedItems[0] as EvviTo.Core.Gstr1.DBEcomUrpToBaDetail;
                }
                // A selected row of another type casts to null and ends the handler with nothing
                // changed.
                if (rowData == null) { return; }
                // Any flag other than "U" is cleared and the tab headers go back to black. A "U"
                // flag is kept here, but the ActionFlag test further down can still clear it.
                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    tabEcomUrp2ba.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                    TabEcomA.Foreground = Brushes.Black;
                }
                // Values are captured once, before any cell is rewritten. The calculations below
                // therefore use the row as it stood when editing ended, except the SupplyType test
                // of the last block.
                var POS = rowData?.POS ?? "";
                var RTIN = rowData?.RTIN ?? "";
                var ORTIN = rowData?.OriginalRTIN ?? "";
                var SupplyType = rowData?.SupplyType ?? "";
                var InvoiceType = rowData?.InvoiceType ?? "";
                var ActionFlag = rowData?.ActionFlag ?? "";
                var Rate = rowData?.Rate ?? 0;
                var TaxableValue = rowData?.TaxableValue ?? 0;
                var InvCessAmt = rowData?.InvCessAmt ?? 0;
                // This context serves both trade-name lookups below.
                EvviTo.Core.MasterContext dbtax = SearchTaxPayerDBContext;
                if (sfdata.CurrentColumn.MappingName == "RTIN")
                {
                    // Takes the first master entry for this taxpayer whose GSTIN equals RTIN.
                    // TraderName is used when it is non-empty, otherwise LegalName. With no match,
                    // RTINTradeName keeps whatever it held.
                    EvviTo.Core.SharedModel.GSTINMasterList gSTINMaster = dbtax.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == RTIN).FirstOrDefault();
                    if (gSTINMaster != null)
                    {
                        if (!string.IsNullOrEmpty(gSTINMaster.TraderName))
                        {
                            rowData.RTINTradeName = gSTINMaster?.TraderName ?? "";
                        }
                        else
                        {
                            rowData.RTINTradeName = gSTINMaster?.LegalName ?? "";
                        }
                    }
                }
                if (sfdata.CurrentColumn.MappingName == "OriginalRTIN")
                {
                    // Same lookup as for RTIN, keyed on the captured OriginalRTIN and filling
                    // OriginalRTINTradeName.
                    EvviTo.Core.SharedModel.GSTINMasterList gSTINMaster = dbtax.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == ORTIN).FirstOrDefault();
                    if (gSTINMaster != null)
                    {
                        if (!string.IsNullOrEmpty(gSTINMaster.TraderName))
                        {
                            rowData.OriginalRTINTradeName = gSTINMaster?.TraderName ?? "";
                        }
                        else
                        {
                            rowData.OriginalRTINTradeName = gSTINMaster?.LegalName ?? "";
                        }
                    }
                }
                // This runs after the reset above, so it decides the final flag. An ActionFlag
                // other than empty, "U" or "N" clears it even if it was "U". Otherwise a non-empty
                // Checksum sets "U". For example ActionFlag "N" with a checksum turns "" into "U".
                // With an empty ActionFlag and no checksum, the flag is left as the first block
                // made it.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowData.Checksum))
                    {
                        rowData.ctlUploadFlag = "U";
                    }
                }
                // A hand-typed tax or cess amount is kept as entered, and only TotalAmount is
                // re-added from the stored values, with null amounts counted as 0. For example
                // TaxableValue 1000, IGST 180 and cess 10 give 1190.
                if (sfdata.CurrentColumn.MappingName == "IGSTAmt" || sfdata.CurrentColumn.MappingName == "CGSTAmt" || sfdata.CurrentColumn.MappingName == "SGSTAmt" || sfdata.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt = rowData?.SGSTAmt ?? 0;
                    sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
                // SupplyType is not in this list. A direct SupplyType edit is handled only by the
                // last block.
                if (sfdata.CurrentColumn.MappingName == "InvoiceType" || sfdata.CurrentColumn.MappingName == "Rate" || sfdata.CurrentColumn.MappingName == "TaxableValue" || sfdata.CurrentColumn.MappingName == "RTIN" || sfdata.CurrentColumn.MappingName == "POS")
                {
                    // SEWP and SEWOP are always treated as inter-state. SEWOP clears IGST, and the
                    // total leaves the tax out.
                    if (InvoiceType == "SEWP" || InvoiceType == "SEWOP")
                    {
                        if (InvoiceType == "SEWOP")
                        {
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                        }
                        else
                        {
                            // SEWP carries IGST at the full rate, rounded to two places.
                            // TaxableValue 1000 at Rate 18 gives 180, and the total is 1180 plus
                            // cess.
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        }
                        // CGST and SGST are set to null rather than 0, so the cells show empty.
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (InvoiceType == "SEWOP" ? 0 : Math.Round(TaxableValue * (Rate / 100), 2)) + InvCessAmt, "TotalAmount");
                        sfdata.View.GetItemProperties().SetValue(rowData, "INTER", "SupplyType");
                    }
                    else if (InvoiceType == "DE")
                    {

                        // Compares the first two characters of the taxpayer's GSTIN with those of
                        // RTIN. Different prefixes give the IGST-only split, and equal prefixes
                        // give the CGST/SGST halves. An RTIN shorter than two characters gives null
                        // here, which never equals a string, so it takes the IGST-only split.
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            // Inter-state split: the full rate goes to IGST and both halves are
                            // nulled.
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round(TaxableValue * (Rate / 100), 2)) + InvCessAmt, "TotalAmount");
                            sfdata.View.GetItemProperties().SetValue(rowData, "INTER", "SupplyType");
                        }
                        else
                        {
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                            // Intra-state split: each half is rounded on its own, so the two can
                            // sum to a cent less than the single IGST figure. TaxableValue 333.33
                            // at Rate 5 gives 8.33 each, or 16.66, where IGST would be 16.67.
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round(TaxableValue * (Rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (Rate / 100) * 0.5, 2)) + InvCessAmt, "TotalAmount");
                            sfdata.View.GetItemProperties().SetValue(rowData, "INTRA", "SupplyType");
                        }
                    }
                    else
                    {
                        // With no POS, the RTIN prefix stands in for it, using the same comparison
                        // as the DE branch.
                        if (string.IsNullOrEmpty(POS.ToString()))
                        {

                            if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                            {
                                sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                                sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                                sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                                sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round(TaxableValue * (Rate / 100), 2)) + InvCessAmt, "TotalAmount");
                                sfdata.View.GetItemProperties().SetValue(rowData, "INTER", "SupplyType");
                            }
                            else
                            {
                                sfdata.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                                sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                                sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                                sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round(TaxableValue * (Rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (Rate / 100) * 0.5, 2)) + InvCessAmt, "TotalAmount");
                                sfdata.View.GetItemProperties().SetValue(rowData, "INTRA", "SupplyType");
                            }
                        }
                        else if (GSTIN?.Substring(0, 2) != POS?.ToString().Substring(0, 2))
                        {
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round(TaxableValue * (Rate / 100), 2)) + InvCessAmt, "TotalAmount");
                            sfdata.View.GetItemProperties().SetValue(rowData, "INTER", "SupplyType");
                        }
                        else
                        {
                            // The intra split from the POS comparison; IGST is written straight to
                            // the row here.
                            rowData.IGSTAmt = 0;
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round(TaxableValue * (Rate / 100) * 0.5, 2)) + (Math.Round(TaxableValue * (Rate / 100) * 0.5, 2)) + InvCessAmt, "TotalAmount");
                            sfdata.View.GetItemProperties().SetValue(rowData, "INTRA", "SupplyType");
                        }
                    }
                }
                // This block runs after the one above, so for Rate, TaxableValue and POS edits its
                // tax split and SupplyType are the ones left on the row. It branches on SupplyType
                // as it stands after the writes above. SEWOP rows keep the split set above.
                if (InvoiceType != "SEWOP" && (sfdata.CurrentColumn.MappingName == "SupplyType" || sfdata.CurrentColumn.MappingName == "Rate" || sfdata.CurrentColumn.MappingName == "TaxableValue" || sfdata.CurrentColumn.MappingName == "POS"))
                {
                    // For a SupplyType edit this honours the value the user chose, since the block
                    // above does not run for that column. For Rate, TaxableValue and POS edits it
                    // repeats the split the block above just stored.
                    if ((rowData.SupplyType ?? "") == "INTER")
                    {
                        sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round((TaxableValue * (Rate / 100)), 2)) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Any SupplyType other than "INTER", including empty, is forced to "INTRA"
                        // before the halves are written.
                        sfdata.View.GetItemProperties().SetValue(rowData, "INTRA", "SupplyType");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, (TaxableValue + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + InvCessAmt), "TotalAmount");

                    }
                }

            }
            catch (Exception g)
            {
                // The error is only logged. Values already written to the row before the failure
                // are not rolled back.
                Logger.Error(g);
            }
        }

        #endregion

        #region Click Action For Ecom B2CA Tab

        private async void btnEcomB2caErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message is a reminder only, because the method does not return after it and
                // the filter below is applied either way.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and existing filters are cleared first. Without ClearFilters, each
                // click would add another "V" predicate to the column.
                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                sfEcomB2cainv.ClearFilters();
                // Leaves only rows whose ctlUploadFlag equals "V" visible.
                sfEcomB2cainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomB2cainv.View.RefreshFilter();
                // The pause is awaited after the refresh, and nothing follows it in this method.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        private async void btnEcomB2caAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                {
                    // Clearing grouping and every filter, including the "V" predicate from the
                    // other button, shows all rows again.
                    sfEcomB2cainv.GroupColumnDescriptions.Clear();
                    sfEcomB2cainv.ClearFilters();
                    sfEcomB2cainv.View.RefreshFilter();
                    await Task.Delay(100);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region Cell edit for Ecom B2CA

        /// <summary>
        /// Runs when a cell edit ends on a DBEcomB2caDetail grid. It follows the same flag,
        /// trade-name and total steps as the URP2BA handler, keyed on STIN and OriginalSTIN. It has
        /// no InvoiceType, and its split is decided in one block: the captured SupplyType when POS
        /// is empty, otherwise the POS prefix.
        /// </summary>
        private void CurrentCellEndEditEcomB2CAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfdata = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                EvviTo.Core.Gstr1.DBEcomB2caDetail rowData = null;
                // The row is taken from the first selected cell or item, as in the URP2BA handler,
                // and an empty selection is logged by the catch below.
                if (sfdata.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    rowData = sfdata.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.DBEcomB2caDetail;
                }
                else
                {
                    rowData = sfdata.SelectedItems[0] as EvviTo.Core.Gstr1.DBEcomB2caDetail;
                }
                if (rowData == null) { return; }
                // A non-"U" flag is cleared and the three tab headers are reset, before the
                // ActionFlag and Checksum rules further down settle the final flag.
                if ((rowData?.ctlUploadFlag ?? "") != "U")
                {
                    rowData.ctlUploadFlag = "";
                    tabEcomB2ca.Foreground = Brushes.Black;
                    TabEcomA.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                }
                var POS = rowData?.POS ?? "";
                var STIN = rowData?.STIN ?? "";
                var OriginalSTIN = rowData?.OriginalSTIN ?? "";
                var SupplyType = rowData?.SupplyType ?? "";
                var ActionFlag = rowData?.ActionFlag ?? "";
                var Rate = rowData?.Rate ?? 0;
                var TaxableValue = rowData?.TaxableValue ?? 0;
                var InvCessAmt = rowData?.InvCessAmt ?? 0;
                EvviTo.Core.MasterContext dbtax = SearchTaxPayerDBContext;
                if (sfdata.CurrentColumn.MappingName == "STIN")
                {
                    // First master entry for this taxpayer whose GSTIN equals STIN. TraderName is
                    // preferred and LegalName is the fallback; with no match, STINTradeName is
                    // unchanged.
                    EvviTo.Core.SharedModel.GSTINMasterList gSTINMaster = dbtax.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == STIN).FirstOrDefault();
                    if (gSTINMaster != null)
                    {
                        if (!string.IsNullOrEmpty(gSTINMaster.TraderName))
                        {
                            rowData.STINTradeName = gSTINMaster?.TraderName ?? "";
                        }
                        else
                        {
                            rowData.STINTradeName = gSTINMaster?.LegalName ?? "";
                        }
                    }
                }
                if (sfdata.CurrentColumn.MappingName == "OriginalSTIN")
                {
                    // Same lookup keyed on OriginalSTIN, filling OriginalSTINTradeName.
                    EvviTo.Core.SharedModel.GSTINMasterList gSTINMaster = dbtax.dbGSTINMasterList.Where(x => x.TPClientId == TaxPayerID && x.GSTIN == OriginalSTIN).FirstOrDefault();
                    if (gSTINMaster != null)
                    {
                        if (!string.IsNullOrEmpty(gSTINMaster.TraderName))
                        {
                            rowData.OriginalSTINTradeName = gSTINMaster?.TraderName ?? "";
                        }
                        else
                        {
                            rowData.OriginalSTINTradeName = gSTINMaster?.LegalName ?? "";
                        }
                    }
                }
                // Same final flag rule as the URP2BA handler: ActionFlag outside empty, "U" and
                // "N" clears the flag, otherwise a checksum sets "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowData.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowData.Checksum))
                    {
                        rowData.ctlUploadFlag = "U";
                    }
                }

                // Hand-entered tax amounts are kept, and only TotalAmount is re-summed from them
                // with TaxableValue and cess.
                if (sfdata.CurrentColumn.MappingName == "IGSTAmt" || sfdata.CurrentColumn.MappingName == "CGSTAmt" || sfdata.CurrentColumn.MappingName == "SGSTAmt" || sfdata.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = rowData?.IGSTAmt ?? 0;
                    double CGSTAmt = rowData?.CGSTAmt ?? 0;
                    double SGSTAmt = rowData?.SGSTAmt ?? 0;
                    sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }

                if (sfdata.CurrentColumn.MappingName == "SupplyType" || sfdata.CurrentColumn.MappingName == "Rate" || sfdata.CurrentColumn.MappingName == "TaxableValue" || sfdata.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the SupplyType captured when editing ended picks the split.
                    // Only "INTER" gives IGST, and anything else, including empty, is rewritten to
                    // "INTRA".
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (SupplyType == "INTER")
                        {
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round((TaxableValue * (Rate / 100)), 2)) + InvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            sfdata.View.GetItemProperties().SetValue(rowData, "INTRA", "SupplyType");
                            sfdata.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SGSTAmt");
                            sfdata.View.GetItemProperties().SetValue(rowData, (TaxableValue + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + InvCessAmt), "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString().Substring(0, 2))
                    {
                        sfdata.View.GetItemProperties().SetValue(rowData, "INTER", "SupplyType");
                        sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "CGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "SGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, TaxableValue + (Math.Round((TaxableValue * (Rate / 100)), 2)) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {

                        // CGST and SGST each get half the rate, rounded separately. TaxableValue
                        // 1000 at Rate 18 gives 90 and 90 and a total of 1180 plus cess.
                        sfdata.View.GetItemProperties().SetValue(rowData, "INTRA", "SupplyType");
                        sfdata.View.GetItemProperties().SetValue(rowData, null, "IGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SGSTAmt");
                        sfdata.View.GetItemProperties().SetValue(rowData, (TaxableValue + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + (Math.Round((TaxableValue * (Rate / 100) * 0.5), 2)) + InvCessAmt), "TotalAmount");

                    }


                }
            }
            catch (Exception g)
            {
                // Only logged; partial writes made before an exception remain on the row.
                Logger.Error(g);
            }
        }

        #endregion

        #region Click Action for ECOM URP2CA

        /// <summary>
        /// Applies the same "V" filter as the B2CA error button, here on the URP2CA grid. The
        /// reminder does not stop it.
        /// </summary>
        private async void btnEcomUrp2caErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2cainv.ClearFilters();
                // ClearFilters just above keeps repeated clicks from stacking duplicate predicates
                // on this column.
                sfEcomUrp2cainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomUrp2cainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        private async void btnEcomUrp2caAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                {
                    // Removes grouping and every filter on the URP2CA grid so all rows show again.
                    sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                    sfEcomUrp2cainv.ClearFilters();
                    sfEcomUrp2cainv.View.RefreshFilter();
                    await Task.Delay(100);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion
    }
}
