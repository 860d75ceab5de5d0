/*
 * Handles the grid context-menu command that deletes every stored row of the chosen schedule in
 * the annual reconciliation screen. It finds the grid the menu was opened on and asks the user to
 * confirm. It then uses the grid's Name to pick one bound collection and marks the matching
 * entities as Deleted in the Entity Framework context DatabaseContextSavedData. No SaveChanges
 * call is made here, so the rows leave the database only when that context is saved. Success is
 * judged by comparing the number of Deleted entries in the change tracker before and after the
 * switch, and any exception is logged instead of shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// To delete all rows in grid
        /// </summary>
        private void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            // Everything, including the casts below, runs inside this try. If the menu is not
            // hosted on an SfDataGrid, or any step throws, the exception goes to Logger.Error and
            // the handler ends without a message to the user.
            try
            {
                // The clicked MenuItem leads to its ContextMenu, and PlacementTarget gives the
                // control the menu was opened on. This lets one handler serve every grid, because
                // the grid's Name alone decides which collection is affected.
                MenuItem menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                SfDataGrid sfDataGrid = contextMenu.PlacementTarget as SfDataGrid;

                // Only an explicit Yes continues. Answering No or closing the box returns before
                // the change tracker is touched, so nothing is marked.
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }

                // Counts the tracked entries already in the Deleted state, including any marked by
                // earlier actions and not yet saved. For example, if 3 entries are already Deleted
                // and this run marks 5 more, the later count is 8, which is more than 3, so the
                // success message appears. If no row qualifies, the count stays at 3 and no
                // message appears.
                int deletedBefore = DatabaseContextSavedData.ChangeTracker.Entries().Count(x => x.State == System.Data.Entity.EntityState.Deleted);

                // At least one row must be selected, even though the whole schedule is cleared,
                // because several cases inspect the type of the first selected item. With nothing
                // selected, no row is marked and the unchanged count suppresses the success
                // message.
                if (sfDataGrid.SelectedItems.Count() > 0)
                {
                    // The grid's Name string picks the case. A grid whose name is not listed
                    // matches no case, marks nothing and reaches the final check with an unchanged
                    // count.
                    switch (sfDataGrid.Name)
                    {
                        // Exact-match grids are refused outright. The message is shown and the
                        // method returns, so the success check below never runs for them.
                        case "sfB2bExactMatchInv":
                        case "sfB2baExactMatchInv":
                        case "sfCdnrExactMatchInv":
                        case "sfCdnraExactMatchInv":
                            {
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                return;
                            }
                        // B2B partial-match grid. Clearing happens only when the first selected
                        // row's runtime type is named AnnualPurchaseRegisterInfo; that comparison
                        // uses the short type name, not the namespace. Any other row type breaks
                        // out with nothing marked.
                        case "sfB2bPartialMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    // Id > 0 keeps only rows that carry a stored key. The ViewMode
                                    // test keeps only rows tagged as purchase register data, so
                                    // other rows in the same combined list are left alone. ToList
                                    // builds a separate list, so the loop below can shrink it
                                    // without changing B2bPartialMatch.
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2bPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    // Each pass marks the first remaining entity as Deleted and
                                    // then removes it from the local list, so a list of 4 takes
                                    // exactly 4 passes and ends at count 0. The bound collection
                                    // B2bPartialMatch is not modified by this loop.
                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        // Setting State through Entry also attaches an entity the
                                        // context was not yet tracking. The actual database delete
                                        // waits for the context's SaveChanges.
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // B2BA partial-match grid, using the same type test, the same Id and
                        // ViewMode filter, and the same marking loop over B2baPartialMatch.
                        case "sfB2baPartialMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    // Only purchase-register rows with a stored key are taken from
                                    // B2baPartialMatch.
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2baPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNR partial-match grid, following the same pattern over
                        // CdnrPartialMatch.
                        case "sfCdnrPartialMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    // Only purchase-register rows with a stored key are taken from
                                    // CdnrPartialMatch; rows with Id 0 or below are skipped.
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnrPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNRA partial-match grid, following the same pattern over
                        // CdnraPartialMatch.
                        case "sfCdnraPartialMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnraPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }

                        // B2B probable-match grid. The first selected row must again be an
                        // AnnualPurchaseRegisterInfo, and only purchase-register rows with a
                        // positive Id from B2bProbableMatch are marked.
                        case "sfB2bProbableMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2bProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        // Marks the entity for deletion in the shared context; the
                                        // local list entry is dropped on the next line so the loop
                                        // moves forward.
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // B2BA probable-match grid, using the same filter and loop over
                        // B2baProbableMatch.
                        case "sfB2baProbableMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2baProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNR probable-match grid, using the same filter and loop over
                        // CdnrProbableMatch.
                        case "sfCdnrProbableMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnrProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNRA probable-match grid, using the same filter and loop over
                        // CdnraProbableMatch.
                        case "sfCdnraProbableMatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnraProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }

                        // B2B mismatch grid. Only purchase-register rows with a positive Id from
                        // B2bMismatch are marked, and only when the first selected row has the
                        // purchase register type.
                        case "sfB2bMismatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2bMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // B2BA mismatch grid, using the same filter and loop over B2baMismatch.
                        case "sfB2baMismatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2baMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNR mismatch grid, using the same filter and loop over CdnrMismatch.
                        case "sfCdnrMismatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnrMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNRA mismatch grid, using the same filter and loop over CdnraMismatch.
                        case "sfCdnraMismatchInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnraMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }

                        // Grids of records missing from purchase register data are refused like
                        // the exact-match group. The message is shown, and returning here skips
                        // the success check.
                        case "sfB2bNotInPRDataInv":
                        case "sfB2baNotInPRDataInv":
                        case "sfCdnrNotInPRDataInv":
                        case "sfCdnraNotInPRDataInv":
                            {
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                return;
                            }
                        // B2B grid of records not in GSTR-4A. There is no ViewMode filter here, so
                        // every row in B2bNotInGstr4A with a positive Id is marked. This still
                        // applies only when the first selected row has the purchase register type.
                        case "sfB2bNotInGSTR4AInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    // Only Id > 0 is tested, so rows without a stored key are left
                                    // out, while all stored rows in the list are taken regardless
                                    // of their ViewMode.
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2bNotInGstr4A.Where(x => x.Id > 0).ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        // Each stored row is marked Deleted in
                                        // DatabaseContextSavedData and removed from the local list
                                        // until the list is empty.
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // B2BA grid of records not in GSTR-4A, taking every row in B2baNotInGstr4A
                        // with a positive Id.
                        case "sfB2baNotInGSTR4AInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = B2baNotInGstr4A.Where(x => x.Id > 0).ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNR grid of records not in GSTR-4A, taking every row in CdnrNotInGstr4A
                        // with a positive Id.
                        case "sfCdnrNotInGSTR4AInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnrNotInGstr4A.Where(x => x.Id > 0).ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                        // CDNRA grid of records not in GSTR-4A, taking every row in
                        // CdnraNotInGstr4A with a positive Id.
                        case "sfCdnraNotInGSTR4AInv":
                            {
                                if (sfDataGrid.SelectedItems[0].GetType().Name == "AnnualPurchaseRegisterInfo")
                                {
                                    List<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> annualPurchaseRegisterInfo = CdnraNotInGstr4A.Where(x => x.Id > 0).ToList();

                                    if (annualPurchaseRegisterInfo == null)
                                        break;

                                    while (annualPurchaseRegisterInfo.Count() > 0)
                                    {
                                        DatabaseContextSavedData.Entry(annualPurchaseRegisterInfo[0]).State = System.Data.Entity.EntityState.Deleted;
                                        annualPurchaseRegisterInfo.Remove(annualPurchaseRegisterInfo[0]);
                                    }
                                }
                                break;
                            }
                    }
                }

                // This runs after any case that ends in break, but only reports success when rows
                // were marked. The two refused groups return before reaching it.
                if (DatabaseContextSavedData.ChangeTracker.Entries().Count(x => x.State == System.Data.Entity.EntityState.Deleted) > deletedBefore)
                    MessageBox.Show("All Rows Deleted Successfully.");
            }
            catch (Exception ex)
            {
                // The user sees no error message. Any entities already marked Deleted before the
                // exception keep that state in the change tracker and would be removed by a later
                // save of the same context.
                Logger.Error(ex);
            }
        }
    }
}
