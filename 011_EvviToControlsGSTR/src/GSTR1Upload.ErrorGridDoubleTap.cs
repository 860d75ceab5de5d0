/*
 * Responds to a double-tap on a row of the error grid by opening the section grid that the row
 * belongs to, filtered down to the record the error refers to. The tapped record is read as an
 * ErrorModel and its SectionName picks one case. Most cases then follow the same order: clear that
 * grid's grouping, clear its filters, add Equals predicates taken from the record's GSTIN,
 * InvNoteNo, POS, HSN, Rate or HSNDescription, refresh the view, wait 100 ms, and finally set
 * selectedTabIndex and the nested tab controls so the grid comes into view. Any exception thrown
 * along the way is passed to Logger.DBError together with ProgressPanel.
 */
using System;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using System.Linq.Expressions;
using Syncfusion.XlsIO;
using EvviTo.API;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Common;
using System.Windows.Automation;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Event handler for double-taps on the error grid. It is async void so it can await the
        /// short delay between filtering and switching tabs. Because the try block wraps every
        /// await, failures that happen after the delay are still caught and logged here rather than
        /// escaping the handler.
        /// </summary>
        private async void sfError_CellDoubleTapped(object sender, CellDoubleTappedEventArgs e)
        {
            // If e.Record is not an ErrorModel, the as cast below yields null and reading
            // SectionName throws a NullReferenceException. That exception lands in the catch
            // block, so nothing is filtered and no tab changes.
            try
            {
                Core.SharedModel.ErrorModel model = e.Record as Core.SharedModel.ErrorModel;
                // SectionName is matched against the case labels as exact, case-sensitive strings.
                // A name that matches no label falls out of the switch with no effect: the grids
                // and tabs stay as they were.
                switch (model.SectionName)
                {
                    // For B2B the invoice grid is narrowed on two columns, CTIN and InvoiceNum, so
                    // only rows matching both the counterparty GSTIN and the invoice number of the
                    // error stay visible.
                    case "B2B":
                        // Grouping is removed first so the rows left by the filter appear as a
                        // plain list instead of being spread across group headers.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // Existing predicates are cleared before new ones are added. Without this,
                        // the predicates from an earlier double-tap would stay on the same columns
                        // next to the new ones.
                        sfb2binv.ClearFilters();
                        // A null GSTIN turns into an empty string, so the predicate always
                        // receives a string value and never null.
                        sfb2binv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfb2binv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        // Applies the predicates just added to the grid's view. Until this call,
                        // the added predicates are not reflected in the rows shown.
                        sfb2binv.View.RefreshFilter(false);
                        // Yields to the UI for 100 ms after the refresh and before the tab
                        // changes. This lets pending UI work run first, so the tab switch does not
                        // run inside the same synchronous pass as the filter refresh.
                        await Task.Delay(100);
                        // Outer tab 3 holds both B2B and B2BA. The inner tab control then picks
                        // index 0 here and index 1 in the B2BA case.
                        selectedTabIndex = 3;
                        (TabB2BOrB2BAMain).SelectedIndex = 0;
                        break;
                    // Same steps as B2B, applied to the sfb2bainv grid. The outer tab is also 3,
                    // but the inner index is 1.
                    case "B2BA":
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.ClearFilters();
                        sfb2bainv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfb2bainv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfb2bainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 3;
                        (TabB2BOrB2BAMain).SelectedIndex = 1;
                        break;
                    // B2CL has no GSTIN column in its filter. It narrows on POS and InvoiceNum
                    // instead, on outer tab 4 with inner index 0.
                    case "B2CL":
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        sfb2clinv.ClearFilters();
                        sfb2clinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfb2clinv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfb2clinv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 4;
                        (TabB2CLOrB2CLAMain).SelectedIndex = 0;
                        break;
                    // Mirror of B2CL on the sfb2clainv grid, with inner index 1 under the same
                    // outer tab 4.
                    case "B2CLA":
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        sfb2clainv.ClearFilters();
                        sfb2clainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfb2clainv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfb2clainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 4;
                        (TabB2CLOrB2CLAMain).SelectedIndex = 1;
                        break;
                    // Export grids use a single predicate on a column named InvoiceNo, not
                    // InvoiceNum. The value still comes from InvNoteNo, and the outer tab is 5.
                    case "EXPORT":
                        sfexpinv.GroupColumnDescriptions.Clear();
                        sfexpinv.ClearFilters();
                        sfexpinv.Columns["InvoiceNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfexpinv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 5;
                        (TabExportOrExport_AMain).SelectedIndex = 0;
                        break;
                    // Same single InvoiceNo filter as EXPORT, but on sfexpainv with inner index 1.
                    case "EXPORT_A":
                        sfexpainv.GroupColumnDescriptions.Clear();
                        sfexpainv.ClearFilters();
                        sfexpainv.Columns["InvoiceNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfexpainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 5;
                        (TabExportOrExport_AMain).SelectedIndex = 1;
                        break;
                    // B2CS filters only on POS. After filtering, every row sharing that POS value
                    // stays visible, so more than one row can remain. Outer tab is 6.
                    case "B2CS":
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        sfb2csinv.ClearFilters();
                        sfb2csinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfb2csinv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 6;
                        (TabB2CSOrB2CSAMain).SelectedIndex = 0;
                        break;
                    // Mirror of B2CS on sfb2csainv, with inner index 1 under outer tab 6.
                    case "B2CSA":
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        sfb2csainv.ClearFilters();
                        sfb2csainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfb2csainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 6;
                        (TabB2CSOrB2CSAMain).SelectedIndex = 1;
                        break;
                    // NIL only switches to outer tab 7. It touches no grid, adds no filter and
                    // skips the delay.
                    case "NIL":
                        selectedTabIndex = 7;
                        break;
                    // Credit/debit note grids filter on CGSTIN and NoteNum. GSTIN and InvNoteNo
                    // from the error feed those two columns, and the outer tab is 8.
                    case "CDNR":
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.ClearFilters();
                        sfcdninv.Columns["CGSTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfcdninv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfcdninv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 8;
                        (TabCDNROrCDNRAMain).SelectedIndex = 0;
                        break;
                    // Mirror of CDNR on sfcdnainv, with inner index 1 under outer tab 8.
                    case "CDNRA":
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.ClearFilters();
                        sfcdnainv.Columns["CGSTIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfcdnainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfcdnainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 8;
                        (TabCDNROrCDNRAMain).SelectedIndex = 1;
                        break;
                    // CDNUR has no GSTIN predicate, only NoteNum. Outer tab is 9.
                    case "CDNUR":
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.ClearFilters();
                        sfcdnurinv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfcdnurinv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 9;
                        (TabCDNUROrCDNURAMain).SelectedIndex = 0;
                        break;
                    // Mirror of CDNUR on sfcdnurainv, with inner index 1 under outer tab 9.
                    case "CDNURA":
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfcdnurainv.ClearFilters();
                        sfcdnurainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfcdnurainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 9;
                        (TabCDNUROrCDNURAMain).SelectedIndex = 1;
                        break;
                    // AdvReceived filters sfAT on POS alone and shows outer tab 10 with inner
                    // index 0. The label matched here differs in style from its pair ATA, which
                    // uses the inner index 1 under the same outer tab.
                    case "AdvReceived":
                        sfAT.GroupColumnDescriptions.Clear();
                        sfAT.ClearFilters();
                        sfAT.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfAT.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 10;
                        (TabATorATAMain).SelectedIndex = 0;
                        break;
                    // Same POS-only filter as AdvReceived, on sfATA, with inner index 1.
                    case "ATA":
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.ClearFilters();
                        sfATA.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfATA.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 10;
                        (TabATorATAMain).SelectedIndex = 1;
                        break;
                    // AdvAdjusted filters sfTxpd on POS alone, on outer tab 11 with inner index 0.
                    // TXPDA is its pair on inner index 1.
                    case "AdvAdjusted":
                        sfTxpd.GroupColumnDescriptions.Clear();
                        sfTxpd.ClearFilters();
                        sfTxpd.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfTxpd.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 11;
                        (TabTxpdOrTxpdaMain).SelectedIndex = 0;
                        break;
                    // Same POS-only filter on sfTxpda, with inner index 1 under outer tab 11.
                    case "TXPDA":
                        sfTxpda.GroupColumnDescriptions.Clear();
                        sfTxpda.ClearFilters();
                        sfTxpda.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfTxpda.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 11;
                        (TabTxpdOrTxpdaMain).SelectedIndex = 1;
                        break;
                    // In the HSN cases selectedTabIndex is set before filtering, not after the
                    // delay as in the invoice cases. No inner tab control is changed for tab 12.
                    case "HSN":
                        selectedTabIndex = 12;
                        // The && binds tighter than ||, so the test reads (FY is "2021-2022" and
                        // Month is not "04") or the first four characters of FY, as a number, are
                        // above 2021. Traces: FY "2021-2022" with Month "04" gives false, and 2021
                        // is not above 2021, so the older grid is used. FY "2021-2022" with Month
                        // "05" uses the new grid. FY "2022-2023" uses the new grid in any month.
                        // FY "2020-2021" uses the older grid. If FY is null, shorter than four
                        // characters or not numeric there, Substring or Convert.ToInt16 throws,
                        // and the exception is logged by the catch.
                        if (FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNSummaryNew.ClearFilters();
                            // The HSN code is trimmed before it is used, so surrounding spaces in
                            // the error record do not stop it from matching the HsnSac column.
                            sfHSNSummaryNew.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.HSN?.ToString()?.Trim() ?? "" });
                            // Unlike the text fields, Rate is turned into a string with ToString
                            // and has no empty-string fallback.
                            sfHSNSummaryNew.Columns["Rate"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.Rate.ToString() });
                            sfHSNSummaryNew.View.RefreshFilter(false);
                        }
                        else
                        {
                            // The older HSN grid pairs HsnSac with a trimmed Description taken
                            // from HSNDescription, not with Rate.
                            sfHSNSummary.GroupColumnDescriptions.Clear();
                            sfHSNSummary.ClearFilters();
                            sfHSNSummary.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.HSN?.ToString()?.Trim() ?? "" });
                            sfHSNSummary.Columns["Description"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.HSNDescription?.ToString()?.Trim() ?? "" });
                            sfHSNSummary.View.RefreshFilter(false);
                        }
                        // A single delay follows either branch. No tab selection comes after it,
                        // because selectedTabIndex was already set at the top of the case.
                        await Task.Delay(100);
                        break;
                    // HSNB2B always uses the new-style summary grid, with no FY or Month test. It
                    // filters on HsnSac and Rate and stays on tab 12.
                    case "HSNB2B":
                        selectedTabIndex = 12;
                        sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                        sfHSNB2BSummaryNew.ClearFilters();
                        sfHSNB2BSummaryNew.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.HSN?.ToString()?.Trim() ?? "" });
                        sfHSNB2BSummaryNew.Columns["Rate"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.Rate.ToString() });
                        sfHSNB2BSummaryNew.View.RefreshFilter(false);
                        await Task.Delay(100);
                        break;
                    // HSNB2C uses the same HsnSac and Rate filtering as HSNB2B, on its own grid,
                    // also on tab 12.
                    case "HSNB2C":
                        selectedTabIndex = 12;
                        sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                        sfHSNB2CSummaryNew.ClearFilters();
                        sfHSNB2CSummaryNew.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.HSN?.ToString()?.Trim() ?? "" });
                        sfHSNB2CSummaryNew.Columns["Rate"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.Rate.ToString() });
                        sfHSNB2CSummaryNew.View.RefreshFilter(false);
                        await Task.Delay(100);
                        break;
                    // The document grid reuses InvNoteNo as the DocumentNo filter value. Tab 13 is
                    // selected before the filter is applied.
                    case "DOCISSUE":
                        selectedTabIndex = 13;
                        sfDocIssue.GroupColumnDescriptions.Clear();
                        sfDocIssue.ClearFilters();
                        sfDocIssue.Columns["DocumentNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfDocIssue.View.RefreshFilter(false);
                        await Task.Delay(100);
                        break;
                    // Supplies through an e-commerce operator sit in two tab levels. The outer tab
                    // is 14, TabSUPECOorSUBECOAMain picks index 0 or 1, and TabSubSUPECO or
                    // TabSubSUPECOA picks the section within it. GSTIN from the error is matched
                    // against the ETIN column.
                    case "EcoSec52Detail":
                        sfSupEcoSec52.GroupColumnDescriptions.Clear();
                        sfSupEcoSec52.ClearFilters();
                        sfSupEcoSec52.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfSupEcoSec52.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        (TabSUPECOorSUBECOAMain).SelectedIndex = 0;
                        (TabSubSUPECO).SelectedIndex = 0;
                        break;
                    // Same ETIN filter as EcoSec52Detail, shown at sub-index 1 under main index 0.
                    case "EcoSec9Of5Detail":
                        sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                        sfSupEcoSec9Of5.ClearFilters();
                        sfSupEcoSec9Of5.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfSupEcoSec9Of5.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        (TabSUPECOorSUBECOAMain).SelectedIndex = 0;
                        (TabSubSUPECO).SelectedIndex = 1;
                        break;
                    // Same ETIN filter, placed at main index 1 and sub-index 0 of TabSubSUPECOA.
                    case "SupEcoASec52Detail":
                        sfSupEcoASec52.GroupColumnDescriptions.Clear();
                        sfSupEcoASec52.ClearFilters();
                        sfSupEcoASec52.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfSupEcoASec52.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        (TabSUPECOorSUBECOAMain).SelectedIndex = 1;
                        (TabSubSUPECOA).SelectedIndex = 0;
                        break;
                    // Same ETIN filter, placed at main index 1 and sub-index 1 of TabSubSUPECOA.
                    case "SupEcoASec9Of5Detail":
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                        sfSupEcoASec9Of5.ClearFilters();
                        sfSupEcoASec9Of5.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfSupEcoASec9Of5.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        (TabSUPECOorSUBECOAMain).SelectedIndex = 1;
                        (TabSubSUPECOA).SelectedIndex = 1;
                        break;
                    // EcomB2B combines three predicates: STIN from GSTIN, InvNo from InvNoteNo,
                    // and POS. The result is shown at outer tab 15, main index 0, sub-index 0.
                    case "EcomB2B":
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                        sfEcomB2binv.ClearFilters();
                        sfEcomB2binv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfEcomB2binv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfEcomB2binv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomB2binv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 0;
                        (TabSubECOM).SelectedIndex = 0;
                        break;
                    // EcomB2C has no invoice-number predicate. Only STIN and POS narrow the rows,
                    // which are shown at sub-index 1.
                    case "EcomB2C":
                        sfEcomB2cinv.GroupColumnDescriptions.Clear();
                        sfEcomB2cinv.ClearFilters();
                        sfEcomB2cinv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfEcomB2cinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomB2cinv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 0;
                        (TabSubECOM).SelectedIndex = 1;
                        break;
                    // EcomURP2B adds the same three predicates as EcomB2B, only in a different
                    // order, and is shown at sub-index 2.
                    case "EcomURP2B":
                        sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2binv.ClearFilters();
                        sfEcomUrp2binv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfEcomUrp2binv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomUrp2binv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfEcomUrp2binv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 0;
                        (TabSubECOM).SelectedIndex = 2;
                        break;
                    // EcomURP2C filters on POS alone, so every row with that POS remains. It is
                    // shown at sub-index 3.
                    case "EcomURP2C":
                        sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cinv.ClearFilters();
                        sfEcomUrp2cinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomUrp2cinv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 0;
                        (TabSubECOM).SelectedIndex = 3;
                        break;
                    // The amended-grid cases repeat the four Ecom cases with TabEcomOrEcomAMain
                    // set to 1 and TabSubECOMA picking indexes 0 to 3. EcomB2BA filters on STIN,
                    // InvNo and POS.
                    case "EcomB2BA":
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        sfEcomB2bainv.ClearFilters();
                        sfEcomB2bainv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfEcomB2bainv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfEcomB2bainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomB2bainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 1;
                        (TabSubECOMA).SelectedIndex = 0;
                        break;
                    // Same STIN and POS filter as EcomB2C, at TabSubECOMA index 1.
                    case "EcomB2CA":
                        sfEcomB2cainv.GroupColumnDescriptions.Clear();
                        sfEcomB2cainv.ClearFilters();
                        sfEcomB2cainv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfEcomB2cainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomB2cainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 1;
                        (TabSubECOMA).SelectedIndex = 1;
                        break;
                    // Same three predicates as EcomURP2B, at TabSubECOMA index 2.
                    case "EcomURP2BA":
                        sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2bainv.ClearFilters();
                        sfEcomUrp2bainv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.GSTIN?.ToString() ?? "" });
                        sfEcomUrp2bainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomUrp2bainv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.InvNoteNo?.ToString() ?? "" });
                        sfEcomUrp2bainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 1;
                        (TabSubECOMA).SelectedIndex = 2;
                        break;
                    // POS-only filter, as in EcomURP2C, at TabSubECOMA index 3.
                    case "EcomURP2CA":
                        sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cainv.ClearFilters();
                        sfEcomUrp2cainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate() { FilterType = FilterType.Equals, FilterValue = model?.POS?.ToString() ?? "" });
                        sfEcomUrp2cainv.View.RefreshFilter(false);
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        (TabEcomOrEcomAMain).SelectedIndex = 1;
                        (TabSubECOMA).SelectedIndex = 3;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every exception raised in the handler ends here, whether it comes from the cast,
                // a missing column name or FY parsing. Nothing is rethrown. A failure partway
                // through a case leaves whatever was already done in place: for example, the
                // grouping and filters may already be cleared while the tab has not changed.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
