/*
 * Clears the upload marker on the GSTR-1A rows a user has selected in a grid, when chosen from
 * that grid's context menu, unless the return status blocks it. The handler gets the SfDataGrid
 * from the ContextMenu's placement target. It then walks either the rows behind the selected cells
 * or the selected rows. For each row, a switch on the runtime type name picks the key property to
 * test. Rows with a positive key get ctlUploadFlag emptied and are marked Modified on the shared
 * DatabaseContext; other rows are changed only in memory. Nothing here calls SaveChanges.
 */
using System.Data;
using System.Data.Entity;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using System;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Application = System.Windows.Application;
using DataTable = System.Data.DataTable;
using Keys = System.Windows.Forms.Keys;
using MenuItem = System.Windows.Controls.MenuItem;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using Clipboard = System.Windows.Clipboard;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional with ?? false lets a null ReturnStatus through. Contains is
                // a case-sensitive substring test, so a status such as "Return Filed - Late" also
                // stops the action before any row is touched.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    System.Windows.MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // The clicked MenuItem's Parent is the ContextMenu, and its PlacementTarget is the
                // control the menu opened on, so one handler serves any grid carrying this menu.
                // If the chain yields null, dataGrid is null and the comparison below is false.
                // The else branch then throws NullReferenceException, which the catch block logs.
                var clickedItems = (sender as MenuItem)?.Parent as System.Windows.Controls.ContextMenu;
                var dataGrid = (SfDataGrid)clickedItems?.PlacementTarget;
                var data = dataGrid?.ItemsSource;
                // In cell selection mode a row appears once for each selected cell in it, so rows
                // are collected from the cells rather than read from SelectedItems.
                if (dataGrid?.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var selectedCells = dataGrid.GetSelectedCells();
                    var selectedRecords = selectedCells.Select(x => x.RowData).ToList();
                    // Distinct uses the rows' default equality. For example, three selected cells
                    // in one B2BInv row give a single entry, so that row is processed once.
                    foreach (var dataRow in selectedRecords.Distinct().ToList())
                    {
                        var flag = false;
                        // nameof yields the simple class name, so the match depends only on the
                        // runtime type's Name. A row of any type not listed here leaves flag false
                        // and takes the in-memory-only path.
                        switch (dataRow.GetType().Name)
                        {
                            case nameof(B2BInv):
                            case nameof(B2BAInv):
                            case nameof(B2CLInv):
                            case nameof(B2CLAInv):
                            case nameof(B2CSInv):
                            case nameof(B2CSAInv):
                            case nameof(ExportInv):
                            case nameof(ExportInvAmedment):
                            case nameof(TaxLiability):
                            case nameof(TaxLiabilityAmedment):
                                // The property is read through dynamic binding. A row type lacking
                                // InvId would throw a RuntimeBinderException, which is caught and
                                // logged below.
                                if ((dataRow as dynamic).InvId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            // These detail types are keyed by a property named Id instead of a
                            // type-specific key.
                            case nameof(DBSupEcoSec9Of5Detail):
                            case nameof(DBSupEcoSec52Detail):
                            case nameof(DBSupEcoASec9Of5Detail):
                            case nameof(DBSupEcoASec52Detail):
                            case nameof(DBEcomB2bDetail):
                            case nameof(DBEcomB2cDetail):
                            case nameof(DBEcomUrpToBDetail):
                            case nameof(DBEcomUrpToCDetail):
                            case nameof(DBEcomB2baDetail):
                            case nameof(DBEcomB2caDetail):
                            case nameof(DBEcomUrpToBaDetail):
                            case nameof(DBEcomUrpToCaDetail):
                                if ((dataRow as dynamic).Id > 0)
                                {
                                    flag = true;
                                }
                                break;
                            // Credit/debit note types share the CdnId key, both plain and
                            // amendment.
                            case nameof(CreditDebitRegistredDealer):
                            case nameof(CreditDebitRegistredDealerAmendment):
                            case nameof(CreditDebitUnRegistredDealer):
                            case nameof(CreditDebitUnRegistredDealerAmedment):
                                if ((dataRow as dynamic).CdnId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            case nameof(NilSupply):
                                if ((dataRow as dynamic).NilId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            // The HSN summary and its B2B/B2C detail types share the HsnSumId key.
                            case nameof(HsnSummary):
                            case nameof(HsnB2BSummaryDetail): 
                            case nameof(HsnB2CSummaryDetail):
                                if ((dataRow as dynamic).HsnSumId > 0)
                                {
                                    flag = true;
                                }
                                break;

                            case nameof(TaxPaid):
                            case nameof(TaxPaidAmedment):
                                if ((dataRow as dynamic).TaxPaidId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            case nameof(DocumentIssued):
                                if ((dataRow as dynamic).DocId > 0)
                                {
                                    flag = true;
                                }
                                break;

                        }
                        // Both branches empty ctlUploadFlag; they differ only in whether the
                        // entity is registered with the context.
                        if (flag)
                        {
                            (dataRow as dynamic).ctlUploadFlag = "";
                            // With EF6, setting State to Modified on an entry also attaches an
                            // untracked entity and marks all its properties changed. A later
                            // SaveChanges on DatabaseContext would then write the whole row,
                            // including the cleared flag.
                            DatabaseContext.Entry(dataRow).State = EntityState.Modified;
                        }
                        else
                        {
                            (dataRow as dynamic).ctlUploadFlag = "";
                        }
                    }
                }
                else
                {
                    // Row selection path. The LINQ Count() is re-evaluated on each pass, and rows
                    // are reached by index into SelectedItems.
                    for (int i = 0; i < (dataGrid.SelectedItems).Count(); i++)
                    {
                        // The row is held as dynamic so the key and flag properties below bind at
                        // runtime.
                        dynamic aa = (dataGrid.SelectedItems)[i];
                        var flag = false;
                        
                        // This mapping from type name to key property repeats the one in the cell
                        // branch. A row type added to one switch and not the other is handled
                        // differently depending on the grid's selection unit.
                        switch ((dataGrid.SelectedItems)[i].GetType().Name)
                        {
                            case nameof(B2BInv):
                            case nameof(B2BAInv):
                            case nameof(B2CLInv):
                            case nameof(B2CLAInv):
                            case nameof(B2CSInv):
                            case nameof(B2CSAInv):
                            case nameof(ExportInv):
                            case nameof(ExportInvAmedment):
                            case nameof(TaxLiability):
                            case nameof(TaxLiabilityAmedment):
                                // Same InvId rule as the cell branch: a value of 0 or less sends
                                // the row to the in-memory path.
                                if (aa.InvId>0)
                                {
                                    flag = true;
                                }
                                break;
                           case nameof(DBSupEcoSec9Of5Detail):
                            case nameof(DBSupEcoSec52Detail):
                            case nameof(DBSupEcoASec9Of5Detail):
                            case nameof(DBSupEcoASec52Detail):
                            case nameof(DBEcomB2bDetail):
                            case nameof(DBEcomB2cDetail):
                            case nameof(DBEcomUrpToBDetail):
                            case nameof(DBEcomUrpToCDetail):
                            case nameof(DBEcomB2baDetail):
                            case nameof(DBEcomB2caDetail):
                            case nameof(DBEcomUrpToBaDetail):
                            case nameof(DBEcomUrpToCaDetail):
                                // Id decides for the e-commerce and supplier detail rows.
                                if (aa.Id>0)
                                    {
                                    flag = true;
                                }
                                break;
                            case nameof(CreditDebitRegistredDealer):
                            case nameof(CreditDebitRegistredDealerAmendment):
                            case nameof(CreditDebitUnRegistredDealer):
                            case nameof(CreditDebitUnRegistredDealerAmedment):
                                // CdnId decides for credit/debit note rows.
                                if (aa.CdnId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            // Nil supply rows use NilId.
                            case nameof(NilSupply):
                                if (aa.NilId > 0)
                                {
                                    flag = true;
                                }
                                break;

                            case nameof(HsnSummary):
                            case nameof(HsnB2BSummaryDetail):
                            case nameof(HsnB2CSummaryDetail):
                                // HSN rows use HsnSumId, as in the cell branch.
                                if (aa.HsnSumId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            // Tax paid rows and their amendments use TaxPaidId.
                            case nameof(TaxPaid):
                            case nameof(TaxPaidAmedment):
                                if (aa.TaxPaidId > 0)
                                {
                                    flag = true;
                                }
                                break;
                            // Document issued rows use DocId.
                            case nameof(DocumentIssued):
                                if (aa.DocId > 0)
                                {
                                    flag = true;
                                }
                                break;
                        }
                        // Same outcome as the cell branch: the flag is emptied either way, and
                        // only keyed rows are queued for update.
                        if (flag==true)
                        {
                            // dr and aa refer to the same SelectedItems element, read again by
                            // index.
                            var dr = (dataGrid.SelectedItems)[i];
                            (dr as dynamic).ctlUploadFlag = "";
                            DatabaseContext.Entry(dr).State = System.Data.Entity.EntityState.Modified;
                        }
                        else
                        {
                            // Unkeyed rows change only in memory; the context is not told about
                            // them.
                            aa.ctlUploadFlag = "";
                        }
                    }
                }
                
            }
            catch (Exception exception)
            {
                // Exceptions from the cast, dynamic binding or the context end here with no
                // message to the user. Rows handled before the failure keep their cleared flag and
                // Modified state.
                Logger.Error(exception);
            }
        }
    }
}
