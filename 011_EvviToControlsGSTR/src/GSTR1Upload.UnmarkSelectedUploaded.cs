/*
 * Clears the upload mark on GSTR-1 rows that the user picked in a grid, through a context-menu
 * command. The handler first refuses to act when the return status reads as filed or submitted. It
 * then finds the grid the menu was opened on and collects the chosen rows, either from the
 * selected cells or from the selected rows. Each row's ctlUploadFlag is set to an empty string.
 * Rows whose runtime type is one of the listed entity types and whose key is positive are also
 * marked Modified in DatabaseContext, so the cleared flag is written when that context is next
 * saved. Any exception is logged and ends the pass.
 */
using System; 
using System.Collections.Generic; 
using System.Data.Entity; 
using System.Data.Entity.Validation;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.IO; 
using System.Linq; 
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Documents; 
using System.Windows.Markup;
using System.Windows.Shapes; 
using Newtonsoft.Json;
using GenerateUDIN;
using Newtonsoft.Json.Linq; 
using Newtonsoft.Json.Serialization;
using EvviTo.API; 
using EvviTo.Core; 
using System.Web;
using System.IO.Compression;
using Path = System.IO.Path;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Windows.Forms;
using Microsoft.Win32;
using Syncfusion.Licensing;
using Application = System.Windows.Application;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using DataTable = System.Data.DataTable;
using EvviTo.Controls.Common;
using System.Net.NetworkInformation;
using SelectionUnit = Syncfusion.UI.Xaml.Grid.GridSelectionUnit;
using System.Windows.Media.Animation;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>

    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Handles the unmark-uploaded menu item. It changes only in-memory objects and entity
        /// states and does not save the context itself, so the empty flag reaches the database
        /// through whatever later call saves DatabaseContext. If an exception occurs, rows handled
        /// before it keep their change and rows after it are not visited.
        /// </summary>
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional calls make a null ReturnStatus compare as not true, so an
                // unknown status lets the action run. The test is a substring match, so any status
                // text containing either phrase blocks it.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    // Returns before the grid is touched, so no row changes in this case.
                    System.Windows.MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // The grid is reached through the menu item's parent ContextMenu and its
                // PlacementTarget, so this works only when the menu was opened on an SfDataGrid.
                // Any other sender or target yields a null here, and the resulting exception is
                // caught and logged below.
                SfDataGrid dataGrid = ((sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu).PlacementTarget as SfDataGrid;
                var SelectedCell = dataGrid.ItemsSource;
                // In cell selection mode SelectedItems is not used; the rows are derived from the
                // selected cells instead.
                if (dataGrid.SelectionUnit == SelectionUnit.Cell)
                {
                    // There is one entry per selected cell, so a row appears once for each of its
                    // selected cells.
                    List<GridCellInfo> cells = dataGrid.GetSelectedCells();
                    List<object> selectRows = new List<object>();
                    foreach (var cell in cells)
                    { selectRows.Add(cell.RowData); }
                    // Distinct removes the repeats, using the rows' default equality. For example,
                    // three selected cells spread over two rows give three RowData entries and two
                    // passes of this loop.
                    foreach (var items in selectRows.Distinct().ToList())
                    {
                        // Matching is on the exact runtime type name, so a type with any other
                        // name, a derived one included, falls to the default branch and only has
                        // its flag cleared. Each group of names reads its own key property through
                        // dynamic binding. If a row lacks that property, a binder exception is
                        // thrown and caught below, stopping the loop.
                        switch (items.GetType().Name)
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
                                // A key above zero puts the row into the Modified state as well as
                                // clearing the flag. A row with a key of zero or less only has its
                                // in-memory flag cleared.
                                if (((items as dynamic).InvId > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    // Setting the state to Modified makes Entity Framework treat
                                    // every property of the entity as changed at the next save,
                                    // and attaches the entity to the context if it was not already
                                    // tracked.
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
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
                                // The e-commerce detail types listed above are keyed by a property
                                // named Id, tested the same way as InvId.
                                if (((items as dynamic).Id > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
                                break;
                            case "CreditDebitRegistredDealer":
                            case "CreditDebitRegistredDealerAmendment":
                            case "CreditDebitUnRegistredDealer":
                            case "CreditDebitUnRegistredDealerAmedment":
                                // The credit and debit note types are keyed by CdnId; only a
                                // positive value leads to the Modified state.
                                if (((items as dynamic).CdnId > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
                                break;
                            case "NilSupply":
                                // NilSupply rows are keyed by NilId, with the same positive-key
                                // rule.
                                if (((items as dynamic).NilId > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
                                break;
                            case "HsnSummary":
                            case "HsnB2BSummaryDetail":
                            case "HsnB2CSummaryDetail":
                                // The HSN summary types share the key name HsnSumId.
                                if (((items as dynamic).HsnSumId > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
                                break;
                            case "TaxPaid":
                            case "TaxPaidAmedment":
                                // Both tax-paid types are keyed by TaxPaidId.
                                if (((items as dynamic).TaxPaidId > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
                                break;
                            case "DocumentIssued":
                                // DocumentIssued rows are keyed by DocId.
                                if (((items as dynamic).DocId > 0) == true)
                                {
                                    (items as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (items as dynamic).ctlUploadFlag = "";
                                break;
                            // Types not named above only have their flag cleared and are never
                            // marked Modified, whatever their key holds.
                            default:
                                (items as dynamic).ctlUploadFlag = "";
                                break;
                        }
                    }
                }
                else
                {
                    // Row selection mode walks SelectedItems by index and applies the same
                    // per-type rules as the cell branch.
                    for (int i = 0; i < dataGrid.SelectedItems.Count(); i++)
                    {
                        // items and SelectedItems[i] are the same object, so the flag set through
                        // the indexer and the entity entry built from items refer to one row.
                        var items = dataGrid.SelectedItems[i];

                        // The type name is read from the selected item itself, so the same
                        // exact-name matching and default fallback apply as in the cell branch.
                        switch (dataGrid.SelectedItems[i].GetType().Name)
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
                                // A positive InvId leads to both the flag change and the Modified
                                // state; otherwise only the flag is cleared.
                                if (((items as dynamic).InvId > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    // The entry is taken from items while the flag was set through
                                    // the indexer; since both name the same row, the Modified
                                    // entity carries the empty flag.
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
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
                                if (((items as dynamic).Id > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                            case "CreditDebitRegistredDealer":
                            case "CreditDebitRegistredDealerAmendment":
                            case "CreditDebitUnRegistredDealer":
                            case "CreditDebitUnRegistredDealerAmedment":
                                if (((items as dynamic).CdnId > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                            case "NilSupply":
                                if (((items as dynamic).NilId > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                            case "HsnSummary":
                            case "HsnB2BSummaryDetail":
                            case "HsnB2CSummaryDetail":
                                if (((items as dynamic).HsnSumId > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                            case "TaxPaid":
                            case "TaxPaidAmedment":
                                if (((items as dynamic).TaxPaidId > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                            case "DocumentIssued":
                                if (((items as dynamic).DocId > 0) == true)
                                {
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                    DatabaseContext.Entry(items as dynamic).State = EntityState.Modified;
                                }
                                else
                                    (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                            // As in the cell branch, unlisted types keep their current entity
                            // state and only lose the mark in memory.
                            default:
                                (dataGrid.SelectedItems[i] as dynamic).ctlUploadFlag = "";
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the user sees no message. Rows already
                // handled in this pass keep their cleared flag and their Modified state.
                Logger.Error(ex);
            }
        }
    }
}
