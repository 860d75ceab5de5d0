/*
 * Shows the data held in DataSource in four groups of grids: supplier-wise, document-wise, and the
 * rejected versions of each. On each call, AssignItemSourceToGrid empties every grid in every
 * group, then binds only the grid under each group's selected tab, so at most four grids hold rows
 * at a time. The two tab-change handlers at the end call it again whenever the supplier-wise or
 * document-wise tab selection changes. A progress panel is shown for the whole rebind, and
 * DataSource must be assigned before a call or every grid stays empty.
 */
using System.Threading.Tasks;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {

        /// <summary>
        /// Source of every grid's rows. The setter does nothing else, so new data appears only
        /// after the next call to AssignItemSourceToGrid.
        /// </summary>
        public Gstr2B DataSource { get; set; }
        /// <summary>
        /// Rebinds all four grid groups from DataSource in one pass. It reads each group's tab
        /// control on every call, so a change in any one tab also refreshes the other groups.
        /// </summary>
        private async Task AssignItemSourceToGrid()
        {
            // The panel stays visible until the final step, which turns it off after all four
            // groups have been rebound.
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Please Wait Loading Data....";
            // The short await gives control back to the UI thread so the progress text can render.
            // The grid assignments that follow run in one go with no further awaits.
            await Task.Delay(20);

            #region Supplier Wise

            //Clear ItemSource for All Grids 
            sfSupplierWiseB2b.ItemsSource = null;
            // Every supplier-wise grid is cleared, not just the one being replaced. That way grids
            // on tabs that are not selected drop their rows and keep no stale data from an earlier
            // DataSource.
            sfSupplierWiseB2ba.ItemsSource = null;
            sfSupplierWiseCdnr.ItemsSource = null;
            sfSupplierWiseCdnra.ItemsSource = null;
            sfSupplierWiseIsd.ItemsSource = null;
            sfSupplierWiseIsda.ItemsSource = null;
            sfSupplierWiseImpgSez.ItemsSource = null;
            sfSupplierWiseEcom.ItemsSource = null;
            sfSupplierWiseEcoma.ItemsSource = null;
            sfSupplierWiseB2bItcRev.ItemsSource = null;
            sfSupplierWiseB2baItcRev.ItemsSource = null;
            sfSupplierWiseCdnrIitcRev.ItemsSource = null;
            sfSupplierWiseCdnraItcRev.ItemsSource = null;

            //Clear ItemSource for All Grids 
            sfB2b.ItemsSource = null;
            // The document-wise grids are cleared the same way before the document-wise switch
            // below binds one of them.
            sfB2ba.ItemsSource = null;
            sfCdnr.ItemsSource = null;
            sfCdnra.ItemsSource = null;
            sfIsd.ItemsSource = null;
            sfIsda.ItemsSource = null;
            sfImpg.ItemsSource = null;
            sfImpgSez.ItemsSource = null;
            sfEcom.ItemsSource = null;
            sfEcoma.ItemsSource = null;
            sfB2bItcRev.ItemsSource = null;
            sfB2baItcRev.ItemsSource = null;
            sfCdnrItcRev.ItemsSource = null;
            sfCdnraItcRrev.ItemsSource = null;

            // Maps the selected tab index to one grid and its summary list. For example, index 3
            // binds sfSupplierWiseCdnra to CpCdnraSummary. This group has 13 tabs (0–12) and no
            // IMPG tab, so index 6 is IMPGSEZ here. If DataSource is null, the null-conditional
            // yields null and the grid stays empty.
            switch (tabSupplierWiseMainTab.SelectedIndex)
            {
                case 0: //B2B Tab
                    sfSupplierWiseB2b.ItemsSource = DataSource?.CpB2bSummary;
                    break;
                case 1: //B2BA Tab
                    sfSupplierWiseB2ba.ItemsSource = DataSource?.CpB2baSummary;
                    break;
                case 2: //CDNR tab
                    sfSupplierWiseCdnr.ItemsSource = DataSource?.CpCdnrSummary;
                    break;
                case 3: //CDNRA Tab
                    sfSupplierWiseCdnra.ItemsSource = DataSource?.CpCdnraSummary;
                    break;
                case 4: //ISD Tab
                    sfSupplierWiseIsd.ItemsSource = DataSource?.CpIsdSummary;
                    break;
                case 5: //ISDA Tab
                    sfSupplierWiseIsda.ItemsSource = DataSource?.CpIsdaSummary;
                    break;
                case 6: //IMPGSEZ Tab
                    sfSupplierWiseImpgSez.ItemsSource = DataSource?.CpImpgSezSummary;
                    break;
                case 7://ECOM Tab 
                    sfSupplierWiseEcom.ItemsSource = DataSource?.CpEcomSummary;
                    break;
                case 8: //ECOMA Tab
                    sfSupplierWiseEcoma.ItemsSource = DataSource?.CpEcomaSummary;
                    break;
                case 9://B2B ITC Revarsal
                    sfSupplierWiseB2bItcRev.ItemsSource = DataSource?.CpItcReversalB2bSummary;
                    break;
                case 10://B2BA ITC Revarsal
                    sfSupplierWiseB2baItcRev.ItemsSource = DataSource?.CpItcReversalB2baSummary;
                    break;
                case 11://CDNR ITC Revarsal
                    sfSupplierWiseCdnrIitcRev.ItemsSource = DataSource?.CpItcReversalCdnrSummary;
                    break;
                case 12://CDNRA ITC Revarsal
                    sfSupplierWiseCdnraItcRev.ItemsSource = DataSource?.CpItcReversalCdnraSummary;
                    break;
                // An index of -1 (no tab selected) or one above 12 matches no case, so every
                // supplier-wise grid stays cleared.
                default:
                    break;
            }

            #endregion
            #region Document Wise

            // The document-wise group has 14 tabs (0–13) because it includes IMPG at index 6. From
            // that index on, the same number means a different category than in the supplier-wise
            // switch. For example, index 7 is IMPGSEZ here but ECOM there, so the two switches
            // cannot share a mapping.
            switch (tabDocumentWiseMainTab.SelectedIndex) 
            {
                case 0: //B2B Tab
                    sfB2b.ItemsSource = DataSource?.DocB2b;
                    break;
                case 1: //B2BA Tab
                    sfB2ba.ItemsSource = DataSource?.DocB2ba;
                    break;
                case 2: //CDNR tab
                    sfCdnr.ItemsSource = DataSource?.DocCdnr;
                    break;
                case 3: //CDNRA Tab
                    sfCdnra.ItemsSource = DataSource?.DocCdnra;
                    break;
                case 4: //ISD Tab
                    sfIsd.ItemsSource = DataSource?.DocIsd;
                    break;
                case 5: //ISDA Tab
                    sfIsda.ItemsSource = DataSource?.DocIsda;
                    break;
                case 6: //IMPG Tab
                    sfImpg.ItemsSource = DataSource?.DocImpg;
                    break;
                case 7: //IMPGSEZ Tab
                    sfImpgSez.ItemsSource = DataSource?.DocImpgSez;
                    break;
                case 8://ECOM Tab 
                    sfEcom.ItemsSource = DataSource?.DocEcom;
                    break;
                case 9: //ECOMA Tab
                    sfEcoma.ItemsSource = DataSource?.DocEcoma;
                    break;
                case 10://B2B ITC Revarsal
                    sfB2bItcRev.ItemsSource = DataSource?.DocItcReversalB2b;
                    break;
                case 11://B2BA ITC Revarsal
                    sfB2baItcRev.ItemsSource = DataSource?.DocItcReversalB2ba;
                    break;
                case 12://CDNR ITC Revarsal
                    sfCdnrItcRev.ItemsSource = DataSource?.DocItcReversalCdnr;
                    break;
                case 13://CDNRA ITC Revarsal
                    sfCdnraItcRrev.ItemsSource = DataSource?.DocItcReversalCdnra;
                    break;
                // Indexes outside 0–13, including -1, leave every document-wise grid empty.
                default:
                    break;
            }

            #endregion


            #region Supplier Wise Rejected

            //Clear ItemSource for All Grids 
            sfSupplierWiseB2bRej.ItemsSource = null;
            // The rejected grids follow the same pattern: clear all, then bind only the selected
            // one. This keeps the rejected tabs independent of the selections in the main groups.
            sfSupplierWiseB2baRej.ItemsSource = null;
            sfSupplierWiseCdnrRej.ItemsSource = null;
            sfSupplierWiseCdnraRej.ItemsSource = null;
            sfSupplierWiseIsdRej.ItemsSource = null;
            sfSupplierWiseIsdaRej.ItemsSource = null;
            sfSupplierWiseImpgSezRej.ItemsSource = null;
            sfSupplierWiseEcomRej.ItemsSource = null;
            sfSupplierWiseEcomaRej.ItemsSource = null;
            sfSupplierWiseB2bItcRevRej.ItemsSource = null;
            sfSupplierWiseB2baItcRevRej.ItemsSource = null;
            sfSupplierWiseCdnrIitcRevRej.ItemsSource = null;
            sfSupplierWiseCdnraItcRevRej.ItemsSource = null;

            //Clear ItemSource for All Grids 
            sfB2bRej.ItemsSource = null;
            // The rejected document-wise grids are emptied here before the last switch rebinds one
            // of them.
            sfB2baRej.ItemsSource = null;
            sfCdnrRej.ItemsSource = null;
            sfCdnraRej.ItemsSource = null;
            sfIsdRej.ItemsSource = null;
            sfIsdaRej.ItemsSource = null;
            sfImpgRej.ItemsSource = null;
            sfImpgSezRej.ItemsSource = null;
            sfEcomRej.ItemsSource = null;
            sfEcomaRej.ItemsSource = null;
            sfB2bItcRevRej.ItemsSource = null;
            sfB2baItcRevRej.ItemsSource = null;
            sfCdnrItcRevRej.ItemsSource = null;
            sfCdnraItcRevRej.ItemsSource = null;

            // Uses the same 0–12 layout as the supplier-wise switch, with IMPGSEZ at 6 and no
            // IMPG. Each case reads the matching Rejected summary list from DataSource.
            switch (tabSupplierWiseItcRejMainTab.SelectedIndex) 
            {
                case 0: //B2B Tab
                    sfSupplierWiseB2bRej.ItemsSource = DataSource?.CpB2bRejectedSummary;
                    break;
                case 1: //B2BA Tab
                    sfSupplierWiseB2baRej.ItemsSource = DataSource?.CpB2baRejectedSummary;
                    break;
                case 2: //CDNR tab
                    sfSupplierWiseCdnrRej.ItemsSource = DataSource?.CpCdnrRejectedSummary;
                    break;
                case 3: //CDNRA Tab
                    sfSupplierWiseCdnraRej.ItemsSource = DataSource?.CpCdnraRejectedSummary;
                    break;
                case 4: //ISD Tab
                    sfSupplierWiseIsdRej.ItemsSource = DataSource?.CpIsdRejectedSummary;
                    break;
                case 5: //ISDA Tab
                    sfSupplierWiseIsdaRej.ItemsSource = DataSource?.CpIsdaRejectedSummary;
                    break;
                case 6: //IMPGSEZ Tab
                    sfSupplierWiseImpgSezRej.ItemsSource = DataSource?.CpImpgSezRejectedSummary;
                    break;
                case 7://ECOM Tab 
                    sfSupplierWiseEcomRej.ItemsSource = DataSource?.CpEcomRejectedSummary;
                    break;
                case 8: //ECOMA Tab
                    sfSupplierWiseEcomaRej.ItemsSource = DataSource?.CpEcomaRejectedSummary;
                    break;
                case 9://B2B ITC Revarsal
                    sfSupplierWiseB2bItcRevRej.ItemsSource = DataSource?.CpItcReversalB2bRejectedSummary;
                    break;
                case 10://B2BA ITC Revarsal
                    sfSupplierWiseB2baItcRevRej.ItemsSource = DataSource?.CpItcReversalB2baRejectedSummary;
                    break;
                case 11://CDNR ITC Revarsal
                    sfSupplierWiseCdnrIitcRevRej.ItemsSource = DataSource?.CpItcReversalCdnrRejectedSummary;
                    break;
                case 12://CDNRA ITC Revarsal
                    sfSupplierWiseCdnraItcRevRej.ItemsSource = DataSource?.CpItcReversalCdnraRejectedSummary;
                    break;
                // Any other index leaves all rejected supplier-wise grids cleared.
                default:
                    break;
            }

            #endregion
            #region Document Wise Rejected

            // Uses the 0–13 layout of the document-wise switch, with IMPG at 6 and IMPGSEZ at 7.
            // Each case reads the matching Rejected document list.
            switch (tabDocumentWiseItcRejMainTab.SelectedIndex) 
            {
                case 0: //B2B Tab
                    sfB2bRej.ItemsSource = DataSource?.DocB2bRejected;
                    break;
                case 1: //B2BA Tab
                    sfB2baRej.ItemsSource = DataSource?.DocB2baRejected;
                    break;
                case 2: //CDNR tab
                    sfCdnrRej.ItemsSource = DataSource?.DocCdnrRejected;
                    break;
                case 3: //CDNRA Tab
                    sfCdnraRej.ItemsSource = DataSource?.DocCdnraRejected;
                    break;
                case 4: //ISD Tab
                    sfIsdRej.ItemsSource = DataSource?.DocIsdRejected;
                    break;
                case 5: //ISDA Tab
                    sfIsdaRej.ItemsSource = DataSource?.DocIsdaRejected;
                    break;
                case 6: //IMPG Tab
                    sfImpgRej.ItemsSource = DataSource?.DocImpgRejected;
                    break;
                case 7: //IMPGSEZ Tab
                    sfImpgSezRej.ItemsSource = DataSource?.DocImpgSezRejected;
                    break;
                case 8://ECOM Tab 
                    sfEcomRej.ItemsSource = DataSource?.DocEcomRejected;
                    break;
                case 9: //ECOMA Tab
                    sfEcomaRej.ItemsSource = DataSource?.DocEcomaRejected;
                    break;
                case 10://B2B ITC Revarsal
                    sfB2bItcRevRej.ItemsSource = DataSource?.DocItcReversalB2bRejected;
                    break;
                case 11://B2BA ITC Revarsal
                    sfB2baItcRevRej.ItemsSource = DataSource?.DocItcReversalB2baRejected;
                    break;
                case 12://CDNR ITC Revarsal
                    sfCdnrItcRevRej.ItemsSource = DataSource?.DocItcReversalCdnrRejected;
                    break;
                case 13://CDNRA ITC Revarsal
                    sfCdnraItcRevRej.ItemsSource = DataSource?.DocItcReversalCdnraRejected;
                    break;
                default:
                    break;
            }
            #endregion
            // Runs only after all four switches have finished, so the panel covers the whole
            // rebind.
            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Its signature fits a dependency-property change callback, so it runs each time the
        /// supplier-wise tab's SelectedIndex changes. It is async void because it is an event
        /// handler, and its caller does not wait for the rebind to finish.
        /// </summary>
        private async void tabSupplierWiseMainTab_SelectedIndexChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }
        /// <summary>
        /// Does the same for the document-wise tab. It rebinds all four groups, not only the
        /// document-wise grids, because AssignItemSourceToGrid has no way to rebind a single group.
        /// </summary>
        private async void tabDocumentWiseMainTab_SelectedIndexChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }
    }
}
