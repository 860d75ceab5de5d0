/*
 * Drives the editable grids for the GSTR1A e-commerce sections: supplier section 5.2, ECom B2B,
 * ECom B2C and URP2B. Each Error button clears grouping and filters and then shows only rows whose
 * ctlUploadFlag is "V"; each All button clears grouping and filters so every row shows again. The
 * two cell end-edit handlers work on the row just edited: they reset its ctlUploadFlag, fill trade
 * names from the taxpayer's GSTIN master list, and recompute IGST or an even CGST/SGST split,
 * SupplyType and TotalAmount by comparing the first two characters of the class's GSTIN with the
 * row's RTIN or POS. They read shared class state: GSTIN, TaxPayerID, SearchTaxPayerDBContext,
 * DataSource and blnDataValidationCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
#region Using EvviTo
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using static EvviTo.Core.SharedModel;
using System.Windows.Media;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Upload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Upload GSTR1A-Sec 5.2 or ECom Section Event
        /// <summary>
        /// Used to view all missing validation errors
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnSupEcoSec52ErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message only informs the user; nothing returns here, so the filter below is
                // applied whether or not validation has run.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping is removed first so the filtered rows show as one flat list, and
                // ClearFilters drops any earlier predicates; without it the Add below would stack
                // this predicate on top of filters the user had already set.
                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                sfSupEcoSec52.ClearFilters();
                // Only rows whose ctlUploadFlag equals "V" stay visible once the filter is
                // refreshed.
                sfSupEcoSec52.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                // The predicate takes effect only when the view's filter is refreshed.
                sfSupEcoSec52.View.RefreshFilter();
                // Yields for 100 ms before the handler ends; errors from the grid calls above are
                // logged through Logger.DBError with the ProgressPanel.
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region Upload GSTR1A-Ecom B2B Section Event
        /// <summary> 
        /// Used to Cur EndEdit Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentCellEndEditEcomB2BEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // If the sender is not an SfDataGrid, dataGrid is null and the next access throws,
                // which the catch at the end logs.
                var dataGrid = sender as SfDataGrid;

                DBEcomB2bDetail Record = null;

                // The edited row is taken from the first selected cell or the first selected item,
                // depending on the grid's selection unit; with nothing selected, the index throws
                // and the catch logs it.
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //SelectedCells Control
                    Record = dataGrid.GetSelectedCells()[0].RowData as DBEcomB2bDetail;
                }
                else
                {
                    //SelectedItems Control
                    Record = dataGrid.SelectedItems[0] as DBEcomB2bDetail;
                }

                // A row of any other type leaves the handler without changes.
                if (Record == null)
                    return;

                // Any edit clears the row's flag and turns the B2B tab text black, except on rows
                // flagged "U", which keep their flag here.
                if ((Record?.ctlUploadFlag ?? "") != "U")
                {
                    Record.ctlUploadFlag = "";
                    tabEcomB2b.Foreground = Brushes.Black;
                }
                // Field values are read once, before any SetValue below, so every sum uses the
                // values as they stood when the edit ended; nulls become "" or 0.
                var RTIN = Record?.RTIN ?? "";
                var STIN = Record?.STIN ?? "";
                var ActionFlag = Record?.ActionFlag ?? "";
                var InvNo = Record?.InvNo ?? "";
                var POS = Record?.POS ?? "";
                var InvoiceType = Record?.InvoiceType ?? "";
                double Rate = Record?.Rate ?? 0;
                double TaxableValue = Record?.TaxableValue ?? 0;
                double InvCessAmt = Record?.InvCessAmt ?? 0;

                // A changed ActionFlag is copied to every row of the same invoice, matched on
                // RTIN, STIN and InvNo. Only rows whose ctlUploadFlag is null or "" are changed, so
                // rows flagged "U" keep their own flag.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {

                    List<DBEcomB2bDetail> dt = new List<DBEcomB2bDetail>();
                    // ToList makes a new list but holds the same row objects, so setting
                    // ActionFlag below changes the rows in DataSource.EcomB2bDetail. The match is
                    // exact and case-sensitive, unlike the trimmed, upper-cased GSTIN lookups
                    // below. The edited row is included unless it is flagged "U".
                    dt = new List<DBEcomB2bDetail>(DataSource.EcomB2bDetail.Where(x => x.RTIN == RTIN && x.STIN == STIN && x.InvNo == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < dt.Count; i++)
                    {
                        dt[i].ActionFlag = ActionFlag;
                    }
                }
                // Any ActionFlag other than empty, "U" or "N" clears the flag, even on a row
                // flagged "U" that kept its flag at the check above.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    Record.ctlUploadFlag = "";
                }

                var SearchTPDBContext = this.SearchTaxPayerDBContext;

                if (dataGrid.CurrentColumn.MappingName == "RTIN")
                {
                    // The lookup is limited to the current TaxPayerID and ignores case and
                    // surrounding spaces on both GSTINs; the first match wins.
                    var Person = SearchTPDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == RTIN.ToUpper().Trim());
                    if (Person != null)
                    {
                        // TraderName is used when it has text, otherwise LegalName; when no master
                        // entry matches, RTINTradeName keeps its old value.
                        if (!string.IsNullOrEmpty(Person.TraderName))
                        {
                            Record.RTINTradeName = Person?.TraderName ?? "";
                        }
                        else
                        {
                            Record.RTINTradeName = Person?.LegalName ?? "";
                        }
                    }
                }

                if (dataGrid.CurrentColumn.MappingName == "STIN")
                {
                    // Same lookup as for RTIN, writing STINTradeName instead.
                    var Person = SearchTPDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == STIN.ToUpper().Trim());
                    if (Person != null)
                    {
                        if (!string.IsNullOrEmpty(Person.TraderName))
                        {
                            Record.STINTradeName = Person?.TraderName ?? "";
                        }
                        else
                        {
                            Record.STINTradeName = Person?.LegalName ?? "";
                        }
                    }
                }

                // When a tax amount is typed in by hand, the total is rebuilt from the row's
                // current amounts, with null counting as 0. Example: 1000 taxable, IGST null, CGST
                // 90, SGST 90, cess 10 gives 1190.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Record?.IGSTAmt ?? 0;
                    double CGSTAmt = Record?.CGSTAmt ?? 0;
                    double SGSTAmt = Record?.SGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }

                // Editing any of these five columns recomputes the taxes, SupplyType and
                // TotalAmount from Rate and TaxableValue, overwriting amounts typed in by hand.
                if (dataGrid.CurrentColumn.MappingName == "InvoiceType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "RTIN" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // SEWP and SEWOP rows are always inter-state, whatever the GSTIN. SEWOP
                    // carries no IGST, and TotalAmount leaves the tax out.
                    if (InvoiceType == "SEWP" || InvoiceType == "SEWOP")
                    {
                        if (InvoiceType == "SEWOP")
                        {
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "IGSTAmt");
                        }
                        else
                        {
                            // Example: TaxableValue 1000 at Rate 18 gives IGST 1000 × 0.18 =
                            // 180.00, rounded to two places.
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        }
                        dataGrid.View.GetItemProperties().SetValue(Record, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(Record, null, "SGSTAmt");
                        // For SEWP, 1000 at 18 with cess 10 gives 1000 + 180 + 10 = 1190; for
                        // SEWOP the same row gives 1010.
                        dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + (InvoiceType == "SEWOP" ? 0 : Math.Round(TaxableValue * (Rate / 100), 2)) + InvCessAmt, "TotalAmount");
                        dataGrid.View.GetItemProperties().SetValue(Record, "INTER", "SupplyType");
                    }
                    else
                    {
                        // For "DE" the state is taken only from RTIN's first two characters,
                        // compared with the taxpayer's GSTIN; POS is not consulted. An RTIN
                        // shorter than two characters makes Substring throw, and the catch logs it
                        // before any tax field changes.
                        if (InvoiceType == "DE")
                        {
                            if (GSTIN.Substring(0, 2) != RTIN?.ToString()?.Substring(0, 2))
                            {
                                // Differing state codes give full IGST and clear CGST and SGST.
                                dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                                dataGrid.View.GetItemProperties().SetValue(Record, null, "CGSTAmt");
                                dataGrid.View.GetItemProperties().SetValue(Record, null, "SGSTAmt");
                                dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                                dataGrid.View.GetItemProperties().SetValue(Record, "INTER", "SupplyType");
                            }
                            else
                            {
                                dataGrid.View.GetItemProperties().SetValue(Record, null, "IGSTAmt");
                                // Matching state codes split the tax in two, each half rounded on
                                // its own. Example: 1000 at 18 gives CGST 90.00 and SGST 90.00, so
                                // TotalAmount is 1180 plus cess.
                                dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                                dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                                dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                                dataGrid.View.GetItemProperties().SetValue(Record, "INTRA", "SupplyType");
                            }
                        }
                        else
                        {
                            // Other invoice types fall back to RTIN only when POS is empty; when
                            // POS has text, POS decides instead.
                            if (string.IsNullOrEmpty(POS.ToString()))
                            {
                                if (GSTIN.Substring(0, 2) != RTIN?.ToString()?.Substring(0, 2))
                                {
                                    dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, null, "CGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, null, "SGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                                    dataGrid.View.GetItemProperties().SetValue(Record, "INTER", "SupplyType");
                                }
                                else
                                {
                                    dataGrid.View.GetItemProperties().SetValue(Record, null, "IGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                                    dataGrid.View.GetItemProperties().SetValue(Record, "INTRA", "SupplyType");
                                }
                            }
                            else
                            {
                                // POS's first two characters are compared with the taxpayer's
                                // GSTIN. A POS shorter than two characters throws, and the catch
                                // logs it.
                                if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                                {
                                    dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, null, "CGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, null, "SGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                                    dataGrid.View.GetItemProperties().SetValue(Record, "INTER", "SupplyType");
                                }
                                else
                                {
                                    // In this branch IGSTAmt is set to 0 directly on the row
                                    // rather than set to null through the view, as the other
                                    // intra-state branches do.
                                    Record.IGSTAmt = 0;
                                    dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                                    dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                                    dataGrid.View.GetItemProperties().SetValue(Record, "INTRA", "SupplyType");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // End-edit errors are logged through Logger.Error without the ProgressPanel,
                // unlike the button handlers.
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Used to view all missing validation errors
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnEcomB2bErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As with the section 5.2 button, the warning does not stop the filter from being
                // applied.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and earlier filters are cleared first so only the "V" predicate added
                // below narrows the B2B grid.
                sfEcomB2binv.GroupColumnDescriptions.Clear();
                sfEcomB2binv.ClearFilters();
                // Only rows whose ctlUploadFlag equals "V" remain visible after the refresh.
                sfEcomB2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomB2binv.View.RefreshFilter();
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Used to view all validation remarks
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnEcomB2bAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removing grouping and every filter predicate, then refreshing, brings back every
                // B2B row, including the ones hidden by the Error button.
                sfEcomB2binv.GroupColumnDescriptions.Clear();
                sfEcomB2binv.ClearFilters();
                sfEcomB2binv.View.RefreshFilter();
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion

        #region Upload GSTR1A-Ecom B2C Section Event
        /// <summary>
        /// Used to view all missing validation errors
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnEcomB2cErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    // As with the other error buttons, the filter below runs even when validation
                    // has not completed.
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and previous filters are cleared so the B2C grid is narrowed by the "V"
                // predicate alone.
                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                sfEcomB2cinv.ClearFilters();
                sfEcomB2cinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomB2cinv.View.RefreshFilter();
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Used to view all validation remarks
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnEcomB2cAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing grouping and all filters shows every B2C row again.
                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                sfEcomB2cinv.ClearFilters();
                sfEcomB2cinv.View.RefreshFilter();
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary> 
        /// Used to Cur EndEdit Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentCellEndEditEcomB2CEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Same row lookup as the B2B handler: a wrong sender or an empty selection throws
                // and is logged by the catch.
                var dataGrid = sender as SfDataGrid;

                DBEcomB2cDetail Record = null;

                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    //SelectedCells Control
                    Record = dataGrid.GetSelectedCells()[0].RowData as DBEcomB2cDetail;
                }
                else
                {
                    //SelectedItems Control
                    Record = dataGrid.SelectedItems[0] as DBEcomB2cDetail;
                }

                if (Record == null)
                    return;

                // Besides the B2C tab, the two parent E-commerce tabs also return to black text
                // when the row's flag is cleared.
                if ((Record?.ctlUploadFlag ?? "") != "U")
                {
                    Record.ctlUploadFlag = "";
                    tabEcomB2c.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                }

                // Values are read once before any SetValue, so the sums below use the row as it
                // was when the edit ended.
                var POS = Record?.POS ?? "";
                var STIN = Record?.STIN ?? "";
                var SupplyType = Record?.SupplyType ?? "";
                var ActionFlag = Record?.ActionFlag ?? "";

                double Rate = Record?.Rate ?? 0;
                double TaxableValue = Record?.TaxableValue ?? 0;
                double InvCessAmt = Record?.InvCessAmt ?? 0;


                var SearchTPDBContext = this.SearchTaxPayerDBContext;



                // Unlike the B2B handler, this lookup compares STIN with the master GSTIN exactly,
                // without trimming or ignoring case.
                if (dataGrid.CurrentColumn.MappingName == "STIN")
                {
                    var Person = SearchTPDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == STIN);
                    if (Person != null)
                    {
                        if (!string.IsNullOrEmpty(Person.TraderName))
                        {
                            Record.STINTradeName = Person?.TraderName ?? "";
                        }
                        else
                        {
                            Record.STINTradeName = Person?.LegalName ?? "";
                        }
                    }
                }

                // Any ActionFlag other than empty, "U" or "N" clears the flag. Otherwise a row
                // with a non-empty Checksum is set back to "U", undoing the clearing done above,
                // so such rows keep their "U" flag after an edit.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    Record.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(Record.Checksum))
                {
                    Record.ctlUploadFlag = "U";
                }

                // Hand-typed tax amounts rebuild TotalAmount from the row's current values, with
                // null counting as 0, in the same way as the B2B handler.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" ||
                    dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = Record?.IGSTAmt ?? 0;
                    double CGSTAmt = Record?.CGSTAmt ?? 0;
                    double SGSTAmt = Record?.SGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(Record, (TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }

                // Editing any of these four columns recomputes taxes and TotalAmount from Rate and
                // TaxableValue.
                if (dataGrid.CurrentColumn.MappingName == "SupplyType" || dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // With no POS, the row's own SupplyType decides: "INTER" is kept and gets full
                    // IGST; any other value, empty included, is rewritten to "INTRA" and the tax
                    // is split.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (SupplyType == "INTER")
                        {
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "SGSTAmt");
                            // The inter-state total here is TaxableValue plus IGST plus cess, as
                            // in the intra-state branch.
                            dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(Record, "INTRA", "SupplyType");
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "IGSTAmt");
                            // Example: 1000 at 18 gives CGST 90.00 and SGST 90.00 and TotalAmount
                            // 1180 plus cess.
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                        }
                    }
                    else
                    {
                        // When POS has text, its first two characters decide, and SupplyType is
                        // overwritten to match, so a hand-edited SupplyType does not survive an
                        // edit of these columns. A POS shorter than two characters throws and is
                        // logged.
                        if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                        {
                            dataGrid.View.GetItemProperties().SetValue(Record, "INTER", "SupplyType");
                            // Example: 1000 at 18 gives IGST 180.00 and TotalAmount 1180 plus
                            // cess.
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(Record, "INTRA", "SupplyType");
                            dataGrid.View.GetItemProperties().SetValue(Record, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(Record, TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt, "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without touching the ProgressPanel; any SetValue calls made
                // before the failure stay on the row.
                Logger.Error(ex);
            }
        }


        #endregion

        #region Upload GSTR1A-Ecom UPR2B Section Event
        /// <summary>
        /// Used to view all missing validation errors
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnEcomUrp2bErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The warning is informational only; the URP2B filter below is applied either way.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and earlier filters are cleared so only the "V" predicate added next
                // narrows the URP2B grid.
                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                sfEcomUrp2binv.ClearFilters();
                // Only rows whose ctlUploadFlag equals "V" remain visible once the filter is
                // refreshed.
                sfEcomUrp2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate() { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomUrp2binv.View.RefreshFilter();
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Used to view all validation remarks
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private async void btnEcomUrp2bAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing grouping and all filters, then refreshing, shows every URP2B row again.
                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                sfEcomUrp2binv.ClearFilters();
                sfEcomUrp2binv.View.RefreshFilter();
                await Task.Delay(100);
                return;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion        
    }
}
