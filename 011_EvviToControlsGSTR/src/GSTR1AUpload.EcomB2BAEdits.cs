/*
 * Recalculates an edited row in the e-commerce B2B amendment grid and provides two filter buttons
 * for the unregistered-person amendment grid. When a cell edit ends, the handler finds the edited
 * row and clears its upload flag unless the flag is "U". It then fills the trade names from the
 * taxpayer's GSTIN master list and copies the action flag to matching rows. Next it sets the
 * upload flag again and recomputes the total and the integrated versus central/state tax split,
 * writing the results through the grid view. The button handlers either show only rows whose
 * upload flag is "V" or clear every grouping and filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using EvviTo.API;
using Syncfusion.Windows.Tools.Controls;
using GenerateUDIN;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region EcomB2BA Cell Edit
        /// <summary>
        /// Runs when a cell edit is committed in the EcomB2BA grid. All values it reads come from
        /// the row after the edit, and every branch only assigns fields of that row or of rows that
        /// share its invoice key.
        /// </summary>
        private void CurrentCellEndEditEcomB2BAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var EcomB2baGrid = sender as SfDataGrid;
                Gstr1.DBEcomB2baDetail records = null;
                // In cell selection mode the row comes from the first selected cell's row data. In
                // row mode it is the first selected item, so only one row is ever recalculated per
                // edit.
                if (EcomB2baGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    {
                        records = EcomB2baGrid.GetSelectedCells()[0].RowData as Gstr1.DBEcomB2baDetail;
                    }
                }
                else
                {
                    {
                        records = EcomB2baGrid.SelectedItems[0] as Gstr1.DBEcomB2baDetail;
                    }
                }
                // If the row is not a DBEcomB2baDetail, nothing is changed.
                if (records is null) return;
                // A null flag counts as "". Any row not already marked "U" has its flag cleared
                // and the three tab headers painted black. A "U" row keeps its flag until the
                // action flag check below.
                if ((records?.ctlUploadFlag ?? "") != "U")
                {
                    records.ctlUploadFlag = "";
                    tabEcomB2ba.Foreground = Brushes.Black;
                    TabEcomA.Foreground = Brushes.Black;
                    TabEcomOrEcomA.Foreground = Brushes.Black;
                }
                // Nulls become "" here, so the comparisons below never see null from these locals.
                // POS is the one exception, since it is later read from the row again through
                // ToString.
                var STIN = records?.STIN ?? "";
                var RTIN = records?.RTIN ?? "";
                var ActionFlag = records?.ActionFlag ?? "";
                var InvNo = records?.InvNo ?? "";
                var POS = records?.POS ?? "";
                var invoiceType = records?.InvoiceType ?? "";
                var _db = this.SearchTaxPayerDBContext;
                // The master list is searched by the current taxpayer ID and the new STIN.
                // TraderName wins when it is non-empty, otherwise LegalName is used. If no entry
                // matches, the old STIN trade name stays unchanged.
                if (EcomB2baGrid.CurrentColumn.MappingName == "STIN")
                {
                    var reportingRecord = _db.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN == STIN).FirstOrDefault();
                    if (reportingRecord != null)
                    {
                        if (!string.IsNullOrEmpty(reportingRecord.TraderName))
                        {
                            records.STINTradeName = reportingRecord?.TraderName ?? "";
                        }
                        else
                        {
                            records.STINTradeName = reportingRecord?.LegalName ?? "";
                        }
                    }
                }
                // Same lookup as for STIN, but keyed on the new RTIN and filling RTINTradeName.
                if (EcomB2baGrid.CurrentColumn.MappingName == "RTIN")
                {
                    var reportingRecord = _db.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN == RTIN).FirstOrDefault();
                    if (reportingRecord != null)
                    {
                        if (!string.IsNullOrEmpty(reportingRecord.TraderName))
                        {
                            records.RTINTradeName = reportingRecord?.TraderName ?? "";
                        }
                        else
                        {
                            records.RTINTradeName = reportingRecord?.LegalName ?? "";
                        }
                    }
                }
                if (EcomB2baGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var itemrecord = new List<Gstr1.DBEcomB2baDetail>();
                    // Copies the new action flag to every row with the same STIN, RTIN and invoice
                    // number whose upload flag is null or "", which includes rows reset by an
                    // edit. Rows marked "U" are skipped.
                    itemrecord = DataSource.EcomB2baDetail.Where(x => x.STIN == STIN && x.RTIN == RTIN && x.InvNo == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList().ToList();
                    // The edited row is in this list whenever its flag was cleared above, so it
                    // receives the same value it already holds.
                    for (int i = 0; i < itemrecord.Count; i++)
                    {
                        itemrecord[i].ActionFlag = ActionFlag;
                    }
                }
                // Runs after every edit, not only action flag edits. Any non-empty action other
                // than "U" or "N" clears the upload flag, even on a row that was "U". Otherwise a
                // row with a checksum is set to "U". A row with neither keeps the flag set above.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    records.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(records.Checksum))
                {
                    records.ctlUploadFlag = "U";
                }
                // A null rate, taxable value or cess is treated as 0, so a missing rate gives zero
                // tax and the total equals the taxable value plus cess.
                var _TaxRate = records?.Rate ?? 0;
                var _InvTaxableamt = records?.TaxableValue ?? 0;
                var _InvCessAmt = records?.InvCessAmt ?? 0;
                // Editing any tax amount or the cess only recomputes the total from the values now
                // in the row, without touching the split. Example: taxable 1000, IGST 180, cess 10
                // gives 1190.
                if (
                    EcomB2baGrid.CurrentColumn.MappingName == "IGSTAmt" || EcomB2baGrid.CurrentColumn.MappingName == "CGSTAmt" || EcomB2baGrid.CurrentColumn.MappingName == "SGSTAmt" || EcomB2baGrid.CurrentColumn.MappingName == "InvCessAmt"
                    )
                {
                    var _Igst = records?.IGSTAmt ?? 0;
                    var _Cgst = records?.CGSTAmt ?? 0;
                    var _Sgst = records?.SGSTAmt ?? 0;
                    // Each value is written through the grid view's property accessor by mapping
                    // name, so the target property must exist on DBEcomB2baDetail under exactly
                    // this name.
                    EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + _Igst + _Cgst + _Sgst + _InvCessAmt, "TotalAmount");
                }
                // Edits to any field that can change the tax base, rate or state comparison
                // recompute the full split, total and supply type.
                if (
                    EcomB2baGrid.CurrentColumn.MappingName == "InvoiceType" ||
                    EcomB2baGrid.CurrentColumn.MappingName == "Rate" || EcomB2baGrid.CurrentColumn.MappingName == "TaxableValue" ||
                    EcomB2baGrid.CurrentColumn.MappingName == "STIN" || EcomB2baGrid.CurrentColumn.MappingName == "RTIN" ||
                    EcomB2baGrid.CurrentColumn.MappingName == "POS")
                {
                    // These invoice types always take integrated tax, whatever the state codes
                    // are. Example: 1000 at rate 18 gives IGST 180.00, CGST and SGST null, and a
                    // total of 1180 plus cess.
                    if (invoiceType == "SEWP" || invoiceType == "SEWOP")
                    {
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round(_InvTaxableamt * (_TaxRate / 100), 2), "IGSTAmt");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "CGSTAmt");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "SGSTAmt");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round(_InvTaxableamt * (_TaxRate / 100), 2) + _InvCessAmt, "TotalAmount");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTER", "SupplyType");

                    }
                    else if (invoiceType == "DE")
                    {
                        // For DE, integrated tax applies only when the first two characters of
                        // STIN differ from those of POS. An empty STIN falls through to the split.
                        // A STIN shorter than two characters, or a one-character POS, throws in
                        // Substring; an empty POS counts as a mismatch.
                        if (!string.IsNullOrEmpty(STIN))
                        {
                            // Example: STIN "27…" with POS "29…" gives "27" ≠ "29", so integrated
                            // tax applies. STIN "27…" with POS "27…" matches and falls to the
                            // split below.
                            if (STIN.Substring(0, 2) != (!string.IsNullOrEmpty(POS?.ToString()) ? POS.ToString()?.Substring(0, 2) : null))
                            {
                                EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round(_InvTaxableamt * (_TaxRate / 100), 2), "IGSTAmt");
                                EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "CGSTAmt");
                                EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "SGSTAmt");
                                EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round(_InvTaxableamt * (_TaxRate / 100), 2) + _InvCessAmt, "TotalAmount");
                                EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTER", "SupplyType");
                                // Returning here is what keeps the intra-state block below from
                                // overwriting the integrated values.
                                return;
                            }

                        }
                        // Each half is rounded on its own with Math.Round's default to-even
                        // midpoint rule. Example: 1000 at 18 gives 90.00 and 90.00, total 1180
                        // plus cess. A half of exactly 0.125 rounds to 0.12.
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "IGSTAmt");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2), "CGSTAmt");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2), "SGSTAmt");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2) + Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2) + _InvCessAmt, "TotalAmount");
                        EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTRA", "SupplyType");
                    }
                    else
                    {
                        // If POS is empty, the state prefix of this screen's GSTIN is compared
                        // with RTIN. If either is empty, or RTIN is shorter than two characters,
                        // the split tax applies by default. A null POS throws on ToString here.
                        if (string.IsNullOrEmpty(POS.ToString()))
                        {
                            if (!string.IsNullOrEmpty(GSTIN) && RTIN.Length >= 2)
                            {
                                // GSTIN here is this screen's own GSTIN, not a field of the row.
                                // Example: GSTIN "27…" and RTIN "29…" differ, so the supply is
                                // marked INTER.
                                if (GSTIN.Substring(0, 2) != RTIN?.ToString()?.Substring(0, 2))
                                {
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round(_InvTaxableamt * (_TaxRate / 100), 2), "IGSTAmt");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "CGSTAmt");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "SGSTAmt");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round(_InvTaxableamt * (_TaxRate / 100), 2) + _InvCessAmt, "TotalAmount");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTER", "SupplyType");
                                    return;
                                }
                            }
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "IGSTAmt");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2), "CGSTAmt");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2), "SGSTAmt");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2) + Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2) + _InvCessAmt, "TotalAmount");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTRA", "SupplyType");
                        }
                        else
                        {
                            // With POS present, the screen's GSTIN prefix is compared with the POS
                            // prefix. An empty GSTIN skips the comparison and the split tax
                            // applies.
                            if (!string.IsNullOrEmpty(GSTIN))
                            {
                                // Example: GSTIN "27…" and POS "29-…" give "27" ≠ "29", so IGST is
                                // set. A matching prefix falls through to CGST/SGST.
                                if (GSTIN?.Substring(0, 2) != (POS != null ? POS.ToString()?.Substring(0, 2) : null))
                                {
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round(_InvTaxableamt * (_TaxRate / 100), 2), "IGSTAmt");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "CGSTAmt");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "SGSTAmt");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round(_InvTaxableamt * (_TaxRate / 100), 2) + _InvCessAmt, "TotalAmount");
                                    EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTER", "SupplyType");
                                    return;
                                }
                            }
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, null, "IGSTAmt");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2), "CGSTAmt");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2), "SGSTAmt");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, _InvTaxableamt + Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2) + Math.Round((_InvTaxableamt * (_TaxRate / 100)) * 0.5, 2) + _InvCessAmt, "TotalAmount");
                            EcomB2baGrid.View.GetItemProperties().SetValue(records, "INTRA", "SupplyType");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the edit stays in the grid and fields
                // assigned before the failure keep their new values.
                Logger.Error(ex);
            }
        }
        #endregion
        #region Button Event for Eco Urp2ba

        /// <summary>
        /// Shows only rows of the unregistered-person amendment grid whose upload flag equals "V".
        /// If validation has not run, a message is shown, but the filter is still applied
        /// afterwards.
        /// </summary>
        private async void btnEcomUrp2baErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                // Grouping and every existing filter are removed first, so the "V" predicate is
                // the only filter left when the view refreshes.
                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2bainv.ClearFilters();
                sfEcomUrp2bainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfEcomUrp2bainv.View.RefreshFilter();
                // The handler waits 100 ms after the refresh and then returns. Nothing runs after
                // the delay.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // Errors are passed to the DB logger together with the progress panel and are not
                // rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Restores the full, ungrouped row list of the same grid by removing grouping and all
        /// filters, including the "V" filter added by the error button.
        /// </summary>
        private async void btnEcomUrp2baAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                sfEcomUrp2bainv.ClearFilters();
                sfEcomUrp2bainv.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
