/*
 * Marks a whole return section's previously uploaded records as deleted when a grid's context menu
 * item is clicked. The handler reads ReturnStatus and LicenseVersion to refuse the action early,
 * asks for a Yes/No confirmation, then uses the runtime class name of the first selected row or
 * cell to pick one collection of DataSource. It walks that entire collection and, where the
 * section's rule is met, sets ActionFlag to "D" and ctlUploadFlag to an empty string. Cell and row
 * selection modes have separate switches whose rules differ for some sections, and ViewMode gates
 * the HSN summary.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Context menu handler. It marks every already uploaded record of the grid's section as
        /// deleted for the next upload. It is async void because it is an event handler, so
        /// exceptions must be caught inside, which the catch below does.
        /// </summary>
        private async void MarkAsDeleted(object sender, RoutedEventArgs e)
        {
            // The checks run in a fixed order: return status, then licence, then the confirmation
            // dialog, then the selection. Each failing check ends the handler before any record is
            // touched, with its own message, or with no message when the selection is empty.
            try
            {
                // Filed or submitted returns cannot be changed, so marking is refused. The
                // null-conditional checks treat a null ReturnStatus as not blocked.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    // Contains is an ordinal, case-sensitive substring test. A status that
                    // includes "Return Filed" or "Submitted" anywhere in its text is blocked,
                    // while a lower-case "submitted" is not. The current status text is quoted
                    // back to the user.
                    MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                }
                else if (!LicenseVersion)
                {
                    // A false LicenseVersion ends the handler here. Because the status check comes
                    // first, a filed return in an unlicensed copy gets the status message, not
                    // this one.
                    MessageBox.Show("This feature is available only in License Verion of software.");
                }
                else
                {
                    // The grid is reached through the context menu that raised the click. This
                    // cast chain assumes the MenuItem sits directly in a ContextMenu placed on an
                    // SfDataGrid; any other host throws and is caught below.
                    var item = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                    // The grid's ItemsSource is read here but not used further in this method.
                    var source = item.ItemsSource;
                    // marked is the only trigger for the final success message. It stays false
                    // when the user answers No, when cell mode has no selected cells, or when row
                    // mode has no selected items, so each of those paths ends without a message.
                    bool marked = false;

                    // Nothing is changed unless the user answers Yes. The dialog covers every
                    // record of the section, not just the selection.
                    if (MessageBox.Show("Do you want to Mark All Record as Deleted for which TaxPayer Action is Uploaded?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Cell selection mode needs rows gathered from the selected cells. Other
                        // modes read SelectedItems directly.
                        if (item.SelectionUnit == GridSelectionUnit.Cell)
                        {
                            // Each selected cell reports the row object it belongs to, collected
                            // below as RowData.
                            var cells = item.GetSelectedCells();
                            // A plain list keeps duplicates so that Distinct can collapse them
                            // afterwards. For example, three selected cells in row A and two in
                            // row B give five entries here and two after Distinct.
                            List<object> rows = new List<object>();
                            // Only RowData is kept from each selected cell, so the column a cell
                            // belongs to plays no part in the result.
                            foreach (var c in cells)
                            {
                                // Distinct later compares these row objects with default equality.
                                // Cells of the same row object therefore collapse to one entry,
                                // unless the model class overrides Equals.
                                rows.Add(c.RowData);
                            }

                            // Several selected cells in one row share the same RowData, so this
                            // reduces them to one entry per row. Only the first entry's type
                            // decides the section below. A selection spread across rows still
                            // leads to one section being processed.
                            var uniqueItems = rows.Distinct().ToList();
                            // With cell selection mode and nothing selected, no records change
                            // and no success message is shown.
                            if (uniqueItems.Count() > 0)
                            {
                                // The section is chosen by the runtime class name of the first
                                // selected row, not by the grid itself. Renaming a model class
                                // silently turns this into a no-op, because no case matches and
                                // the switch has no default. Every record of that section's
                                // collection in DataSource is then scanned, not only the selected
                                // rows. The selection only identifies which section the grid
                                // shows.
                                switch (uniqueItems[0].GetType().Name)
                                {
                                    // Example of the B2B rule: InvId 5, flag "U", IRN empty
                                    // becomes "D". InvId 6, flag "U", IRN filled stays "U". InvId
                                    // 0, flag "U" stays, since only saved records count, and InvId
                                    // 7, flag "A" stays. A CheckSum plays no part in this section.
                                    case "B2BInv":
                                        // The loop walks DataSource.B2BInvs itself, so any sorting
                                        // or filtering applied in the grid view does not limit
                                        // which records are marked.
                                        foreach (var inv in DataSource.B2BInvs)
                                        {
                                            // A B2B invoice is marked only when it was saved
                                            // (InvId > 0), is flagged "U", and has no IRN.
                                            // Invoices with an IRN keep their flag.
                                            if (inv.InvId > 0 && inv.ActionFlag == "U" && string.IsNullOrEmpty(inv.IRN))
                                            {
                                                // Setting "D" makes the next upload send this record
                                                // as a deletion. Clearing ctlUploadFlag resets its
                                                // per-row upload state so it is picked up again.
                                                // Both assignments go together in every branch.
                                                inv.ActionFlag = "D";
                                                // The same pair of assignments is used in every
                                                // section. A record marked by this handler differs
                                                // from its earlier state only in ActionFlag and
                                                // ctlUploadFlag, because the handler touches no
                                                // other field.
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        // break leaves only the switch. Control then reaches the
                                        // delay and sets marked, so the success message is shown
                                        // even when no B2B record met the rule.
                                        break;
                                    // Example: an amended invoice with InvId 12, flag "U" and a
                                    // filled IRN is marked here, while an original invoice with
                                    // the same values is skipped by the B2B branch.
                                    case "B2BAInv":
                                        // Amended B2B invoices do not check the IRN, unlike the
                                        // B2B branch above.
                                        foreach (var inv in DataSource.B2BAInvs)
                                        {
                                            // Only "U" passes this test, so a record set to "D" by
                                            // an earlier run fails it. A second run of the handler
                                            // finds nothing left to change in this section.
                                            if (inv.InvId > 0 && inv.ActionFlag == "U")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "B2CLInv":
                                        // B2CL invoices qualify only on a saved InvId and the "U"
                                        // flag, in both selection modes.
                                        foreach (var inv in DataSource.B2CLInvs)
                                        {
                                            // A B2CL record that has a CheckSum but a flag other
                                            // than "U" is not marked here, which differs from the
                                            // B2CS rule further down.
                                            if (inv.InvId > 0 && inv.ActionFlag == "U")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    // Amended B2CL records use the same InvId and "U" test as
                                    // B2CLInv, with no IRN or CheckSum condition.
                                    case "B2CLAInv":
                                        foreach (var inv in DataSource.B2CLAInvs)
                                        {
                                            if (inv.InvId > 0 && inv.ActionFlag == "U")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    // Example of the B2CS rule: InvId 3, empty flag, CheckSum set
                                    // is marked. InvId 4, flag "P", CheckSum set is left. InvId 5,
                                    // flag "U", no CheckSum is marked. InvId 6, empty flag, no
                                    // CheckSum is left.
                                    case "B2CSInv":
                                        foreach (var inv in DataSource.B2CS)
                                        {
                                            // For this section a record qualifies when it is
                                            // flagged "U" or carries a non-empty CheckSum. A
                                            // record with a CheckSum but a different flag can
                                            // therefore also be marked, unless the inner check
                                            // excludes it.
                                            if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                // Records flagged "A", "R" or "P" are left as they
                                                // are, even when they carry a CheckSum. This check
                                                // must stay inside the outer test, because the outer
                                                // test alone would let them through on CheckSum.
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                                {
                                                    // A record already flagged "D" that has a CheckSum
                                                    // passes both tests. On every run it is set to "D"
                                                    // again and its ctlUploadFlag is cleared once more.
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Amended B2CS records use the identical two-step test, so the
                                    // four B2CS examples above give the same outcomes here.
                                    case "B2CSAInv":
                                        foreach (var inv in DataSource.B2CSA)
                                        {
                                            if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                                {
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Example in cell mode: InvId 8, empty flag, CheckSum set, IRN
                                    // empty is marked. The same record with a filled IRN is left,
                                    // and a record flagged "R" is left whatever its CheckSum or
                                    // IRN.
                                    case "ExportInv":
                                        foreach (var inv in DataSource.Export)
                                        {
                                            if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                // Export invoices in cell mode also require an empty
                                                // IRN, in addition to the CheckSum-or-"U" test and
                                                // the "A"/"R"/"P" exclusion.
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P" && string.IsNullOrEmpty(inv.IRN))
                                                {
                                                    // Both tests must hold. A record flagged "U" with a
                                                    // filled IRN passes the outer test but fails this
                                                    // one, so its flag stays "U".
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Amended export records in cell mode have no IRN condition. A
                                    // record with a CheckSum and a filled IRN is still marked
                                    // here, as long as its flag is not "A", "R" or "P".
                                    case "ExportInvAmedment":
                                        foreach (var inv in DataSource.ExportAmedment)
                                        {
                                            if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                                {
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    case "TaxLiability":
                                        // In cell mode tax liability rows also qualify on a
                                        // CheckSum, with "A"/"R"/"P" excluded.
                                        foreach (var inv in DataSource.TaxLiabilities)
                                        {
                                            // Example: InvId 2, empty flag, CheckSum set is marked
                                            // in this mode. In row mode the same record is left,
                                            // because its flag is not "U".
                                            if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                                {
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Amended tax liabilities share this mode's TaxLiability rule:
                                    // a saved InvId, "U" or a CheckSum, and none of "A", "R" or
                                    // "P".
                                    case "TaxLiabilityAmedment":
                                        foreach (var inv in DataSource.TaxLiabilitiesAmedment)
                                        {
                                            if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                                {
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Example in cell mode: CdnId 9, empty flag, CheckSum set, IRN
                                    // empty is marked. CdnId 9 with a filled IRN is left. CdnId 0
                                    // is left whatever its flags, because only saved notes count.
                                    case "CreditDebitRegistredDealer":
                                        foreach (var cdnr in DataSource.CreditDebitsRegDealer)
                                        {
                                            if (cdnr.CdnId > 0 && (cdnr.ActionFlag == "U" || !string.IsNullOrEmpty(cdnr.CheckSum)))
                                            {
                                                // Registered-dealer credit/debit notes in cell mode
                                                // need a CdnId, "U" or a CheckSum, none of
                                                // "A"/"R"/"P", and an empty IRN.
                                                if (cdnr.ActionFlag != "A" && cdnr.ActionFlag != "R" && cdnr.ActionFlag != "P" && string.IsNullOrEmpty(cdnr.IRN))
                                                {
                                                    // A note flagged "U" but carrying an IRN fails only
                                                    // this inner test and is left unchanged.
                                                    cdnr.ActionFlag = "D";
                                                    cdnr.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // The amended registered-dealer notes keep the CheckSum-or-"U"
                                    // test and the "A"/"R"/"P" exclusion. Unlike the original
                                    // notes above, they have no IRN condition.
                                    case "CreditDebitRegistredDealerAmendment":
                                        foreach (var cdnr in DataSource.CreditDebitsRegDealerAmedment)
                                        {
                                            if (cdnr.CdnId > 0 && (cdnr.ActionFlag == "U" || !string.IsNullOrEmpty(cdnr.CheckSum)))
                                            {
                                                if (cdnr.ActionFlag != "A" && cdnr.ActionFlag != "R" && cdnr.ActionFlag != "P")
                                                {
                                                    cdnr.ActionFlag = "D";
                                                    cdnr.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    case "CreditDebitUnRegistredDealer":
                                        // Unregistered-dealer notes in cell mode qualify on CdnId
                                        // with "U" or a CheckSum, excluding "A"/"R"/"P".
                                        foreach (var cdnur in DataSource.CreditDebitsUnRegDealer)
                                        {
                                            if (cdnur.CdnId > 0 && (cdnur.ActionFlag == "U" || !string.IsNullOrEmpty(cdnur.CheckSum)))
                                            {
                                                if (cdnur.ActionFlag != "A" && cdnur.ActionFlag != "R" && cdnur.ActionFlag != "P")
                                                {
                                                    cdnur.ActionFlag = "D";
                                                    cdnur.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Amended unregistered-dealer notes use the same rule in this
                                    // mode as the unamended ones.
                                    case "CreditDebitUnRegistredDealerAmedment":
                                        foreach (var cdnur in DataSource.CreditDebitsUnRegDealerAmedment)
                                        {
                                            if (cdnur.CdnId > 0 && (cdnur.ActionFlag == "U" || !string.IsNullOrEmpty(cdnur.CheckSum)))
                                            {
                                                if (cdnur.ActionFlag != "A" && cdnur.ActionFlag != "R" && cdnur.ActionFlag != "P")
                                                {
                                                    cdnur.ActionFlag = "D";
                                                    cdnur.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    case "NilSupply":
                                        foreach (var inv in DataSource.Nil)
                                        {
                                            // Nil supply rows use NilId as their saved key. In
                                            // cell mode a CheckSum also qualifies a row, with
                                            // "A"/"R"/"P" excluded.
                                            if (inv.NilId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                            {
                                                // Example: NilId 3, empty flag, CheckSum set passes
                                                // the outer test. Since its flag is not "A", "R" or
                                                // "P", it is marked here in cell mode.
                                                if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                                {
                                                    inv.ActionFlag = "D";
                                                    inv.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // The ViewMode test sits inside the per-row condition and is
                                    // checked for every row. With any other ViewMode the loop
                                    // still runs but marks nothing, and the success message is
                                    // still shown afterwards.
                                    case "HsnSummary":
                                        foreach (var inv in DataSource.HsnSac)
                                        {
                                            // HSN summary rows are not tied to the "U" flag. Every
                                            // saved row except those flagged "A", "R" or "P" is
                                            // marked, but only while ViewMode is exactly "Download
                                            // Data". In any other view mode nothing in this
                                            // section changes.
                                            if (inv.HsnSumId > 0 && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P" && ViewMode == "Download Data")
                                            {
                                                // Example: with ViewMode "Download Data", a row with
                                                // HsnSumId 4 and an empty flag, or flag "U", becomes
                                                // "D", while a row flagged "P" stays. "D" is not
                                                // excluded, so an already marked row is set again.
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "HsnB2BSummaryDetail":
                                        // These HSN detail schedules cannot be marked row by row.
                                        // The method returns here, so neither the delay nor the
                                        // success message runs. The dialog's Yes/No answer is not
                                        // read.
                                        MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                        return;
                                    // Handled exactly like HsnB2BSummaryDetail: the message is
                                    // shown and the handler ends without reading or changing any
                                    // record.
                                    case "HsnB2CSummaryDetail":
                                        MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                        return;
                                    // Example: TaxPaidId 2 flagged "U" becomes "D". TaxPaidId 2
                                    // with an empty flag and a CheckSum stays, and so does
                                    // TaxPaidId 0.
                                    case "TaxPaid":
                                        foreach (var tp in DataSource.taxPaid)
                                        {
                                            // Tax paid entries qualify on TaxPaidId > 0 and the
                                            // "U" flag only. CheckSum is not considered.
                                            if (tp.TaxPaidId > 0 && tp.ActionFlag == "U")
                                            {
                                                tp.ActionFlag = "D";
                                                tp.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    // Amended tax paid entries follow the same TaxPaidId and "U"
                                    // rule as TaxPaid, in both selection modes.
                                    case "TaxPaidAmedment":
                                        foreach (var tp in DataSource.taxPaidAmedment)
                                        {
                                            if (tp.TaxPaidId > 0 && tp.ActionFlag == "U")
                                            {
                                                tp.ActionFlag = "D";
                                                tp.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DocumentIssued":
                                        foreach (var doc in DataSource.DocIssued)
                                        {
                                            // Issued-document records qualify on DocId, "U" or a
                                            // non-empty CheckSum, with "A"/"R"/"P" excluded. Both
                                            // selection modes use this same rule.
                                            if (doc.DocId > 0 && (doc.ActionFlag == "U" || !string.IsNullOrEmpty(doc.CheckSum)))
                                            {
                                                if (doc.ActionFlag != "A" && doc.ActionFlag != "R" && doc.ActionFlag != "P")
                                                {
                                                    doc.ActionFlag = "D";
                                                    doc.ctlUploadFlag = "";
                                                }
                                            }
                                        }
                                        break;
                                    // Example for every DB* case: Id 11 flagged "U" becomes "D".
                                    // Id 11 with an empty flag and a CheckSum stays, because these
                                    // rows never read CheckSum. Id 0 stays.
                                    case "DBSupEcoSec9Of5Detail":
                                        foreach (var inv in DataSource.SupEcoSec9Of5Detail)
                                        {
                                            // The "U" test already excludes "A", "R" and "P", so
                                            // in practice only saved records flagged "U" are
                                            // marked. The same applies to every DB* section below.
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    // Each DB* case from here on differs only in the DataSource
                                    // collection it walks. The test on Id and "U" and the two
                                    // assignments are identical.
                                    case "DBSupEcoSec52Detail":
                                        foreach (var inv in DataSource.SupEcoSec52Detail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBSupEcoASec9Of5Detail":
                                        foreach (var inv in DataSource.SupEcoASec9Of5Detail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBSupEcoASec52Detail":
                                        foreach (var inv in DataSource.SupEcoASec52Detail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    // The e-commerce detail cases below follow the same pattern,
                                    // each walking its own DataSource collection keyed by Id.
                                    case "DBEcomB2bDetail":
                                        foreach (var inv in DataSource.EcomB2bDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomB2cDetail":
                                        foreach (var inv in DataSource.EcomB2cDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomUrpToBDetail":
                                        foreach (var inv in DataSource.EcomUrpToBDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomUrpToCDetail":
                                        foreach (var inv in DataSource.EcomUrpToCDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomB2baDetail":
                                        foreach (var inv in DataSource.EcomB2baDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomB2caDetail":
                                        foreach (var inv in DataSource.EcomB2caDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomUrpToBaDetail":
                                        foreach (var inv in DataSource.EcomUrpToBaDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                    case "DBEcomUrpToCaDetail":
                                        foreach (var inv in DataSource.EcomUrpToCaDetail)
                                        {
                                            if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                        break;
                                }
                                // A short yield to the dispatcher after the bulk flag changes,
                                // before the success message box is shown.
                                await Task.Delay(10);
                                // marked is set only after the switch completes. An exception in
                                // any loop above goes to the catch with marked still false, so no
                                // success message is shown.
                                marked = true;
                            }
                        }
                        else if (item.SelectedItems.Count() > 0)
                        {
                            // In row selection mode the section is chosen from the type name of
                            // the first selected item. The whole matching DataSource collection is
                            // processed, not just the selected rows. An unmatched type name falls
                            // through with nothing changed, and the success message still follows.
                            switch (item.SelectedItems[0].GetType().Name)
                            {
                                // Compared with the cell-mode switch, the B2B, B2BA, B2CL, B2CLA,
                                // B2CS, B2CSA, HSN summary, tax paid, issued-document and DB*
                                // rules are the same. Exports, tax liabilities, credit/debit notes
                                // and nil supply drop the CheckSum alternative here and require
                                // the "U" flag.
                                case "B2BInv":
                                    foreach (var inv in DataSource.B2BInvs)
                                    {
                                        // Same rule as in cell mode: saved, flagged "U", and
                                        // without an IRN. Records with an IRN are never marked
                                        // here.
                                        if (inv.InvId > 0 && inv.ActionFlag == "U" && string.IsNullOrEmpty(inv.IRN))
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "B2BAInv":
                                    foreach (var inv in DataSource.B2BAInvs)
                                    {
                                        if (inv.InvId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "B2CLInv":
                                    foreach (var inv in DataSource.B2CLInvs)
                                    {
                                        if (inv.InvId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "B2CLAInv":
                                    foreach (var inv in DataSource.B2CLAInvs)
                                    {
                                        if (inv.InvId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "B2CSInv":
                                    // B2CS rows follow the same CheckSum-or-"U" rule in both
                                    // selection modes.
                                    foreach (var inv in DataSource.B2CS)
                                    {
                                        if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                        {
                                            if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                // Example: InvId 3 with an empty flag and a CheckSum
                                                // is marked in row mode as well, the same as in cell
                                                // mode.
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;
                                case "B2CSAInv":
                                    foreach (var inv in DataSource.B2CSA)
                                    {
                                        if (inv.InvId > 0 && (inv.ActionFlag == "U" || !string.IsNullOrEmpty(inv.CheckSum)))
                                        {
                                            if (inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                            {
                                                inv.ActionFlag = "D";
                                                inv.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;
                                case "ExportInv":
                                    foreach (var inv in DataSource.Export)
                                    {
                                        // In row mode an export invoice qualifies only when it is
                                        // flagged "U" with no IRN. A CheckSum alone does not
                                        // qualify it here, unlike the cell-mode branch.
                                        if (inv.InvId > 0 && inv.ActionFlag == "U" && string.IsNullOrEmpty(inv.IRN))
                                        {
                                            // Example: InvId 8, flag "U", IRN empty becomes "D".
                                            // InvId 8 with an empty flag and a CheckSum stays, as
                                            // does any record with a filled IRN.
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // In row mode amended exports need the "U" flag. A record with an
                                // empty flag and a CheckSum, which cell mode would mark, is left
                                // here. No IRN condition applies.
                                case "ExportInvAmedment":
                                    foreach (var inv in DataSource.ExportAmedment)
                                    {
                                        if (inv.InvId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "TaxLiability":
                                    // In row mode tax liability rows need the "U" flag; a CheckSum
                                    // alone does not qualify them.
                                    foreach (var inv in DataSource.TaxLiabilities)
                                    {
                                        if (inv.InvId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // Amended tax liabilities in row mode also need the "U" flag. For
                                // example, InvId 4 with an empty flag and a CheckSum stays
                                // unchanged here.
                                case "TaxLiabilityAmedment":
                                    foreach (var inv in DataSource.TaxLiabilitiesAmedment)
                                    {
                                        if (inv.InvId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "CreditDebitRegistredDealer":
                                    foreach (var cdnr in DataSource.CreditDebitsRegDealer)
                                    {
                                        // In row mode these notes need a CdnId, the "U" flag and
                                        // an empty IRN. A CheckSum without "U" does not qualify
                                        // them.
                                        if (cdnr.CdnId > 0 && cdnr.ActionFlag == "U" && string.IsNullOrEmpty(cdnr.IRN))
                                        {
                                            // Example: CdnId 9, flag "U", IRN empty becomes "D".
                                            // CdnId 9 with an empty flag and a CheckSum stays, as
                                            // does any note with a filled IRN.
                                            cdnr.ActionFlag = "D";
                                            cdnr.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // Amended registered-dealer notes in row mode need CdnId > 0 and
                                // "U" only, with no IRN or CheckSum condition. A note flagged "U"
                                // with a filled IRN is therefore marked.
                                case "CreditDebitRegistredDealerAmendment":
                                    foreach (var cdnr in DataSource.CreditDebitsRegDealerAmedment)
                                    {
                                        if (cdnr.CdnId > 0 && cdnr.ActionFlag == "U")
                                        {
                                            cdnr.ActionFlag = "D";
                                            cdnr.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "CreditDebitUnRegistredDealer":
                                    foreach (var cdnur in DataSource.CreditDebitsUnRegDealer)
                                    {
                                        // In row mode unregistered-dealer notes qualify only with
                                        // the "U" flag.
                                        if (cdnur.CdnId > 0 && cdnur.ActionFlag == "U")
                                        {
                                            cdnur.ActionFlag = "D";
                                            cdnur.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // Amended unregistered-dealer notes in row mode need the "U" flag,
                                // the same as the unamended ones.
                                case "CreditDebitUnRegistredDealerAmedment":
                                    foreach (var cdnur in DataSource.CreditDebitsUnRegDealerAmedment)
                                    {
                                        if (cdnur.CdnId > 0 && cdnur.ActionFlag == "U")
                                        {
                                            cdnur.ActionFlag = "D";
                                            cdnur.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // Example: NilId 3 with an empty flag and a CheckSum is left in
                                // row mode, although cell mode would mark it.
                                case "NilSupply":
                                    foreach (var inv in DataSource.Nil)
                                    {
                                        // In row mode nil supply rows qualify only with the "U"
                                        // flag.
                                        if (inv.NilId > 0 && inv.ActionFlag == "U")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "HsnSummary":
                                    foreach (var inv in DataSource.HsnSac)
                                    {
                                        // Same HSN rule as in cell mode: any saved row not flagged
                                        // "A"/"R"/"P" is marked, and only in the "Download Data"
                                        // view mode.
                                        if (inv.HsnSumId > 0 && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P" && ViewMode == "Download Data")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "HsnB2BSummaryDetail":
                                    // Returns before the success message; the answer to this
                                    // dialog is not used.
                                    MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    return;
                                // Handled like HsnB2BSummaryDetail: the message is shown, then the
                                // handler returns with marked still false.
                                case "HsnB2CSummaryDetail":
                                    MessageBox.Show("This is not applicable to this schedule. To delete data upload updated schedule again which will replace your existing entries on portal for this schedule.", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    return;
                                // The tax paid rule matches the cell-mode branch: TaxPaidId > 0
                                // and the "U" flag.
                                case "TaxPaid":
                                    foreach (var tp in DataSource.taxPaid)
                                    {
                                        if (tp.TaxPaidId > 0 && tp.ActionFlag == "U")
                                        {
                                            tp.ActionFlag = "D";
                                            tp.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "TaxPaidAmedment":
                                    foreach (var tp in DataSource.taxPaidAmedment)
                                    {
                                        if (tp.TaxPaidId > 0 && tp.ActionFlag == "U")
                                        {
                                            tp.ActionFlag = "D";
                                            tp.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DocumentIssued":
                                    foreach (var doc in DataSource.DocIssued)
                                    {
                                        if (doc.DocId > 0 && (doc.ActionFlag == "U" || !string.IsNullOrEmpty(doc.CheckSum)))
                                        {
                                            if (doc.ActionFlag != "A" && doc.ActionFlag != "R" && doc.ActionFlag != "P")
                                            {
                                                doc.ActionFlag = "D";
                                                doc.ctlUploadFlag = "";
                                            }
                                        }
                                    }
                                    break;
                                case "DBSupEcoSec9Of5Detail":
                                    foreach (var inv in DataSource.SupEcoSec9Of5Detail)
                                    {
                                        // As in cell mode, only saved records flagged "U" are
                                        // marked in the DB* sections.
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBSupEcoSec52Detail":
                                    foreach (var inv in DataSource.SupEcoSec52Detail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBSupEcoASec9Of5Detail":
                                    foreach (var inv in DataSource.SupEcoASec9Of5Detail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBSupEcoASec52Detail":
                                    foreach (var inv in DataSource.SupEcoASec52Detail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                // The e-commerce detail cases from here on repeat the DB* rule of
                                // this mode over their own DataSource collections.
                                case "DBEcomB2bDetail":
                                    foreach (var inv in DataSource.EcomB2bDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomB2cDetail":
                                    foreach (var inv in DataSource.EcomB2cDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToBDetail":
                                    foreach (var inv in DataSource.EcomUrpToBDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToCDetail":
                                    foreach (var inv in DataSource.EcomUrpToCDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomB2baDetail":
                                    foreach (var inv in DataSource.EcomB2baDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomB2caDetail":
                                    foreach (var inv in DataSource.EcomB2caDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToBaDetail":
                                    foreach (var inv in DataSource.EcomUrpToBaDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                                case "DBEcomUrpToCaDetail":
                                    foreach (var inv in DataSource.EcomUrpToCaDetail)
                                    {
                                        if (inv.Id > 0 && inv.ActionFlag == "U" && inv.ActionFlag != "A" && inv.ActionFlag != "R" && inv.ActionFlag != "P")
                                        {
                                            inv.ActionFlag = "D";
                                            inv.ctlUploadFlag = "";
                                        }
                                    }
                                    break;
                            }
                            // Same short yield as in the cell-mode branch, before the success
                            // message.
                            await Task.Delay(10);
                            // An exception from any loop above skips this assignment and goes to
                            // the catch. The success message therefore appears only after a switch
                            // has finished without error.
                            marked = true;
                        }
                    }
                    // This message is shown after a section has been processed, whether or not any
                    // record actually changed its flag. The two HSN detail cases return before it.
                    if (marked)
                        MessageBox.Show("All Mark for Delete Successfully.");
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a cast failure on the menu's host, is logged and
                // swallowed. No message reaches the user, and records already flagged in the loop
                // stay changed.
                Logger.Error(ex);
            }
        }

    }
}
