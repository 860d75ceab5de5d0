// GSTR1Upload's OnDeleteClick (the grids' "Delete" menu item, hooked by the layout), which no piece
// holds; written as GSTR1AUpload's (GSTR1AUpload.DeleteRows.cs) is: the schedules' row types and keys are the same.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Delete Row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Deleting is refused once the return is filed or submitted, matched by substring,
                // so any status containing "Return Filed" or "Submitted" blocks it. A null
                // ReturnStatus makes both tests false and the delete goes ahead.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not delete the row because your Return Status is '" + ReturnStatus + "'");
                    return;

                }
                // The sender is the "Delete" MenuItem. Its parent ContextMenu's PlacementTarget is
                // the grid the menu was opened on, so one handler serves every schedule grid. A
                // sender of any other shape throws an InvalidCastException, which is caught and
                // logged at the end.
                var contextMenu = (ContextMenu)(((MenuItem)sender).Parent);
                var item = (SfDataGrid)contextMenu.PlacementTarget;
                // ItemsSource is dynamic so that Remove binds at run time to whatever collection
                // the grid is bound to, whatever its element type.
                dynamic itmSource = item.ItemsSource;

                // Cell selection and row selection both produce the same list of row objects, each
                // by its own path, and then run the same key check.
                if (item.SelectionUnit == GridSelectionUnit.Cell)
                {
                    // In cell mode the grid reports cells, not rows, so each cell is turned into
                    // the row object behind it.
                    List<GridCellInfo> lstRow = item.GetSelectedCells();

                    List<object> sRow = new List<object>();
                    foreach (GridCellInfo t in lstRow)
                    {
                        sRow.Add(t.RowData);
                    }
                    // Several cells of one row give the same RowData several times, and Distinct
                    // keeps one. For example, three cells of row A and two of row B make five
                    // entries, which become two rows.
                    List<object> drow=sRow.Distinct().ToList();

                    // Choosing No skips everything, so nothing is marked or removed.
                    var msgboxResult = MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgboxResult == MessageBoxResult.Yes)
                    {
                        foreach (var row in drow.ToList())
                        {
                            dynamic dr = row;
                            var deleted = false;
                            // The row's runtime type name picks the key property that decides
                            // deletion, since each schedule type names its key differently. A key
                            // above 0 marks the row for the database. A type not listed here
                            // leaves deleted false, but the row can still leave the grid below.
                            switch (row.GetType().Name)
                            {
                                case "B2BInv":
                                case "B2BAInv":
                                case "B2CLInv":
                                case "B2CLAInv":
                                case "B2CSInv":
                                case "B2CSAInv":
                                case "ExportInv":
                                case "ExportInvAmedment":
                                case "TaxLiability":
                                case "TaxLiabilityAmedment":
                                    // dr is dynamic, so a row lacking the named property throws a
                                    // binder exception at run time, which the outer catch logs.
                                    if (dr.InvId > 0)
                                        deleted = true;
                                    break;
                                case "DBSupEcoSec9Of5Detail":
                                case "DBSupEcoSec52Detail":
                                case "DBSupEcoASec9Of5Detail":
                                case "DBSupEcoASec52Detail":
                                case "DBEcomB2bDetail":
                                case "DBEcomB2cDetail":
                                case "DBEcomUrpToBDetail":
                                case "DBEcomUrpToCDetail":
                                case "DBEcomB2baDetail":
                                case "DBEcomB2caDetail":
                                case "DBEcomUrpToBaDetail":
                                case "DBEcomUrpToCaDetail":
                                    if (dr.Id > 0)
                                        deleted = true;
                                    break;

                                case "CreditDebitRegistredDealer":
                                case "CreditDebitRegistredDealerAmendment":
                                case "CreditDebitUnRegistredDealer":
                                case "CreditDebitUnRegistredDealerAmedment":
                                    if (dr.CdnId > 0)
                                        deleted = true;
                                    break;

                                case "NilSupply":
                                    if (dr.NilId > 0)
                                        deleted = true;
                                    break;

                                case "HsnSummary":
                                case "HsnB2BSummaryDetail":
                                case "HsnB2CSummaryDetail":
                                    if (dr.HsnSumId > 0)
                                        deleted = true;
                                    break;

                                case "TaxPaid":
                                case "TaxPaidAmedment":
                                    if (dr.TaxPaidId > 0)
                                        deleted = true;
                                    break;

                                case "DocumentIssued":
                                    if (dr.DocId > 0)
                                        deleted = true;
                                    break;
                            }

                            if (deleted)
                            {
                                dynamic data = dr;
                                // This only sets the entity's state in the context. The DELETE
                                // reaches the database only when that context's changes are saved.
                                DatabaseContext.Entry(data).State = EntityState.Deleted;
                            }
                            // Removal from the grid is tested separately from the database mark. A
                            // row whose Gstr1Id is 0 or less stays visible even if it was marked
                            // Deleted above.
                            if (dr.Gstr1Id > 0)
                            {
                                itmSource.Remove(dr);
                            }
                            // Each await yields to the dispatcher between rows, so 100 selected
                            // rows take at least about one second.
                            await Task.Delay(10);
                        }
                    }
                }
                else
                {
                    var selectedCells = item.GetSelectedCells();
                    List<object> lstRow = new List<object>();
                    var msgboxResult = MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgboxResult == MessageBoxResult.Yes)
                    {
                        // The selected items are copied into lstRow first, so the loop below walks
                        // a fixed list rather than the live SelectedItems while rows are removed
                        // from the source.
                        for (int i = 0; i < item.SelectedItems.Count(); i++)
                        {
                            var dr = item.SelectedItems[i];
                            lstRow.Add(dr);
                        }

                        foreach (dynamic dr in lstRow)
                        {
                            var deleted = false;
                            // The key property is chosen from the type of SelectedItems[0], read
                            // anew on each pass, and applied to the current dr. It is the same
                            // switch as in cell mode, but keyed on that first item rather than on
                            // each row's own type.
                            switch (item.SelectedItems[0].GetType().Name)
                            {
                                case "B2BInv":
                                case "B2BAInv":
                                case "B2CLInv":
                                case "B2CLAInv":
                                case "B2CSInv":
                                case "B2CSAInv":
                                case "ExportInv":
                                case "ExportInvAmedment":
                                case "TaxLiability":
                                case "TaxLiabilityAmedment":
                                    if (dr.InvId > 0)
                                        deleted = true;
                                    break;
                                case "DBSupEcoSec9Of5Detail":
                                case "DBSupEcoSec52Detail":
                                case "DBSupEcoASec9Of5Detail":
                                case "DBSupEcoASec52Detail":
                                case "DBEcomB2bDetail":
                                case "DBEcomB2cDetail":
                                case "DBEcomUrpToBDetail":
                                case "DBEcomUrpToCDetail":
                                case "DBEcomB2baDetail":
                                case "DBEcomB2caDetail":
                                case "DBEcomUrpToBaDetail":
                                case "DBEcomUrpToCaDetail":
                                    if (dr.Id > 0)
                                        deleted = true;
                                    break;

                                case "CreditDebitRegistredDealer":
                                case "CreditDebitRegistredDealerAmendment":
                                case "CreditDebitUnRegistredDealer":
                                case "CreditDebitUnRegistredDealerAmedment":
                                    if (dr.CdnId > 0)
                                        deleted = true;
                                    break;

                                case "NilSupply":
                                    if (dr.NilId > 0)
                                        deleted = true;
                                    break;

                                case "HsnSummary":
                                case "HsnB2BSummaryDetail":
                                case "HsnB2CSummaryDetail":
                                    if (dr.HsnSumId > 0)
                                        deleted = true;
                                    break;

                                case "TaxPaid":
                                case "TaxPaidAmedment":
                                    if (dr.TaxPaidId > 0)
                                        deleted = true;
                                    break;

                                case "DocumentIssued":
                                    if (dr.DocId > 0)
                                        deleted = true;
                                    break;
                            }

                            if (deleted)
                            {
                                dynamic data = dr;
                                // The same database mark as in cell mode: it takes effect only
                                // when the context is saved.
                                DatabaseContext.Entry(data).State = EntityState.Deleted;
                            }

                            // The same Gstr1Id test as in cell mode controls whether the row
                            // leaves the bound collection.
                            if (dr.Gstr1Id > 0)
                            {
                                itmSource.Remove(dr);
                            }
                            // As in cell mode, this yields between rows.
                            await Task.Delay(10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged and no message is shown. Rows handled before the
                // failure stay marked or removed, and the rest are left untouched.
                Logger.Error(ex);
            }
        }
    }
}
