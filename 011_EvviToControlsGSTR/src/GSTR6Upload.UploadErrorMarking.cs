/*
 * Marks rows of a GSTR-6 upload with the errors from a return-status report, and handles the
 * related list, error-grid and validate events. MarkErrorInDataSource matches each reported entry
 * to rows in the B2B, B2BA, CDN, CDNA and ISD collections of DataSource. It sets ErrorCode,
 * ErrorMessage and ctlUploadFlag "E" on each matched row, then turns the section's tab red and
 * groups its grid by ctlUploadFlag. Sections with no reported errors lose their grouping and get a
 * transparent tab. Double-tapping an error row filters the matching section grid and sets
 * selectedTabIndex, and the validate button runs save, status save and validation in that order.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        #region Private function

        #region Mark data in error grid source
        /// <summary>
        /// Mark json data with error.
        /// </summary>
        /// <param name="ReturnStatus"></param>
        private void MarkErrorInDataSource(Gstr6ReturnStatusJson ReturnStatus)
        {
            // Any exception is logged and swallowed. A failure part-way through leaves the
            // sections already handled marked and the later sections untouched.
            try
            {
                // A null report returns before any grouping or tab colour is reset, so the grids
                // keep whatever state a previous call left.
                if (ReturnStatus == null)
                    return;

                #region B2b
                // The null-conditional chain sends a missing error_report, a missing b2b list or
                // an empty list to the else branch, where grouping is cleared.
                if (ReturnStatus?.error_report?.b2b?.Count > 0)
                {
                    foreach (var entity in ReturnStatus.error_report.b2b)
                    {
                        if (entity.inv != null)
                        {
                            foreach (var b2bInv in entity.inv)
                            {
                                // Every row with the same CTIN and invoice number is marked, so
                                // duplicate rows all receive the error.
                                var lstB2BInvs = DataSource.B2BInvs.Where(x => x.CTIN == entity.ctin && x.InvoiceNum == b2bInv.inum).ToList();
                                if (lstB2BInvs != null)
                                {
                                    foreach (var item in lstB2BInvs)
                                    {
                                        // Code and message come from the counterparty-level entry,
                                        // not from the individual invoice, so every invoice listed
                                        // under one ctin gets the same text.
                                        item.ErrorCode = entity.error_cd;
                                        item.ErrorMessage = entity.error_msg;
                                        // "E" is one of the flag values the grid is grouped by
                                        // below. The group choice further down counts rows flagged
                                        // "U", "E" and "V".
                                        item.ctlUploadFlag = "E";
                                        // Contains is a case-sensitive substring test, so any
                                        // ViewMode containing "Save" clears ActionFlag on marked
                                        // rows.
                                        if (DataSource.ViewMode.Contains("Save"))
                                        {
                                            item.ActionFlag = "";
                                        }
                                    }

                                }
                            }
                        }

                    }


                    this.TabB2B.Background = Brushes.Red;


                    // Existing group descriptions are cleared before the single ctlUploadFlag
                    // grouping is added, so repeated calls do not stack groupings. The drop area
                    // is shown but left collapsed.
                    sfb2binv.ShowGroupDropArea = true;
                    sfb2binv.IsGroupDropAreaExpanded = false;
                    sfb2binv.GroupColumnDescriptions.Clear();
                    sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                    // The group to expand is picked by counting back from the end of View.Groups,
                    // based on which flag values occur. For example, with rows flagged U, E and V
                    // there are three groups and Count - 3 gives index 0. With U and E only, Count
                    // - 2 also gives 0. With U and V but no E, Count - 1 gives 1.
                    Group lastgroup = null;
                    if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                    {
                        if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                        {
                            if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                            {
                                lastgroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 3] as Group;
                            }
                            else
                            {
                                lastgroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 2] as Group;
                            }
                        }
                        else
                        {
                            lastgroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Group;
                        }

                    }
                    else
                    {
                        // If no group exists, Count - 1 is -1 and indexing throws. The outer catch
                        // then logs it, and the B2BA, CDN, CDNA and ISD sections are not
                        // processed.
                        lastgroup = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Group;
                    }

                    // Only the chosen group is expanded. The others stay collapsed because
                    // AutoExpandGroups is not set for this grid.
                    sfb2binv.ExpandGroup(lastgroup);

                }
                else
                {
                    // With no B2B errors the grid returns to a flat, ungrouped list and the tab
                    // loses its red colour.
                    sfb2binv.GroupColumnDescriptions.Clear();
                    this.TabB2B.Background = Brushes.Transparent;
                }
                #endregion

                #region b2ba
                if (ReturnStatus?.error_report?.b2ba?.Count > 0)
                {
                    foreach (var entity in ReturnStatus.error_report.b2ba)
                    {
                        if (entity.inv != null)
                        {
                            foreach (var b2bInv in entity.inv)
                            {
                                // Same CTIN and invoice-number match as B2B, but against the
                                // amendment rows in B2BAInvs.
                                var lstb2BInvs = DataSource.B2BAInvs.Where(x => x.CTIN == entity.ctin && x.InvoiceNum == b2bInv.inum).ToList();
                                if (lstb2BInvs != null)
                                {
                                    foreach (var item in lstb2BInvs)
                                    {
                                        item.ErrorCode = entity.error_cd;
                                        item.ErrorMessage = entity.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                        {
                                            item.ActionFlag = "";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    this.TabB2BA.Background = Brushes.Red;

                    sfb2bainv.ShowGroupDropArea = true;
                    sfb2bainv.IsGroupDropAreaExpanded = false;
                    sfb2bainv.GroupColumnDescriptions.Clear();
                    sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                    // The group is chosen by the same back-counting rule as for B2B, applied to
                    // B2BAInvs and the sfb2bainv view.
                    Group lbg = null;
                    if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                    {
                        if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                        {
                            if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                            {
                                lbg = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 3] as Group;
                            }
                            else
                            {
                                lbg = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 2] as Group;
                            }

                        }
                        else
                        {
                            lbg = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                        }

                    }
                    else
                    {
                        lbg = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                    }
                    sfb2bainv.ExpandGroup(lbg);
                }
                else
                {
                    sfb2bainv.GroupColumnDescriptions.Clear();
                    this.TabB2BA.Background = Brushes.Transparent;
                }
                #endregion

                #region Cdn
                if (ReturnStatus?.error_report?.cdn?.Count > 0)
                {
                    foreach (var cdn in ReturnStatus.error_report.cdn)
                    {
                        if (cdn != null)
                        {
                            // Unlike the B2B loops, the note list nt is iterated without its own
                            // null check.
                            foreach (var cdnInv in cdn.nt)
                            {
                                // Credit/debit rows must match on all four keys: counterparty,
                                // note number, note date and note type. A row that differs on any
                                // one of them stays unmarked.
                                var lstcdnInvs = DataSource.CreditDebit.Where(x => x.CTIN == cdn.ctin && x.NoteNum == cdnInv.nt_num && x.NoteDate == cdnInv.nt_dt && x.NoteType == cdnInv.ntty).ToList();
                                if (lstcdnInvs != null)
                                {
                                    foreach (var item in lstcdnInvs)
                                    {
                                        item.ErrorCode = cdn.error_cd;
                                        item.ErrorMessage = cdn.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                        {
                                            item.ActionFlag = "";
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // CTIN, NoteNum, NoteDate, NoteType
                    this.TabCDN.Background = Brushes.Red;
                    // Instead of choosing one group to expand, CDN sets AutoExpandGroups so that
                    // every ctlUploadFlag group opens, and the drop area is shown expanded.
                    sfcdninv.ShowGroupDropArea = true;
                    sfcdninv.IsGroupDropAreaExpanded = true;
                    sfcdninv.AutoExpandGroups = true;
                    sfcdninv.GroupColumnDescriptions.Clear();
                    sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });


                }
                else
                {
                    sfcdninv.GroupColumnDescriptions.Clear();
                    this.TabCDN.Background = Brushes.Transparent;
                }
                #endregion

                #region Cdna
                if (ReturnStatus?.error_report?.cdna?.Count > 0)
                {
                    foreach (var cdna in ReturnStatus.error_report.cdna)
                    {
                        if (cdna != null)
                        {
                            foreach (var cdnInv in cdna.nt)
                            {
                                // Same four-key match as CDN, applied to the CreditDebitAmedment
                                // collection.
                                var lstcdnInvs = DataSource.CreditDebitAmedment.Where(x => x.CTIN == cdna.ctin && x.NoteNum == cdnInv.nt_num && x.NoteDate == cdnInv.nt_dt && x.NoteType == cdnInv.ntty).ToList();
                                if (lstcdnInvs != null)
                                {
                                    foreach (var item in lstcdnInvs)
                                    {
                                        item.ErrorCode = cdna.error_cd;
                                        item.ErrorMessage = cdna.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                        {
                                            item.ActionFlag = "";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // CTIN, NoteNum, NoteDate, NoteType
                    this.TabCDNA.Background = Brushes.Red;
                    // CDNA uses the same auto-expanded grouping as CDN.
                    sfcdnainv.ShowGroupDropArea = true;
                    sfcdnainv.IsGroupDropAreaExpanded = true;
                    sfcdnainv.AutoExpandGroups = true;
                    sfcdnainv.GroupColumnDescriptions.Clear();
                    sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    sfcdnainv.GroupColumnDescriptions.Clear();
                    this.TabCDNA.Background = Brushes.Transparent;
                }
                #endregion

                #region ISD
                // ISD rows are marked like the others, but ActionFlag is never cleared here,
                // whatever ViewMode holds.
                if (ReturnStatus?.error_report?.isd?.Count > 0)
                {
                    foreach (var isd in ReturnStatus.error_report.isd)
                    {
                        if (isd != null)
                        {
                            // A report may carry only one of the two lists; the other is null.
                            foreach (var isd_invoice in isd.elglst ?? Enumerable.Empty<Gstr6Json.Isd.Elglst>())
                            {
                                // ISD rows are matched by list type, counterparty GSTIN and
                                // document number of the reported entry.
                                var lstInvs = DataSource.Isd.Where(x => x.DocumentListType == "Eligible" && (x.GSTIN ?? "") == (isd_invoice.cpty ?? "") && isd_invoice.doclst.Any(d => d.docnum == (x.DocumentNum ?? ""))).ToList();
                                // A row matches when any document in the entry's doclst has the
                                // row's document number. A single reported entry can therefore
                                // mark several rows.
                                if (lstInvs != null)
                                {
                                    foreach (var item in lstInvs)
                                    {
                                        item.ErrorCode = isd.error_cd;
                                        item.ErrorMessage = isd.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                            foreach (var isd_invoice in isd.inelglst ?? Enumerable.Empty<Gstr6Json.Isd.Inelglst>())
                            {
                                // Null GSTIN, cpty and DocumentNum are treated as empty strings. A
                                // row with a null GSTIN therefore matches an entry with a null
                                // cpty.
                                var lstInvs = DataSource.Isd.Where(x => x.DocumentListType == "Ineligible" && (x.GSTIN ?? "") == (isd_invoice.cpty ?? "") && isd_invoice.doclst.Any(d => d.docnum == (x.DocumentNum ?? ""))).ToList();
                                if (lstInvs != null)
                                {
                                    foreach (var item in lstInvs)
                                    {
                                        item.ErrorCode = isd.error_cd;
                                        item.ErrorMessage = isd.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }

                    this.TabISD.Background = Brushes.Red;
                    // The ISD grid auto-expands its groups. Its drop-area expansion is not set
                    // here, so it keeps its current value.
                    sfISD.ShowGroupDropArea = true;
                    sfISD.AutoExpandGroups = true;
                    sfISD.GroupColumnDescriptions.Clear();
                    sfISD.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    sfISD.GroupColumnDescriptions.Clear();
                    this.TabISD.Background = Brushes.Transparent;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logged without ProgressPanel, unlike the event handlers below, which pass it to
                // DBError.
                Logger.Error(ex);
            }

        }

        #endregion

        #region Event

        /// <summary>
        /// Checklistbox selected item event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // The direct cast on the next line throws if sender is not a CheckListBoxItem. The
                // catch below then logs the exception.
                CheckListBoxItem checklistItem = sender as CheckListBoxItem;
                CheckListBox checklist = ((CheckListBoxItem)sender).Parent as CheckListBox;
                // Selecting an item selects every other item except the one whose content is
                // "Select All".
                if (checklistItem.IsSelected)
                {
                    foreach (CheckListBoxItem item in checklist.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            // Items whose content ends in "A" are forced off when LicenseVersion
                            // is false. For example, "B2BA" and "CDNA" stay unselected while "B2B"
                            // is selected.
                            if (item.Content.ToString().EndsWith("A") && !LicenseVersion)
                            {
                                item.IsSelected = false;
                            }
                            else
                            {
                                item.IsSelected = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

        }

        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem checklistItem = sender as CheckListBoxItem;
                CheckListBox checklist = ((CheckListBoxItem)sender).Parent as CheckListBox;
                // Unselecting mirrors the select handler: every item except "Select All" is
                // cleared, with no license check.
                if (!checklistItem.IsSelected)
                {
                    foreach (CheckListBoxItem item in checklist.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                        {
                            item.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Double tap event for filter data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void sfError_CellDoubleTapped(object sender, GridCellDoubleTappedEventArgs e)
        {
            // If the record is not an ErrorModel, err is null and reading SectionName throws
            // inside the try. That exception is logged.
            ErrorModel err = e.Record as  ErrorModel;
            try
            {
                // Only B2B, B2BA, CDN and CDNA are handled. Any other SectionName, such as ISD,
                // does nothing.
                switch (err.SectionName)
                {
                    case "B2B":
                        {
                            // Grouping is removed so the filtered rows show as a flat list.
                            // ClearFilters then drops earlier predicates so double-taps do not
                            // combine filters.
                            sfb2binv.GroupColumnDescriptions.Clear();

                            sfb2binv.ClearFilters();
                            // An exact-match filter on CTIN uses the error's GSTIN. A null GSTIN
                            // becomes "", which matches only rows with an empty CTIN.
                            sfb2binv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.GSTIN?.ToString() ?? ""
                            });

                            sfb2binv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });

                            // RefreshFilter applies both predicates. The await then returns
                            // control to the dispatcher for 100 ms before selectedTabIndex
                            // changes.
                            sfb2binv.View.RefreshFilter();
                            await Task.Delay(100);

                            // Each section sets its own value: B2B 3, B2BA 4, CDN 5 and CDNA 6.
                            selectedTabIndex = 3;
                            break;
                        }
                    case "B2BA":
                        {
                            sfb2bainv.GroupColumnDescriptions.Clear();
                            sfb2bainv.ClearFilters();
                            sfb2bainv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.GSTIN?.ToString() ?? ""
                            });

                            sfb2bainv.Columns["InvoiceNum"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                            sfb2bainv.View.RefreshFilter();
                            await Task.Delay(100);

                            selectedTabIndex = 4;
                            break;
                        }
                    case "CDN":
                        {
                            sfcdninv.GroupColumnDescriptions.Clear();
                            sfcdninv.ClearFilters();
                            sfcdninv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.GSTIN?.ToString() ?? ""
                            });

                            // CDN filters on CTIN and NoteNum only. Notes with the same number but
                            // a different date or type under that CTIN all stay visible.
                            sfcdninv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                            sfcdninv.View.RefreshFilter();
                            await Task.Delay(100);

                            selectedTabIndex = 5;
                            break;
                        }
                    case "CDNA":
                        {
                            sfcdnainv.GroupColumnDescriptions.Clear();
                            sfcdnainv.ClearFilters();
                            sfcdnainv.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.GSTIN?.ToString() ?? ""
                            });

                            // Same two-column filter as CDN, applied to the amendment grid.
                            sfcdnainv.Columns["NoteNum"].FilterPredicates.Add(new FilterPredicate
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                            sfcdnainv.View.RefreshFilter();
                            await Task.Delay(100);

                            selectedTabIndex = 6;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex,ProgressPanel);
            }
        }

        /// <summary>
        /// The three steps are awaited one after another. Validation therefore runs only after both
        /// saves have completed, and exceptions from them are not caught here.
        /// </summary>
        private async void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            // A null list is left alone. A non-empty list is cleared so that entries from an
            // earlier run are gone before the new save and validation.
            if( SchemaErrorList != null && SchemaErrorList.Count > 0)
              SchemaErrorList.Clear();
            await SaveGSTR6Data();
            await SaveReturnStatusData();
            await ValidateData(false);
        }

        #endregion
        #endregion
    }
}
