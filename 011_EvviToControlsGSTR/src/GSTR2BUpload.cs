/*
 * Handles a grid context-menu command that marks every stored record of one schedule for deletion,
 * after asking the user to confirm. The clicked menu item leads back to the data grid the menu was
 * opened on, and the grid's current selection decides which schedule is meant: the runtime type
 * name of the first selected row picks one of nineteen entity sets. Every record in that set with
 * a positive Id is then flagged as deleted in the shared database context; the selected rows only
 * choose the set and do not limit what is flagged. Writing those changes to the database is left
 * to whatever later saves the context. A success notice follows when a set was matched, and any
 * exception is logged instead of shown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using GenerateUDIN;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.API;
using Newtonsoft.Json;
using EvviTo.Core;
using static EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BUpload.xaml
    /// </summary>
    public partial class GSTR2BUpload : ApiUCBase
    {
        /// <summary>
        /// Event handler for the "delete all rows" menu item. It is async void so it can await a
        /// short delay on the UI thread; because nothing can await it, every failure has to be
        /// caught inside the method itself.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            // The try block wraps the whole body, including the code after each await, so an
            // exception anywhere is logged rather than escaping an async void method to the
            // dispatcher.
            try
            {
                // The sender must be a MenuItem whose parent is a ContextMenu placed on an
                // SfDataGrid; if any link in this chain has another type, the cast throws, the
                // catch logs it, and the user sees nothing.
                var menuItem = (MenuItem)sender;
                var parentMenu = (ContextMenu)menuItem.Parent;
                // PlacementTarget is the element the context menu was opened on, so one handler
                // can serve several grids and still act on the grid the user right-clicked.
                var sfGrid = (SfDataGrid)parentMenu.PlacementTarget;
                var itemsSource = sfGrid.ItemsSource;
                // Stays false unless a known entity type is matched below; the success message at
                // the end depends on it, so declining the prompt, an empty selection or an unknown
                // type all end without a notice.
                bool marked = false;

                // Nothing is marked unless the user answers Yes; choosing No leaves marked false
                // and the method ends quietly.
                MessageBoxResult result = MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "GalreRen GST - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Both branches end in the same nineteen-case switch; they differ only in how
                    // the first selected row object is found, because a grid in cell selection
                    // mode reports cells rather than whole rows.
                    if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // In cell mode each selected cell carries the row object it belongs to, so
                        // the row is recovered from the cell.
                        List<GridCellInfo> selectedCells = sfGrid.GetSelectedCells();
                        List<object> rowData = new List<object>();
                        foreach (GridCellInfo selectedCell in selectedCells)
                        {
                            // One entry is added per cell, so a row with several selected cells
                            // appears several times in this list until the next step.
                            rowData.Add(selectedCell.RowData);
                        }
                        // Distinct collapses the repeats using the row type's equality. For
                        // example, three selected cells on row A and two on row B give five
                        // entries here and two after Distinct.
                        List<object> selRows = rowData.Distinct().ToList();
                        // With no cells selected the list is empty, nothing is marked, and no
                        // message is shown.
                        if (selRows.Count() > 0)
                        {
                            // GetType().Name gives the short runtime class name without its
                            // namespace, and it must match a case label exactly; a subclass of an
                            // entity type has its own name and falls through to the default case.
                            // Only the first row is examined, so a selection is assumed to come
                            // from a single schedule.
                            string entityname = selRows[0].GetType().Name;
                            // Set before the switch so that every matched case counts as marked;
                            // only the default case clears it again.
                            marked = true;
                            switch (entityname)
                            {
                                // Every case follows the same steps: load every record of the
                                // matching DataSource set whose Id is positive, then flag each one
                                // as Deleted in the database context. Which rows were selected has
                                // no bearing on which records are flagged.
                                case "CpB2bSummy":
                                    // ToList runs the query once and copies the results into a
                                    // local list, so the loop below changes entity state while
                                    // walking an in-memory list instead of a live query.
                                    var records1 = DataSource.CpB2bSummary.Where(x => x.Id > 0).ToList();
                                    if (records1 != null)
                                    {
                                        // Each pass handles the head of the list and then removes
                                        // it, so the count drops by one per pass until the loop
                                        // stops. With three records it runs three times as the
                                        // count goes 3, 2, 1, 0.
                                        while (records1.Count() > 0)
                                        {
                                            // Setting the entry's state to Deleted only schedules
                                            // a delete in the context; the database row is removed
                                            // when the context is saved.
                                            DatabaseContext.Entry(records1[0]).State = EntityState.Deleted;
                                            // Removing the item shortens only this local copy, not
                                            // the DataSource set, and it is what lets the while
                                            // loop end.
                                            records1.Remove(records1[0]);
                                        }
                                    }
                                    break;
                                // Same pattern, applied to the CpB2baSummary set.
                                case "CpB2baSummy":
                                    var records2 = DataSource.CpB2baSummary.Where(x => x.Id > 0).ToList();
                                    if (records2 != null)
                                    {
                                        while (records2.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records2[0]).State = EntityState.Deleted;
                                            records2.Remove(records2[0]);
                                        }
                                    }
                                    break;
                                // The Cp case labels all end in "Summy", while the DataSource
                                // properties they map to end in "Summary"; a new case has to pair
                                // the runtime type name with the set's property name explicitly.
                                case "CpCdnrSummy":
                                    var records3 = DataSource.CpCdnrSummary.Where(x => x.Id > 0).ToList();
                                    if (records3 != null)
                                    {
                                        while (records3.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records3[0]).State = EntityState.Deleted;
                                            records3.Remove(records3[0]);
                                        }
                                    }
                                    break;
                                case "CpCdnraSummy":
                                    var records4 = DataSource.CpCdnraSummary.Where(x => x.Id > 0).ToList();
                                    if (records4 != null)
                                    {
                                        while (records4.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records4[0]).State = EntityState.Deleted;
                                            records4.Remove(records4[0]);
                                        }
                                    }
                                    break;
                                // Flags all CpIsdSummary records with a positive Id, in the same
                                // way as the cases above.
                                case "CpIsdSummy":
                                    var records5 = DataSource.CpIsdSummary.Where(x => x.Id > 0).ToList();
                                    if (records5 != null)
                                    {
                                        while (records5.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records5[0]).State = EntityState.Deleted;
                                            records5.Remove(records5[0]);
                                        }
                                    }
                                    break;
                                case "CpIsdaSummy":
                                    var records6 = DataSource.CpIsdaSummary.Where(x => x.Id > 0).ToList();
                                    if (records6 != null)
                                    {
                                        while (records6.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records6[0]).State = EntityState.Deleted;
                                            records6.Remove(records6[0]);
                                        }
                                    }
                                    break;
                                case "CpImpgSezSummy":
                                    var records7 = DataSource.CpImpgSezSummary.Where(x => x.Id > 0).ToList();
                                    if (records7 != null)
                                    {
                                        while (records7.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records7[0]).State = EntityState.Deleted;
                                            records7.Remove(records7[0]);
                                        }
                                    }
                                    break;
                                // Flags all CpEcomSummary records with a positive Id.
                                case "CpEcomSummy":
                                    var records8 = DataSource.CpEcomSummary.Where(x => x.Id > 0).ToList();
                                    if (records8 != null)
                                    {
                                        while (records8.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records8[0]).State = EntityState.Deleted;
                                            records8.Remove(records8[0]);
                                        }
                                    }
                                    break;
                                case "CpEcomaSummy":
                                    var records9 = DataSource.CpEcomaSummary.Where(x => x.Id > 0).ToList();
                                    if (records9 != null)
                                    {
                                        while (records9.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records9[0]).State = EntityState.Deleted;
                                            records9.Remove(records9[0]);
                                        }
                                    }
                                    break;
                                // For the Doc case labels, the matching DataSource property is the
                                // type name without its "Data" suffix, so the DocB2bData type maps
                                // to DataSource.DocB2b.
                                case "DocB2bData":
                                    // Records with Id zero or below are never loaded, so they are
                                    // never flagged for deletion by any case.
                                    var records10 = DataSource.DocB2b.Where(x => x.Id > 0).ToList();
                                    if (records10 != null)
                                    {
                                        while (records10.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records10[0]).State = EntityState.Deleted;
                                            records10.Remove(records10[0]);
                                        }
                                    }
                                    break;
                                case "DocB2baData":
                                    var records11 = DataSource.DocB2ba.Where(x => x.Id > 0).ToList();
                                    if (records11 != null)
                                    {
                                        while (records11.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records11[0]).State = EntityState.Deleted;
                                            records11.Remove(records11[0]);
                                        }
                                    }
                                    break;
                                case "DocCdnrData":
                                    var records12 = DataSource.DocCdnr.Where(x => x.Id > 0).ToList();
                                    if (records12 != null)
                                    {
                                        while (records12.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records12[0]).State = EntityState.Deleted;
                                            records12.Remove(records12[0]);
                                        }
                                    }
                                    break;
                                case "DocCdnraData":
                                    var records13 = DataSource.DocCdnra.Where(x => x.Id > 0).ToList();
                                    if (records13 != null)
                                    {
                                        while (records13.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records13[0]).State = EntityState.Deleted;
                                            records13.Remove(records13[0]);
                                        }
                                    }
                                    break;
                                case "DocIsdData":
                                    var records14 = DataSource.DocIsd.Where(x => x.Id > 0).ToList();
                                    if (records14 != null)
                                    {
                                        while (records14.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records14[0]).State = EntityState.Deleted;
                                            records14.Remove(records14[0]);
                                        }
                                    }
                                    break;
                                case "DocIsdaData":
                                    var records15 = DataSource.DocIsda.Where(x => x.Id > 0).ToList();
                                    if (records15 != null)
                                    {
                                        while (records15.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records15[0]).State = EntityState.Deleted;
                                            records15.Remove(records15[0]);
                                        }
                                    }
                                    break;
                                // DocImpgData and DocImpgSezData are separate labels that map to
                                // separate sets, DocImpg and DocImpgSez.
                                case "DocImpgData":
                                    var records16 = DataSource.DocImpg.Where(x => x.Id > 0).ToList();
                                    if (records16 != null)
                                    {
                                        while (records16.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records16[0]).State = EntityState.Deleted;
                                            records16.Remove(records16[0]);
                                        }
                                    }
                                    break;
                                case "DocImpgSezData":
                                    var records17 = DataSource.DocImpgSez.Where(x => x.Id > 0).ToList();
                                    if (records17 != null)
                                    {
                                        while (records17.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records17[0]).State = EntityState.Deleted;
                                            records17.Remove(records17[0]);
                                        }
                                    }
                                    break;
                                case "DocEcomData":
                                    var records18 = DataSource.DocEcom.Where(x => x.Id > 0).ToList();
                                    if (records18 != null)
                                    {
                                        while (records18.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records18[0]).State = EntityState.Deleted;
                                            records18.Remove(records18[0]);
                                        }
                                    }
                                    break;
                                // Last matched type in the cell-mode switch; it maps to the
                                // DocEcoma set.
                                case "DocEcomaData":
                                    var records19 = DataSource.DocEcoma.Where(x => x.Id > 0).ToList();
                                    if (records19 != null)
                                    {
                                        while (records19.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records19[0]).State = EntityState.Deleted;
                                            records19.Remove(records19[0]);
                                        }
                                    }
                                    break;
                                // An unrecognised type name marks nothing, and no notice is
                                // shown after the branch.
                                default:
                                    marked = false;
                                    break;
                            } 
                            // The await hands control back to the dispatcher for about 10 ms; the
                            // continuation resumes on the UI thread, so the success message below
                            // is shown from the UI thread.
                            await Task.Delay(10);
                        }
                    }
                    else
                    {
                        // Row selection mode: SelectedItems already holds whole row objects, so no
                        // duplicate removal is needed, and an empty selection skips all marking.
                        if(sfGrid.SelectedItems.Count() > 0)
                        {
                            // Only the first selected item decides the schedule; the other
                            // selected items are neither checked nor treated differently, because
                            // the whole set is flagged anyway.
                            string entityname = sfGrid.SelectedItems[0].GetType().Name;
                            // As in the cell branch, set before the switch and cleared only by the
                            // default case.
                            marked = true;
                            switch (entityname)
                            {
                                // This switch has the same nineteen labels and set mappings as the
                                // cell-mode switch, so a new schedule has to be added to both to
                                // behave the same in both selection modes.
                                case "CpB2bSummy":
                                    // A single selected B2B summary row leads here and flags the
                                    // whole CpB2bSummary set: with 200 stored records of positive
                                    // Id, all 200 are marked.
                                    var records1 = DataSource.CpB2bSummary.Where(x => x.Id > 0).ToList();
                                    if (records1 != null)
                                    {
                                        while (records1.Count() > 0)
                                        {
                                            // The state change goes through the same
                                            // DatabaseContext that DataSource reads from
                                            // elsewhere, so nothing is removed from the database
                                            // until that context is saved.
                                            DatabaseContext.Entry(records1[0]).State = EntityState.Deleted;
                                            records1.Remove(records1[0]);
                                        }
                                    }
                                    break;
                                case "CpB2baSummy":
                                    var records2 = DataSource.CpB2baSummary.Where(x => x.Id > 0).ToList();
                                    if (records2 != null)
                                    {
                                        while (records2.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records2[0]).State = EntityState.Deleted;
                                            records2.Remove(records2[0]);
                                        }
                                    }
                                    break;
                                case "CpCdnrSummy":
                                    var records3 = DataSource.CpCdnrSummary.Where(x => x.Id > 0).ToList();
                                    if (records3 != null)
                                    {
                                        while (records3.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records3[0]).State = EntityState.Deleted;
                                            records3.Remove(records3[0]);
                                        }
                                    }
                                    break;
                                case "CpCdnraSummy":
                                    var records4 = DataSource.CpCdnraSummary.Where(x => x.Id > 0).ToList();
                                    if (records4 != null)
                                    {
                                        while (records4.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records4[0]).State = EntityState.Deleted;
                                            records4.Remove(records4[0]);
                                        }
                                    }
                                    break;
                                case "CpIsdSummy":
                                    // Maps the CpIsdSummy row type to the CpIsdSummary set.
                                    var records5 = DataSource.CpIsdSummary.Where(x => x.Id > 0).ToList();
                                    if (records5 != null)
                                    {
                                        while (records5.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records5[0]).State = EntityState.Deleted;
                                            records5.Remove(records5[0]);
                                        }
                                    }
                                    break;
                                case "CpIsdaSummy":
                                    var records6 = DataSource.CpIsdaSummary.Where(x => x.Id > 0).ToList();
                                    if (records6 != null)
                                    {
                                        while (records6.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records6[0]).State = EntityState.Deleted;
                                            records6.Remove(records6[0]);
                                        }
                                    }
                                    break;
                                case "CpImpgSezSummy":
                                    var records7 = DataSource.CpImpgSezSummary.Where(x => x.Id > 0).ToList();
                                    if (records7 != null)
                                    {
                                        while (records7.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records7[0]).State = EntityState.Deleted;
                                            records7.Remove(records7[0]);
                                        }
                                    }
                                    break;
                                case "CpEcomSummy":
                                    var records8 = DataSource.CpEcomSummary.Where(x => x.Id > 0).ToList();
                                    if (records8 != null)
                                    {
                                        while (records8.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records8[0]).State = EntityState.Deleted;
                                            records8.Remove(records8[0]);
                                        }
                                    }
                                    break;
                                case "CpEcomaSummy":
                                    var records9 = DataSource.CpEcomaSummary.Where(x => x.Id > 0).ToList();
                                    if (records9 != null)
                                    {
                                        while (records9.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records9[0]).State = EntityState.Deleted;
                                            records9.Remove(records9[0]);
                                        }
                                    }
                                    break;
                                case "DocB2bData":
                                    // Maps the DocB2bData row type to the DocB2b set, following
                                    // the rule that drops the "Data" suffix.
                                    var records10 = DataSource.DocB2b.Where(x => x.Id > 0).ToList();
                                    if (records10 != null)
                                    {
                                        while (records10.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records10[0]).State = EntityState.Deleted;
                                            records10.Remove(records10[0]);
                                        }
                                    }
                                    break;
                                case "DocB2baData":
                                    var records11 = DataSource.DocB2ba.Where(x => x.Id > 0).ToList();
                                    if (records11 != null)
                                    {
                                        while (records11.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records11[0]).State = EntityState.Deleted;
                                            records11.Remove(records11[0]);
                                        }
                                    }
                                    break;
                                case "DocCdnrData":
                                    var records12 = DataSource.DocCdnr.Where(x => x.Id > 0).ToList();
                                    if (records12 != null)
                                    {
                                        while (records12.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records12[0]).State = EntityState.Deleted;
                                            records12.Remove(records12[0]);
                                        }
                                    }
                                    break;
                                case "DocCdnraData":
                                    var records13 = DataSource.DocCdnra.Where(x => x.Id > 0).ToList();
                                    if (records13 != null)
                                    {
                                        while (records13.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records13[0]).State = EntityState.Deleted;
                                            records13.Remove(records13[0]);
                                        }
                                    }
                                    break;
                                case "DocIsdData":
                                    // Maps the DocIsdData row type to the DocIsd set.
                                    var records14 = DataSource.DocIsd.Where(x => x.Id > 0).ToList();
                                    if (records14 != null)
                                    {
                                        while (records14.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records14[0]).State = EntityState.Deleted;
                                            records14.Remove(records14[0]);
                                        }
                                    }
                                    break;
                                case "DocIsdaData":
                                    var records15 = DataSource.DocIsda.Where(x => x.Id > 0).ToList();
                                    if (records15 != null)
                                    {
                                        while (records15.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records15[0]).State = EntityState.Deleted;
                                            records15.Remove(records15[0]);
                                        }
                                    }
                                    break;
                                case "DocImpgData":
                                    var records16 = DataSource.DocImpg.Where(x => x.Id > 0).ToList();
                                    if (records16 != null)
                                    {
                                        while (records16.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records16[0]).State = EntityState.Deleted;
                                            records16.Remove(records16[0]);
                                        }
                                    }
                                    break;
                                case "DocImpgSezData":
                                    var records17 = DataSource.DocImpgSez.Where(x => x.Id > 0).ToList();
                                    if (records17 != null)
                                    {
                                        while (records17.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records17[0]).State = EntityState.Deleted;
                                            records17.Remove(records17[0]);
                                        }
                                    }
                                    break;
                                case "DocEcomData":
                                    var records18 = DataSource.DocEcom.Where(x => x.Id > 0).ToList();
                                    if (records18 != null)
                                    {
                                        while (records18.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records18[0]).State = EntityState.Deleted;
                                            records18.Remove(records18[0]);
                                        }
                                    }
                                    break;
                                // Last matched type in the row-mode switch; it maps to the
                                // DocEcoma set.
                                case "DocEcomaData":
                                    var records19 = DataSource.DocEcoma.Where(x => x.Id > 0).ToList();
                                    if (records19 != null)
                                    {
                                        while (records19.Count() > 0)
                                        {
                                            DatabaseContext.Entry(records19[0]).State = EntityState.Deleted;
                                            records19.Remove(records19[0]);
                                        }
                                    }
                                    break;
                                // An unrecognised type name flags no records and clears marked, so
                                // the notice below is not shown.
                                default:
                                    marked = false;
                                    break;
                            }
                            // Same short yield to the dispatcher as in the cell-mode branch before
                            // the message is shown.
                            await Task.Delay(10);
                        }
                    }
                }
                // This notice is shown after the confirmation block only when a schedule was
                // marked. Marking records does not by itself write anything to the database.
                if (marked)
                    MessageBox.Show("All Rows Deleted Successfully.");

            }
            catch (Exception ex)
            {
                // Both failed casts and failures while reading or flagging records are logged
                // here; the user gets no error dialog, and any records flagged before the failure
                // stay flagged in the context.
                Logger.Error(ex);
            }
        }
    }
}
