/*
 * Deletes the rows selected in a grid from its context menu, after a Yes/No confirmation. Each
 * selected row is removed from the grid's item source. Rows whose type is listed in the switch and
 * whose key is above zero are also marked Deleted in the Entity Framework context. That delete
 * reaches the database only when the context's changes are saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.UI.Xaml.Grid;
using System.Data.Entity;
using System.Windows.Controls;
using System.Windows;
using EvviTo.Core;
using EvviTo.Controls.GSTR;
using System.Data;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Shared;
using WFMessageBox = System.Windows.Forms.MessageBox;
using WFFileDialog = System.Windows.Forms.OpenFileDialog;
using WPFMessageBox = System.Windows.MessageBox;
using EvviTo.Controls;
using EvviTo.API;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for TRAN1Stock.xaml
    /// </summary>
    public partial class TRAN1Stock : ApiUCBase
    {
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The rest of the handler runs after this short await, back on the calling
                // context, not inside the click dispatch itself.
                await Task.Delay(10);
                // The sender must be a MenuItem directly inside a ContextMenu whose placement
                // target is an SfDataGrid. Otherwise a cast yields null, and the resulting
                // exception ends the handler with nothing changed.
                SfDataGrid ContextMenu = ((sender as System.Windows.Controls.MenuItem).Parent as System.Windows.Controls.ContextMenu).PlacementTarget as SfDataGrid;
                // Held as dynamic, so the Remove call below is bound at run time to whatever
                // collection type the grid is bound to.
                dynamic itemSourceCollections = ContextMenu.ItemsSource;
                var Mboxresult1 = WPFMessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Answering No leaves both the grid and the context untouched.
                if (Mboxresult1 == MessageBoxResult.Yes)
                {
                    foreach (var row in ContextMenu.SelectedItems.ToList())
                    {
                        // A copy of the selection is walked, as Remove below also takes the row out of it.
                        dynamic rowselect = row;
                        var canRemove = false; 
                        // The match is on the short runtime type name without its namespace. Each
                        // type is checked against its own key property. For example, a TaxCredit
                        // row with TaxId 5 is marked Deleted and removed from the grid, while one
                        // with TaxId 0 is only removed from the grid.
                        switch (row.GetType().Name)
                        {
                            // CenvatCredit and CenvatCreditTransfer both read CenvatId.
                            case "CenvatCredit":
                                if (rowselect.CenvatId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "StatutoryDetail":
                                if (rowselect.StatutoryId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "TaxCredit":
                                if (rowselect.TaxId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "CapitalGood":
                                if (rowselect.CapitalId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "UnavailedInputTaxCredit":
                                if (rowselect.ITCId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "DutiesAndTaxes":
                                if (rowselect.StockId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "EligibleDutiesandTaxes":
                                if (rowselect.DutyId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "VATTaxPaid":
                                if (rowselect.VATId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "GoodStock":
                                if (rowselect.GoodsId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "CenvatCreditTransfer":
                                if (rowselect.CenvatId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "JobWorker":
                                if (rowselect.JobId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            // GoodHeldAsAgent and GoodHeldByAgent both read AgentId.
                            case "GoodHeldAsAgent":
                                if (rowselect.AgentId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "GoodHeldByAgent":
                                if (rowselect.AgentId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "CreditAvailed":
                                if (rowselect.CreditId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                            case "ApprovalGoodSent":
                                if (rowselect.GoodId > 0)
                                {
                                    canRemove = true;
                                }
                                break;
                        }
                        // A type name not listed above leaves canRemove false, so that row only
                        // leaves the grid.
                        if ((canRemove == true))
                        {
                            // Casting to dynamic makes the generic Entry overload bind to the
                            // row's runtime type. Setting Deleted on a row the context is not
                            // tracking attaches it in the Deleted state.
                            DatabaseContext.Entry((dynamic)row).State = EntityState.Deleted;
                        }
                        // The row leaves the grid whether or not it was marked for deletion. If an
                        // exception stops the loop, rows already handled stay removed and marked,
                        // and later ones are left as they were.
                        itemSourceCollections.Remove(rowselect);
                    }

                }
            }
            catch 
            {
            }
        }

    }
}
