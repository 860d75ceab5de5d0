/*
 * Marks the records of one GSTR-1 schedule for deletion when the user picks the menu item on a
 * grid, by setting ActionFlag to "D" and clearing ctlUploadFlag on qualifying rows. It first
 * refuses when ReturnStatus shows a filed or submitted return, or when LicenseVersion is false. It
 * then reaches the grid through the context menu that raised the click and asks for confirmation.
 * The runtime type name of the first selected row, taken from selected cells or from
 * SelectedItems, picks the DataSource collection to scan in full. Each schedule has its own rule,
 * which for several schedules also differs between the two selection modes, and only in-memory
 * flags change here.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload
    {
        /// <summary>
        /// Context-menu handler that marks every uploaded record of the schedule shown in the grid
        /// for deletion. It works on the whole bound collection for that schedule, not only on the
        /// selected rows; the selection only identifies which schedule it is. It is async void
        /// because it is a WPF event handler, so nothing can await it, and the catch at the end is
        /// the only place its errors surface.
        /// </summary>
        private async void MarkAsDeleted(object sender, RoutedEventArgs e)
        {
            // The status and license checks are inside this try as well. A failed cast, a null
            // DataSource collection met by a foreach, or an exception from a MessageBox call
            // therefore all end in the same log-only catch. The steps run in a fixed order:
            // status, license, grid lookup, confirmation, then marking.
            try
            {
                // A null ReturnStatus lets the action continue. The match is a case-sensitive
                // substring test, so any status text containing "Return Filed" or "Submitted"
                // blocks the action, including longer wording around those phrases.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    // The status text is joined into the message exactly as stored, so the user
                    // sees the full value that blocked the action. Returning here happens before
                    // the sender is cast, so a blocked click never touches the grid or DataSource.
                    MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // The license check runs after the status check. An unlicensed copy with a filed
                // return therefore sees the status message, not the license message.
                if (!LicenseVersion)
                {
                    // This message can appear only after the status check has passed. Returning
                    // here also comes before the confirmation dialog, so an unlicensed user is
                    // never asked to confirm anything.
                    MessageBox.Show("This feature is available only in License Verion of software.");
                    return;
                }
                // The sender must be a MenuItem whose Parent is a ContextMenu opened on an
                // SfDataGrid. Any other arrangement makes these casts throw, and the catch below
                // only logs it, so the user sees no message.
                ContextMenu parent = (ContextMenu)((MenuItem)sender).Parent;
                // PlacementTarget is the element the context menu was opened over. The grid is
                // found this way rather than through a named field, so this one handler can be
                // attached to any grid whose row types appear in the switches below, and _item is
                // that grid.
                SfDataGrid _item = (SfDataGrid)parent.PlacementTarget;
                // marked becomes true only after one of the two switches finishes. It stays false
                // when the user answers No, when nothing is selected, and when an HSN detail case
                // returns early. In each of those cases no closing message is shown, and the user
                // gets no further feedback.
                bool marked = false;
                // Nothing below is marked unless the user answers Yes here.
                if (MessageBox.Show("Do you want to Mark All Record as Deleted for which TaxPayer Action is Uploaded?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Cell selection does not expose whole rows directly, so each selected cell's
                    // RowData is collected to find the row object behind it.
                    if (_item.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        // GetSelectedCells returns one GridCellInfo per selected cell. A row with
                        // four selected cells therefore adds four entries, and each one points at
                        // the same row object.
                        List<GridCellInfo> cellInfos = _item.GetSelectedCells();
                        // lstItem keeps one entry per selected cell, in the order GetSelectedCells
                        // returns them, with duplicates included.
                        List<object> lstItem = new List<object>();
                        foreach (GridCellInfo info in cellInfos)
                        {
                            // RowData is the bound object behind the cell's row. The switch below
                            // reads the runtime class of this object; the column and the grid play
                            // no part.
                            lstItem.Add(info.RowData);
                        }
                        // Several selected cells in the same row point to the same row object.
                        // Distinct keeps one entry per row, so three cells spread over two rows
                        // give a list of two. Only the first entry is used afterwards.
                        List<object> distinctvalue = lstItem.Distinct().ToList();
                        // With an empty selection nothing is marked and no schedule is chosen.
                        if (distinctvalue.Count() > 0)
                        {
                            // The runtime type name of the first selected row decides which
                            // schedule collection is processed. These case labels must match the
                            // row class names exactly. A type with no case here falls through, and
                            // nothing is marked.
                            switch (distinctvalue[0].GetType().Name)
                            {

                                // GetType().Name is the short class name without its namespace.
                                // For an instance of a subclass it returns the subclass's own
                                // name, so a row whose class derives from the B2BInv row type
                                // would match no case here.
                                case "B2BInv":
                                    // Example for this loop: a row with InvId 5, flag "U" and an
                                    // empty IRN becomes "D". A row with InvId 0 and flag "U" is
                                    // unsaved and stays as it is. A row with InvId 7, flag "U" and
                                    // a non-empty IRN keeps "U".
                                    foreach (var row in DataSource.B2BInvs)
                                    {
                                        // In B2B, only rows that are saved (InvId > 0), have the
                                        // uploaded flag "U" and have no IRN are marked. Rows that
                                        // carry an IRN keep their flag.
                                        if (row.InvId > 0 && row.ActionFlag == "U" && string.IsNullOrEmpty(row.IRN))
                                        {
                                            // "D" tells the later upload step to send this record
                                            // as a deletion.
                                            row.ActionFlag = "D";
                                            // Clearing ctlUploadFlag resets the row's per-row
                                            // upload state, so the deletion is treated as still to
                                            // be sent.
                                            row.ctlUploadFlag = "";
                                        }
                                    }

                                    // After this break, control goes on to the Task.Delay, so the
                                    // closing message follows even when no B2B row met the rule.
                                    break;
                                // Amended B2B rows have no IRN condition. A saved row flagged "U"
                                // that carries an IRN is therefore marked here, although the same
                                // row in the B2BInv case would keep its flag.
                                case "B2BAInv":
                                    foreach (var row in DataSource.B2BAInvs)
                                    {
                                        // The == comparison is ordinal and case-sensitive, so a
                                        // lowercase "u" or a flag with surrounding spaces does not
                                        // qualify. A row already flagged "D" also fails this test,
                                        // so running the action again leaves it untouched.
                                        if (row.InvId > 0 && row.ActionFlag == "U")
                                        {
                                            row.ActionFlag = "D";
                                            // ctlUploadFlag is cleared only together with the flag
                                            // change. Rows that fail the test keep their
                                            // ctlUploadFlag as it was.
                                            row.ctlUploadFlag = "";
                                        }
                                    }

                                    break;
                                // B2CL invoices use the same saved-and-"U" rule as B2BA, with no
                                // IRN condition and no checksum condition.
                                case "B2CLInv":
                                    foreach (var row in DataSource.B2CLInvs)
                                    {
                                        if (row.InvId > 0 && row.ActionFlag == "U")
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;


                                // B2CL amendments use exactly the rule of the B2CL invoices.
                                case "B2CLAInv":
                                    foreach (var row in DataSource.B2CLAInvs)
                                    {
                                        if (row.InvId > 0 && row.ActionFlag == "U")
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // The label is the row class name, while the loop reads the
                                // DataSource.B2CS property. The two names are independent, so
                                // renaming either one requires updating this case by hand.
                                case "B2CSInv":

                                    foreach (var row in DataSource.B2CS)
                                    {
                                        // An id above zero means the row has been saved. Unsaved
                                        // rows are never marked.
                                        if (row.InvId > 0)
                                        {
                                            // A row qualifies if it was uploaded ("U") or carries
                                            // a checksum, and its flag is not "A", "R" or "P".
                                            // Example: a row with an empty flag and a checksum
                                            // becomes "D". A row flagged "A" that has a checksum
                                            // stays "A".
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                // The checksum alone qualifies a row. A row already
                                                // flagged "D" that has a checksum therefore passes
                                                // again on a second run, and its ctlUploadFlag is
                                                // cleared again.
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // B2CS amendments use exactly the B2CS rule. Example: InvId 3,
                                // flag "P", with a checksum stays "P". InvId 3, an empty flag and
                                // no checksum also stays unchanged, because it has neither "U" nor
                                // a checksum.
                                case "B2CSAInv":
                                    foreach (var row in DataSource.B2CSA)
                                    {
                                        if (row.InvId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                case "ExportInv":
                                    // string.IsNullOrEmpty treats a null IRN and an empty IRN
                                    // alike, and either one lets the row through. Any other IRN
                                    // text, even whitespace, blocks the row.
                                    foreach (var row in DataSource.Export)
                                    {
                                        if (row.InvId > 0)
                                        {
                                            // Export rows in cell selection follow the checksum
                                            // rule and also skip rows that have an IRN.
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P" && string.IsNullOrEmpty(row.IRN)))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // Export amendments use the checksum rule without the IRN
                                // condition that ExportInv has in this mode.
                                case "ExportInvAmedment":
                                    foreach (var row in DataSource.ExportAmedment)
                                    {
                                        if (row.InvId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // Tax liability rows are keyed by InvId, like invoices, and follow
                                // the checksum rule.
                                case "TaxLiability":
                                    foreach (var row in DataSource.TaxLiabilities)
                                    {
                                        if (row.InvId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // Tax liability amendments use the same rule as TaxLiability.
                                case "TaxLiabilityAmedment":
                                    foreach (var row in DataSource.TaxLiabilitiesAmedment)
                                    {
                                        if (row.InvId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // A credit/debit note row counts as saved when CdnId is above
                                // zero. InvId plays no part in any of the four credit/debit cases.
                                case "CreditDebitRegistredDealer":
                                    foreach (var row in DataSource.CreditDebitsRegDealer)
                                    {
                                        if (row.CdnId > 0)
                                        {
                                            // Credit/debit notes for registered dealers also skip
                                            // rows that have an IRN. Their amendments at 200 have
                                            // no IRN test.
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P" && string.IsNullOrEmpty(row.IRN)))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // The rule for registered-dealer amendments is the same checksum
                                // rule that B2CS uses.
                                case "CreditDebitRegistredDealerAmendment":
                                    foreach (var row in DataSource.CreditDebitsRegDealerAmedment)
                                    {
                                        if (row.CdnId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // Unregistered-dealer notes are tested without any IRN condition,
                                // in both the original and the amended case.
                                case "CreditDebitUnRegistredDealer":
                                    foreach (var row in DataSource.CreditDebitsUnRegDealer)
                                    {
                                        if (row.CdnId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // Amended unregistered-dealer notes follow the same rule as the
                                // originals.
                                case "CreditDebitUnRegistredDealerAmedment":
                                    foreach (var row in DataSource.CreditDebitsUnRegDealerAmedment)
                                    {
                                        if (row.CdnId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                // A nil supply row counts as saved when NilId is above zero, and
                                // in this mode it follows the checksum rule.
                                case "NilSupply":
                                    foreach (var row in DataSource.Nil)
                                    {
                                        if (row.NilId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                case "HsnSummary":
                                    // ViewMode is compared with case-sensitive equality on every
                                    // row. A value that differs only in case or spacing leaves the
                                    // whole schedule unchanged, and the closing message still
                                    // appears afterwards.
                                    foreach (var row in DataSource.HsnSac)
                                    {
                                        // HSN summary rows are marked only when ViewMode is
                                        // exactly "Download Data". In that mode, every saved row
                                        // that is not "A", "R" or "P" is marked, whether or not it
                                        // is flagged "U" or carries a checksum. In any other view
                                        // mode, nothing in this schedule changes.
                                        if (row.HsnSumId > 0 && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P" && ViewMode == "Download Data"))
                                        {
                                            // Example in "Download Data" mode: a row with HsnSumId
                                            // 4 and an empty flag becomes "D". A row already
                                            // flagged "D" is set to "D" again and its
                                            // ctlUploadFlag is cleared. A row flagged "R" stays
                                            // "R".
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "HsnB2BSummaryDetail":
                                    // The HSN B2B detail schedule is refused. The user is told to
                                    // re-upload the schedule, which replaces the existing entries
                                    // on the portal. The button the user picks is ignored, and the
                                    // return skips the success message.
                                    MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    // This return skips the Task.Delay and leaves marked false, so
                                    // no row in any collection has changed when this dialog
                                    // closes.
                                    return;

                                case "HsnB2CSummaryDetail":
                                    // The HSN B2C detail schedule is refused in the same way as
                                    // HSN B2B.
                                    MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    return;

                                case "TaxPaid":
                                    foreach (var row in DataSource.taxPaid)
                                    {
                                        // Tax-paid rows are marked only when they are saved and
                                        // flagged "U". A checksum alone does not qualify them.
                                        if (row.TaxPaidId > 0 && row.ActionFlag == "U")
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // Tax-paid amendments are keyed by TaxPaidId and use the same
                                // saved-and-"U" rule as TaxPaid.
                                case "TaxPaidAmedment":
                                    foreach (var row in DataSource.taxPaidAmedment)
                                    {
                                        if (row.TaxPaidId > 0 && row.ActionFlag == "U")
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // A document-issued row counts as saved when DocId is above zero,
                                // and it uses the checksum rule.
                                case "DocumentIssued":
                                    foreach (var row in DataSource.DocIssued)
                                    {
                                        if (row.DocId > 0)
                                        {
                                            if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                            {
                                                row.ActionFlag = "D";
                                                row.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;

                                case "DBSupEcoSec9Of5Detail":
                                    foreach (var row in DataSource.SupEcoSec9Of5Detail)
                                    {
                                        // For the e-commerce supply schedules, only saved rows
                                        // flagged exactly "U" are marked.
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // DBSupEcoSec52Detail rows are tested exactly like
                                // DBSupEcoSec9Of5Detail rows, reading Id and the exact flag "U".
                                case "DBSupEcoSec52Detail":
                                    foreach (var row in DataSource.SupEcoSec52Detail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // DBSupEcoASec9Of5Detail rows are tested like
                                // DBSupEcoSec9Of5Detail rows.
                                case "DBSupEcoASec9Of5Detail":
                                    foreach (var row in DataSource.SupEcoASec9Of5Detail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "DBSupEcoASec52Detail":
                                    // DBSupEcoASec52Detail uses the same Id and "U" test as the
                                    // other DBSupEco cases.
                                    foreach (var row in DataSource.SupEcoASec52Detail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // DBEcomB2bDetail rows, like every DBEcom case, are matched only
                                // on a saved Id and the exact flag "U". A checksum is never
                                // consulted for them.
                                case "DBEcomB2bDetail":
                                    foreach (var row in DataSource.EcomB2bDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "DBEcomB2cDetail":
                                    foreach (var row in DataSource.EcomB2cDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // The unregistered-person DBEcom cases read their own collections
                                // but apply the same Id and "U" test.
                                case "DBEcomUrpToBDetail":
                                    foreach (var row in DataSource.EcomUrpToBDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "DBEcomUrpToCDetail":
                                    foreach (var row in DataSource.EcomUrpToCDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                // Amended DBEcom detail rows are tested the same way as the
                                // unamended ones.
                                case "DBEcomB2baDetail":
                                    foreach (var row in DataSource.EcomB2baDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "DBEcomB2caDetail":
                                    foreach (var row in DataSource.EcomB2caDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "DBEcomUrpToBaDetail":
                                    foreach (var row in DataSource.EcomUrpToBaDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                                case "DBEcomUrpToCaDetail":
                                    // DBEcomUrpToCaDetail is the last case. Any type name not
                                    // listed above leaves the switch without touching a
                                    // collection.
                                    foreach (var row in DataSource.EcomUrpToCaDetail)
                                    {
                                        if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                    break;

                            }
                            // This short delay yields to the dispatcher so the grid can redraw the
                            // changed flags before the success message blocks the UI thread.
                            await Task.Delay(10);
                            // This line is reached after any type name, including one with no
                            // case. A selection of an unlisted row type therefore still leads to
                            // the closing message, even though no row changed.
                            marked = true;
                        }
                    }
                    else if (_item.SelectedItems.Count() > 0)
                    {
                        // Row or any-row selection mode. SelectedItems is cast to
                        // ObservableCollection<object>, and the cast throws if the grid supplies
                        // another collection type. As in cell mode, the type name of the first
                        // selected item picks the schedule, and the whole collection for that
                        // schedule is processed.
                        switch (_item.SelectedItems[0].GetType().Name)
                        {

                            // SelectedItems[0] is the first entry in the grid's selection list.
                            // Only its type is used, so the other selected items are never
                            // inspected, even if they belong to another class.
                            case "B2BInv":
                                // The scan again covers all of DataSource.B2BInvs, so selecting a
                                // single B2B row marks every qualifying B2B row.
                                foreach (var row in DataSource.B2BInvs)
                                {
                                    // This B2B rule is the same as in cell mode: saved, flagged
                                    // "U", and no IRN.
                                    if (row.InvId > 0 && row.ActionFlag == "U" && string.IsNullOrEmpty(row.IRN))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }

                                break;
                            // B2BA in row mode matches cell mode: the row must be saved and
                            // flagged "U", and there is no IRN condition.
                            case "B2BAInv":
                                foreach (var row in DataSource.B2BAInvs)
                                {
                                    if (row.InvId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }

                                break;
                            // The B2CL rule is the same in both selection modes.
                            case "B2CLInv":
                                foreach (var row in DataSource.B2CLInvs)
                                {
                                    if (row.InvId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;


                            // B2CL amendments also behave identically in both modes.
                            case "B2CLAInv":
                                foreach (var row in DataSource.B2CLAInvs)
                                {
                                    if (row.InvId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "B2CSInv":

                                foreach (var row in DataSource.B2CS)
                                {
                                    if (row.InvId > 0)
                                    {
                                        // B2CS in row mode uses the same rule as in cell mode:
                                        // flagged "U" or carrying a checksum, and not "A", "R" or
                                        // "P".
                                        if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                }
                                break;

                            // B2CSA keeps the checksum rule in this mode, as B2CS does, so these
                            // two schedules give the same result whichever selection unit the grid
                            // uses.
                            case "B2CSAInv":
                                foreach (var row in DataSource.B2CSA)
                                {
                                    if (row.InvId > 0)
                                    {
                                        if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                }
                                break;

                            case "ExportInv":
                                foreach (var row in DataSource.Export)
                                {
                                    // Export in row mode marks only rows flagged "U" that have no
                                    // IRN. A checksum alone does not qualify a row here, unlike
                                    // the cell-mode rule at 130.
                                    if (row.InvId > 0 && row.ActionFlag == "U" && string.IsNullOrEmpty(row.IRN))
                                    {
                                        // Example: InvId 8, an empty flag, a checksum and no IRN
                                        // becomes "D" through cell selection. The same row stays
                                        // unchanged through row selection.
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "ExportInvAmedment":
                                foreach (var row in DataSource.ExportAmedment)
                                {
                                    // From here through the credit/debit and nil schedules, row
                                    // mode requires the flag "U". Cell mode for the same schedules
                                    // also accepts rows that carry a checksum.
                                    if (row.InvId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // Example in row mode: InvId 2, an empty flag and a checksum stays
                            // unchanged, whereas cell mode would mark it "D".
                            case "TaxLiability":
                                foreach (var row in DataSource.TaxLiabilities)
                                {
                                    if (row.InvId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // Tax liability amendments follow the same "U"-only rule in this mode.
                            case "TaxLiabilityAmedment":
                                foreach (var row in DataSource.TaxLiabilitiesAmedment)
                                {
                                    if (row.InvId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "CreditDebitRegistredDealer":
                                foreach (var row in DataSource.CreditDebitsRegDealer)
                                {
                                    // Registered-dealer notes in row mode must be flagged "U" and
                                    // have no IRN.
                                    if (row.CdnId > 0 && row.ActionFlag == "U" && string.IsNullOrEmpty(row.IRN))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // Registered-dealer amendments in row mode need the flag "U" and have
                            // no IRN condition.
                            case "CreditDebitRegistredDealerAmendment":
                                foreach (var row in DataSource.CreditDebitsRegDealerAmedment)
                                {
                                    if (row.CdnId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // Unregistered-dealer notes and their amendments need the flag "U" in
                            // this mode.
                            case "CreditDebitUnRegistredDealer":
                                foreach (var row in DataSource.CreditDebitsUnRegDealer)
                                {
                                    if (row.CdnId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "CreditDebitUnRegistredDealerAmedment":
                                foreach (var row in DataSource.CreditDebitsUnRegDealerAmedment)
                                {
                                    if (row.CdnId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "NilSupply":
                                foreach (var row in DataSource.Nil)
                                {
                                    // Nil supply in row mode is marked only when the row is
                                    // flagged "U".
                                    if (row.NilId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "HsnSummary":
                                foreach (var row in DataSource.HsnSac)
                                {
                                    // The HSN summary rule is the same as in cell mode and depends
                                    // only on ViewMode being "Download Data".
                                    if (row.HsnSumId > 0 && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P" && ViewMode == "Download Data"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "HsnB2BSummaryDetail":
                                // This is the same refusal as in cell mode and also returns before
                                // the success message.
                                MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                return;

                            // The B2C detail schedule is refused with the same dialog. Its result
                            // is not read, and the return leaves marked false.
                            case "HsnB2CSummaryDetail":
                                MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                return;

                            // The tax-paid schedules use the saved-and-"U" rule in both selection
                            // modes, so their outcome never depends on the mode.
                            case "TaxPaid":
                                foreach (var row in DataSource.taxPaid)
                                {
                                    if (row.TaxPaidId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "TaxPaidAmedment":
                                foreach (var row in DataSource.taxPaidAmedment)
                                {
                                    if (row.TaxPaidId > 0 && row.ActionFlag == "U")
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DocumentIssued":
                                foreach (var row in DataSource.DocIssued)
                                {
                                    if (row.DocId > 0)
                                    {
                                        // Documents issued keep the checksum rule in both
                                        // selection modes.
                                        if ((row.ActionFlag == "U" || !string.IsNullOrEmpty(row.CheckSum)) && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                        {
                                            row.ActionFlag = "D";
                                            row.ctlUploadFlag = "";
                                        }
                                    }
                                }
                                break;

                            // The e-commerce detail cases here are the same as in cell mode. Each
                            // reads its own DataSource collection and its Id.
                            case "DBSupEcoSec9Of5Detail":
                                foreach (var row in DataSource.SupEcoSec9Of5Detail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBSupEcoSec52Detail":
                                foreach (var row in DataSource.SupEcoSec52Detail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBSupEcoASec9Of5Detail":
                                foreach (var row in DataSource.SupEcoASec9Of5Detail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBSupEcoASec52Detail":
                                foreach (var row in DataSource.SupEcoASec52Detail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // DBEcomB2bDetail in row mode needs a saved Id and the exact flag "U",
                            // as in cell mode.
                            case "DBEcomB2bDetail":
                                foreach (var row in DataSource.EcomB2bDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBEcomB2cDetail":
                                foreach (var row in DataSource.EcomB2cDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBEcomUrpToBDetail":
                                foreach (var row in DataSource.EcomUrpToBDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // DBEcomUrpToCDetail uses the same test as the other DBEcom cases.
                            case "DBEcomUrpToCDetail":
                                foreach (var row in DataSource.EcomUrpToCDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBEcomB2baDetail":
                                foreach (var row in DataSource.EcomB2baDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D"; 
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBEcomB2caDetail":
                                foreach (var row in DataSource.EcomB2caDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            case "DBEcomUrpToBaDetail":
                                foreach (var row in DataSource.EcomUrpToBaDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                            // DBEcomUrpToCaDetail is the last case here as well. An unlisted type
                            // name falls through to the delay and to marked = true.
                            case "DBEcomUrpToCaDetail":
                                foreach (var row in DataSource.EcomUrpToCaDetail)
                                {
                                    if (row.Id > 0 && row.ActionFlag == "U" && (row.ActionFlag != "A" && row.ActionFlag != "R" && row.ActionFlag != "P"))
                                    {
                                        row.ActionFlag = "D";
                                        row.ctlUploadFlag = "";
                                    }
                                }
                                break;

                        }
                        // This yields to the dispatcher for the same reason as the delay in the
                        // cell branch.
                        await Task.Delay(10);
                        // As in the cell branch, this line follows the switch for any type name.
                        // marked is therefore true whenever a selection existed and no HSN detail
                        // case returned.
                        marked = true;
                    }
                }
                // This message is shown after a schedule has been processed, whether or not any row
                // actually changed its flag.
                if (marked)
                    MessageBox.Show("All Mark for Delete Successfully.");
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of the sender or the selection, is only
                // logged. The user gets no error message and no success message, and rows flagged
                // before the failure keep "D".
                Logger.Error(ex);
            }
        }
    }
}
