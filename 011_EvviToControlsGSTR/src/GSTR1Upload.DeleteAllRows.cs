/*
 * Marks every saved row of one schedule as Deleted in the shared DatabaseContext, in response to a
 * grid context-menu command on the GSTR1Upload control. The handler first refuses when
 * ReturnStatus contains a filed or submitted marker, then finds the grid through the menu's
 * PlacementTarget and asks the user to confirm. It reads the runtime type name of the first
 * selected row, taken from the selected cells in cell mode and from SelectedItems otherwise. That
 * name picks one DataSource collection and its key property, and every row with a positive key is
 * snapshotted and marked in turn. The cell-mode and row-mode branches hold two matching switches,
 * so both must list the same schedule types with the same collections and keys.
 */
using System.Collections.Generic;

namespace EvviTo.Controls.GSTR {
    public partial class GSTR1Upload : ApiUCBase {
        /// <summary>
        /// Context-menu handler that marks every saved record of the selected schedule's kind as
        /// deleted. The schedule is taken from the runtime type of the first selected row, not from
        /// which grid was clicked. Any exception is caught and logged, so a failure shows no
        /// message box to the user.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, System.Windows.RoutedEventArgs e) {
            // The try covers the whole body, including the code after each await, so an exception
            // raised after the delay is still logged here instead of escaping this async void
            // handler onto the dispatcher.
            try {
                // Both checks are null-safe, so a null ReturnStatus lets the action go ahead.
                // Contains is ordinal and case-sensitive, so "return filed" in lower case would
                // not block the action.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false)) {
                    // ReturnStatus cannot be null at this point, because both null-conditional
                    // checks give false for null. A status such as "Return Filed - Nil" contains
                    // the first substring and is reported here.
                    System.Windows.MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                    // Leaving here comes before the casts and the confirmation, so a blocked
                    // status leaves every entity state in DatabaseContext as it was.
                    return;
                }
                // These casts assume the sender is a MenuItem placed directly in a ContextMenu
                // whose PlacementTarget is an SfDataGrid. If that nesting is different, this
                // throws InvalidCastException, which the catch below logs.
                System.Windows.Controls.ContextMenu contextMenu = (System.Windows.Controls.ContextMenu)((System.Windows.Controls.MenuItem)sender).Parent;
                // PlacementTarget is the element the menu was opened over. The grid is used only
                // for its selection mode and its selection, never for its ItemsSource, so the rows
                // marked always come from DataSource.
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfDataGrid = (Syncfusion.UI.Xaml.Grid.SfDataGrid)contextMenu.PlacementTarget;
                // Nothing is marked for deletion unless the user answers Yes.
                if (System.Windows.MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes) {
                    // In cell selection mode SelectedItems is not used, so the rows are gathered
                    // from the selected cells instead.
                    if (sfDataGrid.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell) {
                        // One row appears once per selected cell, so three cells in one row give
                        // three entries here.
                        System.Collections.Generic.List<Syncfusion.UI.Xaml.Grid.GridCellInfo> collection = sfDataGrid.GetSelectedCells();
                        // The rows are collected in the order GetSelectedCells returns the cells,
                        // and duplicates are kept until the Distinct call below.
                        System.Collections.Generic.List<object> source = new System.Collections.Generic.List<object>();
                        // RowData is the bound data object behind each cell, so its runtime type
                        // is the model class that the switch compares against.
                        foreach (Syncfusion.UI.Xaml.Grid.GridCellInfo item2 in collection) {
                            source.Add(item2.RowData);
                        }
                        // Distinct is by reference, so the three entries from the example above
                        // collapse to one row. Only element 0 is used later, to find the schedule
                        // type.
                        System.Collections.Generic.List<object> source2 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(source));
                        // With no cells selected the list is empty, and the method shows no
                        // message.
                        if (System.Linq.Enumerable.Count(source2) > 0) {
                            // This is the short type name without its namespace, so it must match
                            // the case labels exactly. A type with no matching case falls through
                            // the switch and nothing is marked.
                            string typeName = source2[0].GetType().Name;
                            // A string switch compares ordinally and exactly, so a derived type
                            // whose Name differs from a label matches no case even if it inherits
                            // from that label's type.
                            switch (typeName) {
                            // This case runs when the first selected row is a B2BInv. It then
                            // processes the whole DataSource.B2BInvs collection, not just the
                            // selected rows, so one selected cell in a grid of 30 saved invoices
                            // marks all 30.
                            case "B2BInv": {
                                // ToList takes a snapshot, so the loop below runs over a fixed
                                // list regardless of what DataSource.B2BInvs does while entity
                                // states change. Only rows with InvId > 0 are included. Rows whose
                                // key is 0 or negative, for example rows added in the grid but
                                // never saved, are left untouched.
                                List<EvviTo.Core.Gstr1.B2BInv> list5 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2BInvs, (EvviTo.Core.Gstr1.B2BInv x) => x.InvId > 0));
                                if (list5 != null) {
                                    // Each pass marks the head of the list and then removes it, so
                                    // the loop ends after one pass per snapshotted row. For
                                    // example, 5 saved rows give 5 passes.
                                    while (System.Linq.Enumerable.Count(list5) > 0) {
                                        // Setting the state only queues a DELETE in the Entity
                                        // Framework context. The row leaves the database only when
                                        // that context is saved.
                                        DatabaseContext.Entry(list5[0]).State = System.Data.Entity.EntityState.Deleted;
                                        // Remove searches from index 0, so it drops the element
                                        // just marked. The next pass then finds the following
                                        // snapshot row at index 0.
                                        list5.Remove(list5[0]);
                                    }
                                }
                                // The break leaves only the switch. Control continues to the delay
                                // and the success message that follow it.
                                break;
                            }
                            // B2BAInv rows come from DataSource.B2BAInvs under the same InvId > 0
                            // rule. For example, keys 7, 0 and 9 give a two-row snapshot and two
                            // passes.
                            case "B2BAInv": {
                                // If DataSource.B2BAInvs, or any collection read by the other
                                // cases, is null, Where throws ArgumentNullException before any
                                // row of that schedule is marked, and the outer catch logs it.
                                List<EvviTo.Core.Gstr1.B2BAInv> list7 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2BAInvs, (EvviTo.Core.Gstr1.B2BAInv x) => x.InvId > 0));
                                if (list7 != null) {
                                    while (System.Linq.Enumerable.Count(list7) > 0) {
                                        // Setting State on an object that DatabaseContext does not
                                        // track yet attaches it to the context in the Deleted
                                        // state. Tracked rows simply change state.
                                        DatabaseContext.Entry(list7[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list7.Remove(list7[0]);
                                    }
                                }
                                break;
                            }
                            // This case is reached only when the type name is exactly "B2CLInv".
                            // The amendment type B2CLAInv has its own case and collection, so
                            // neither case touches the other's rows.
                            case "B2CLInv": {
                                // Same pattern as the B2BInv case: only rows with a positive InvId
                                // are snapshotted and marked Deleted.
                                List<EvviTo.Core.Gstr1.B2CLInv> list9 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CLInvs, (EvviTo.Core.Gstr1.B2CLInv x) => x.InvId > 0));
                                if (list9 != null) {
                                    while (System.Linq.Enumerable.Count(list9) > 0) {
                                        DatabaseContext.Entry(list9[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list9.Remove(list9[0]);
                                    }
                                }
                                break;
                            }
                            // B2CLAInv is paired with DataSource.B2CLAInvs and filtered on InvId >
                            // 0, separately from the B2CLInv rows above.
                            case "B2CLAInv": {
                                List<EvviTo.Core.Gstr1.B2CLAInv> list11 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CLAInvs, (EvviTo.Core.Gstr1.B2CLAInv x) => x.InvId > 0));
                                if (list11 != null) {
                                    while (System.Linq.Enumerable.Count(list11) > 0) {
                                        DatabaseContext.Entry(list11[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list11.Remove(list11[0]);
                                    }
                                }
                                break;
                            }
                            // If DataSource.B2CS is empty, or every InvId in it is 0, the snapshot
                            // is empty and the while loop never runs. Control still goes on to the
                            // delay and the message after the switch.
                            case "B2CSInv": {
                                // The B2CS collection holds B2CSInv rows. The case label must stay
                                // the type name "B2CSInv", not the collection name.
                                List<EvviTo.Core.Gstr1.B2CSInv> list13 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CS, (EvviTo.Core.Gstr1.B2CSInv x) => x.InvId > 0));
                                if (list13 != null) {
                                    while (System.Linq.Enumerable.Count(list13) > 0) {
                                        DatabaseContext.Entry(list13[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list13.Remove(list13[0]);
                                    }
                                }
                                break;
                            }
                            // B2CSAInv rows are read from DataSource.B2CSA, whose name again
                            // differs from the type name, and are filtered on InvId > 0.
                            case "B2CSAInv": {
                                List<EvviTo.Core.Gstr1.B2CSAInv> list15 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CSA, (EvviTo.Core.Gstr1.B2CSAInv x) => x.InvId > 0));
                                if (list15 != null) {
                                    while (System.Linq.Enumerable.Count(list15) > 0) {
                                        DatabaseContext.Entry(list15[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list15.Remove(list15[0]);
                                    }
                                }
                                break;
                            }
                            // ExportInv maps to DataSource.Export. For example, four rows with
                            // InvId 3, 4, -1 and 0 yield a snapshot of two, and only those two are
                            // marked.
                            case "ExportInv": {
                                List<EvviTo.Core.Gstr1.ExportInv> list17 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.Export, (EvviTo.Core.Gstr1.ExportInv x) => x.InvId > 0));
                                if (list17 != null) {
                                    while (System.Linq.Enumerable.Count(list17) > 0) {
                                        DatabaseContext.Entry(list17[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list17.Remove(list17[0]);
                                    }
                                }
                                break;
                            }
                            // The label has to equal the type name character for character, so it
                            // reads "ExportInvAmedment" as the type does. It is paired with
                            // DataSource.ExportAmedment.
                            case "ExportInvAmedment": {
                                List<EvviTo.Core.Gstr1.ExportInvAmedment> list19 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.ExportAmedment, (EvviTo.Core.Gstr1.ExportInvAmedment x) => x.InvId > 0));
                                if (list19 != null) {
                                    while (System.Linq.Enumerable.Count(list19) > 0) {
                                        DatabaseContext.Entry(list19[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list19.Remove(list19[0]);
                                    }
                                }
                                break;
                            }
                            // TaxLiability rows are also keyed by InvId and read from
                            // DataSource.TaxLiabilities.
                            case "TaxLiability": {
                                List<EvviTo.Core.Gstr1.TaxLiability> list21 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.TaxLiabilities, (EvviTo.Core.Gstr1.TaxLiability x) => x.InvId > 0));
                                if (list21 != null) {
                                    while (System.Linq.Enumerable.Count(list21) > 0) {
                                        DatabaseContext.Entry(list21[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list21.Remove(list21[0]);
                                    }
                                }
                                break;
                            }
                            // TaxLiabilityAmedment maps to DataSource.TaxLiabilitiesAmedment with
                            // the same InvId > 0 filter as TaxLiability.
                            case "TaxLiabilityAmedment": {
                                List<EvviTo.Core.Gstr1.TaxLiabilityAmedment> list23 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.TaxLiabilitiesAmedment, (EvviTo.Core.Gstr1.TaxLiabilityAmedment x) => x.InvId > 0));
                                if (list23 != null) {
                                    while (System.Linq.Enumerable.Count(list23) > 0) {
                                        DatabaseContext.Entry(list23[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list23.Remove(list23[0]);
                                    }
                                }
                                break;
                            }
                            // This is the first of four credit/debit cases. Each reads its own
                            // DataSource collection, so marking one kind leaves the other three
                            // unchanged.
                            case "CreditDebitRegistredDealer": {
                                // The credit/debit note types are keyed by CdnId, not InvId. The
                                // positive-key rule is the same: CdnId > 0.
                                List<EvviTo.Core.Gstr1.CreditDebitRegistredDealer> list25 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsRegDealer, (EvviTo.Core.Gstr1.CreditDebitRegistredDealer x) => x.CdnId > 0));
                                if (list25 != null) {
                                    while (System.Linq.Enumerable.Count(list25) > 0) {
                                        DatabaseContext.Entry(list25[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list25.Remove(list25[0]);
                                    }
                                }
                                break;
                            }
                            // This type name ends in "Amendment", while its collection,
                            // DataSource.CreditDebitsRegDealerAmedment, ends in "Amedment". The
                            // label follows the type.
                            case "CreditDebitRegistredDealerAmendment": {
                                List<EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment> list27 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsRegDealerAmedment, (EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment x) => x.CdnId > 0));
                                if (list27 != null) {
                                    while (System.Linq.Enumerable.Count(list27) > 0) {
                                        DatabaseContext.Entry(list27[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list27.Remove(list27[0]);
                                    }
                                }
                                break;
                            }
                            // CreditDebitUnRegistredDealer rows come from
                            // DataSource.CreditDebitsUnRegDealer. A row with CdnId 0 stays
                            // untouched in both the collection and the context.
                            case "CreditDebitUnRegistredDealer": {
                                List<EvviTo.Core.Gstr1.CreditDebitUnRegistredDealer> list29 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsUnRegDealer, (EvviTo.Core.Gstr1.CreditDebitUnRegistredDealer x) => x.CdnId > 0));
                                if (list29 != null) {
                                    while (System.Linq.Enumerable.Count(list29) > 0) {
                                        DatabaseContext.Entry(list29[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list29.Remove(list29[0]);
                                    }
                                }
                                break;
                            }
                            // Unlike the registered-dealer amendment type above, this type name
                            // ends in "Amedment", and the label has to match that spelling to be
                            // reached.
                            case "CreditDebitUnRegistredDealerAmedment": {
                                List<EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment> list31 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsUnRegDealerAmedment, (EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment x) => x.CdnId > 0));
                                if (list31 != null) {
                                    while (System.Linq.Enumerable.Count(list31) > 0) {
                                        DatabaseContext.Entry(list31[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list31.Remove(list31[0]);
                                    }
                                }
                                break;
                            }
                            // NilSupply rows are read from DataSource.Nil, a collection name that
                            // does not follow the type name.
                            case "NilSupply": {
                                // Nil supply rows use NilId as their key.
                                List<EvviTo.Core.Gstr1.NilSupply> list33 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.Nil, (EvviTo.Core.Gstr1.NilSupply x) => x.NilId > 0));
                                if (list33 != null) {
                                    while (System.Linq.Enumerable.Count(list33) > 0) {
                                        DatabaseContext.Entry(list33[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list33.Remove(list33[0]);
                                    }
                                }
                                break;
                            }
                            // HsnSummary reads DataSource.HsnSac, whose name differs from the
                            // type's, so the case label and the collection cannot be derived from
                            // each other.
                            case "HsnSummary": {
                                // All three HSN kinds (HsnSummary, HsnB2BSummaryDetail,
                                // HsnB2CSummaryDetail) filter on HsnSumId.
                                List<EvviTo.Core.Gstr1.HsnSummary> list35 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.HsnSac, (EvviTo.Core.Gstr1.HsnSummary x) => x.HsnSumId > 0));
                                if (list35 != null) {
                                    while (System.Linq.Enumerable.Count(list35) > 0) {
                                        DatabaseContext.Entry(list35[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list35.Remove(list35[0]);
                                    }
                                }
                                break;
                            }
                            // HsnB2BSummaryDetail rows come from DataSource.HsnB2BSummary.
                            case "HsnB2BSummaryDetail": {
                                List<EvviTo.Core.Gstr1.HsnB2BSummaryDetail> list37 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.HsnB2BSummary, (EvviTo.Core.Gstr1.HsnB2BSummaryDetail x) => x.HsnSumId > 0));
                                if (list37 != null) {
                                    while (System.Linq.Enumerable.Count(list37) > 0) {
                                        DatabaseContext.Entry(list37[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list37.Remove(list37[0]);
                                    }
                                }
                                break;
                            }
                            // HsnB2CSummaryDetail rows come from DataSource.HsnB2CSummary. Three
                            // rows with HsnSumId 1, 2 and 0 give two passes of the loop.
                            case "HsnB2CSummaryDetail": {
                                List<EvviTo.Core.Gstr1.HsnB2CSummaryDetail> list39 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.HsnB2CSummary, (EvviTo.Core.Gstr1.HsnB2CSummaryDetail x) => x.HsnSumId > 0));
                                if (list39 != null) {
                                    while (System.Linq.Enumerable.Count(list39) > 0) {
                                        DatabaseContext.Entry(list39[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list39.Remove(list39[0]);
                                    }
                                }
                                break;
                            }
                            // TaxPaid rows are keyed by TaxPaidId, so a TaxPaidId of 0 keeps a row
                            // out of the snapshot.
                            case "TaxPaid": {
                                // The TaxPaid collections are named in lower case on DataSource
                                // (taxPaid, taxPaidAmedment).
                                List<EvviTo.Core.Gstr1.TaxPaid> list41 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.taxPaid, (EvviTo.Core.Gstr1.TaxPaid x) => x.TaxPaidId > 0));
                                if (list41 != null) {
                                    while (System.Linq.Enumerable.Count(list41) > 0) {
                                        DatabaseContext.Entry(list41[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list41.Remove(list41[0]);
                                    }
                                }
                                break;
                            }
                            // TaxPaidAmedment applies the same TaxPaidId > 0 rule over
                            // DataSource.taxPaidAmedment.
                            case "TaxPaidAmedment": {
                                List<EvviTo.Core.Gstr1.TaxPaidAmedment> list43 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.taxPaidAmedment, (EvviTo.Core.Gstr1.TaxPaidAmedment x) => x.TaxPaidId > 0));
                                if (list43 != null) {
                                    while (System.Linq.Enumerable.Count(list43) > 0) {
                                        DatabaseContext.Entry(list43[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list43.Remove(list43[0]);
                                    }
                                }
                                break;
                            }
                            // DocumentIssued maps to DataSource.DocIssued.
                            case "DocumentIssued": {
                                // Documents-issued rows use DocId as their key.
                                List<EvviTo.Core.Gstr1.DocumentIssued> list45 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.DocIssued, (EvviTo.Core.Gstr1.DocumentIssued x) => x.DocId > 0));
                                if (list45 != null) {
                                    while (System.Linq.Enumerable.Count(list45) > 0) {
                                        DatabaseContext.Entry(list45[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list45.Remove(list45[0]);
                                    }
                                }
                                break;
                            }
                            // From here to the end of the switch, each collection is named as its
                            // type without the leading "DB", for example DBSupEcoSec9Of5Detail to
                            // SupEcoSec9Of5Detail.
                            case "DBSupEcoSec9Of5Detail": {
                                // The supplier/e-commerce detail types from here to the end of the
                                // switch all filter on a plain Id > 0.
                                List<EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail> list47 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoSec9Of5Detail, (EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail x) => x.Id > 0));
                                if (list47 != null) {
                                    while (System.Linq.Enumerable.Count(list47) > 0) {
                                        DatabaseContext.Entry(list47[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list47.Remove(list47[0]);
                                    }
                                }
                                break;
                            }
                            // DBSupEcoSec52Detail reads DataSource.SupEcoSec52Detail.
                            case "DBSupEcoSec52Detail": {
                                List<EvviTo.Core.Gstr1.DBSupEcoSec52Detail> list49 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoSec52Detail, (EvviTo.Core.Gstr1.DBSupEcoSec52Detail x) => x.Id > 0));
                                if (list49 != null) {
                                    while (System.Linq.Enumerable.Count(list49) > 0) {
                                        DatabaseContext.Entry(list49[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list49.Remove(list49[0]);
                                    }
                                }
                                break;
                            }
                            // DBSupEcoASec9Of5Detail, with an A after SupEco, is a different type
                            // from DBSupEcoSec9Of5Detail and uses its own collection,
                            // DataSource.SupEcoASec9Of5Detail.
                            case "DBSupEcoASec9Of5Detail": {
                                List<EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail> list51 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoASec9Of5Detail, (EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail x) => x.Id > 0));
                                if (list51 != null) {
                                    while (System.Linq.Enumerable.Count(list51) > 0) {
                                        DatabaseContext.Entry(list51[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list51.Remove(list51[0]);
                                    }
                                }
                                break;
                            }
                            // DBSupEcoASec52Detail maps to DataSource.SupEcoASec52Detail, apart
                            // from the DBSupEcoSec52Detail rows.
                            case "DBSupEcoASec52Detail": {
                                List<EvviTo.Core.Gstr1.DBSupEcoASec52Detail> list53 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoASec52Detail, (EvviTo.Core.Gstr1.DBSupEcoASec52Detail x) => x.Id > 0));
                                if (list53 != null) {
                                    while (System.Linq.Enumerable.Count(list53) > 0) {
                                        DatabaseContext.Entry(list53[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list53.Remove(list53[0]);
                                    }
                                }
                                break;
                            }
                            // The lower-case b in "B2bDetail" is part of the match, because the
                            // switch compares strings ordinally. This case reads
                            // DataSource.EcomB2bDetail.
                            case "DBEcomB2bDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomB2bDetail> list55 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2bDetail, (EvviTo.Core.Gstr1.DBEcomB2bDetail x) => x.Id > 0));
                                if (list55 != null) {
                                    while (System.Linq.Enumerable.Count(list55) > 0) {
                                        DatabaseContext.Entry(list55[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list55.Remove(list55[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomB2cDetail maps to DataSource.EcomB2cDetail.
                            case "DBEcomB2cDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomB2cDetail> list57 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2cDetail, (EvviTo.Core.Gstr1.DBEcomB2cDetail x) => x.Id > 0));
                                if (list57 != null) {
                                    while (System.Linq.Enumerable.Count(list57) > 0) {
                                        DatabaseContext.Entry(list57[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list57.Remove(list57[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomUrpToBDetail maps to DataSource.EcomUrpToBDetail.
                            case "DBEcomUrpToBDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomUrpToBDetail> list59 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToBDetail, (EvviTo.Core.Gstr1.DBEcomUrpToBDetail x) => x.Id > 0));
                                if (list59 != null) {
                                    while (System.Linq.Enumerable.Count(list59) > 0) {
                                        DatabaseContext.Entry(list59[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list59.Remove(list59[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomUrpToCDetail maps to DataSource.EcomUrpToCDetail. For example,
                            // rows with Id 5 and 6 are both marked and the loop runs twice.
                            case "DBEcomUrpToCDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomUrpToCDetail> list61 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToCDetail, (EvviTo.Core.Gstr1.DBEcomUrpToCDetail x) => x.Id > 0));
                                if (list61 != null) {
                                    while (System.Linq.Enumerable.Count(list61) > 0) {
                                        DatabaseContext.Entry(list61[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list61.Remove(list61[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomB2baDetail maps to DataSource.EcomB2baDetail, separate from
                            // the DBEcomB2bDetail rows.
                            case "DBEcomB2baDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomB2baDetail> list63 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2baDetail, (EvviTo.Core.Gstr1.DBEcomB2baDetail x) => x.Id > 0));
                                if (list63 != null) {
                                    while (System.Linq.Enumerable.Count(list63) > 0) {
                                        DatabaseContext.Entry(list63[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list63.Remove(list63[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomB2caDetail maps to DataSource.EcomB2caDetail.
                            case "DBEcomB2caDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomB2caDetail> list65 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2caDetail, (EvviTo.Core.Gstr1.DBEcomB2caDetail x) => x.Id > 0));
                                if (list65 != null) {
                                    while (System.Linq.Enumerable.Count(list65) > 0) {
                                        DatabaseContext.Entry(list65[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list65.Remove(list65[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomUrpToBaDetail maps to DataSource.EcomUrpToBaDetail.
                            case "DBEcomUrpToBaDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomUrpToBaDetail> list67 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToBaDetail, (EvviTo.Core.Gstr1.DBEcomUrpToBaDetail x) => x.Id > 0));
                                if (list67 != null) {
                                    while (System.Linq.Enumerable.Count(list67) > 0) {
                                        DatabaseContext.Entry(list67[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list67.Remove(list67[0]);
                                    }
                                }
                                break;
                            }
                            // DBEcomUrpToCaDetail is the last label in the cell-mode switch. A
                            // type name that matches none of these labels reaches the code after
                            // the switch with nothing marked.
                            case "DBEcomUrpToCaDetail": {
                                List<EvviTo.Core.Gstr1.DBEcomUrpToCaDetail> list69 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToCaDetail, (EvviTo.Core.Gstr1.DBEcomUrpToCaDetail x) => x.Id > 0));
                                if (list69 != null) {
                                    while (System.Linq.Enumerable.Count(list69) > 0) {
                                        DatabaseContext.Entry(list69[0]).State = System.Data.Entity.EntityState.Deleted;
                                        list69.Remove(list69[0]);
                                    }
                                }
                                break;
                            }
                            }
                            // This yields back to the dispatcher briefly before the message box
                            // below is shown. No other work depends on the delay.
                            await System.Threading.Tasks.Task.Delay(10);
                            // The await resumed through the WPF synchronization context, so this
                            // message box is shown on the UI thread like the confirmation before
                            // it.
                            System.Windows.MessageBox.Show("All Rows Deleted Successfully.");
                        }
                    } else if (System.Linq.Enumerable.Count(sfDataGrid.SelectedItems) > 0) {
                        // This mirrors the cell-mode switch case for case. Any schedule type added
                        // to one switch has to be added to the other as well, or it is silently
                        // ignored in that selection mode.
                        string typeName = sfDataGrid.SelectedItems[0].GetType().Name;
                        // Only the first selected item's type is read. The other entries of
                        // SelectedItems are not used at all, since every case works from
                        // DataSource.
                        switch (typeName) {
                        // As in cell mode, the whole DataSource.B2BInvs collection is processed.
                        // Choosing 1 row out of 12 saved invoices still marks all 12.
                        case "B2BInv": {
                            // As in cell mode: a snapshot of the rows with a positive key, each
                            // then marked Deleted in the context.
                            List<EvviTo.Core.Gstr1.B2BInv> list3 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2BInvs, (EvviTo.Core.Gstr1.B2BInv x) => x.InvId > 0));
                            if (list3 != null) {
                                while (System.Linq.Enumerable.Count(list3) > 0) {
                                    // Each pass marks list3[0] and then removes it, so the number
                                    // of passes equals the snapshot size taken above.
                                    DatabaseContext.Entry(list3[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list3.Remove(list3[0]);
                                }
                            }
                            break;
                        }
                        // The local names here differ from the cell-mode ones (list4 here, list7
                        // there), so the two switches are matched by case label rather than by
                        // variable.
                        case "B2BAInv": {
                            List<EvviTo.Core.Gstr1.B2BAInv> list4 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2BAInvs, (EvviTo.Core.Gstr1.B2BAInv x) => x.InvId > 0));
                            if (list4 != null) {
                                while (System.Linq.Enumerable.Count(list4) > 0) {
                                    // A row already in the Deleted state stays Deleted when it is
                                    // set again.
                                    DatabaseContext.Entry(list4[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list4.Remove(list4[0]);
                                }
                            }
                            break;
                        }
                        // B2CLInv maps to DataSource.B2CLInvs, as in the cell-mode switch.
                        case "B2CLInv": {
                            List<EvviTo.Core.Gstr1.B2CLInv> list6 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CLInvs, (EvviTo.Core.Gstr1.B2CLInv x) => x.InvId > 0));
                            if (list6 != null) {
                                while (System.Linq.Enumerable.Count(list6) > 0) {
                                    DatabaseContext.Entry(list6[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list6.Remove(list6[0]);
                                }
                            }
                            break;
                        }
                        // B2CLAInv maps to DataSource.B2CLAInvs.
                        case "B2CLAInv": {
                            List<EvviTo.Core.Gstr1.B2CLAInv> list8 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CLAInvs, (EvviTo.Core.Gstr1.B2CLAInv x) => x.InvId > 0));
                            if (list8 != null) {
                                while (System.Linq.Enumerable.Count(list8) > 0) {
                                    DatabaseContext.Entry(list8[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list8.Remove(list8[0]);
                                }
                            }
                            break;
                        }
                        // The label is the row type "B2CSInv", while the collection read is
                        // DataSource.B2CS.
                        case "B2CSInv": {
                            List<EvviTo.Core.Gstr1.B2CSInv> list10 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CS, (EvviTo.Core.Gstr1.B2CSInv x) => x.InvId > 0));
                            if (list10 != null) {
                                while (System.Linq.Enumerable.Count(list10) > 0) {
                                    DatabaseContext.Entry(list10[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list10.Remove(list10[0]);
                                }
                            }
                            break;
                        }
                        // B2CSAInv maps to DataSource.B2CSA.
                        case "B2CSAInv": {
                            List<EvviTo.Core.Gstr1.B2CSAInv> list12 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.B2CSA, (EvviTo.Core.Gstr1.B2CSAInv x) => x.InvId > 0));
                            if (list12 != null) {
                                while (System.Linq.Enumerable.Count(list12) > 0) {
                                    DatabaseContext.Entry(list12[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list12.Remove(list12[0]);
                                }
                            }
                            break;
                        }
                        // ExportInv maps to DataSource.Export with InvId > 0.
                        case "ExportInv": {
                            List<EvviTo.Core.Gstr1.ExportInv> list14 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.Export, (EvviTo.Core.Gstr1.ExportInv x) => x.InvId > 0));
                            if (list14 != null) {
                                while (System.Linq.Enumerable.Count(list14) > 0) {
                                    DatabaseContext.Entry(list14[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list14.Remove(list14[0]);
                                }
                            }
                            break;
                        }
                        // ExportInvAmedment maps to DataSource.ExportAmedment.
                        case "ExportInvAmedment": {
                            List<EvviTo.Core.Gstr1.ExportInvAmedment> list16 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.ExportAmedment, (EvviTo.Core.Gstr1.ExportInvAmedment x) => x.InvId > 0));
                            if (list16 != null) {
                                while (System.Linq.Enumerable.Count(list16) > 0) {
                                    DatabaseContext.Entry(list16[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list16.Remove(list16[0]);
                                }
                            }
                            break;
                        }
                        // TaxLiability maps to DataSource.TaxLiabilities, keyed by InvId.
                        case "TaxLiability": {
                            List<EvviTo.Core.Gstr1.TaxLiability> list18 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.TaxLiabilities, (EvviTo.Core.Gstr1.TaxLiability x) => x.InvId > 0));
                            if (list18 != null) {
                                while (System.Linq.Enumerable.Count(list18) > 0) {
                                    DatabaseContext.Entry(list18[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list18.Remove(list18[0]);
                                }
                            }
                            break;
                        }
                        // TaxLiabilityAmedment maps to DataSource.TaxLiabilitiesAmedment.
                        case "TaxLiabilityAmedment": {
                            List<EvviTo.Core.Gstr1.TaxLiabilityAmedment> list20 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.TaxLiabilitiesAmedment, (EvviTo.Core.Gstr1.TaxLiabilityAmedment x) => x.InvId > 0));
                            if (list20 != null) {
                                while (System.Linq.Enumerable.Count(list20) > 0) {
                                    DatabaseContext.Entry(list20[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list20.Remove(list20[0]);
                                }
                            }
                            break;
                        }
                        case "CreditDebitRegistredDealer": {
                            // Credit/debit note types again use CdnId here, matching the cell-mode
                            // branch.
                            List<EvviTo.Core.Gstr1.CreditDebitRegistredDealer> list22 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsRegDealer, (EvviTo.Core.Gstr1.CreditDebitRegistredDealer x) => x.CdnId > 0));
                            if (list22 != null) {
                                while (System.Linq.Enumerable.Count(list22) > 0) {
                                    DatabaseContext.Entry(list22[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list22.Remove(list22[0]);
                                }
                            }
                            break;
                        }
                        // The type name ends in "Amendment", while the collection
                        // DataSource.CreditDebitsRegDealerAmedment ends in "Amedment".
                        case "CreditDebitRegistredDealerAmendment": {
                            List<EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment> list24 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsRegDealerAmedment, (EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment x) => x.CdnId > 0));
                            if (list24 != null) {
                                while (System.Linq.Enumerable.Count(list24) > 0) {
                                    DatabaseContext.Entry(list24[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list24.Remove(list24[0]);
                                }
                            }
                            break;
                        }
                        // CreditDebitUnRegistredDealer maps to DataSource.CreditDebitsUnRegDealer,
                        // keyed by CdnId.
                        case "CreditDebitUnRegistredDealer": {
                            List<EvviTo.Core.Gstr1.CreditDebitUnRegistredDealer> list26 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsUnRegDealer, (EvviTo.Core.Gstr1.CreditDebitUnRegistredDealer x) => x.CdnId > 0));
                            if (list26 != null) {
                                while (System.Linq.Enumerable.Count(list26) > 0) {
                                    DatabaseContext.Entry(list26[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list26.Remove(list26[0]);
                                }
                            }
                            break;
                        }
                        // This label keeps the type's "Amedment" ending. It reads
                        // DataSource.CreditDebitsUnRegDealerAmedment.
                        case "CreditDebitUnRegistredDealerAmedment": {
                            List<EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment> list28 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.CreditDebitsUnRegDealerAmedment, (EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment x) => x.CdnId > 0));
                            if (list28 != null) {
                                while (System.Linq.Enumerable.Count(list28) > 0) {
                                    DatabaseContext.Entry(list28[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list28.Remove(list28[0]);
                                }
                            }
                            break;
                        }
                        // NilSupply reads DataSource.Nil and keeps rows with NilId > 0.
                        case "NilSupply": {
                            List<EvviTo.Core.Gstr1.NilSupply> list30 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.Nil, (EvviTo.Core.Gstr1.NilSupply x) => x.NilId > 0));
                            if (list30 != null) {
                                while (System.Linq.Enumerable.Count(list30) > 0) {
                                    DatabaseContext.Entry(list30[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list30.Remove(list30[0]);
                                }
                            }
                            break;
                        }
                        // HsnSummary reads DataSource.HsnSac and keeps rows with HsnSumId > 0.
                        case "HsnSummary": {
                            List<EvviTo.Core.Gstr1.HsnSummary> list32 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.HsnSac, (EvviTo.Core.Gstr1.HsnSummary x) => x.HsnSumId > 0));
                            if (list32 != null) {
                                while (System.Linq.Enumerable.Count(list32) > 0) {
                                    DatabaseContext.Entry(list32[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list32.Remove(list32[0]);
                                }
                            }
                            break;
                        }
                        // HsnB2BSummaryDetail maps to DataSource.HsnB2BSummary.
                        case "HsnB2BSummaryDetail": {
                            List<EvviTo.Core.Gstr1.HsnB2BSummaryDetail> list34 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.HsnB2BSummary, (EvviTo.Core.Gstr1.HsnB2BSummaryDetail x) => x.HsnSumId > 0));
                            if (list34 != null) {
                                while (System.Linq.Enumerable.Count(list34) > 0) {
                                    DatabaseContext.Entry(list34[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list34.Remove(list34[0]);
                                }
                            }
                            break;
                        }
                        // HsnB2CSummaryDetail maps to DataSource.HsnB2CSummary.
                        case "HsnB2CSummaryDetail": {
                            List<EvviTo.Core.Gstr1.HsnB2CSummaryDetail> list36 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.HsnB2CSummary, (EvviTo.Core.Gstr1.HsnB2CSummaryDetail x) => x.HsnSumId > 0));
                            if (list36 != null) {
                                while (System.Linq.Enumerable.Count(list36) > 0) {
                                    DatabaseContext.Entry(list36[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list36.Remove(list36[0]);
                                }
                            }
                            break;
                        }
                        // TaxPaid reads the lower-case DataSource.taxPaid and keeps rows with
                        // TaxPaidId > 0.
                        case "TaxPaid": {
                            List<EvviTo.Core.Gstr1.TaxPaid> list38 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.taxPaid, (EvviTo.Core.Gstr1.TaxPaid x) => x.TaxPaidId > 0));
                            if (list38 != null) {
                                while (System.Linq.Enumerable.Count(list38) > 0) {
                                    DatabaseContext.Entry(list38[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list38.Remove(list38[0]);
                                }
                            }
                            break;
                        }
                        // TaxPaidAmedment reads DataSource.taxPaidAmedment under the same
                        // TaxPaidId rule.
                        case "TaxPaidAmedment": {
                            List<EvviTo.Core.Gstr1.TaxPaidAmedment> list40 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.taxPaidAmedment, (EvviTo.Core.Gstr1.TaxPaidAmedment x) => x.TaxPaidId > 0));
                            if (list40 != null) {
                                while (System.Linq.Enumerable.Count(list40) > 0) {
                                    DatabaseContext.Entry(list40[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list40.Remove(list40[0]);
                                }
                            }
                            break;
                        }
                        // DocumentIssued maps to DataSource.DocIssued, keyed by DocId.
                        case "DocumentIssued": {
                            List<EvviTo.Core.Gstr1.DocumentIssued> list42 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.DocIssued, (EvviTo.Core.Gstr1.DocumentIssued x) => x.DocId > 0));
                            if (list42 != null) {
                                while (System.Linq.Enumerable.Count(list42) > 0) {
                                    DatabaseContext.Entry(list42[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list42.Remove(list42[0]);
                                }
                            }
                            break;
                        }
                        case "DBSupEcoSec9Of5Detail": {
                            // As in cell mode, the detail types from here on use Id as their key.
                            List<EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail> list44 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoSec9Of5Detail, (EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail x) => x.Id > 0));
                            if (list44 != null) {
                                while (System.Linq.Enumerable.Count(list44) > 0) {
                                    DatabaseContext.Entry(list44[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list44.Remove(list44[0]);
                                }
                            }
                            break;
                        }
                        // DBSupEcoSec52Detail maps to DataSource.SupEcoSec52Detail, named as the
                        // type without "DB".
                        case "DBSupEcoSec52Detail": {
                            List<EvviTo.Core.Gstr1.DBSupEcoSec52Detail> list46 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoSec52Detail, (EvviTo.Core.Gstr1.DBSupEcoSec52Detail x) => x.Id > 0));
                            if (list46 != null) {
                                while (System.Linq.Enumerable.Count(list46) > 0) {
                                    DatabaseContext.Entry(list46[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list46.Remove(list46[0]);
                                }
                            }
                            break;
                        }
                        // DBSupEcoASec9Of5Detail maps to DataSource.SupEcoASec9Of5Detail.
                        case "DBSupEcoASec9Of5Detail": {
                            List<EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail> list48 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoASec9Of5Detail, (EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail x) => x.Id > 0));
                            if (list48 != null) {
                                while (System.Linq.Enumerable.Count(list48) > 0) {
                                    DatabaseContext.Entry(list48[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list48.Remove(list48[0]);
                                }
                            }
                            break;
                        }
                        // DBSupEcoASec52Detail maps to DataSource.SupEcoASec52Detail.
                        case "DBSupEcoASec52Detail": {
                            List<EvviTo.Core.Gstr1.DBSupEcoASec52Detail> list50 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.SupEcoASec52Detail, (EvviTo.Core.Gstr1.DBSupEcoASec52Detail x) => x.Id > 0));
                            if (list50 != null) {
                                while (System.Linq.Enumerable.Count(list50) > 0) {
                                    DatabaseContext.Entry(list50[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list50.Remove(list50[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomB2bDetail maps to DataSource.EcomB2bDetail. The lower-case b has
                        // to match here too.
                        case "DBEcomB2bDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomB2bDetail> list52 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2bDetail, (EvviTo.Core.Gstr1.DBEcomB2bDetail x) => x.Id > 0));
                            if (list52 != null) {
                                while (System.Linq.Enumerable.Count(list52) > 0) {
                                    DatabaseContext.Entry(list52[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list52.Remove(list52[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomB2cDetail maps to DataSource.EcomB2cDetail.
                        case "DBEcomB2cDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomB2cDetail> list54 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2cDetail, (EvviTo.Core.Gstr1.DBEcomB2cDetail x) => x.Id > 0));
                            if (list54 != null) {
                                while (System.Linq.Enumerable.Count(list54) > 0) {
                                    DatabaseContext.Entry(list54[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list54.Remove(list54[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomUrpToBDetail maps to DataSource.EcomUrpToBDetail.
                        case "DBEcomUrpToBDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomUrpToBDetail> list56 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToBDetail, (EvviTo.Core.Gstr1.DBEcomUrpToBDetail x) => x.Id > 0));
                            if (list56 != null) {
                                while (System.Linq.Enumerable.Count(list56) > 0) {
                                    DatabaseContext.Entry(list56[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list56.Remove(list56[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomUrpToCDetail maps to DataSource.EcomUrpToCDetail.
                        case "DBEcomUrpToCDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomUrpToCDetail> list58 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToCDetail, (EvviTo.Core.Gstr1.DBEcomUrpToCDetail x) => x.Id > 0));
                            if (list58 != null) {
                                while (System.Linq.Enumerable.Count(list58) > 0) {
                                    DatabaseContext.Entry(list58[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list58.Remove(list58[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomB2baDetail maps to DataSource.EcomB2baDetail.
                        case "DBEcomB2baDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomB2baDetail> list60 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2baDetail, (EvviTo.Core.Gstr1.DBEcomB2baDetail x) => x.Id > 0));
                            if (list60 != null) {
                                while (System.Linq.Enumerable.Count(list60) > 0) {
                                    DatabaseContext.Entry(list60[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list60.Remove(list60[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomB2caDetail maps to DataSource.EcomB2caDetail.
                        case "DBEcomB2caDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomB2caDetail> list62 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomB2caDetail, (EvviTo.Core.Gstr1.DBEcomB2caDetail x) => x.Id > 0));
                            if (list62 != null) {
                                while (System.Linq.Enumerable.Count(list62) > 0) {
                                    DatabaseContext.Entry(list62[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list62.Remove(list62[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomUrpToBaDetail maps to DataSource.EcomUrpToBaDetail.
                        case "DBEcomUrpToBaDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomUrpToBaDetail> list64 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToBaDetail, (EvviTo.Core.Gstr1.DBEcomUrpToBaDetail x) => x.Id > 0));
                            if (list64 != null) {
                                while (System.Linq.Enumerable.Count(list64) > 0) {
                                    DatabaseContext.Entry(list64[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list64.Remove(list64[0]);
                                }
                            }
                            break;
                        }
                        // DBEcomUrpToCaDetail is the last label here, as in the cell-mode switch.
                        // Adding a schedule type means adding a label at the end of both switches.
                        case "DBEcomUrpToCaDetail": {
                            List<EvviTo.Core.Gstr1.DBEcomUrpToCaDetail> list66 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(DataSource.EcomUrpToCaDetail, (EvviTo.Core.Gstr1.DBEcomUrpToCaDetail x) => x.Id > 0));
                            if (list66 != null) {
                                while (System.Linq.Enumerable.Count(list66) > 0) {
                                    DatabaseContext.Entry(list66[0]).State = System.Data.Entity.EntityState.Deleted;
                                    list66.Remove(list66[0]);
                                }
                            }
                            break;
                        }
                        }
                        // This gives the dispatcher the same short yield as the cell-mode branch.
                        await System.Threading.Tasks.Task.Delay(10);
                        // This message is reached only when SelectedItems held at least one item.
                        // With an empty selection the else-if is false, so no switch runs and no
                        // message appears.
                        System.Windows.MessageBox.Show("All Rows Deleted Successfully.");
                    }
                }
            } catch (System.Exception ex) {
                // Errors are only logged. Entity states already set to Deleted before the
                // exception stay set in the context.
                Logger.Error(ex);
            }
        }
    }
}
