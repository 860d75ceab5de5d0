/*
 * Handles events for the e-commerce grids (sfSupEcoSec52, sfEcomB2binv, sfEcomB2cinv,
 * sfEcomUrp2binv) on the GSTR1 upload screen. The button handlers either filter a grid to rows
 * whose ctlUploadFlag is "V" or clear every filter and grouping so all rows show. The two
 * cell-end-edit handlers run after a user edits a B2B or B2C row. Each one resets the row's upload
 * flag and looks up trade names in SearchTaxPayerDBContext for the current TaxPayerID. It then
 * recomputes IGST, CGST, SGST, TotalAmount and SupplyType by comparing the first two characters of
 * GSTIN with the RTIN or POS. All handlers catch their own exceptions and log them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Sec 5(2) Composite Supply
        /// <summary>
        /// Filters the section 5(2) grid to rows flagged "V". It reads blnDataValidationCompleted
        /// only to show a hint, and the filter is still applied after the message box closes.
        /// </summary>
        private async void btnSupEcoSec52ErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and earlier filters are cleared first, so the "V" predicate added next
                // is the only filter and rows show ungrouped.
                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                sfSupEcoSec52.ClearFilters();
                sfSupEcoSec52.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                // Adding a predicate alone does not change the visible rows; RefreshFilter
                // re-applies the column filters to the view.
                sfSupEcoSec52.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // The handler is async void, so an exception left uncaught here would go to the
                // dispatcher; logging it through Logger.DBError with ProgressPanel keeps the
                // screen running.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region Sec 52 Ecommerce
        /// <summary>
        /// Runs after a cell edit in the e-commerce B2B grid. It recomputes the edited row's
        /// dependent fields according to which column (MappingName) was edited.
        /// </summary>
        private void CurrentCellEndEditEcomB2BEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The edited row comes from the first selected cell in cell-selection mode, or the
                // first selected item otherwise. An empty selection makes the [0] index throw, and
                // the catch at the end logs it.
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfData = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                Gstr1.DBEcomB2bDetail SectionData = null;
                if (sfData.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    SectionData = (sfData.GetSelectedCells()[0]).RowData as Gstr1.DBEcomB2bDetail;
                }
                else
                {
                    SectionData = sfData.SelectedItems[0] as Gstr1.DBEcomB2bDetail;
                }
                // `as` gives null when the row is not a DBEcomB2bDetail, and the handler then does
                // nothing.
                if (SectionData == null) return;

                // Any flag other than "U" is cleared to "", and the tab header goes back to black.
                // Because the flag is cleared here, the edited row itself matches the empty-flag
                // filter used in the ActionFlag step below.
                if ((SectionData?.ctlUploadFlag ?? "") != "U")
                {
                    SectionData.ctlUploadFlag = "";
                    tabEcomB2b.Foreground = Brushes.Black;
                }

                // Field values are read once into locals, with null turned into "" or 0. Every
                // later calculation uses these snapshots, so a missing Rate or TaxableValue counts
                // as 0.
                string RTIN = SectionData?.RTIN ?? "", STIN = SectionData?.STIN ?? "",
                    Action = SectionData?.ActionFlag ?? "",
                    InvNo = SectionData?.InvNo ?? "", POS = SectionData?.POS ?? "", InvoiceType = SectionData?.InvoiceType ?? "";
                double Rate = SectionData?.Rate ?? 0, TaxableVal = SectionData?.TaxableValue ?? 0, InvCessAmt = SectionData?.InvCessAmt ?? 0;

                var context = SearchTaxPayerDBContext;

                if (sfData.CurrentColumn.MappingName == "ActionFlag")
                {
                    // A new action flag is copied to every row with the same RTIN, STIN and
                    // invoice number, so all lines of one invoice carry the same action. Rows
                    // whose ctlUploadFlag is neither null nor "", such as "U", are left
                    // untouched.
                    var EcomB2bDetail = new List<Gstr1.DBEcomB2bDetail>();
                    EcomB2bDetail = new List<Gstr1.DBEcomB2bDetail>(DataSource.EcomB2bDetail
                                .Where(x => x.RTIN == RTIN && x.STIN == STIN && x.InvNo == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());

                    for (int i = 0; i < EcomB2bDetail.Count; i++)
                    {
                        EcomB2bDetail[i].ActionFlag = Action;
                    }
                }
                // Any non-empty action other than "U" or "N" clears the upload flag. For example,
                // "D" clears it, while "U", "N" or empty keep whatever the step above left.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    SectionData.ctlUploadFlag = "";
                }

                if (sfData.CurrentColumn.MappingName == "RTIN")
                {
                    // The RTIN match ignores case and surrounding spaces and only searches this
                    // TaxPayerID's GSTIN master. TraderName is used if present, otherwise
                    // LegalName. With no match, the existing RTINTradeName stays.
                    var gstin = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == RTIN.ToUpper().Trim());
                    if (gstin != null)
                    {
                        if (!String.IsNullOrEmpty(gstin.TraderName))
                            SectionData.RTINTradeName = gstin?.TraderName ?? "";
                        else
                            SectionData.RTINTradeName = gstin?.LegalName ?? "";
                    }
                }
                if (sfData.CurrentColumn.MappingName == "STIN")
                {
                    // Same lookup as for RTIN, applied to STIN and written to STINTradeName.
                    var gstin = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.ToUpper().Trim() == STIN.ToUpper().Trim());
                    if (gstin != null)
                    {
                        if (!String.IsNullOrEmpty(gstin.TraderName))
                            SectionData.STINTradeName = gstin?.TraderName ?? "";
                        else
                            SectionData.STINTradeName = gstin?.LegalName ?? "";
                    }
                }
                // Editing a tax or cess amount only recomputes TotalAmount as the sum of the
                // stored values. For example, 1000 + 0 + 90 + 90 + 10 cess gives 1190. The value
                // is written through the view's property accessor, which is how every grid update
                // in this handler is made.
                if (sfData.CurrentColumn.MappingName == "IGSTAmt" || sfData.CurrentColumn.MappingName == "CGSTAmt" ||
                    sfData.CurrentColumn.MappingName == "SGSTAmt" || sfData.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = SectionData?.IGSTAmt ?? 0, CGSTAmt = SectionData?.CGSTAmt ?? 0,
                       SGSTAmt = SectionData?.SGSTAmt ?? 0;
                    double TotalAmount = TaxableVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt;
                    sfData.View.GetItemProperties().SetValue(SectionData, TotalAmount, "TotalAmount");
                }
                // When a column that decides the tax split changes, IGST, CGST, SGST, TotalAmount
                // and SupplyType are derived again from Rate and TaxableValue. These columns never
                // overlap the amount columns above, so at most one of the two blocks runs per
                // edit.
                if (sfData.CurrentColumn.MappingName == "InvoiceType" || sfData.CurrentColumn.MappingName == "Rate" ||
                    sfData.CurrentColumn.MappingName == "TaxableValue" || sfData.CurrentColumn.MappingName == "RTIN"
                    || sfData.CurrentColumn.MappingName == "POS")
                {
                    // SEWP and SEWOP are always INTER, with CGST and SGST nulled. SEWP gets IGST =
                    // round(taxable × rate / 100, 2); for example, 1000 at 18% gives 180 and a
                    // total of 1180 plus cess. SEWOP gets a null IGST and a total of taxable plus
                    // cess.
                    if (InvoiceType == "SEWP" || InvoiceType == "SEWOP")
                    {
                        if (InvoiceType == "SEWOP")
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "IGSTAmt");
                        }
                        else
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round((TaxableVal * (Rate / 100)), 2), "IGSTAmt");
                        }

                        sfData.View.GetItemProperties().SetValue(SectionData, null, "CGSTAmt");
                        sfData.View.GetItemProperties().SetValue(SectionData, null, "SGSTAmt");
                        sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + (InvoiceType == "SEWOP" ? 0 : Math.Round(TaxableVal * (Rate / 100), 2)) + InvCessAmt), "TotalAmount");
                        sfData.View.GetItemProperties().SetValue(SectionData, "INTER", "SupplyType");
                    }
                    else if (InvoiceType == "DE")
                    {
                        // For DE invoices, the first two characters of the taxpayer's GSTIN are
                        // compared with those of RTIN. An RTIN shorter than two characters gives
                        // null here, which never equals a string, so it takes the INTER branch.
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            // Inter-state: the full rate goes to IGST, and CGST and SGST are
                            // nulled. For example, 1000 at 12% gives an IGST of 120 and a total of
                            // 1120 plus cess.
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round((TaxableVal * (Rate / 100)), 2), "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + (Math.Round(TaxableVal * (Rate / 100), 2)) + InvCessAmt), "TotalAmount");
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTER", "SupplyType");
                        }
                        else
                        {
                            // Intra-state: the rate is split in half between CGST and SGST. For
                            // example, 1000 at 18% gives 90 each and a total of 1180 plus cess.
                            // Each half is rounded on its own, so their sum can differ by a cent
                            // from the rounded full tax.
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTRA", "SupplyType");
                        }
                    }
                    else if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (GSTIN.Substring(0, 2) != (RTIN.Length >= 2 ? RTIN.Substring(0, 2) : null))
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round((TaxableVal * (Rate / 100)), 2), "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + (Math.Round(TaxableVal * (Rate / 100), 2)) + InvCessAmt), "TotalAmount");
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTER", "SupplyType");
                        }
                        else
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTRA", "SupplyType");
                        }
                    }
                    else
                    {
                        // With a POS, its first two characters are compared with the taxpayer's
                        // GSTIN. A POS shorter than two characters makes Substring throw, which is
                        // logged, and any values set before that point stay.
                        if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round((TaxableVal * (Rate / 100)), 2), "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + (Math.Round(TaxableVal * (Rate / 100), 2)) + InvCessAmt), "TotalAmount");
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTER", "SupplyType");
                        }
                        else
                        {
                            // In this intra-state case IGST becomes 0, not null as in the other
                            // INTRA branches, and it is set on the row directly instead of through
                            // the view accessor.
                            SectionData.IGSTAmt = 0;
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTRA", "SupplyType");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failure part-way through leaves
                // the fields already set in place.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same as the section 5(2) error button, but for the B2B grid: it shows a hint when
        /// validation has not run, then shows only rows flagged "V".
        /// </summary>
        private async void btnEcomB2bErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfEcomB2binv.GroupColumnDescriptions.Clear();
                sfEcomB2binv.ClearFilters();
                sfEcomB2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomB2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and every filter on the B2B grid, adds no predicate, and refreshes so
        /// all rows show again.
        /// </summary>
        private async  void btnEcomB2bAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomB2binv.GroupColumnDescriptions.Clear();
                sfEcomB2binv.ClearFilters();
                sfEcomB2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows only B2C grid rows flagged "V". The validation hint does not stop the filter from
        /// being applied.
        /// </summary>
        private async void btnEcomB2cErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                sfEcomB2cinv.ClearFilters();
                sfEcomB2cinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomB2cinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Removes grouping and filters from the B2C grid so all rows are visible.
        /// </summary>
        private async void btnEcomB2cAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                sfEcomB2cinv.ClearFilters();
                sfEcomB2cinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs after a cell edit in the e-commerce B2C grid. It mirrors the B2B handler but has no
        /// invoice-type or RTIN logic, and SupplyType takes part in the tax split.
        /// </summary>
        private void CurrentCellEndEditEcomB2CEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The row is chosen as in the B2B handler. An empty selection throws at [0], which
                // the catch logs.
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfData = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                Gstr1.DBEcomB2cDetail SectionData = null;

                if (sfData.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    SectionData = (sfData.GetSelectedCells()[0]).RowData as Gstr1.DBEcomB2cDetail;
                }
                else
                {
                    SectionData = sfData.SelectedItems[0] as Gstr1.DBEcomB2cDetail;
                }

                if (SectionData == null)
                    return;

                // A null flag also differs from "U", so it is set to "". Three tab headers are
                // reset to black here, not one.
                if (SectionData?.ctlUploadFlag != "U")
                {
                    SectionData.ctlUploadFlag = "";
                    tabEcomB2c.Foreground = Brushes.Black;
                    TabEcom.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                }

                // Ety holds the row's current SupplyType. It only decides INTER or INTRA when POS
                // is empty.
                string POS = SectionData?.POS ?? "", STIN = SectionData?.STIN ?? "", Ety = SectionData?.SupplyType ?? "", Action = SectionData?.ActionFlag ?? "";
                double Rate = SectionData?.Rate ?? 0, TaxableVal = SectionData?.TaxableValue ?? 0, InvCessAmt = SectionData?.InvCessAmt ?? 0;



                var context = SearchTaxPayerDBContext;
                if (sfData.CurrentColumn.MappingName == "STIN")
                {
                    // Unlike the B2B lookup, STIN must match GSTIN exactly, with no trimming or
                    // case folding.
                    var gstin = context.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == STIN);
                    if (gstin != null)
                    {
                        if (!String.IsNullOrEmpty(gstin.TraderName))
                            SectionData.STINTradeName = gstin?.TraderName ?? "";
                        else
                            SectionData.STINTradeName = gstin?.LegalName ?? "";
                    }
                }
                // A non-empty action other than "U" or "N" clears the flag. Otherwise a row with a
                // non-empty Checksum is set back to "U", undoing the clear above. For example, an
                // empty Action with a checksum present leaves the flag as "U".
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    SectionData.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(SectionData.Checksum))
                {
                    SectionData.ctlUploadFlag = "U";
                }

                // Editing a tax or cess amount recomputes only TotalAmount as the plain sum of
                // taxable value, the three taxes and cess.
                if (sfData.CurrentColumn.MappingName == "IGSTAmt" || sfData.CurrentColumn.MappingName == "CGSTAmt" ||
                    sfData.CurrentColumn.MappingName == "SGSTAmt" || sfData.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = SectionData?.IGSTAmt ?? 0, CGSTAmt = SectionData?.CGSTAmt ?? 0, SGSTAmt = SectionData?.SGSTAmt ?? 0;
                    double TotalAmount = TaxableVal + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt;
                    sfData.View.GetItemProperties().SetValue(SectionData, TotalAmount, "TotalAmount");
                }
                // These columns trigger a full recalculation of the tax split, so editing
                // SupplyType by hand only holds when POS is empty.
                if (sfData.CurrentColumn.MappingName == "SupplyType" || sfData.CurrentColumn.MappingName == "Rate" ||
                    sfData.CurrentColumn.MappingName == "TaxableValue" || sfData.CurrentColumn.MappingName == "POS")
                {
                    // Without a POS, the user's SupplyType decides. "INTER" puts the full rate in
                    // IGST, and any other value, including empty, is rewritten to "INTRA" with the
                    // rate halved between CGST and SGST.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (Ety == "INTER")
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round((TaxableVal * (Rate / 100)), 2), "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + (Math.Round(TaxableVal * (Rate / 100), 2)) + InvCessAmt), "TotalAmount");
                        }
                        else
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTRA", "SupplyType");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                        }
                    }
                    else
                    {
                        // With a POS, SupplyType is derived from the GSTIN and POS prefixes and
                        // overwrites the user's value. For example, matching first two characters
                        // give INTRA, and different ones give INTER.
                        if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTER", "SupplyType");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round((TaxableVal * (Rate / 100)), 2), "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + (Math.Round(TaxableVal * (Rate / 100), 2)) + InvCessAmt), "TotalAmount");
                        }
                        else
                        {
                            sfData.View.GetItemProperties().SetValue(SectionData, "INTRA", "SupplyType");
                            sfData.View.GetItemProperties().SetValue(SectionData, null, "IGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "CGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, Math.Round(TaxableVal * (Rate / 100) * 0.5, 2), "SGSTAmt");
                            sfData.View.GetItemProperties().SetValue(SectionData, (TaxableVal + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + Math.Round(TaxableVal * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so values already written during this edit are kept.
                Logger.Error(ex);
            }
        }
        #endregion

        #region Amendment

        #region Amd of Ecom B2B Inv of Ur&B2CS&B2CA&EXEMP & NIlRate
        /// <summary>
        /// Amendment grid: shows a hint when validation has not run, then filters to rows whose
        /// ctlUploadFlag is "V".
        /// </summary>
        private async void btnEcomUrp2bErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                sfEcomUrp2binv.ClearFilters();
                sfEcomUrp2binv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate { FilterType = Syncfusion.Data.FilterType.Equals, FilterValue = "V" });
                sfEcomUrp2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on the amendment grid so every row shows again.
        /// </summary>
        private async void btnEcomUrp2bAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                sfEcomUrp2binv.ClearFilters();
                sfEcomUrp2binv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #endregion
    }
}
