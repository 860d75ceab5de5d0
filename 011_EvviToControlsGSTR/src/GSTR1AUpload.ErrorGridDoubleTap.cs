/*
 * Jumps from a row in the upload error grid to the matching rows in that section's own data grid.
 * A double-tap reads the tapped ErrorModel and picks the section grid by its SectionName. The grid
 * is then ungrouped, its old filters are cleared, and equality filters are added from the error's
 * GSTIN, invoice or note number, place of supply, or HSN and rate. After a short await, the
 * handler sets selectedTabIndex and, where a section has an amended variant, the inner TabControl
 * indexes as well. Any exception along the way is passed to Logger.DBError, so it does not escape
 * the handler.
 */
using System;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Handles a double-tap on an error row. Each case that filters runs the same steps in this
        /// order: clear grouping, clear filters, add predicates, refresh the view, wait, then
        /// select tabs. Paired sections share one selectedTabIndex and differ only in the inner
        /// tab. For example, B2B and B2BA both set 3, with TabB2BOrB2BAMain at 0 and 1
        /// respectively. EXPORT/EXPORT_A, AdvReceived/ATA and AdvAdjusted/TXPDA follow the same 0/1
        /// split.
        /// </summary>
        async void sfB2B_CellDoubleTapped(object sender, GridCellDoubleTappedEventArgs e)
        {
            // The try covers every await as well, so an exception raised after a Task.Delay
            // resumes is still caught below.
            try
            {
                // The cast uses as, so a record of another type, or no record, gives null. Reading
                // SectionName on null then throws NullReferenceException, which the catch logs,
                // and no grid or tab is changed.
                ErrorModel model = e.Record as ErrorModel;
                // SectionName must equal a case label exactly, including letter case. A value such
                // as "b2b" or any unlisted section matches nothing, so the handler ends without
                // touching filters or tabs.
                switch (model.SectionName)
                {
                    case "B2B":
                        // Removing group descriptions first makes the matching rows appear as a
                        // flat list rather than split under group headers.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // ClearFilters drops the predicates left by an earlier double-tap. Without
                        // it, the new Equals predicates would be added beside the old ones, and a
                        // row would have to match both old and new values.
                        sfb2binv.ClearFilters();
                        // The error's GSTIN is matched against the CTIN column. Interpolation
                        // turns a null GSTIN into an empty string, so the filter would then look
                        // for an empty value.
                        sfb2binv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        // A second predicate on a different column narrows the result further: a
                        // row must match both the CTIN and the invoice number to stay visible.
                        sfb2binv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        // RefreshFilter re-evaluates the view against all predicates added above,
                        // so it has to come after the last Add.
                        sfb2binv.View.RefreshFilter();
                        // The await hands control back to the dispatcher for about 100 ms between
                        // applying the filter and changing tabs. The continuation resumes on the
                        // UI thread, so the tab assignments below still run there.
                        await Task.Delay(100);
                        // selectedTabIndex chooses the outer section; 3 is shared by B2B and B2BA.
                        selectedTabIndex = 3;
                        // Index 0 shows the original B2B grid; the B2BA case sets 1 on this same
                        // control.
                        TabB2BOrB2BAMain.SelectedIndex = 0;
                        break;
                    case "B2BA":
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.ClearFilters();
                        // These are the same steps as B2B, run on the amended grid. Its filter
                        // columns keep the names CTIN and InvoiceNum.
                        sfb2bainv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfb2bainv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfb2bainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 3;
                        TabB2BOrB2BAMain.SelectedIndex = 1;
                        break;
                    case "B2CL":
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        sfb2clinv.ClearFilters();
                        // B2CL rows are matched on place of supply instead of GSTIN, together with
                        // the invoice number.
                        sfb2clinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfb2clinv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfb2clinv.View.RefreshFilter();
                        await Task.Delay(100);
                        // B2CL and B2CLA share outer tab 4 and split on TabB2CLOrB2CLAMain at 0
                        // and 1.
                        selectedTabIndex = 4;
                        TabB2CLOrB2CLAMain.SelectedIndex = 0;
                        break;
                    case "B2CLA":
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        sfb2clainv.ClearFilters();
                        sfb2clainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfb2clainv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfb2clainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 4;
                        TabB2CLOrB2CLAMain.SelectedIndex = 1;
                        break;
                    case "EXPORT":
                        sfexpinv.GroupColumnDescriptions.Clear();
                        sfexpinv.ClearFilters();
                        // Export grids filter only on InvoiceNo, so every export row carrying that
                        // number stays visible whatever its other fields hold.
                        sfexpinv.Columns["InvoiceNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfexpinv.View.RefreshFilter();
                        await Task.Delay(100);
                        // EXPORT and EXPORT_A share outer tab 5.
                        selectedTabIndex = 5;
                        TabExportOrExport_AMain.SelectedIndex = 0;
                        break;
                    case "EXPORT_A":
                        sfexpainv.GroupColumnDescriptions.Clear();
                        sfexpainv.ClearFilters();
                        sfexpainv.Columns["InvoiceNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfexpainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 5;
                        TabExportOrExport_AMain.SelectedIndex = 1;
                        break;
                    case "B2CS":
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        sfb2csinv.ClearFilters();
                        // B2CS has a single POS predicate, so every row for that place of supply
                        // remains visible, not just one invoice.
                        sfb2csinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfb2csinv.View.RefreshFilter();
                        await Task.Delay(100);
                        // B2CS and B2CSA share outer tab 6 and split on TabB2CSOrB2CSAMain.
                        selectedTabIndex = 6;
                        TabB2CSOrB2CSAMain.SelectedIndex = 0;
                        break;
                    case "B2CSA":
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        sfb2csainv.ClearFilters();
                        sfb2csainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfb2csainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 6;
                        TabB2CSOrB2CSAMain.SelectedIndex = 1;
                        break;
                    case "NIL":
                        // NIL only moves to outer tab 7; no grid is filtered and there is no
                        // delay.
                        selectedTabIndex = 7;
                        break;
                    case "CDNR":
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.ClearFilters();
                        // The CDNR grids name the party column CGSTIN and the number column
                        // NoteNum, while the values still come from GSTIN and InvNoteNo.
                        sfcdninv.Columns["CGSTIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfcdninv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfcdninv.View.RefreshFilter();
                        await Task.Delay(100);
                        // CDNR and CDNRA share outer tab 8.
                        selectedTabIndex = 8;
                        TabCDNROrCDNRAMain.SelectedIndex = 0;
                        break;
                    case "CDNRA":
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.ClearFilters();
                        sfcdnainv.Columns["CGSTIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfcdnainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfcdnainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 8;
                        TabCDNROrCDNRAMain.SelectedIndex = 1;
                        break;
                    case "CDNUR":
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.ClearFilters();
                        // CDNUR has no party predicate; only NoteNum is matched against the
                        // error's InvNoteNo.
                        sfcdnurinv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfcdnurinv.View.RefreshFilter();
                        await Task.Delay(100);
                        // CDNUR and CDNURA share outer tab 9.
                        selectedTabIndex = 9;
                        TabCDNUROrCDNURAMain.SelectedIndex = 0;
                        break;
                    case "CDNURA":
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfcdnurainv.ClearFilters();
                        sfcdnurainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfcdnurainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 9;
                        TabCDNUROrCDNURAMain.SelectedIndex = 1;
                        break;
                    case "AdvReceived":
                        sfAT.GroupColumnDescriptions.Clear();
                        sfAT.ClearFilters();
                        // AdvReceived filters on POS alone, so every row for that place of supply
                        // stays visible. It and ATA share outer tab 10.
                        sfAT.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfAT.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 10;
                        TabATorATAMain.SelectedIndex = 0;
                        break;
                    case "ATA":
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.ClearFilters();
                        sfATA.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfATA.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 10;
                        TabATorATAMain.SelectedIndex = 1;
                        break;
                    case "AdvAdjusted":
                        sfTxpd.GroupColumnDescriptions.Clear();
                        sfTxpd.ClearFilters();
                        // AdvAdjusted and TXPDA mirror the AdvReceived/ATA pair on outer tab 11,
                        // again filtering on POS alone.
                        sfTxpd.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfTxpd.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 11;
                        TabTxpdOrTxpdaMain.SelectedIndex = 0;
                        break;
                    case "TXPDA":
                        sfTxpda.GroupColumnDescriptions.Clear();
                        sfTxpda.ClearFilters();
                        sfTxpda.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfTxpda.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 11;
                        TabTxpdOrTxpdaMain.SelectedIndex = 1;
                        break;
                    case "HSN":
                        sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                        sfHSNSummaryNew.ClearFilters();
                        // The HSN value is converted to text and trimmed before matching. For
                        // example, " 8471 " becomes "8471", so surrounding spaces in the error row
                        // do not stop the Equals match; a null HSN gives an empty filter value.
                        sfHSNSummaryNew.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.HSN?.ToString()?.Trim()}" });
                        // Rate is turned into text by interpolation and combined with the HsnSac
                        // predicate, so a row must match both the code and the rate.
                        sfHSNSummaryNew.Columns["Rate"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.Rate}" });
                        sfHSNSummaryNew.View.RefreshFilter();
                        await Task.Delay(100);
                        // All three HSN cases set outer tab 12 and change no inner tab control, so
                        // this handler does not choose which HSN grid is shown inside that tab.
                        selectedTabIndex = 12;
                        break;
                    case "HSNB2B":
                        sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                        sfHSNB2BSummaryNew.ClearFilters();
                        // HSNB2B uses the same trimmed HsnSac and Rate pair as the HSN case, but
                        // on its own grid.
                        sfHSNB2BSummaryNew.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.HSN?.ToString()?.Trim()}" });
                        sfHSNB2BSummaryNew.Columns["Rate"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.Rate}" });
                        sfHSNB2BSummaryNew.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 12;
                        break;
                    case "HSNB2C":
                        sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                        sfHSNB2CSummaryNew.ClearFilters();
                        // HSNB2C repeats that pair on the third HSN grid.
                        sfHSNB2CSummaryNew.Columns["HsnSac"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.HSN?.ToString()?.Trim()}" });
                        sfHSNB2CSummaryNew.Columns["Rate"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.Rate}" });
                        sfHSNB2CSummaryNew.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 12;
                        break;
                    case "DOCISSUE":
                        sfDocIssue.GroupColumnDescriptions.Clear();
                        sfDocIssue.ClearFilters();
                        // Document-issue rows are matched on the DocumentNo column, using the
                        // error's InvNoteNo.
                        sfDocIssue.Columns["DocumentNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfDocIssue.View.RefreshFilter();
                        await Task.Delay(100);
                        // DOCISSUE moves to outer tab 13 and has no inner tab to set.
                        selectedTabIndex = 13;
                        break;
                    case "EcoSec52Detail":
                        sfSupEcoSec52.GroupColumnDescriptions.Clear();
                        sfSupEcoSec52.ClearFilters();
                        // The ETIN column is compared with the same GSTIN field that feeds CTIN,
                        // CGSTIN or STIN in the other cases.
                        sfSupEcoSec52.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfSupEcoSec52.View.RefreshFilter();
                        await Task.Delay(100);
                        // Tab 14 has two levels. TabSUPECOorSUBECOAMain picks original (0) or
                        // amended (1), then TabSubSUPECO or TabSubSUPECOA picks the Sec52 grid (0)
                        // or the Sec9Of5 grid (1).
                        selectedTabIndex = 14;
                        TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                        TabSubSUPECO.SelectedIndex = 0;
                        break;
                    case "EcoSec9Of5Detail":
                        sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                        sfSupEcoSec9Of5.ClearFilters();
                        sfSupEcoSec9Of5.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfSupEcoSec9Of5.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                        // Sec9Of5 sits at inner index 1 of the original branch.
                        TabSubSUPECO.SelectedIndex = 1;
                        break;
                    case "SupEcoASec52Detail":
                        sfSupEcoASec52.GroupColumnDescriptions.Clear();
                        sfSupEcoASec52.ClearFilters();
                        sfSupEcoASec52.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfSupEcoASec52.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        // The amended branch (1) uses TabSubSUPECOA, with the same 0/1 order
                        // inside.
                        TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                        TabSubSUPECOA.SelectedIndex = 0;
                        break;
                    case "SupEcoASec9Of5Detail":
                        sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                        sfSupEcoASec9Of5.ClearFilters();
                        sfSupEcoASec9Of5.Columns["ETIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfSupEcoASec9Of5.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 14;
                        TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                        TabSubSUPECOA.SelectedIndex = 1;
                        break;
                    case "EcomB2B":
                        sfEcomB2binv.GroupColumnDescriptions.Clear();
                        sfEcomB2binv.ClearFilters();
                        // EcomB2B applies three predicates on different columns (STIN, InvNo and
                        // POS), so a row must match all three to stay visible.
                        sfEcomB2binv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfEcomB2binv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfEcomB2binv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomB2binv.View.RefreshFilter();
                        await Task.Delay(100);
                        // Tab 15 nests the same way as tab 14. TabEcomOrEcomAMain selects original
                        // (0) or amended (1). TabSubECOM indexes 0 to 3 map to the B2B, B2C, URP2B
                        // and URP2C grids.
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 0;
                        TabSubECOM.SelectedIndex = 0;
                        break;
                    case "EcomB2C":
                        sfEcomB2cinv.GroupColumnDescriptions.Clear();
                        sfEcomB2cinv.ClearFilters();
                        // EcomB2C matches on STIN and POS only, with no invoice number.
                        sfEcomB2cinv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfEcomB2cinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomB2cinv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 0;
                        TabSubECOM.SelectedIndex = 1;
                        break;
                    case "EcomURP2B":
                        sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2binv.ClearFilters();
                        sfEcomUrp2binv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfEcomUrp2binv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        // EcomURP2B adds the same three predicates as EcomB2B, only in a different
                        // order; the order of predicates on different columns does not change the
                        // result.
                        sfEcomUrp2binv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfEcomUrp2binv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 0;
                        TabSubECOM.SelectedIndex = 2;
                        break;
                    case "EcomURP2C":
                        sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cinv.ClearFilters();
                        // EcomURP2C has only the POS predicate, so all rows for that place of
                        // supply remain visible.
                        sfEcomUrp2cinv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomUrp2cinv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 0;
                        TabSubECOM.SelectedIndex = 3;
                        break;
                    case "EcomB2BA":
                        sfEcomB2bainv.GroupColumnDescriptions.Clear();
                        sfEcomB2bainv.ClearFilters();
                        sfEcomB2bainv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfEcomB2bainv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfEcomB2bainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomB2bainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        // The amended e-commerce grids sit under index 1, and TabSubECOMA keeps
                        // the same 0 to 3 order as TabSubECOM.
                        TabEcomOrEcomAMain.SelectedIndex = 1;
                        TabSubECOMA.SelectedIndex = 0;
                        break;
                    case "EcomB2CA":
                        sfEcomB2cainv.GroupColumnDescriptions.Clear();
                        sfEcomB2cainv.ClearFilters();
                        // EcomB2CA, like EcomB2C, matches on STIN and POS only.
                        sfEcomB2cainv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfEcomB2cainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomB2cainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 1;
                        TabSubECOMA.SelectedIndex = 1;
                        break;
                    case "EcomURP2BA":
                        sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2bainv.ClearFilters();
                        // EcomURP2BA matches on STIN, POS and InvNo together.
                        sfEcomUrp2bainv.Columns["STIN"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.GSTIN}" });
                        sfEcomUrp2bainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomUrp2bainv.Columns["InvNo"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.InvNoteNo}" });
                        sfEcomUrp2bainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 1;
                        TabSubECOMA.SelectedIndex = 2;
                        break;
                    case "EcomURP2CA":
                        sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                        sfEcomUrp2cainv.ClearFilters();
                        // EcomURP2CA, like EcomURP2C, filters on POS alone.
                        sfEcomUrp2cainv.Columns["POS"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = $"{model?.POS}" });
                        sfEcomUrp2cainv.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 1;
                        TabSubECOMA.SelectedIndex = 3;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is passed to Logger.DBError along with ProgressPanel. Because the
                // handler is async void, an exception that left it would be raised on the
                // dispatcher's context, so it is handled here instead.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
