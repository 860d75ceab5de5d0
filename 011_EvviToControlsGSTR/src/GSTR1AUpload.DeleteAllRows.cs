/*
 * Turns a right-click on a schedule grid into pending deletions in DatabaseContext. Data flows
 * from the SfDataGrid selection, read as cells or as row items according to the grid's selection
 * unit, to a single type name. From that name it goes to one DataSource collection, whose records
 * with a key above zero are put in the Deleted entity state one by one from a snapshot list.
 * DataSource, DatabaseContext, ReturnStatus and Logger come from the enclosing class or its base
 * and are shared with the rest of that class. Nothing here saves the context, so the marks reach
 * the store only when DatabaseContext is saved.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using System.Linq;
using Syncfusion.UI.Xaml.Grid;
using static EvviTo.Controls.GSTR.GSTR1AUpload;
using EvviTo.Controls.Common;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using System.Web;
using System.Linq.Expressions;
using System.Data;
using Microsoft.Win32;
using GenerateUDIN;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using API = EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Handler for the grid context menu's "delete all rows" item. It checks the return status,
        /// asks for confirmation, then works out the schedule from the runtime type name of the
        /// first selected row or cell. Every saved record of that whole schedule is then marked
        /// Deleted, not just the selected rows. Being async void, any exception after the first
        /// await cannot reach the caller, so the catch below is the only place failures are seen.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            // The try spans every step from the status check to the success message. Even a bad
            // cast of the sender or a failing MessageBox call therefore ends in the same catch.
            // There is no finally block, so nothing is undone or reset on the way out.
            try
            {
                // The checks are substring matches, so any status text containing "Return Filed"
                // or "Submitted" blocks the action. A null ReturnStatus makes both checks false,
                // so the delete is allowed.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    // The message quotes the whole ReturnStatus value, not only the phrase that
                    // matched. A status holding Return Filed along with other text is shown in
                    // full between the single quotes.
                    MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                    // Returning before the casts means a blocked status never touches the grid or
                    // DatabaseContext, and the confirmation prompt is never shown.
                    return;
                }

                // These casts assume the sender is a MenuItem placed directly in a ContextMenu
                // whose PlacementTarget is an SfDataGrid. Anything else throws
                // InvalidCastException, which the catch logs with no message to the user.
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                // PlacementTarget is the element the menu was opened on. That lets one handler
                // serve several grids and always act on the grid the user right-clicked. The grid
                // is read once here and reused for both the selection unit test and the selection
                // itself.
                SfDataGrid grid = (SfDataGrid)contextMenu.PlacementTarget;
                // marked is the only signal for the success message. It becomes true once a
                // selection yields a type to match and is reset to false by either default case. A
                // declined prompt, an empty selection or an unknown row type therefore all leave
                // it false.
                bool marked = false;

                // Answering No skips the whole block, so nothing is marked and no success message
                // appears.
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The grid's selection unit decides where the selection is read from. In cell
                    // mode the selected cells are read, because SelectedItems is not the source
                    // here. In any other mode the selected row items are read.
                    if (grid.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    {
                        // GetSelectedCells returns one entry per selected cell, so the count here
                        // is cells, not rows. For example, two whole rows selected in a grid of
                        // five columns give ten entries.
                        var GridCellRangeInfo = grid.GetSelectedCells();
                        // The list is typed as object because the grid can be bound to any of the
                        // schedule entity types, and the concrete type is read back only through
                        // GetType. Distinct later compares these objects with their Equals method,
                        // which is reference equality unless the entity class overrides it.
                        List<object> records = new List<object>();
                        // Each selected cell gives the data object of its row, so a row with
                        // several selected cells is added more than once.
                        foreach (GridCellInfo info in GridCellRangeInfo)
                        {
                            // RowData is the bound item behind the cell's row. It is the same
                            // object whose runtime type name is matched against the case labels,
                            // and every cell of one row yields that row's item again.
                            records.Add(info.RowData);
                        }

                        // Distinct collapses those repeats by equality. For example, three
                        // selected cells across two rows leave two entries.
                        var records2 = records.Distinct().ToList();

                        // With no selected cells nothing is marked and no success message is
                        // shown.
                        if (records2.Count() > 0)
                        {
                            // Only the first entry's type picks the schedule. If the selection
                            // spans different row types, the other types are ignored.
                            var type = records2[0].GetType().Name;
                            // marked is set before the switch, so any matched case counts as
                            // success even if nothing passes its key filter. For example, a
                            // selected B2BInv row whose InvId is still 0, being the only record in
                            // B2BInvs, leads to no marks at all, yet All Rows Deleted is still
                            // shown.
                            marked = true;

                            // Matching is on the short class name as a string. A row type whose
                            // name matches no case falls to the default, so nothing is marked and
                            // no success is reported. Renaming an entity class silently stops its
                            // case from matching.
                            switch (type)
                            {
                                // Each case reads its schedule from DataSource rather than from
                                // the grid's rows, so the selection only decides which collection
                                // is used. Records the grid does not show, because of a filter or
                                // paging, are marked as well if they sit in that collection with a
                                // positive key.
                                case "B2BInv":
                                    // Only records with a key above zero are taken, so records
                                    // with InvId of zero or less are left untouched. ToList takes
                                    // a snapshot, so the loop below changes this local list, not
                                    // the DataSource collection.
                                    var records1 = DataSource.B2BInvs.Where(x => x.InvId > 0).ToList();
                                    // ToList never returns null, so this check always passes. An
                                    // empty schedule simply skips the loop.
                                    if (records1 != null)
                                    {
                                        // Each pass takes the head of the snapshot, marks it, and
                                        // removes it from the local list. For example, 4 records
                                        // mean 4 passes before Count reaches 0.
                                        while (records1.Count() > 0)
                                        {
                                            // Setting the state to Deleted through Entry attaches
                                            // the entity to DatabaseContext if it is not tracked
                                            // yet. The row only leaves the store when the
                                            // context's changes are saved. Until then this is a
                                            // pending change in the context.
                                            DatabaseContext.Entry(records1[0]).State = System.Data.Entity.EntityState.Deleted;
                                            // Removing the head shifts the remaining entries down,
                                            // so index zero always holds the next unmarked record.
                                            // Remove finds the first equal element, which is the
                                            // head itself. Each pass shrinks the list by exactly
                                            // one, so the loop always ends.
                                            records1.Remove(records1[0]);
                                        }
                                    }
                                    // Every case ends with break, so one click marks at most one
                                    // schedule and control goes straight on to the short delay
                                    // below the switch.
                                    break;
                                case "B2BAInv":
                                    // Same pattern as the B2BInv case, applied to the amendment
                                    // invoice set, with the same InvId above zero filter.
                                    var records3 = DataSource.B2BAInvs.Where(x => x.InvId > 0).ToList();
                                    if (records3 != null)
                                    {
                                        while (records3.Count() > 0)
                                        {
                                            // Entity Framework throws when DatabaseContext already
                                            // tracks a different instance with the same key as the
                                            // one passed to Entry. The loop would then stop part
                                            // way, after the records already marked in this
                                            // schedule.
                                            DatabaseContext.Entry(records3[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records3.Remove(records3[0]);
                                        }
                                    }
                                    break;
                                // B2CLInv maps to the pluralised B2CLInvs set, following the same
                                // pattern as B2BInv. For example, a set holding records with InvId
                                // 0, 7 and 9 gives a snapshot of two records, two loop passes, and
                                // leaves the zero-key record alone.
                                case "B2CLInv":
                                    var records5 = DataSource.B2CLInvs.Where(x => x.InvId > 0).ToList();
                                    if (records5 != null)
                                    {
                                        while (records5.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records5[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records5.Remove(records5[0]);
                                        }
                                    }
                                    break;
                                // This is the amendment counterpart of B2CLInv and works on
                                // B2CLAInvs. Because each type name has its own case, selecting an
                                // original B2CL row never touches the amendment set, and the
                                // reverse holds too.
                                case "B2CLAInv":
                                    var records7 = DataSource.B2CLAInvs.Where(x => x.InvId > 0).ToList();
                                    if (records7 != null)
                                    {
                                        while (records7.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records7[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records7.Remove(records7[0]);
                                        }
                                    }
                                    break;
                                case "B2CSInv":
                                    // The B2CSInv row type maps to the B2CS collection. The class
                                    // name and the collection name differ, so both must be kept in
                                    // step when either is renamed.
                                    var records9 = DataSource.B2CS.Where(x => x.InvId > 0).ToList();
                                    if (records9 != null)
                                    {
                                        while (records9.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records9[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records9.Remove(records9[0]);
                                        }
                                    }
                                    break;
                                case "B2CSAInv":
                                    // B2CSAInv maps to B2CSA. Like B2CS, that collection name
                                    // drops the Inv suffix the class name carries, so the case
                                    // label cannot be derived from the collection name.
                                    var records11 = DataSource.B2CSA.Where(x => x.InvId > 0).ToList();
                                    if (records11 != null)
                                    {
                                        while (records11.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records11[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records11.Remove(records11[0]);
                                        }
                                    }
                                    break;
                                case "ExportInv":
                                    // ExportInv maps to the Export collection. Only records with
                                    // InvId above zero are marked.
                                    var records13 = DataSource.Export.Where(x => x.InvId > 0).ToList();
                                    if (records13 != null)
                                    {
                                        while (records13.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records13[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records13.Remove(records13[0]);
                                        }
                                    }
                                    break;
                                case "ExportInvAmedment":
                                    // The case text must match the class name letter for letter,
                                    // including the Amedment spelling. A class spelled any other
                                    // way would fall to the default case, mark nothing and show no
                                    // success message.
                                    var records15 = DataSource.ExportAmedment.Where(x => x.InvId > 0).ToList();
                                    if (records15 != null)
                                    {
                                        while (records15.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records15[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records15.Remove(records15[0]);
                                        }
                                    }
                                    break;
                                case "TaxLiability":
                                    // TaxLiability rows also use InvId as the key tested above
                                    // zero.
                                    var records17 = DataSource.TaxLiabilities.Where(x => x.InvId > 0).ToList();
                                    if (records17 != null)
                                    {
                                        while (records17.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records17[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records17.Remove(records17[0]);
                                        }
                                    }
                                    break;
                                case "TaxLiabilityAmedment":
                                    // The collection name pluralises the Liability part and keeps
                                    // Amedment at the end, so it reads TaxLiabilitiesAmedment
                                    // while the case label reads TaxLiabilityAmedment.
                                    var records19 = DataSource.TaxLiabilitiesAmedment.Where(x => x.InvId > 0).ToList();
                                    if (records19 != null)
                                    {
                                        while (records19.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records19[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records19.Remove(records19[0]);
                                        }
                                    }
                                    break;
                                case "CreditDebitRegistredDealer":
                                    // Credit and debit note schedules use CdnId instead of InvId
                                    // as the key that must be above zero.
                                    var records21 = DataSource.CreditDebitsRegDealer.Where(x => x.CdnId > 0).ToList();
                                    if (records21 != null)
                                    {
                                        while (records21.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records21[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records21.Remove(records21[0]);
                                        }
                                    }
                                    break;
                                case "CreditDebitRegistredDealerAmendment":
                                    // This label is spelled Amendment, while its collection and
                                    // the unregistered dealer amendment label use Amedment. Each
                                    // label has to be copied from its own class name rather than
                                    // built from a pattern shared by its neighbours.
                                    var records23 = DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CdnId > 0).ToList();
                                    if (records23 != null)
                                    {
                                        while (records23.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records23[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records23.Remove(records23[0]);
                                        }
                                    }
                                    break;
                                case "CreditDebitUnRegistredDealer":
                                    // The class name spells out UnRegistredDealer while the
                                    // collection shortens it to UnRegDealer. The filter switches
                                    // back to CdnId, the key shared by all four credit and debit
                                    // cases.
                                    var records25 = DataSource.CreditDebitsUnRegDealer.Where(x => x.CdnId > 0).ToList();
                                    if (records25 != null)
                                    {
                                        while (records25.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records25[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records25.Remove(records25[0]);
                                        }
                                    }
                                    break;
                                case "CreditDebitUnRegistredDealerAmedment":
                                    // The unregistered dealer amendment set is marked in full
                                    // whenever its row type is selected. Selecting an unregistered
                                    // dealer original row marks only CreditDebitsUnRegDealer and
                                    // leaves this set as it is.
                                    var records27 = DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.CdnId > 0).ToList();
                                    if (records27 != null)
                                    {
                                        while (records27.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records27[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records27.Remove(records27[0]);
                                        }
                                    }
                                    break;
                                case "NilSupply":
                                    // NilSupply rows map to the Nil collection and use NilId as
                                    // the key.
                                    var records29 = DataSource.Nil.Where(x => x.NilId > 0).ToList();
                                    if (records29 != null)
                                    {
                                        while (records29.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records29[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records29.Remove(records29[0]);
                                        }
                                    }
                                    break;
                                case "HsnSummary":
                                    // All three HSN schedules use HsnSumId. HsnSummary maps to the
                                    // HsnSac collection.
                                    var records31 = DataSource.HsnSac.Where(x => x.HsnSumId > 0).ToList();
                                    if (records31 != null)
                                    {
                                        while (records31.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records31[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records31.Remove(records31[0]);
                                        }
                                    }
                                    break;
                                case "HsnB2BSummaryDetail":
                                    // HsnB2BSummaryDetail maps to HsnB2BSummary. The class name
                                    // ends in Detail but the collection name does not, and the key
                                    // is HsnSumId as for HsnSummary.
                                    var records33 = DataSource.HsnB2BSummary.Where(x => x.HsnSumId > 0).ToList();
                                    if (records33 != null)
                                    {
                                        while (records33.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records33[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records33.Remove(records33[0]);
                                        }
                                    }
                                    break;
                                case "HsnB2CSummaryDetail":
                                    // The B2C HSN detail case mirrors the B2B one above, switching
                                    // only the collection to HsnB2CSummary. Records with HsnSumId
                                    // of zero or less stay out of the snapshot.
                                    var records35 = DataSource.HsnB2CSummary.Where(x => x.HsnSumId > 0).ToList();
                                    if (records35 != null)
                                    {
                                        while (records35.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records35[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records35.Remove(records35[0]);
                                        }
                                    }
                                    break;
                                case "TaxPaid":
                                    // The tax paid schedules use TaxPaidId. Their collection names
                                    // start in lower case.
                                    var records37 = DataSource.taxPaid.Where(x => x.TaxPaidId > 0).ToList();
                                    if (records37 != null)
                                    {
                                        while (records37.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records37[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records37.Remove(records37[0]);
                                        }
                                    }
                                    break;
                                case "TaxPaidAmedment":
                                    // The amendment tax paid set is taxPaidAmedment, with the same
                                    // lower-case start as taxPaid and the same TaxPaidId filter.
                                    var records39 = DataSource.taxPaidAmedment.Where(x => x.TaxPaidId > 0).ToList();
                                    if (records39 != null)
                                    {
                                        while (records39.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records39[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records39.Remove(records39[0]);
                                        }
                                    }
                                    break;
                                case "DocumentIssued":
                                    // DocumentIssued maps to DocIssued and uses DocId.
                                    var records41 = DataSource.DocIssued.Where(x => x.DocId > 0).ToList();
                                    if (records41 != null)
                                    {
                                        while (records41.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records41[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records41.Remove(records41[0]);
                                        }
                                    }
                                    break;
                                case "DBSupEcoSec9Of5Detail":
                                    // The supplier and e-commerce detail schedules from here on
                                    // all use a plain Id above zero. Each case name carries a DB
                                    // prefix that its collection name lacks.
                                    var records43 = DataSource.SupEcoSec9Of5Detail.Where(x => x.Id > 0).ToList();
                                    if (records43 != null)
                                    {
                                        while (records43.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records43[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records43.Remove(records43[0]);
                                        }
                                    }
                                    break;
                                case "DBSupEcoSec52Detail":
                                    // DBSupEcoSec52Detail maps to SupEcoSec52Detail under the same
                                    // rule as the Sec9Of5 case above: the collection name is the
                                    // label without its DB prefix, and Id must be above zero.
                                    var records45 = DataSource.SupEcoSec52Detail.Where(x => x.Id > 0).ToList();
                                    if (records45 != null)
                                    {
                                        while (records45.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records45[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records45.Remove(records45[0]);
                                        }
                                    }
                                    break;
                                case "DBSupEcoASec9Of5Detail":
                                    // The ASec labels add an A after SupEco, and their collections
                                    // keep that A. For example, DBSupEcoASec9Of5Detail maps to
                                    // SupEcoASec9Of5Detail.
                                    var records47 = DataSource.SupEcoASec9Of5Detail.Where(x => x.Id > 0).ToList();
                                    if (records47 != null)
                                    {
                                        while (records47.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records47[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records47.Remove(records47[0]);
                                        }
                                    }
                                    break;
                                case "DBSupEcoASec52Detail":
                                    var records49 = DataSource.SupEcoASec52Detail.Where(x => x.Id > 0).ToList();
                                    if (records49 != null)
                                    {
                                        while (records49.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records49[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records49.Remove(records49[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomB2bDetail":
                                    // The e-commerce detail cases all follow one rule. The label
                                    // is the collection name with DB in front, so DBEcomB2bDetail
                                    // pairs with EcomB2bDetail, filtered on Id above zero.
                                    var records51 = DataSource.EcomB2bDetail.Where(x => x.Id > 0).ToList();
                                    if (records51 != null)
                                    {
                                        while (records51.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records51[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records51.Remove(records51[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomB2cDetail":
                                    var records53 = DataSource.EcomB2cDetail.Where(x => x.Id > 0).ToList();
                                    if (records53 != null)
                                    {
                                        while (records53.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records53[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records53.Remove(records53[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToBDetail":
                                    var records55 = DataSource.EcomUrpToBDetail.Where(x => x.Id > 0).ToList();
                                    if (records55 != null)
                                    {
                                        while (records55.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records55[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records55.Remove(records55[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToCDetail":
                                    var records57 = DataSource.EcomUrpToCDetail.Where(x => x.Id > 0).ToList();
                                    if (records57 != null)
                                    {
                                        while (records57.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records57[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records57.Remove(records57[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomB2baDetail":
                                    // Amendment e-commerce labels mark the amendment with a
                                    // lower-case a before Detail, as in B2ba and B2ca. A wrong
                                    // letter case in the label means the type never matches.
                                    var records59 = DataSource.EcomB2baDetail.Where(x => x.Id > 0).ToList();
                                    if (records59 != null)
                                    {
                                        while (records59.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records59[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records59.Remove(records59[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomB2caDetail":
                                    var records61 = DataSource.EcomB2caDetail.Where(x => x.Id > 0).ToList();
                                    if (records61 != null)
                                    {
                                        while (records61.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records61[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records61.Remove(records61[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToBaDetail":
                                    var records63 = DataSource.EcomUrpToBaDetail.Where(x => x.Id > 0).ToList();
                                    if (records63 != null)
                                    {
                                        while (records63.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records63[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records63.Remove(records63[0]);
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToCaDetail":
                                    // This is the last e-commerce amendment case. After its loop,
                                    // control leaves the switch with marked still true and goes on
                                    // to the delay and the success message.
                                    var records65 = DataSource.EcomUrpToCaDetail.Where(x => x.Id > 0).ToList();
                                    if (records65 != null)
                                    {
                                        while (records65.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records65[0]).State = System.Data.Entity.EntityState.Deleted;
                                            records65.Remove(records65[0]);
                                        }
                                    }
                                    break;
                                // Reaching the default leaves DatabaseContext untouched, but the
                                // delay below still runs. The success check afterwards then sees
                                // marked as false and shows nothing.
                                default:
                                    marked = false;
                                    break;
                            }
                            // The short delay yields so the dispatcher can process pending UI work
                            // before the success message opens. The continuation resumes on the UI
                            // thread through the WPF synchronization context.
                            await Task.Delay(10);
                        }
                    }

                    else if (grid.SelectedItems.Count() > 0)
                    {
                        // In row mode only the first selected item's type decides the schedule,
                        // and the whole schedule is marked, not just the selected items. With no
                        // selected items this block is skipped and no success message appears.
                        var type = grid.SelectedItems[0].GetType().Name;
                        // As in the cell branch, marked is set before matching and cleared only by
                        // the default case. A matched schedule with no record above zero still
                        // counts as success.
                        marked = true;

                        // SelectedItems already holds one data object per selected row, so no
                        // Distinct step is needed here. The cell branch needs one only because
                        // several cells can point at the same row.
                        switch (type)
                        {
                            case "B2BInv":
                                // The row-mode cases repeat the cell-mode cases one for one, with
                                // the same collections, key filters and name matching. A schedule
                                // added to one switch has to be added to the other, or it will
                                // only work in one selection mode.
                                var records = DataSource.B2BInvs.Where(x => x.InvId > 0).ToList();
                                if (records != null)
                                {
                                    while (records.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records.Remove(records[0]);
                                    }
                                }
                                break;
                            case "B2BAInv":
                                // records and records2 here are new locals scoped to this branch's
                                // switch. The cell branch's lists of the same names belong to that
                                // branch's block, so the two do not clash.
                                var records2 = DataSource.B2BAInvs.Where(x => x.InvId > 0).ToList();
                                if (records2 != null)
                                {
                                    while (records2.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records2[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records2.Remove(records2[0]);
                                    }
                                }
                                break;
                            case "B2CLInv":
                                // The row-mode B2CL case works exactly like its cell-mode twin. It
                                // takes the B2CLInvs records with InvId above zero and marks each
                                // one Deleted from the head of its snapshot.
                                var records3 = DataSource.B2CLInvs.Where(x => x.InvId > 0).ToList();
                                if (records3 != null)
                                {
                                    while (records3.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records3[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records3.Remove(records3[0]);
                                    }
                                }
                                break;
                            case "B2CLAInv":
                                var records4 = DataSource.B2CLAInvs.Where(x => x.InvId > 0).ToList();
                                if (records4 != null)
                                {
                                    while (records4.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records4[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records4.Remove(records4[0]);
                                    }
                                }
                                break;
                            case "B2CSInv":
                                var records5 = DataSource.B2CS.Where(x => x.InvId > 0).ToList();
                                if (records5 != null)
                                {
                                    while (records5.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records5[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records5.Remove(records5[0]);
                                    }
                                }
                                break;
                            case "B2CSAInv":
                                var records6 = DataSource.B2CSA.Where(x => x.InvId > 0).ToList();
                                if (records6 != null)
                                {
                                    while (records6.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records6[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records6.Remove(records6[0]);
                                    }
                                }
                                break;
                            case "ExportInv":
                                // Export rows selected in row mode lead to the whole Export set
                                // with InvId above zero being marked, the same result a cell
                                // selection on an ExportInv row gives.
                                var records7 = DataSource.Export.Where(x => x.InvId > 0).ToList();
                                if (records7 != null)
                                {
                                    while (records7.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records7[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records7.Remove(records7[0]);
                                    }
                                }
                                break;
                            case "ExportInvAmedment":
                                var records8 = DataSource.ExportAmedment.Where(x => x.InvId > 0).ToList();
                                if (records8 != null)
                                {
                                    while (records8.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records8[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records8.Remove(records8[0]);
                                    }
                                }
                                break;
                            case "TaxLiability":
                                // Worked trace: a TaxLiability row is selected, and TaxLiabilities
                                // holds records with InvId 3, 4 and 0. The snapshot holds the
                                // first two, the loop runs twice, and the record with InvId 0
                                // keeps whatever state it had.
                                var records9 = DataSource.TaxLiabilities.Where(x => x.InvId > 0).ToList();
                                if (records9 != null)
                                {
                                    while (records9.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records9[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records9.Remove(records9[0]);
                                    }
                                }
                                break;
                            case "TaxLiabilityAmedment":
                                var records10 = DataSource.TaxLiabilitiesAmedment.Where(x => x.InvId > 0).ToList();
                                if (records10 != null)
                                {
                                    while (records10.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records10[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records10.Remove(records10[0]);
                                    }
                                }
                                break;
                            case "CreditDebitRegistredDealer":
                                // Credit and debit note cases keep CdnId as the key in row mode
                                // too. The registered dealer set is marked in full whenever the
                                // first selected item is of this type.
                                var records11 = DataSource.CreditDebitsRegDealer.Where(x => x.CdnId > 0).ToList();
                                if (records11 != null)
                                {
                                    while (records11.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records11[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records11.Remove(records11[0]);
                                    }
                                }
                                break;
                            case "CreditDebitRegistredDealerAmendment":
                                var records12 = DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CdnId > 0).ToList();
                                if (records12 != null)
                                {
                                    while (records12.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records12[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records12.Remove(records12[0]);
                                    }
                                }
                                break;
                            case "CreditDebitUnRegistredDealer":
                                var records13 = DataSource.CreditDebitsUnRegDealer.Where(x => x.CdnId > 0).ToList();
                                if (records13 != null)
                                {
                                    while (records13.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records13[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records13.Remove(records13[0]);
                                    }
                                }
                                break;
                            case "CreditDebitUnRegistredDealerAmedment":
                                var records14 = DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.CdnId > 0).ToList();
                                if (records14 != null)
                                {
                                    while (records14.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records14[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records14.Remove(records14[0]);
                                    }
                                }
                                break;
                            case "NilSupply":
                                // NilSupply in row mode reads DataSource.Nil with the NilId
                                // filter, matching the cell-mode case line for line.
                                var records15 = DataSource.Nil.Where(x => x.NilId > 0).ToList();
                                if (records15 != null)
                                {
                                    while (records15.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records15[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records15.Remove(records15[0]);
                                    }
                                }
                                break;
                            case "HsnSummary":
                                var records16 = DataSource.HsnSac.Where(x => x.HsnSumId > 0).ToList();
                                if (records16 != null)
                                {
                                    while (records16.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records16[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records16.Remove(records16[0]);
                                    }
                                }
                                break;
                            case "HsnB2BSummaryDetail":
                                // The row-mode HSN B2B case uses HsnB2BSummary and HsnSumId,
                                // exactly as in cell mode.
                                var records17 = DataSource.HsnB2BSummary.Where(x => x.HsnSumId > 0).ToList();
                                if (records17 != null)
                                {
                                    while (records17.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records17[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records17.Remove(records17[0]);
                                    }
                                }
                                break;
                            case "HsnB2CSummaryDetail":
                                var records18 = DataSource.HsnB2CSummary.Where(x => x.HsnSumId > 0).ToList();
                                if (records18 != null)
                                {
                                    while (records18.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records18[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records18.Remove(records18[0]);
                                    }
                                }
                                break;
                            case "TaxPaid":
                                var records19 = DataSource.taxPaid.Where(x => x.TaxPaidId > 0).ToList();
                                if (records19 != null)
                                {
                                    while (records19.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records19[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records19.Remove(records19[0]);
                                    }
                                }
                                break;
                            case "TaxPaidAmedment":
                                var records20 = DataSource.taxPaidAmedment.Where(x => x.TaxPaidId > 0).ToList();
                                if (records20 != null)
                                {
                                    while (records20.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records20[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records20.Remove(records20[0]);
                                    }
                                }
                                break;
                            case "DocumentIssued":
                                // DocumentIssued rows again map to DocIssued with DocId above
                                // zero. A selected row whose DocId is still zero is itself left
                                // out of the snapshot.
                                var records21 = DataSource.DocIssued.Where(x => x.DocId > 0).ToList();
                                if (records21 != null)
                                {
                                    while (records21.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records21[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records21.Remove(records21[0]);
                                    }
                                }
                                break;
                            case "DBSupEcoSec9Of5Detail":
                                var records22 = DataSource.SupEcoSec9Of5Detail.Where(x => x.Id > 0).ToList();
                                if (records22 != null)
                                {
                                    while (records22.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records22[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records22.Remove(records22[0]);
                                    }
                                }
                                break;
                            case "DBSupEcoSec52Detail":
                                // The supplier and e-commerce detail cases in row mode repeat the
                                // DB-prefix label rule and the Id filter of the cell-mode cases.
                                var records23 = DataSource.SupEcoSec52Detail.Where(x => x.Id > 0).ToList();
                                if (records23 != null)
                                {
                                    while (records23.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records23[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records23.Remove(records23[0]);
                                    }
                                }
                                break;
                            case "DBSupEcoASec9Of5Detail":
                                var records24 = DataSource.SupEcoASec9Of5Detail.Where(x => x.Id > 0).ToList();
                                if (records24 != null)
                                {
                                    while (records24.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records24[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records24.Remove(records24[0]);
                                    }
                                }
                                break;
                            case "DBSupEcoASec52Detail":
                                var records25 = DataSource.SupEcoASec52Detail.Where(x => x.Id > 0).ToList();
                                if (records25 != null)
                                {
                                    while (records25.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records25[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records25.Remove(records25[0]);
                                    }
                                }
                                break;
                            case "DBEcomB2bDetail":
                                var records26 = DataSource.EcomB2bDetail.Where(x => x.Id > 0).ToList();
                                if (records26 != null)
                                {
                                    while (records26.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records26[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records26.Remove(records26[0]);
                                    }
                                }
                                break;
                            case "DBEcomB2cDetail":
                                // DBEcomB2cDetail pairs with EcomB2cDetail here as well. Each
                                // row-mode local gets its own number so that no two cases declare
                                // the same name within the switch.
                                var records27 = DataSource.EcomB2cDetail.Where(x => x.Id > 0).ToList();
                                if (records27 != null)
                                {
                                    while (records27.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records27[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records27.Remove(records27[0]);
                                    }
                                }
                                break;
                            case "DBEcomUrpToBDetail":
                                var records28 = DataSource.EcomUrpToBDetail.Where(x => x.Id > 0).ToList();
                                if (records28 != null)
                                {
                                    while (records28.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records28[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records28.Remove(records28[0]);
                                    }
                                }
                                break;
                            case "DBEcomUrpToCDetail":
                                var records29 = DataSource.EcomUrpToCDetail.Where(x => x.Id > 0).ToList();
                                if (records29 != null)
                                {
                                    while (records29.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records29[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records29.Remove(records29[0]);
                                    }
                                }
                                break;
                            case "DBEcomB2baDetail":
                                var records30 = DataSource.EcomB2baDetail.Where(x => x.Id > 0).ToList();
                                if (records30 != null)
                                {
                                    while (records30.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records30[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records30.Remove(records30[0]);
                                    }
                                }
                                break;
                            case "DBEcomB2caDetail":
                                // The B2C amendment detail set EcomB2caDetail is marked in full
                                // when its row type is first among the selected items.
                                var records31 = DataSource.EcomB2caDetail.Where(x => x.Id > 0).ToList();
                                if (records31 != null)
                                {
                                    while (records31.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records31[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records31.Remove(records31[0]);
                                    }
                                }
                                break;
                            case "DBEcomUrpToBaDetail":
                                var records32 = DataSource.EcomUrpToBaDetail.Where(x => x.Id > 0).ToList();
                                if (records32 != null)
                                {
                                    while (records32.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records32[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records32.Remove(records32[0]);
                                    }
                                }
                                break;
                            case "DBEcomUrpToCaDetail":
                                var records33 = DataSource.EcomUrpToCaDetail.Where(x => x.Id > 0).ToList();
                                if (records33 != null)
                                {
                                    while (records33.Count() > 0)
                                    {
                                        DatabaseContext.Entry(records33[0]).State = System.Data.Entity.EntityState.Deleted;
                                        records33.Remove(records33[0]);
                                    }
                                }
                                break;
                            // In row mode an unmatched type also resets marked, and it still
                            // passes through the delay below. A selection made only of unlisted
                            // types therefore ends quietly, with no marks and no message.
                            default:
                                marked = false;
                                break;
                        }
                        // Same yield as in the cell branch, to keep the UI responsive before the
                        // message box opens.
                        await Task.Delay(10);
                    }
                    // This is shown only when a schedule was marked and no exception occurred.
                    // It confirms only that entities were marked in the context.
                    if (marked)
                        MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, with no message to the user. Entities marked before
                // the exception stay marked as Deleted in DatabaseContext.
                Logger.Error(ex);
            }
        }
    }
}
