/*
 * Sets the header font weight of every schedule tab on the statement screen in two passes over the
 * same controls. First every tab is written Regular. Then each check that finds rows writes Bold
 * to its tab and its group tab, and Regular to the grid inside. Two checks read summaries from
 * DataSource and all the others read lists on the statement passed in, so the result depends on
 * both. The tabs fall into five groups with no links between them: the two ITC summary tabs,
 * supplier-wise, document-wise, and the rejected supplier-wise and document-wise groups.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using FontWeights = System.Windows.FontWeights;
using Syncfusion.XlsIO;
using System.Windows.Interop;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using EvviTo.Core;
using System.Windows.Media.Effects;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BUpload.xaml
    /// </summary>
    public partial class GSTR2BUpload : ApiUCBase
    {

        /// <summary>
        /// Marks which schedule tabs of the purchase-side credit statement hold records. All tabs
        /// are reset to regular, then each non-empty schedule's tab and its group tab are set to
        /// bold. A null dsGSTR2b leaves every statement-based tab regular; only the two credit
        /// summary tabs can still be bolded.
        /// </summary>
        private void MarkSchedulesWithData(Core.Gstr2B dsGSTR2b)
        {
            // A month of "00" leaves every tab weight exactly as it was. Nothing is reset here, so
            // tabs bolded for an earlier statement stay bold.
            if (Month == "00") return;
            // WPF only allows FontWeight on these elements to be set from the thread that owns
            // them. From any other thread it throws InvalidOperationException, which lands in this
            // catch before any tab is reset. The Month test above sits outside the try and never
            // reaches the log.
            try
            {
                // Every tab is reset to regular before any is bolded, because the bold pass below
                // only ever sets Bold and never clears it. Without this reset, a tab bolded for a
                // previously shown statement would stay bold after loading a statement where that
                // schedule is empty. The reset list must name every tab that the checks below can
                // bold.
                TabItcAvailable.FontWeight = FontWeights.Regular;
                // The two ITC tabs have no group tab in this method, so each ends Bold or Regular
                // on its own check alone.
                TabItcNotAvailable.FontWeight = FontWeights.Regular;

                // The supplier-wise group is the parent plus 13 schedule tabs: nine ordinary and
                // four reversal. It has an IMPG SEZ tab but no plain IMPG tab, matching the checks
                // below, which read CpImpgSezSummary and no plain import summary.
                TabSupplierWise.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2b.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2ba.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnr.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnra.FontWeight = FontWeights.Regular;
                TabSupplierWiseIsd.FontWeight = FontWeights.Regular;
                TabSupplierWiseIsda.FontWeight = FontWeights.Regular;
                TabSupplierWiseImpgSez.FontWeight = FontWeights.Regular;
                TabSupplierWiseEcom.FontWeight = FontWeights.Regular;
                TabSupplierWiseEcoma.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2bItcRev.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2baItcRev.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnrItcRev.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnraItcRev.FontWeight = FontWeights.Regular;
                // The document-wise group is the parent plus 14 schedule tabs: ten ordinary and
                // four reversal. Unlike the supplier-wise group, it has both TabIMPG and
                // TabIMPGSEZ.
                TabDocumentWise.FontWeight = FontWeights.Regular;
                TabB2B.FontWeight = FontWeights.Regular;
                TabB2BA.FontWeight = FontWeights.Regular;
                TabCDNR.FontWeight = FontWeights.Regular;
                TabCDNRA.FontWeight = FontWeights.Regular;
                TabISD.FontWeight = FontWeights.Regular;
                TabISDA.FontWeight = FontWeights.Regular;
                TabIMPG.FontWeight = FontWeights.Regular;
                TabIMPGSEZ.FontWeight = FontWeights.Regular;
                TabEcom.FontWeight = FontWeights.Regular;
                TabEcoma.FontWeight = FontWeights.Regular;
                TabB2BItcRev.FontWeight = FontWeights.Regular;
                TabB2BAItcRev.FontWeight = FontWeights.Regular;
                TabCDNRItcRev.FontWeight = FontWeights.Regular;
                TabCDNRAItcRev.FontWeight = FontWeights.Regular;
                // The rejected supplier-wise group covers the same 13 schedules, with names ending
                // in ItcRej for ordinary schedules and ItcRevRej for reversal ones. Each name here
                // must match the tab bolded by its rejected check; otherwise that tab could keep a
                // Bold weight from an earlier call.
                TabSupplierWiseItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2bItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2baItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnrItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnraItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseIsdItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseIsdaItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseImpgSezItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseEcomItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseEcomaItcRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2bItcRevRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseB2baItcRevRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnrItcRevRej.FontWeight = FontWeights.Regular;
                TabSupplierWiseCdnraItcRevRej.FontWeight = FontWeights.Regular;
                // The rejected document-wise group mirrors the 14 document-wise tabs, each name
                // carrying a Rej suffix.
                TabDocumentWiseItcRej.FontWeight = FontWeights.Regular;
                TabB2BRej.FontWeight = FontWeights.Regular;
                TabB2BARej.FontWeight = FontWeights.Regular;
                TabCDNRRej.FontWeight = FontWeights.Regular;
                TabCDNRARej.FontWeight = FontWeights.Regular;
                TabISDRej.FontWeight = FontWeights.Regular;
                TabISDARej.FontWeight = FontWeights.Regular;
                TabIMPGRej.FontWeight = FontWeights.Regular;
                TabIMPGSEZRej.FontWeight = FontWeights.Regular;
                TabEcomRej.FontWeight = FontWeights.Regular;
                TabEcomaRej.FontWeight = FontWeights.Regular;
                TabB2BItcRevRej.FontWeight = FontWeights.Regular;
                TabB2BAItcRevRej.FontWeight = FontWeights.Regular;
                TabCDNRItcRevRej.FontWeight = FontWeights.Regular;
                // Grids are not reset in this pass. A grid whose tab stays Regular inherits
                // Regular, and a grid set to Regular on an earlier call keeps that local value, so
                // this method leaves every grid Regular either way.
                TabCDNRAItcRevRej.FontWeight = FontWeights.Regular;

                // These two summaries are read from DataSource rather than from dsGSTR2b, so they
                // are bolded even when dsGSTR2b is null. If DataSource itself is null, the
                // exception goes to the catch below, after all tabs have already been reset to
                // regular.
                if (DataSource.ItcAvailableSummary != null && DataSource.ItcAvailableSummary.Count() > 0)
                {
                    // Unlike the statement checks, these two summaries have no Ctin filter: any
                    // element at all counts, and Count() > 0 holds exactly when the sequence is
                    // non-empty.
                    TabItcAvailable.FontWeight = FontWeights.Bold;
                    // WPF passes FontWeight down from a TabItem to its content. Setting the grid
                    // back to Regular keeps only the tab header bold, not every cell in the grid.
                    // Each check below pairs its bolded tab with its grid for the same reason.
                    sfITCAvailableSummary.FontWeight = FontWeights.Regular;
                }
                // The null test comes first and && short-circuits, so a null ItcUnAvailableSummary
                // never reaches Count() and its tab keeps Regular.
                if (DataSource.ItcUnAvailableSummary != null && DataSource.ItcUnAvailableSummary.Count() > 0)
                {
                    TabItcNotAvailable.FontWeight = FontWeights.Bold;
                    sfITCNotAvailableSummary.FontWeight = FontWeights.Regular;
                }
                // A parent tab such as TabSupplierWise is bolded by any one of its child checks
                // and is never set back to regular here. It therefore ends up bold when at least
                // one child schedule has rows. For example, with B2B empty and CDNR holding 3
                // rows, the parent is bold and only the CDNR child tab is bold.
                if (dsGSTR2b != null && dsGSTR2b.CpB2bSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    // Each check is independent of the others, so their order does not change the
                    // result. A new schedule needs three lines: a reset above, a bold on its
                    // parent, and a bold on its own tab, plus a regular weight on its grid.
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    // The child tab is bolded in the same branch as its parent, so a child can
                    // only be Bold when its parent is Bold too.
                    TabSupplierWiseB2b.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2b.FontWeight = FontWeights.Regular;
                }
                // A row counts only when its Ctin is non-null. If the list itself is null,
                // CpB2baSummary?. yields a null int?, and null > 0 is false in C#, so a missing
                // list acts like an empty one and nothing throws. For example, two rows whose Ctin
                // are both null give a count of 0, and the tab stays Regular.
                if (dsGSTR2b != null && dsGSTR2b.CpB2baSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2ba.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2ba.FontWeight = FontWeights.Regular;
                }
                // Worked case: three CDNR rows with one null Ctin leave two after Where. Since 2 >
                // 0 holds, both TabSupplierWise and TabSupplierWiseCdnr become Bold.
                if (dsGSTR2b != null && dsGSTR2b.CpCdnrSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnr.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnr.FontWeight = FontWeights.Regular;
                }
                // CDNRA and CDNR are tested separately, so amended-note rows alone bold
                // TabSupplierWiseCdnra while TabSupplierWiseCdnr stays Regular.
                if (dsGSTR2b != null && dsGSTR2b.CpCdnraSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnra.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnra.FontWeight = FontWeights.Regular;
                }
                // ISD rows use the same Ctin filter as the others, so an ISD row with no Ctin does
                // not mark the tab.
                if (dsGSTR2b != null && dsGSTR2b.CpIsdSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseIsd.FontWeight = FontWeights.Bold;
                    sfSupplierWiseIsd.FontWeight = FontWeights.Regular;
                }
                // ISDA rows mark only TabSupplierWiseIsda and the shared parent; they never bold
                // TabSupplierWiseIsd.
                if (dsGSTR2b != null && dsGSTR2b.CpIsdaSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseIsda.FontWeight = FontWeights.Bold;
                    sfSupplierWiseIsda.FontWeight = FontWeights.Regular;
                }
                // The supplier-wise IMPG SEZ check filters on Ctin, not BillOfEntryNumber; only
                // the plain IMPG document checks test BillOfEntryNumber.
                if (dsGSTR2b != null && dsGSTR2b.CpImpgSezSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseImpgSez.FontWeight = FontWeights.Bold;
                    sfSupplierWiseImpgSez.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpEcomSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseEcom.FontWeight = FontWeights.Bold;
                    sfSupplierWiseEcom.FontWeight = FontWeights.Regular;
                }
                // A statement whose only supplier-wise rows are ECOMA rows bolds TabSupplierWise
                // and TabSupplierWiseEcoma and nothing else in this group.
                if (dsGSTR2b != null && dsGSTR2b.CpEcomaSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseEcoma.FontWeight = FontWeights.Bold;
                    sfSupplierWiseEcoma.FontWeight = FontWeights.Regular;
                }
                // The reversal schedules sit under the same supplier-wise parent as the ordinary
                // ones, so reversal rows alone are enough to bold TabSupplierWise.
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalB2bSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2bItcRev.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2bItcRev.FontWeight = FontWeights.Regular;

                }
                // Each check writes Bold to TabSupplierWise even if an earlier check already did.
                // Writing a value the property already holds changes nothing, so no check needs to
                // test the parent first.
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalB2baSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2baItcRev.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2baItcRev.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalCdnrSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnrItcRev.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnrIitcRev.FontWeight = FontWeights.Regular;
                }
                // This is the last supplier-wise check. After it, TabSupplierWise is Bold exactly
                // when at least one of the 13 checks above matched, and Regular from the reset
                // otherwise.
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalCdnraSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWise.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnraItcRev.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnraItcRev.FontWeight = FontWeights.Regular;
                }
                // Document-wise checks bold TabDocumentWise as their group. The supplier-wise
                // group above is independent, so each group reflects only its own schedules.
                if (dsGSTR2b != null && dsGSTR2b.DocB2b?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    // With dsGSTR2b null, every document-wise check fails on its first operand, so
                    // TabDocumentWise and all its children keep Regular.
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabB2B.FontWeight = FontWeights.Bold;
                    sfB2b.FontWeight = FontWeights.Regular;
                }
                // The B2BA and B2B checks are independent: a statement with B2BA rows and no B2B
                // rows bolds TabB2BA and leaves TabB2B Regular.
                if (dsGSTR2b != null && dsGSTR2b.DocB2ba?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabB2BA.FontWeight = FontWeights.Bold;
                    sfB2ba.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocCdnr?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabCDNR.FontWeight = FontWeights.Bold;
                    sfCdnr.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocCdnra?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabCDNRA.FontWeight = FontWeights.Bold;
                    sfCdnra.FontWeight = FontWeights.Regular;
                }
                // Document-wise ISD rows are tested on Ctin, the same field the supplier-wise ISD
                // check uses.
                if (dsGSTR2b != null && dsGSTR2b.DocIsd?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabISD.FontWeight = FontWeights.Bold;
                    sfIsd.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocIsda?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabISDA.FontWeight = FontWeights.Bold;
                    sfIsda.FontWeight = FontWeights.Regular;
                }
                // The import schedule is tested on BillOfEntryNumber instead of Ctin, so a row
                // counts here when it carries a bill of entry number, whatever its Ctin.
                if (dsGSTR2b != null && dsGSTR2b.DocImpg?.Where(x => x.BillOfEntryNumber != null)?.Count() > 0)
                {
                    // IMPG rows with a null BillOfEntryNumber are skipped even when their Ctin is
                    // set. For example, one row with a Ctin and no bill of entry number gives a
                    // count of 0, and TabIMPG stays Regular.
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabIMPG.FontWeight = FontWeights.Bold;
                    sfImpg.FontWeight = FontWeights.Regular;
                }
                // The document-wise IMPG SEZ check uses the Ctin filter again. TabIMPG and
                // TabIMPGSEZ can therefore differ for rows that carry one of the two fields but
                // not the other.
                if (dsGSTR2b != null && dsGSTR2b.DocImpgSez?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabIMPGSEZ.FontWeight = FontWeights.Bold;
                    sfImpgSez.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocEcom?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabEcom.FontWeight = FontWeights.Bold;
                    sfEcom.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocEcoma?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabEcoma.FontWeight = FontWeights.Bold;
                    sfEcoma.FontWeight = FontWeights.Regular;
                }
                // Reversal schedules in the document-wise view also roll up into TabDocumentWise,
                // the same as the ordinary document schedules.
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalB2b?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabB2BItcRev.FontWeight = FontWeights.Bold;
                    sfB2bItcRev.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalB2ba?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabB2BAItcRev.FontWeight = FontWeights.Bold;
                    sfB2baItcRev.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalCdnr?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabCDNRItcRev.FontWeight = FontWeights.Bold;
                    sfCdnrItcRev.FontWeight = FontWeights.Regular;
                }
                // This is the last document-wise check. TabDocumentWise is now Bold exactly when
                // at least one of the 14 document checks matched.
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalCdnra?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWise.FontWeight = FontWeights.Bold;
                    TabCDNRAItcRev.FontWeight = FontWeights.Bold;
                    sfCdnraItcRrev.FontWeight = FontWeights.Regular;
                }
                // Rejected schedules bold their own parent tab, TabSupplierWiseItcRej, and never
                // touch TabSupplierWise. This way, rejected data alone does not mark the available
                // supplier-wise group.
                if (dsGSTR2b != null && dsGSTR2b.CpB2bRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    // The rejected lists come from the same dsGSTR2b. When a statement holds none,
                    // each ?. yields null, every check below fails, and both rejected parent tabs
                    // keep Regular from the reset.
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2bItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2bRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpB2baRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2baItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2baRej.FontWeight = FontWeights.Regular;
                }
                // Rejected CDNR rows bold TabSupplierWiseCdnrItcRej, not TabSupplierWiseCdnr. The
                // rejected checks only ever write to rejected tabs and their grids.
                if (dsGSTR2b != null && dsGSTR2b.CpCdnrRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnrItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnrRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpCdnraRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnraItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnraRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpIsdRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseIsdItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseIsdRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpIsdaRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseIsdaItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseIsdaRej.FontWeight = FontWeights.Regular;
                }
                // Rejected IMPG SEZ summary rows are counted by Ctin, as in the available
                // supplier-wise IMPG SEZ check.
                if (dsGSTR2b != null && dsGSTR2b.CpImpgSezRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseImpgSezItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseImpgSezRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpEcomRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseEcomItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseEcomRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpEcomaRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseEcomaItcRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseEcomaRej.FontWeight = FontWeights.Regular;
                }
                // Rejected reversal summaries also roll up into TabSupplierWiseItcRej. Their tabs
                // end in ItcRevRej, and the reset list must keep those names in step with the
                // checks.
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalB2bRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2bItcRevRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2bItcRevRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalB2baRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseB2baItcRevRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseB2baItcRevRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalCdnrRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnrItcRevRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnrIitcRevRej.FontWeight = FontWeights.Regular;
                }
                // This is the last rejected supplier-wise check. TabSupplierWiseItcRej ends Bold
                // only when at least one of the 13 rejected checks above matched.
                if (dsGSTR2b != null && dsGSTR2b.CpItcReversalCdnraRejectedSummary?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabSupplierWiseItcRej.FontWeight = FontWeights.Bold;
                    TabSupplierWiseCdnraItcRevRej.FontWeight = FontWeights.Bold;
                    sfSupplierWiseCdnraItcRevRej.FontWeight = FontWeights.Regular;
                }
                // Rejected document-wise schedules bold TabDocumentWiseItcRej only.
                // TabDocumentWise is driven solely by the non-rejected document checks above.
                if (dsGSTR2b != null && dsGSTR2b.DocB2bRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    // Worked case: a statement whose only rows are two rejected B2B documents with
                    // Ctin set bolds TabDocumentWiseItcRej and TabB2BRej. TabSupplierWise,
                    // TabDocumentWise and TabSupplierWiseItcRej all stay Regular.
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabB2BRej.FontWeight = FontWeights.Bold;
                    sfB2bRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocB2baRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabB2BARej.FontWeight = FontWeights.Bold;
                    sfB2baRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocCdnrRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabCDNRRej.FontWeight = FontWeights.Bold;
                    sfCdnrRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocCdnraRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabCDNRARej.FontWeight = FontWeights.Bold;
                    sfCdnraRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocIsdRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabISDRej.FontWeight = FontWeights.Bold;
                    sfIsdRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocIsdaRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabISDARej.FontWeight = FontWeights.Bold;
                    sfIsdaRej.FontWeight = FontWeights.Regular;
                }
                // As with the available-credit import check, the rejected import schedule is
                // counted by BillOfEntryNumber, not by Ctin.
                if (dsGSTR2b != null && dsGSTR2b.DocImpgRejected?.Where(x => x.BillOfEntryNumber != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabIMPGRej.FontWeight = FontWeights.Bold;
                    sfImpgRej.FontWeight = FontWeights.Regular;
                }
                // The rejected IMPG SEZ document check goes back to the Ctin filter, matching the
                // available IMPG SEZ document check.
                if (dsGSTR2b != null && dsGSTR2b.DocImpgSezRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabIMPGSEZRej.FontWeight = FontWeights.Bold;
                    sfImpgSezRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocEcomRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabEcomRej.FontWeight = FontWeights.Bold;
                    sfEcomRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocEcomaRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabEcomaRej.FontWeight = FontWeights.Bold;
                    sfEcomaRej.FontWeight = FontWeights.Regular;
                }
                // Rejected reversal documents roll up into TabDocumentWiseItcRej, like the other
                // rejected document schedules, and never into TabDocumentWise.
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalB2bRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabB2BItcRevRej.FontWeight = FontWeights.Bold;
                    sfB2bItcRevRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalB2baRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabB2BAItcRevRej.FontWeight = FontWeights.Bold;
                    sfB2baItcRevRej.FontWeight = FontWeights.Regular;
                }
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalCdnrRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabCDNRItcRevRej.FontWeight = FontWeights.Bold;
                    sfCdnrItcRevRej.FontWeight = FontWeights.Regular;
                }
                // This is the last check of the method. When the method gets here without an
                // exception, every tab holds either the Regular from the reset or a Bold from a
                // matching check, so the weights reflect only this statement and DataSource.
                if (dsGSTR2b != null && dsGSTR2b.DocItcReversalCdnraRejected?.Where(x => x.Ctin != null)?.Count() > 0)
                {
                    TabDocumentWiseItcRej.FontWeight = FontWeights.Bold;
                    TabCDNRAItcRevRej.FontWeight = FontWeights.Bold;
                    sfCdnraItcRevRej.FontWeight = FontWeights.Regular;
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining checks, leaving tabs partly bolded after the
                // full reset. The error is logged against ProgressPanel and is not rethrown, so
                // the screen still displays.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
