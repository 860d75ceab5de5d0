/*
 * Handles a grid context-menu command that marks every stored row of one GSTR-2 schedule for
 * deletion in the Entity Framework context. It refuses to act when ReturnStatus mentions a filed
 * or submitted return, then finds the SfDataGrid the menu was opened over and asks the user to
 * confirm. The runtime class name of the first selected row picks which DataSource collection is
 * cleared. That row comes from the selected cells or the selected items, depending on the grid's
 * selection unit. Each entry of that collection with a positive Id is set to the Deleted state on
 * DatabaseContext, and a success message follows when a schedule was matched.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Runs as an async void event handler, so no caller observes its result. The try block
        /// encloses both awaits, so a failure before or after either await reaches the catch below
        /// rather than the dispatcher.
        /// </summary>
        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A status that contains either phrase anywhere blocks the action, such as a
                // status reading 'Submitted'. When ReturnStatus is null, both ?. calls yield null
                // and neither comparison with true holds, so the handler carries on to the prompt.
                if (ReturnStatus?.Contains($"Return Filed") == true || ReturnStatus?.Contains($"Submitted") == true)
                {
                    // The blocking status is quoted back to the user. The method then returns
                    // before any grid lookup or confirmation prompt, so nothing in the context is
                    // touched.
                    MessageBox.Show($"This Action not allowed as your Return Status is '{ReturnStatus}'");
                    return;
                }
                // The handler needs to be wired to a MenuItem whose direct Parent is a ContextMenu
                // opened over an SfDataGrid. A nested submenu, or any other placement target,
                // makes one of these casts throw. That exception is logged by the catch and the
                // user sees no message.
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                // PlacementTarget is the element the menu was opened over. The grid taken from it
                // is used only to read its selection, never as the source of the rows that get
                // marked.
                SfDataGrid dg = (SfDataGrid)contextMenu.PlacementTarget;
                // Set to true once a selection exists and reset in each default branch. It alone
                // decides whether the success message appears at the end.
                bool marked = false;
                // Answering No skips all work and shows nothing further. The prompt comes before
                // the selection is inspected, so the user is asked to confirm even when nothing is
                // selected and nothing will happen.
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The selection unit decides how the selected row is found: in Cell mode the
                    // rows are recovered from the selected cells, and otherwise they come from
                    // SelectedItems. Both paths then run the same switch over the row's class
                    // name.
                    if (dg.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        #region
                        // Each selected cell yields one GridCellInfo, so a row with several
                        // selected cells contributes its RowData several times.
                        List<GridCellInfo> SelectedCells = dg.GetSelectedCells();
                        List<object> rowItems = new List<object>();
                        foreach (var cell in SelectedCells)
                        {
                            // RowData is the bound item behind the cell's row. Its runtime type is
                            // what the switch below tests.
                            rowItems.Add(cell.RowData);
                        }
                        // Distinct collapses repeated RowData by the objects' equality. For
                        // example, three cells in row A and two in row B give five items and two
                        // distinct rows, and only the first of those two is used below.
                        List<object> distinctRows = rowItems.Distinct().ToList();
                        // If no cell is selected, nothing is marked and no success message is
                        // shown.
                        if (distinctRows.Count() > 0)
                        {
                            // The schedule is picked by the exact class name as a string. If an
                            // entity class is renamed, its row falls through to default, nothing
                            // is marked, and no success message appears. Mixed selections are
                            // decided by whichever row comes first.
                            marked = true;
                            // The selected row serves only to pick the schedule. The matching case
                            // then marks every entry of that DataSource collection with Id > 0,
                            // not just the rows the user selected.
                            switch (distinctRows[0].GetType().Name)
                            {
                                case "B2BInv":
                                    // Rows with an Id of zero or below are left untouched. ToList
                                    // copies the matching entries into a new list, and the Remove
                                    // calls below act on that copy only.
                                    var getB2BInvs = DataSource.B2BInvs.Where(x => x.Id > 0).ToList();
                                    if (getB2BInvs != null)
                                    {
                                        // Each pass marks the entry at index 0 and removes it from
                                        // the copy, so a copy of n entries takes n passes and the
                                        // loop ends when the copy is empty. An empty copy skips
                                        // the loop entirely.
                                        while (getB2BInvs.Count() > 0)
                                        {
                                            // Setting the state to Deleted makes the Entity
                                            // Framework context delete the row when its changes
                                            // are saved. This handler does not save them, so the
                                            // database keeps the rows until the context is saved.
                                            DatabaseContext.Entry(getB2BInvs[0]).State = System.Data.Entity.EntityState.Deleted;
                                            // List.Remove searches from the front for the first
                                            // equal element, which is index 0 itself. The copy
                                            // therefore shrinks by exactly one element on each
                                            // pass.
                                            getB2BInvs.Remove(getB2BInvs[0]);
                                        }
                                    }
                                    break;
                                // Base and amendment schedules are separate cases over separate
                                // collections: B2BInv and B2BAInv, CreditDebit and
                                // CreditDebitAmendment, and EcomDetails and EcomaDetails. Clearing
                                // one of a pair leaves the other's rows in place.
                                case "B2BAInv":
                                    var getAmdmInvs = DataSource.B2BAInvs.Where(x => x.Id > 0).ToList();
                                    if (getAmdmInvs != null)
                                    {
                                        while (getAmdmInvs.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getAmdmInvs[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getAmdmInvs.Remove(getAmdmInvs[0]);
                                        }
                                    }
                                    break;
                                case "B2BUr":
                                    var getB2burs = DataSource.B2burs.Where(x => x.Id > 0).ToList();
                                    if (getB2burs != null)
                                    {
                                        while (getB2burs.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getB2burs[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getB2burs.Remove(getB2burs[0]);
                                        }
                                    }
                                    break;
                                case "ImportGoods":
                                    var importGoods = DataSource.importGoods.Where(x => x.Id > 0).ToList();
                                    if (importGoods != null)
                                    {
                                        while (importGoods.Count() > 0)
                                        {
                                            DatabaseContext.Entry(importGoods[0]).State = System.Data.Entity.EntityState.Deleted;
                                            importGoods.Remove(importGoods[0]);
                                        }
                                    }
                                    break;
                                // ImpgDetail and ImpgSezDetail read from different DataSource
                                // collections, Impg and ImpgSez. Each clears only its own rows, as
                                // ImportGoods does with importGoods.
                                case "ImpgDetail":
                                    var getImpg = DataSource.Impg.Where(x => x.Id > 0).ToList();
                                    if (getImpg != null)
                                    {
                                        while (getImpg.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getImpg[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getImpg.Remove(getImpg[0]);
                                        }
                                    }
                                    break;
                                case "ImpgSezDetail":
                                    var getImpgSez = DataSource.ImpgSez.Where(x => x.Id > 0).ToList();
                                    if (getImpgSez != null)
                                    {
                                        while (getImpgSez.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getImpgSez[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getImpgSez.Remove(getImpgSez[0]);
                                        }
                                    }
                                    break;
                                case "ImportService":
                                    var getImprtSrvs = DataSource.ImportServices.Where(x => x.Id > 0).ToList();
                                    if (getImprtSrvs != null)
                                    {
                                        while (getImprtSrvs.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getImprtSrvs[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getImprtSrvs.Remove(getImprtSrvs[0]);
                                        }
                                    }
                                    break;
                                case "CreditDebit":
                                    var getCdnr = DataSource.CreditDebits.Where(x => x.Id > 0).ToList();
                                    if (getCdnr != null)
                                    {
                                        while (getCdnr.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getCdnr[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getCdnr.Remove(getCdnr[0]);
                                        }
                                    }
                                    break;
                                case "CreditDebitAmendment":
                                    var getCdnra = DataSource.CreditDebitsAmendment.Where(x => x.Id > 0).ToList();
                                    if (getCdnra != null)
                                    {
                                        while (getCdnra.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getCdnra[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getCdnra.Remove(getCdnra[0]);
                                        }
                                    }
                                    break;
                                case "CDNur":
                                    var getCdnur = DataSource.CreditDebitsUnregister.Where(x => x.Id > 0).ToList();
                                    if (getCdnur != null)
                                    {
                                        while (getCdnur.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getCdnur[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getCdnur.Remove(getCdnur[0]);
                                        }
                                    }
                                    break;
                                case "NilData":
                                    var getNills = DataSource.nilData.Where(x => x.Id > 0).ToList();
                                    if (getNills != null)
                                    {
                                        while (getNills.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getNills[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getNills.Remove(getNills[0]);
                                        }
                                    }
                                    break;
                                // The case label is the grid row's class name, while the cleared
                                // collection is a DataSource property; only this switch ties the
                                // two together. For example, a Txi row clears
                                // AdvTaxPaidForReverseCharge, and a TaxPaid row clears
                                // AdvanceAdjustedForReverseCharge.
                                case "Txi":
                                    var getTxis = DataSource.AdvTaxPaidForReverseCharge.Where(x => x.Id > 0).ToList();
                                    if (getTxis != null)
                                    {
                                        while (getTxis.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getTxis[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getTxis.Remove(getTxis[0]);
                                        }
                                    }
                                    break;
                                case "TaxPaid":
                                    var getTxpds = DataSource.AdvanceAdjustedForReverseCharge.Where(x => x.Id > 0).ToList();
                                    if (getTxpds != null)
                                    {
                                        while (getTxpds.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getTxpds[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getTxpds.Remove(getTxpds[0]);
                                        }
                                    }
                                    break;
                                case "ITCReversal":
                                    var getrevrls = DataSource.ItcReversal.Where(x => x.Id > 0).ToList();
                                    if (getrevrls != null)
                                    {
                                        while (getrevrls.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getrevrls[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getrevrls.Remove(getrevrls[0]);
                                        }
                                    }
                                    break;
                                case "HsnSum":
                                    var getHsndsms = DataSource.HsnSummary.Where(x => x.Id > 0).ToList();
                                    if (getHsndsms != null)
                                    {
                                        while (getHsndsms.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getHsndsms[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getHsndsms.Remove(getHsndsms[0]);
                                        }
                                    }
                                    break;
                                case "EcomDetails":
                                    var getEcoms = DataSource.EcomInvs.Where(x => x.Id > 0).ToList();
                                    if (getEcoms != null)
                                    {
                                        while (getEcoms.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getEcoms[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getEcoms.Remove(getEcoms[0]);
                                        }
                                    }
                                    break;
                                case "EcomaDetails":
                                    var getEcomas = DataSource.EcomaInvs.Where(x => x.Id > 0).ToList();
                                    if (getEcomas != null)
                                    {
                                        while (getEcomas.Count() > 0)
                                        {
                                            DatabaseContext.Entry(getEcomas[0]).State = System.Data.Entity.EntityState.Deleted;
                                            getEcomas.Remove(getEcomas[0]);
                                        };
                                    }
                                    break;
                                // An unrecognised type marks nothing, and no success message is
                                // shown.
                                default:
                                    marked = false;
                                    break;
                            }
                            // Reached after the switch whether or not a case matched, so an
                            // unmatched type also pauses briefly. Because await captures the WPF
                            // synchronization context, the method resumes on the UI thread before
                            // the message box.
                            await Task.Delay(10);
                        }
                        #endregion
                    }
                    else if (dg.SelectedItems.Count() > 0)
                    {
                        // In row selection mode, the first entry of SelectedItems picks the
                        // schedule. With no selected item, this branch is skipped, marked stays
                        // false and no message appears.
                        marked = true;
                        // This switch must list the same class names and collections as the cell
                        // branch. A schedule added to only one of the two switches is cleared in
                        // one selection mode and ignored in the other.
                        switch (dg.SelectedItems[0].GetType().Name)
                        {
                            case "B2BInv":
                                var getB2BInvs = DataSource.B2BInvs.Where(x => x.Id > 0).ToList();
                                if (getB2BInvs != null)
                                {
                                    while (getB2BInvs.Count() > 0)
                                    {
                                        // As in the cell branch, the copy is drained from the
                                        // front while each entry is set to Deleted. The two
                                        // branches differ only in how the selected row is
                                        // obtained.
                                        DatabaseContext.Entry(getB2BInvs[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getB2BInvs.Remove(getB2BInvs[0]);
                                    }
                                }
                                break;
                            case "B2BAInv":
                                var getAmdmInvs = DataSource.B2BAInvs.Where(x => x.Id > 0).ToList();
                                if (getAmdmInvs != null)
                                {
                                    while (getAmdmInvs.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getAmdmInvs[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getAmdmInvs.Remove(getAmdmInvs[0]);
                                    }
                                }
                                break;
                            case "B2BUr":
                                var getB2burs = DataSource.B2burs.Where(x => x.Id > 0).ToList();
                                if (getB2burs != null)
                                {
                                    while (getB2burs.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getB2burs[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getB2burs.Remove(getB2burs[0]);
                                    }
                                }
                                break;
                            case "ImportGoods":
                                var importGoods = DataSource.importGoods.Where(x => x.Id > 0).ToList();
                                if (importGoods != null)
                                {
                                    while (importGoods.Count() > 0)
                                    {
                                        DatabaseContext.Entry(importGoods[0]).State = System.Data.Entity.EntityState.Deleted;
                                        importGoods.Remove(importGoods[0]);
                                    }
                                }
                                break;
                            case "ImpgDetail":
                                var getImpg = DataSource.Impg.Where(x => x.Id > 0).ToList();
                                if (getImpg != null)
                                {
                                    while (getImpg.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getImpg[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getImpg.Remove(getImpg[0]);
                                    }
                                }
                                break;
                            case "ImpgSezDetail":
                                var getImpgSez = DataSource.ImpgSez.Where(x => x.Id > 0).ToList();
                                if (getImpgSez != null)
                                {
                                    while (getImpgSez.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getImpgSez[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getImpgSez.Remove(getImpgSez[0]);
                                    }
                                }
                                break;
                            case "ImportService":
                                var getImprtSrvs = DataSource.ImportServices.Where(x => x.Id > 0).ToList();
                                if (getImprtSrvs != null)
                                {
                                    while (getImprtSrvs.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getImprtSrvs[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getImprtSrvs.Remove(getImprtSrvs[0]);
                                    }
                                }
                                break;
                            case "CreditDebit":
                                var getCdnr = DataSource.CreditDebits.Where(x => x.Id > 0).ToList();
                                if (getCdnr != null)
                                {
                                    while (getCdnr.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getCdnr[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getCdnr.Remove(getCdnr[0]);
                                    }
                                }
                                break;
                            case "CreditDebitAmendment":
                                var getCdnra = DataSource.CreditDebitsAmendment.Where(x => x.Id > 0).ToList();
                                if (getCdnra != null)
                                {
                                    while (getCdnra.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getCdnra[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getCdnra.Remove(getCdnra[0]);
                                    }
                                }
                                break;
                            case "CDNur":
                                var getCdnur = DataSource.CreditDebitsUnregister.Where(x => x.Id > 0).ToList();
                                if (getCdnur != null)
                                {
                                    while (getCdnur.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getCdnur[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getCdnur.Remove(getCdnur[0]);
                                    }
                                }
                                break;
                            case "NilData":
                                var getNills = DataSource.nilData.Where(x => x.Id > 0).ToList();
                                if (getNills != null)
                                {
                                    while (getNills.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getNills[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getNills.Remove(getNills[0]);
                                    }
                                }
                                break;
                            case "Txi":
                                var getTxis = DataSource.AdvTaxPaidForReverseCharge.Where(x => x.Id > 0).ToList();
                                if (getTxis != null)
                                {
                                    while (getTxis.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getTxis[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getTxis.Remove(getTxis[0]);
                                    }
                                }
                                break;
                            case "TaxPaid":
                                var getTxpds = DataSource.AdvanceAdjustedForReverseCharge.Where(x => x.Id > 0).ToList();
                                if (getTxpds != null)
                                {
                                    while (getTxpds.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getTxpds[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getTxpds.Remove(getTxpds[0]);
                                    }
                                }
                                break;
                            case "ITCReversal":
                                var getrevrls = DataSource.ItcReversal.Where(x => x.Id > 0).ToList();
                                if (getrevrls != null)
                                {
                                    while (getrevrls.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getrevrls[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getrevrls.Remove(getrevrls[0]);
                                    }
                                }
                                break;
                            case "HsnSum":
                                var getHsndsms = DataSource.HsnSummary.Where(x => x.Id > 0).ToList();
                                if (getHsndsms != null)
                                {
                                    while (getHsndsms.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getHsndsms[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getHsndsms.Remove(getHsndsms[0]);
                                    }
                                }
                                break;
                            case "EcomDetails":
                                var getEcoms = DataSource.EcomInvs.Where(x => x.Id > 0).ToList();
                                if (getEcoms != null)
                                {
                                    while (getEcoms.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getEcoms[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getEcoms.Remove(getEcoms[0]);
                                    }
                                }
                                break;
                            case "EcomaDetails":
                                var getEcomas = DataSource.EcomaInvs.Where(x => x.Id > 0).ToList();
                                if (getEcomas != null)
                                {
                                    while (getEcomas.Count() > 0)
                                    {
                                        DatabaseContext.Entry(getEcomas[0]).State = System.Data.Entity.EntityState.Deleted;
                                        getEcomas.Remove(getEcomas[0]);
                                    };
                                }
                                break;
                            default:
                                // An unmatched class name clears marked here too, so the success
                                // message is suppressed in row selection mode as well.
                                marked = false;
                                break;
                        }
                        // As in the cell branch, this brief yield happens whenever an item was
                        // selected, matched or not, and execution continues on the UI thread.
                        await Task.Delay(10);
                    }
                    // The message is shown only when a schedule was matched. An empty selection or
                    // an unmatched type shows nothing; a matched schedule with no rows that have
                    // Id > 0 still shows it, although nothing was marked.
                    if (marked)
                        MessageBox.Show($"All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged and the user gets no message. Entries set to Deleted
                // before the failure keep that state in the context, so a later save would still
                // delete them.
                Logger.Error(ex);
            }
        }
    }
}
