/*
 * Marks the rows picked in a grid's context menu as uploaded by setting each one's ctlUploadFlag
 * to "U" and flagging it Modified in DatabaseContext. The handler first refuses when ReturnStatus
 * reports a filed or submitted return. It then finds the grid behind the menu and collects the
 * selected row objects, from selected cells or from selected items depending on the grid's
 * selection unit. A row is changed only if its runtime type name is in a fixed list and that
 * type's key property is positive. The method does not call SaveChanges itself, and any exception
 * is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload
    {
        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both checks false, so the action goes ahead. Contains
                // is case-sensitive, so "submitted" in lower case would not block it.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");

                    return;
                }

                // The casts assume the sender is a MenuItem whose parent ContextMenu was opened on
                // an SfDataGrid. Any other arrangement throws InvalidCastException, which the
                // catch below only logs.
                var grid = (SfDataGrid) ((ContextMenu) ((MenuItem) sender).Parent).PlacementTarget;

                // In cell selection mode the selection holds cells rather than rows, so each row
                // object is reached through the cell's RowData.
                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var selectedRowsCells = grid.GetSelectedCells();
                    // Every selected cell adds its row here, so three cells picked in one row add
                    // that row three times.
                    var selectedRows = new List<object>();
                    foreach (var item1 in selectedRowsCells)
                    {
                        selectedRows.Add(item1.RowData);
                    }

                    // Distinct removes those repeats using the row objects' own equality, so each
                    // row is flagged once.
                    foreach (var item in selectedRows.Distinct().ToList())
                    {
                        // With dynamic, properties such as InvId are resolved by name at run time.
                        // A listed type that lacks the expected property throws a binder
                        // exception, which ends the loop in the catch.
                        dynamic record = item;
                        var ret = false;
                        // The match is on the simple type name. A type not listed here leaves ret
                        // false and is skipped.
                        switch (item.GetType().Name)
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
                                // Invoice-style types are keyed by InvId. For example, a B2BInv
                                // row with InvId 0 is left unflagged, while one with InvId 17 is
                                // flagged.
                                if (record.InvId > 0)
                                {
                                    ret = true;
                                }

                                break;
                            // These detail types all share a plain Id key.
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
                                if (record.Id > 0)
                                {
                                    ret = true;
                                }

                                break;
                            // Credit and debit note types are keyed by CdnId.
                            case "CreditDebitRegistredDealer":
                            case "CreditDebitRegistredDealerAmendment":
                            case "CreditDebitUnRegistredDealer":
                            case "CreditDebitUnRegistredDealerAmedment":
                                if (record.CdnId > 0)
                                {
                                    ret = true;
                                }

                                break;
                            case "NilSupply":
                                if (record.NilId > 0)
                                {
                                    ret = true;
                                }

                                break;
                            // All three HSN types are keyed by HsnSumId.
                            case "HsnSummary":
                            case "HsnB2BSummaryDetail":
                            case "HsnB2CSummaryDetail":
                                if (record.HsnSumId > 0)
                                {
                                    ret = true;
                                }

                                break;
                            case "TaxPaid":
                            case "TaxPaidAmedment":
                                if (record.TaxPaidId > 0)
                                {
                                    ret = true;
                                }

                                break;
                            case "DocumentIssued":
                                if (record.DocId > 0)
                                {
                                    ret = true;
                                }

                                break;
                        }

                        // Only rows that passed both the type check and the key check reach this
                        // point.
                        if (ret)
                        {
                            dynamic refrenceRecord = item;
                            refrenceRecord.ctlUploadFlag = "U";

                            // Setting State to Modified makes Entity Framework treat the entity as
                            // changed, attaching it first if the context is not tracking it. The
                            // new flag is written only when the context is later saved.
                            DatabaseContext.Entry(refrenceRecord).State = EntityState.Modified;
                        }
                    }
                }
                else
                {
                    // In row selection mode SelectedItems already holds row objects, so no
                    // de-duplication is needed. Count() is evaluated again on every pass of the
                    // loop.
                    for (var i = 0; i < grid.SelectedItems.Count(); i++)
                    {
                        dynamic flag = (grid.SelectedItems)[i];
                        bool rf = false;
                        // This mapping of type name to key property repeats the one in the cell
                        // branch. Any type added to or removed from one switch must be changed in
                        // the other as well, or the two selection modes will behave differently.
                        switch ((grid.SelectedItems)[i].GetType().Name)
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
                                if (flag.InvId > 0)
                                {
                                    rf = true;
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
                                if (flag.Id > 0)
                                {
                                    rf = true;
                                }

                                break;
                            case "CreditDebitRegistredDealer":
                            case "CreditDebitRegistredDealerAmendment":
                            case "CreditDebitUnRegistredDealer":
                            case "CreditDebitUnRegistredDealerAmedment":
                                if (flag.CdnId > 0)
                                {
                                    rf = true;
                                }

                                break;
                            case "NilSupply":
                                if (flag.NilId > 0)
                                {
                                    rf = true;
                                }

                                break;
                            case "HsnSummary":
                            case "HsnB2BSummaryDetail":
                            case "HsnB2CSummaryDetail":
                                if (flag.HsnSumId > 0)
                                {
                                    rf = true;
                                }

                                break;
                            case "TaxPaid":
                            case "TaxPaidAmedment":
                                if (flag.TaxPaidId > 0)
                                {
                                    rf = true;
                                }

                                break;
                            case "DocumentIssued":
                                if (flag.DocId > 0)
                                {
                                    rf = true;
                                }

                                break;
                        }

                        if (rf)
                        {
                            // This re-reads the same selected item as flag, so the flag is set on
                            // the row that passed the key check.
                            dynamic dr = (grid.SelectedItems)[i];
                            dr.ctlUploadFlag = "U";
                            DatabaseContext.Entry(dr).State = EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows already marked Modified before the exception stay marked, so a failure
                // partway through can leave only some of the selected rows flagged.
                Logger.Error(ex);
            }
        }
    }
}
