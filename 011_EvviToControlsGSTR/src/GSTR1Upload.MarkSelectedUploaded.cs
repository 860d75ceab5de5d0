/*
 * Marks rows of a grid as uploaded when a context-menu command is clicked. If ReturnStatus
 * contains "Return Filed" or "Submitted", the user gets a message and nothing changes. Otherwise
 * the handler finds the SfDataGrid that the menu was opened on and gathers the chosen rows, either
 * from the selected cells or from the selected items. Each row of a recognised type whose key is
 * positive gets ctlUploadFlag set to "U" and is marked Modified in DatabaseContext. Nothing is
 * saved here, so the flags reach the database only when the context is saved elsewhere.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Core;
using static System.Resources.ResXFileRef;
using Syncfusion.XlsIO;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Both branches below use the same table of row type names and key properties, so a new
        /// row type has to be added to both switches to be flagged in either selection mode.
        /// </summary>
        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {

            try
            {
                // The null-conditional calls make a null ReturnStatus pass the check, because null
                // == true is false. The match is a case-sensitive substring test, so a status such
                // as "Return Filed (late)" is also blocked.
                if(ReturnStatus?.Contains("Return Filed")==true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus+"'");
                    return;
                }

                // This assumes the sender is a MenuItem placed directly in a ContextMenu whose
                // PlacementTarget is an SfDataGrid. If it is not, a null reference or invalid cast
                // is thrown and caught below, and nothing is marked.
                var cmenu = (sender as MenuItem).Parent as ContextMenu;
                var itemsSrc = ((SfDataGrid)cmenu.PlacementTarget).ItemsSource;
                var dataGrid = ((SfDataGrid)cmenu.PlacementTarget);
                // In cell selection mode, several selected cells in one row each report the same
                // RowData, so the rows are collected first and then de-duplicated.
                if(dataGrid.SelectionUnit==GridSelectionUnit.Cell)
                {
                    var selectedCells = dataGrid.GetSelectedCells();
                    var rows = new List<Object>();
                    foreach(var row in selectedCells)
                    {
                        rows.Add(row.RowData);
                    }
                    // For example, three cells selected in one row and one cell in another give
                    // four RowData entries, which Distinct reduces to two rows. Distinct uses the
                    // row type's default equality.
                    foreach(var row in rows.Distinct().ToList())
                    {
                        // The row is used as dynamic so that each type's own key property can be
                        // read at run time. If a matched type lacks that property, a binder
                        // exception ends the loop. Rows flagged before that point stay Modified in
                        // the context.
                        dynamic item = row;
                        // Matching is on the runtime class name only, without its namespace. Any
                        // type not listed falls to the default case and is left unchanged.
                        switch(row.GetType().Name)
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
                                // Only a row with a key greater than zero is flagged. A row whose
                                // key is zero or negative is skipped silently.
                                if (item.InvId > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    // Setting the state to Modified marks every property of the
                                    // entity as changed. If the entity is not tracked yet, this
                                    // attaches it to the context, so a later save writes the whole
                                    // row.
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            // These types use a property named Id as their key, unlike the invoice
                            // types above. Each group below checks its own key name in the same
                            // way.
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
                                if (item.Id > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            case "CreditDebitRegistredDealer":
                            case "CreditDebitRegistredDealerAmendment":
                            case "CreditDebitUnRegistredDealer":
                            case "CreditDebitUnRegistredDealerAmedment":
                                if (item.CdnId > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            case "NilSupply":
                                if (item.NilId > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            case "HsnSummary":
                            case "HsnB2BSummaryDetail":
                            case "HsnB2CSummaryDetail":
                                if (item.HsnSumId > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            case "TaxPaid":
                            case "TaxPaidAmedment":
                                if (item.TaxPaidId > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            case "DocumentIssued":
                                if (item.DocId > 0)
                                {
                                    item.ctlUploadFlag = "U";
                                    DatabaseContext.Entry(item).State = EntityState.Modified;
                                }
                                break;
                            // Unknown row types are ignored, so a mixed selection flags only the
                            // recognised rows.
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // In row selection mode, SelectedItems already holds one entry per row, so no
                    // de-duplication is needed. The loop reads the collection by index and does
                    // not change the selection.
                    for(int i=0;i<dataGrid.SelectedItems.Count();i++)
                    {
                        dynamic selectedRow = dataGrid.SelectedItems[i];
                        // Here isSelected means that the row may be flagged, not that the grid has
                        // it selected. It stays false for unlisted types and for keys that are
                        // zero or below.
                        bool isSelected = false;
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
                                if (selectedRow.InvId > 0)
                                {
                                    isSelected = true;
                                }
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
                                if (selectedRow.Id > 0)
                                {
                                    isSelected = true;
                                }
                                break;
                            case "CreditDebitRegistredDealer":
                            case "CreditDebitRegistredDealerAmendment":
                            case "CreditDebitUnRegistredDealer":
                            case "CreditDebitUnRegistredDealerAmedment":
                                if (selectedRow.CdnId > 0)
                                {
                                    isSelected = true;
                                }
                                break;
                            case "NilSupply":
                                if (selectedRow.NilId > 0)
                                {
                                    isSelected = true;
                                }
                                break;
                            case "HsnSummary":
                            case "HsnB2BSummaryDetail":
                            case "HsnB2CSummaryDetail":
                                if (selectedRow.HsnSumId > 0)
                                {
                                    isSelected = true;
                                }
                                break;
                            case "TaxPaid":
                            case "TaxPaidAmedment":
                                if (selectedRow.TaxPaidId > 0)
                                {
                                    isSelected = true;
                                }
                                break;
                            case "DocumentIssued":
                                if (selectedRow.DocId > 0)
                                {
                                    isSelected = true;
                                }
                                break;
                            default:
                                isSelected = false;
                                break;
                        }
                        // Unlike the cell branch, the flag and state change are applied once,
                        // after the type check. A row that qualifies is changed exactly as in the
                        // cell branch.
                        if(isSelected)
                        {
                            // This is the same object as selectedRow, read from the collection
                            // again.
                            dynamic dr = dataGrid.SelectedItems[i];
                            dr.ctlUploadFlag = "U";
                            DatabaseContext.Entry(dr).State = EntityState.Modified;
                        }
                    }
                    
                    
                }
                
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the user sees no message. Entities
                // already marked Modified before the failure keep that state in the shared
                // context.
                Logger.Error(ex);
            }

        }
    }
}
