/*
 * Deletes every stored row of one table in the annual GSTR-2B reconciliation screen, after the
 * user confirms. The context-menu handler finds the grid that was right-clicked and chooses one of
 * the view-model collections by that grid's name. Tables of automatically filled rows are refused
 * with a message. For every other table, the handler copies the keyed rows into a temporary list
 * and marks each one Deleted in the shared DatabaseContextSavedData context. The bound collections
 * themselves are never added to or removed from here, and nothing in this handler calls
 * SaveChanges.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using Clip = System.Windows.Clipboard;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// One handler serves the Delete All Rows command for all thirty grid names listed below.
        /// The RoutedEventArgs is never read, and all context comes from the sender's menu
        /// placement. As a WPF event handler it runs on the UI thread, so each MessageBox call
        /// blocks the screen until the user answers.
        /// </summary>
        private void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            // The try block covers the cast, both dialogs and every entity-state change. An
            // exception at any of these steps ends the handler before the success message is
            // shown.
            try
            {
                // The menu item must sit directly in a ContextMenu whose PlacementTarget is an
                // SfDataGrid. Any other arrangement throws an InvalidCastException, which is
                // caught below and only logged.
                SfDataGrid item = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

                // The confirmation comes first, so choosing No leaves the grid and the context
                // untouched.
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // With no row selected, the switch is skipped entirely, no entity is
                    // marked and no success message is shown.
                    if (item.SelectedItems.Count() > 0)
                    {
                        // A C# string switch compares names exactly and with case, so
                        // "SfB2bPartialMatchInv" would match no label. A name that matches no
                        // label still leaves the switch normally and reaches the success message.
                        var name = item.Name;

                        // The grid is found by its x:Name. Renaming a grid in XAML makes it fall
                        // through every case, and then nothing is marked for deletion.
                        switch (name)
                        {
                            // Exact-match tables hold only automatically filled rows. They are
                            // refused before any entity state is touched, and the early return
                            // also skips the success message.
                            case "sfB2bExactMatchInv":
                            case "sfB2baExactMatchInv":
                            case "sfCdnrExactMatchInv":
                            case "sfCdnraExactMatchInv":
                            // All five exact-match labels share the refusal body below. A new
                            // exact-match grid needs its own label here to be refused.
                            case "sfImpgSezExactMatchInv":
                                // This message box has no caption and shows only an OK button,
                                // unlike the Yes/No confirmation shown earlier.
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                // Returning here leaves the try block normally, so the catch is
                                // not entered and nothing is logged.
                                return;
                            // Example: in a table of eight keyed purchase-register rows, the user
                            // selects rows 2 and 5. The selection only decides whether the type
                            // check passes, so all eight rows are marked.
                            case "sfB2bPartialMatchInv":
                                // Only the first selected row's runtime type is checked. If that
                                // row is not an AnnualPurchaseRegisterInfo, this case marks
                                // nothing. When the type matches, every qualifying row in the
                                // table is marked, not just the selected ones.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    // Id > 0 keeps only rows that already carry a database key.
                                    // The ViewMode filter keeps only the purchase-register side of
                                    // this mixed table, so rows from the supplier statement side
                                    // are never marked.
                                    var records = B2bPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    // ToList gives an empty list rather than null when no row
                                    // passes the filter. An empty table therefore reaches the
                                    // loop, which then makes zero passes.
                                    if (records != null)
                                    {
                                        // Enumerable.Count on a List reads the list's own Count,
                                        // so this condition drops by one on each pass and reaches
                                        // zero after the last row.
                                        while (records.Count() > 0)
                                        {
                                            // This only marks the entity as Deleted in the Entity
                                            // Framework context. The row leaves the database when
                                            // that context is saved, so rows marked here stay
                                            // pending until then.
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            // The loop drains a list built by ToList, not the
                                            // bound collection itself. B2bPartialMatch is never
                                            // changed while the Where query runs over it. Each
                                            // pass takes the head item, so three records take
                                            // three passes and leave the list empty.
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                // The break leads to the success message even when nothing was
                                // marked, for example when every row has Id 0 or when the first
                                // selected item is of another type.
                                break;
                            // The B2BA partial-match grid has its own copy of the partial-match
                            // logic. A change to the filter or to the loop must be repeated in
                            // each case that deletes rows.
                            case "sfB2baPartialMatchInv":
                                // This follows the same rule as the B2B partial-match case,
                                // applied to the B2BA partial-match collection.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    // Example: rows (Id 7, "Purchase Register Data"), (Id 0,
                                    // "Purchase Register Data") and (Id 9, another ViewMode) give
                                    // a list holding only Id 7. The == test on ViewMode is exact
                                    // and case-sensitive, so "purchase register data" would not
                                    // match.
                                    var records = B2baPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            // Under Entity Framework 6, setting State to Deleted
                                            // on an entity the context does not yet track attaches
                                            // it first. If the context already tracks another
                                            // instance with the same key, an
                                            // InvalidOperationException is thrown and the rows
                                            // still left in the list stay unmarked.
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            // List.Remove searches from the front, and records[0]
                                            // is equal to itself, so this call always removes the
                                            // head. The remaining items then shift down by one
                                            // place, and the next unmarked row becomes records[0].
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // Each grid name is tied to its collection only by these case labels.
                            // A grid named sfCdnrPartialMatchInv always deletes from
                            // CdnrPartialMatch, whatever collection its ItemsSource is bound to.
                            case "sfCdnrPartialMatchInv":
                                // This follows the same rule as the B2B partial-match case,
                                // applied to the CDNR partial-match collection.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    // The list is fully built before the loop starts, so marking
                                    // entries Deleted cannot change which rows the Where filter
                                    // picked.
                                    var records = CdnrPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNRA partial-match grid deletes from CdnraPartialMatch under
                            // the keyed purchase-register filter.
                            case "sfCdnraPartialMatchInv":
                                // This follows the same rule as the B2B partial-match case,
                                // applied to the CDNRA partial-match collection.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnraPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The IMPG/SEZ partial-match grid deletes from ImpgSezPartialMatch
                            // under the same filter.
                            case "sfImpgSezPartialMatchInv":
                                // This follows the same rule as the B2B partial-match case,
                                // applied to the IMPG/SEZ partial-match collection.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = ImpgSezPartialMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            case "sfB2bProbableMatchInv":
                                // The probable-match tables use the same filter: keyed rows whose
                                // ViewMode is the purchase-register side.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    // Example: B2bProbableMatch holds four keyed purchase-register
                                    // rows and two rows from the other side. Four passes of the
                                    // loop below mark the four, and the other two are never
                                    // touched.
                                    var records = B2bProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The B2BA probable-match grid deletes from B2baProbableMatch with the
                            // keyed purchase-register filter.
                            case "sfB2baProbableMatchInv":
                                // nameof gives the bare type name with no namespace, and GetType
                                // gives the runtime type. An instance of a subclass has its own
                                // Name and fails this test, while an unrelated type with the same
                                // bare name would pass it.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = B2baProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNR probable-match grid deletes from CdnrProbableMatch with the
                            // same filter.
                            case "sfCdnrProbableMatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnrProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNRA probable-match grid deletes from CdnraProbableMatch with
                            // the same filter.
                            case "sfCdnraProbableMatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnraProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The IMPG/SEZ probable-match grid deletes from ImpgSezProbableMatch
                            // with the same filter.
                            case "sfImpgSezProbableMatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = ImpgSezProbableMatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The mismatch tables use the same filter: keyed rows whose ViewMode
                            // is the purchase-register side.
                            case "sfB2bMismatchInv":
                                // The B2B mismatch grid deletes from B2bMismatch. Its first
                                // selected item must be an AnnualPurchaseRegisterInfo, or nothing
                                // is marked.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    // Rows with Id 0 or below are left out, so mismatch rows
                                    // without a database key stay unmarked, along with all
                                    // supplier-side rows.
                                    var records = B2bMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The B2BA mismatch grid deletes from B2baMismatch with the keyed
                            // purchase-register filter.
                            case "sfB2baMismatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = B2baMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNR mismatch grid deletes from CdnrMismatch with the same
                            // filter.
                            case "sfCdnrMismatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnrMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNRA mismatch grid deletes from CdnraMismatch with the same
                            // filter.
                            case "sfCdnraMismatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnraMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The IMPG/SEZ mismatch grid deletes from ImpgSezMismatch with the
                            // same filter.
                            case "sfImpgSezMismatchInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = ImpgSezMismatch.Where(x => x.Id > 0 && x.ViewMode == "Purchase Register Data").ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // Tables of rows missing from the purchase register come only from the
                            // supplier statement. They are refused in the same way as exact
                            // matches.
                            case "sfB2bNotInPRDataInv":
                            case "sfB2baNotInPRDataInv":
                            case "sfCdnrNotInPRDataInv":
                            case "sfCdnraNotInPRDataInv":
                            // These five labels share the refusal body below, in the same way as
                            // the exact-match group.
                            case "sfImpgSezNotInPRDataInv":
                                MessageBox.Show("Auto Filled Record can not be modified or deleted.");
                                // As with the exact-match refusal, returning here skips the
                                // success message and leaves every entity state as it was.
                                return;
                            // The tables of rows missing from the supplier statement hold only
                            // purchase-register rows, so only the Id filter applies.
                            case "sfB2bNotInGSTR2BInv":
                                // The type test still applies here even though the filter below
                                // does not look at ViewMode.
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    // This table has no ViewMode filter. Every keyed row is taken,
                                    // because this table is deleted as a whole rather than split
                                    // by side.
                                    var records = B2bNotInGstr2B.Where(x => x.Id > 0).ToList<AnnualPurchaseRegisterInfo>();
                                    // Example: B2bNotInGstr2B holds rows with Id 3, 0 and 8. The
                                    // list then holds the rows with Id 3 and 8, and the loop takes
                                    // two passes.
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The B2BA grid for rows missing from the supplier statement deletes
                            // every keyed row in B2baNotInGstr2B.
                            case "sfB2baNotInGSTR2BInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = B2baNotInGstr2B.Where(x => x.Id > 0).ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNR grid of this kind deletes every keyed row in
                            // CdnrNotInGstr2B.
                            case "sfCdnrNotInGSTR2BInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnrNotInGstr2B.Where(x => x.Id > 0).ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The CDNRA grid of this kind deletes every keyed row in
                            // CdnraNotInGstr2B.
                            case "sfCdnraNotInGSTR2BInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = CdnraNotInGstr2B.Where(x => x.Id > 0).ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                break;
                            // The IMPG/SEZ grid of this kind deletes every keyed row in
                            // ImpgSezNotInGstr2B.
                            case "sfImpgSezNotInGSTR2BInv":
                                if (item.SelectedItems[0].GetType().Name == nameof(AnnualPurchaseRegisterInfo))
                                {
                                    var records = ImpgSezNotInGstr2B.Where(x => x.Id > 0).ToList<AnnualPurchaseRegisterInfo>();
                                    if (records != null)
                                    {
                                        while (records.Count() > 0)
                                        {
                                            DatabaseContextSavedData.Entry<AnnualPurchaseRegisterInfo>(records[0]).State = EntityState.Deleted;
                                            records.Remove(records[0]);
                                        }
                                    }
                                }
                                // The switch has no default label, so every break here, like an
                                // unmatched name, continues to the success message below.
                                break;
                        }
                        // This is reached after any non-refused case.
                        MessageBox.Show("All Rows Deleted Successfully.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and the user sees no message. Entities already marked
                // before the failure keep their Deleted state in the context.
                Logger.Error(ex);
            }
        }
    }
}
