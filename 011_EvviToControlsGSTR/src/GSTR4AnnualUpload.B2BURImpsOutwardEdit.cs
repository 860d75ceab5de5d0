/*
 * Recalculates tax and total columns of the unregistered-supplier, import-of-services and
 * outward-supply grids after a cell edit ends. Each of the three handlers takes its row from the
 * first selected cell or item of the grid that raised the event and resets the row's upload flag
 * and the matching tab's colour unless the flag is "U". An edited tax column triggers only a
 * re-sum of the total. An edited rate or value column recomputes the tax columns and the total,
 * and each grid uses its own rule for splitting the tax.
 */
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using static EvviTo.Core.GSTR4Annual;

using EvviTo.Controls.Common;
using B2burInvoices = EvviTo.Core.GSTR4Annual.B2burInvoices;
using ImpsInvoices = EvviTo.Core.GSTR4Annual.ImpsInvoices;
using OutwardSupply = EvviTo.Core.GSTR4Annual.OutwardSupply;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {

        #region "CurrentCellEndedit for B2BUR,IMPS,OWNWARDSUPPLY"
        /// <summary>
        /// Recalculates one purchase-from-unregistered-supplier row after a cell edit. Any
        /// exception, including the ones thrown by indexing and Substring below, is logged and shown
        /// in the progress panel, and a row can be left partly recalculated.
        /// </summary>
        private void CurrentCellEndEditB2BUREvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                // In cell-selection mode the row comes from the first selected cell's RowData;
                // otherwise it is the first selected item. A row of another type yields null and
                // ends the handler.
                B2burInvoices SelectedItem = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? dataGrid.GetSelectedCells()[0].RowData as B2burInvoices : dataGrid.SelectedItems[0] as B2burInvoices;
                if (SelectedItem == null)
                {
                    return;
                }

                // Any flag other than "U", including null, is cleared to an empty string and the
                // tab text goes back to black, so a row marked "U" keeps its flag and leaves the
                // tab colour as it is.
                if (SelectedItem?.ctlUploadFlag != "U")
                {
                    SelectedItem.ctlUploadFlag = "";
                    TabB2BUR.Foreground = Brushes.Black;
                }

                string ReverseCharge = SelectedItem?.ReverseCharge ?? "";
                string tradename = SelectedItem?.TradeName ?? "";
                string PlaceOfSupply = SelectedItem?.PlaceOfSupply ?? "";
                string SupplyType = SelectedItem?.SupplyType;
                string PAN = SelectedItem?.CounterpartyPAN ?? "";
                // Here taxablevalue holds the row's Rate and Rate holds its TaxableValue, and the
                // formulas below use them in that sense: Rate times taxablevalue over 100 is the
                // tax.
                var rate = SelectedItem?.PlaceOfSupply;
                var taxablevalue = SelectedItem?.Rate ?? 0;
                var Rate = SelectedItem?.TaxableValue ?? 0;
                var cess = SelectedItem?.CessAmount ?? 0;
                // Missing amounts count as zero, so a blank tax cell adds nothing to the total.
                var igst = SelectedItem?.IgstAmount ?? 0;
                var cgst = SelectedItem?.CgstAmount ?? 0;
                var sgst = SelectedItem?.SgstAmount ?? 0;

                // Editing a tax cell keeps the entered amounts and only re-sums the total. With
                // TaxableValue 1000, IGST 180 and cess 10 the total becomes 1190.
                if (dataGrid.CurrentColumn.MappingName == "IgstAmount" || dataGrid.CurrentColumn.MappingName == "CgstAmount" || dataGrid.CurrentColumn.MappingName == "SgstAmount" || dataGrid.CurrentColumn.MappingName == "CessAmount")
                {
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + igst + cgst + sgst + cess, "TotalAmount");
                }
                // Changing any of these columns overwrites the tax cells with computed values, so
                // amounts typed in by hand earlier are replaced.
                if (dataGrid.CurrentColumn.MappingName == "SupplyType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CounterpartyPAN" || dataGrid.CurrentColumn.MappingName == "PlaceOfSupply")
                {
                    // Reverse charge "Y" or an empty trade name always takes integrated tax,
                    // whatever the place of supply. With TaxableValue 1000 and Rate 18, IGST is
                    // 180, CGST and SGST are nulled, and the total is 1180 plus cess.
                    if (ReverseCharge == "Y" || tradename == "")
                    {
                        dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100), 2), "IgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "CgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "SgstAmount");

                        dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (taxablevalue / 100), 2) + cess, "TotalAmount");
                    }
                    else
                    {
                        // With no place of supply, the supply type stands in for it: "INTRA"
                        // takes the central/state split, any other value integrated tax.
                        if (string.IsNullOrEmpty(PlaceOfSupply.ToString()))
                        {

                            if (SupplyType != "INTRA")
                            {
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100), 2), "IgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "CgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "SgstAmount");

                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (taxablevalue / 100), 2) + cess, "TotalAmount");
                            }
                            else
                            {

                                // The tax is halved and each half is rounded on its own. With
                                // TaxableValue 1000 and Rate 18, CGST and SGST are 90 each and the
                                // total is 1180 plus cess.
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "IgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2), "CgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2), "SgstAmount");

                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2) + Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2) + cess, "TotalAmount");
                            }
                        }
                        else

                        {
                            // Matching first two characters of GSTIN and place of supply select
                            // the central/state split, and differing ones select integrated tax. A
                            // null GSTIN gives null, which never equals a two-character prefix, so
                            // it takes the integrated branch.
                            if (GSTIN?.Substring(0, 2) != PlaceOfSupply?.ToString()?.Substring(0, 2))
                            {
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100), 2), "IgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "CgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "SgstAmount");

                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (taxablevalue / 100), 2) + cess, "TotalAmount");
                            }
                            else
                            {
                                // This branch sets IgstAmount on the row directly to 0 rather than
                                // null, while the other tax cells go through the grid's item
                                // properties.
                                SelectedItem.IgstAmount = 0;
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2), "CgstAmount");
                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2), "SgstAmount");

                                dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2) + Math.Round((double)Rate * (taxablevalue / 100) * 0.5, 2) + cess, "TotalAmount");
                            }
                        }
                    }

                }

            }

            catch (Exception ex)
            {

                // Unlike the other two handlers, this one also passes the progress panel to the
                // logger.
                Logger.DBError(ex, ProgressPanel);

            }
        }

        /// <summary>
        /// Recalculates an import-of-services row, which carries integrated tax only. Its flag and
        /// tab handling matches the handler above.
        /// </summary>
        private void CurrentCellEndEditIMPSEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                ImpsInvoices SelectedItem = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? dataGrid.GetSelectedCells()[0].RowData as ImpsInvoices : dataGrid.SelectedItems[0] as ImpsInvoices;
                if (SelectedItem == null)
                {
                    return;
                }
                if (SelectedItem?.ctlUploadFlag != "U")
                {
                    SelectedItem.ctlUploadFlag = "";
                    TabIMPS.Foreground = Brushes.Black;
                }

                // As above, taxablevalue holds the row's Rate and Rate holds its TaxableValue.
                var rate = SelectedItem?.PlaceOfSupply;
                var taxablevalue = SelectedItem?.Rate ?? 0;
                var Rate = SelectedItem?.TaxableValue ?? 0;
                var igst = SelectedItem?.IgstAmount ?? 0;
                var cess = SelectedItem?.CessAmount ?? 0;

                // An edited IGST or cess cell re-sums the total from TaxableValue, IGST and cess.
                if (dataGrid.CurrentColumn.MappingName == "CessAmount" || dataGrid.CurrentColumn.MappingName == "IgstAmount")
                {
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + igst + cess, "TotalAmount");
                }
                // Rate or TaxableValue edits recompute IGST and the total. With TaxableValue 500
                // and Rate 12, IGST is 60 and the total is 560 plus cess.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue")
                {
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (taxablevalue / 100), 2), "IgstAmount");

                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (taxablevalue / 100), 2) + cess, "TotalAmount");
                }

            }

            catch (Exception ex)
            {

                // Exceptions here are only logged and are not shown in the progress panel.
                Logger.Error(ex);

            }
        }
        /// <summary>
        /// Recalculates an outward-supply row. This grid always uses the central/state split and
        /// never integrated tax, whatever the place of supply.
        /// </summary>
        private void CurrentCellEndEditOutwardSupplyEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                OutwardSupply SelectedItem = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? dataGrid.GetSelectedCells()[0].RowData as OutwardSupply : dataGrid.SelectedItems[0] as OutwardSupply;
                if (SelectedItem == null)
                {
                    return;
                }
                if (SelectedItem?.ctlUploadFlag != "U")
                {
                    SelectedItem.ctlUploadFlag = "";
                    TabOutwardSupply.Foreground = Brushes.Black;
                }

                // Here rate holds the row's Rate and Rate holds its TaxableValue.
                var rate = SelectedItem?.Rate ?? 0;
                var Rate = SelectedItem?.TaxableValue ?? 0;
                var cess = SelectedItem?.CessAmount ?? 0;
                var igst = SelectedItem?.IgstAmount ?? 0;
                var cgst = SelectedItem?.CgstAmount ?? 0;
                var sgst = SelectedItem?.SgstAmount ?? 0;

                if (dataGrid.CurrentColumn.MappingName == "IgstAmount" || dataGrid.CurrentColumn.MappingName == "CgstAmount" || dataGrid.CurrentColumn.MappingName == "SgstAmount" || dataGrid.CurrentColumn.MappingName == "CessAmount")
                {
                    // A tax-cell edit re-sums all three tax components plus cess onto
                    // TaxableValue.
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + igst + cgst + sgst + cess, "TotalAmount");
                }
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue")
                {
                    // IGST is cleared and the tax is split evenly. With TaxableValue 2000 and rate
                    // 5, CGST and SGST are 50 each and the total is 2100 plus cess.
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, null, "IgstAmount");
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (rate / 100) * 0.5, 2), "CgstAmount");
                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Math.Round((double)Rate * (rate / 100) * 0.5, 2), "SgstAmount");

                    dataGrid.View.GetItemProperties().SetValue(SelectedItem, Rate + Math.Round((double)Rate * (rate / 100) * 0.5, 2) + Math.Round((double)Rate * (rate / 100) * 0.5, 2) + cess, "TotalAmount");
                }
            }

            catch (Exception ex)
            {
                // Exceptions are only logged, so a failure partway through can leave the row
                // partly updated with no message to the user.
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
