/*
 * Copies the errors from an upload return-status response onto the matching rows of DataSource,
 * then restyles the tab and grid for each table. One method walks eleven sections in fixed order:
 * B2B, B2BUR, IMPG, IMPS, CDN, NIL, TXI, TXPD, HSNSUM, CDNUR and ITC REVERSAL. Each section
 * touches only its own collection, grid and tab. Matched rows get the error code, the message and
 * ctlUploadFlag "E", and most grids are then grouped on that flag with one group expanded. A
 * single try wraps every section, so the first exception is logged and all later sections are
 * skipped.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.Gstr2;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.Gstr1Json;
using static EvviTo.JsonModels.Gstr2Json;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        #region UPLOAD PROCESS
        /// <summary>
        /// Runs every section in order on the same ReturnStatus. A section with errors marks rows,
        /// turns its tab red and regroups its grid. A section without errors clears its grid
        /// grouping and turns its tab black. Rows flagged "E" by an earlier call are never reset
        /// here; only the grouping and tab colour go back.
        /// </summary>
        private void MarkErrorInDataSource(Gstr2ReturnStatusJson ReturnStatus)
        {
            // One try covers all sections, so a throw in an early one, such as a null InvoiceNum
            // in B2B, leaves every later tab and grid as it was before the call.
            try
            {
                // A null response returns before any tab or grid is touched, so nothing from a
                // previous call is cleared either.
                if (ReturnStatus == null)
                {
                    return;
                }

                #region B2B
                // The `?.` chain treats a missing error_report or b2b list the same as an empty
                // one, and both go to the else branch that resets the grid.
                if (ReturnStatus is not null && ReturnStatus.error_report?.b2b?.Count > 0)
                {

                    // The error code and message are read from the outer supplier entry, so every
                    // invoice listed under one ctin gets the same code and message.
                    foreach (var b2b in ReturnStatus.error_report.b2b)
                    {
                        foreach (var b2bInv in b2b.inv)
                        {
                            // The invoice number is compared with plain Equals, which is ordinal
                            // and case-sensitive, while CTIN ignores case. So "inv1" does not
                            // match a stored "INV1", but "27abc" matches "27ABC". ToList takes the
                            // matches first, before the loop writes to them.
                            foreach (var item in DataSource.B2BInvs.Where(deo => deo.InvoiceNum.Equals(b2bInv.inum) && deo.CTIN.Equals(b2b.ctin, StringComparison.OrdinalIgnoreCase)).ToList())
                            {
                                item.ErrorCode = b2b.error_cd;
                                item.ErrorMessage = b2b.error_msg;
                                // "E" is the value that the grouping below places into its own
                                // group, and that the group-choice tests count.
                                item.ctlUploadFlag = "E";
                            }
                        }
                    }
                    // The tab turns red whenever the report has B2B entries, even if none of them
                    // matched a row.
                    tabB2B.Foreground = System.Windows.Media.Brushes.Red;
                    // Showing and expanding the drop area shows the user that the grid is grouped.
                    sfb2binv.ShowGroupDropArea = true;
                    sfb2binv.IsGroupDropAreaExpanded = true;
                    // Clear before adding, as in the other sections, so calling the method again
                    // does not stack a second description for the same column on this grid.
                    sfb2binv.GroupColumnDescriptions.Clear();
                    // Grouping on ctlUploadFlag gives one group per distinct flag value among the
                    // rows, for example "", "E" and "P".
                    sfb2binv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    // The flag mix picks which group to expand. With "E", "" and "P" all present,
                    // it takes the third group from the end. With "" and "P" present, it takes the
                    // second from the end. Otherwise it takes the last group. Each test scans the
                    // whole collection again.
                    if (DataSource.B2BInvs.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.B2BInvs.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.B2BInvs.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        // If the view holds exactly three groups, Count - 3 is 0, so the first
                        // group in the view's order is expanded. A fourth distinct flag value
                        // would make it index 1.
                        toBeExpanded = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.B2BInvs.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.B2BInvs.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        // This test does not check "E", so it is also taken when no row has "E".
                        // With just "" and "P" groups, Count - 2 is 0.
                        toBeExpanded = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        // Reached when only one of "" and "P" occurs, for instance rows that are
                        // all "E" or all "P". The last group in the view is expanded.
                        toBeExpanded = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sfb2binv.ExpandGroup(toBeExpanded);

                }
                else
                {
                    // Clearing the grouping undoes what an earlier call with B2B errors set up.
                    // ShowGroupDropArea is left as it was.
                    sfb2binv.GroupColumnDescriptions.Clear();
                    tabB2B.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion B2B
                #region B2BUR
                // Same pattern as B2B, but each invoice is matched only by number, with no
                // supplier key.
                if (ReturnStatus is not null && ReturnStatus.error_report?.b2bur?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.b2bur)
                    {
                        foreach (var it in item.inv)
                        {
                            // Here the invoice number ignores case under the current culture,
                            // unlike B2B's case-sensitive match. So "inv1" matches a stored
                            // "INV1".
                            foreach (var i in DataSource.B2burs.Where(xst => xst.InvoiceNum.Equals(it.inum, StringComparison.CurrentCultureIgnoreCase)).ToList())
                            {
                                i.ErrorCode = item.error_cd;
                                i.ErrorMessage = item.error_msg;
                                i.ctlUploadFlag = "E";
                            }
                        }
                    }
                    // Red marks the tab even when no row matched, because the test above only
                    // counts report entries.
                    tabB2BUR.Foreground = System.Windows.Media.Brushes.Red;
                    sfb2burinv.ShowGroupDropArea = true;
                    sfb2burinv.IsGroupDropAreaExpanded = true;
                    sfb2burinv.GroupColumnDescriptions.Clear();
                    sfb2burinv.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    if (DataSource.B2burs.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.B2burs.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.B2burs.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        // The same three-way group choice as B2B is applied to the B2burs rows and
                        // sfb2burinv.
                        toBeExpanded = sfb2burinv.View.Groups[sfb2burinv.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.B2burs.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.B2burs.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfb2burinv.View.Groups[sfb2burinv.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sfb2burinv.View.Groups[sfb2burinv.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    // Only the one chosen group is expanded; the others keep the view's default
                    // state.
                    sfb2burinv.ExpandGroup(toBeExpanded);

                }
                else
                {
                    // A response with no B2BUR errors removes grouping left by an earlier call.
                    sfb2burinv.GroupColumnDescriptions.Clear();
                    tabB2BUR.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion B2BUR
                #region IMPG
                // IMPG entries have no inner invoice list, so each entry is matched directly by
                // its bill-of-entry number.
                if (ReturnStatus is not null && ReturnStatus.error_report?.impg?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.impg)
                    {
                        // EntryBillNum is compared with boe_num, ignoring case. Every row with
                        // that number takes this entry's code and message.
                        foreach (var i in DataSource.importGoods.Where(yhn => yhn.EntryBillNum.Equals(item.boe_num, StringComparison.CurrentCultureIgnoreCase)).ToList())
                        {
                            i.ErrorCode = item.error_cd;
                            i.ErrorMessage = item.error_msg;
                            i.ctlUploadFlag = "E";
                        }
                    }
                    // From here the block repeats the B2B styling and group choice for sfimpg.
                    tabIMPG.Foreground = System.Windows.Media.Brushes.Red;
                    sfimpg.ShowGroupDropArea = true;
                    sfimpg.IsGroupDropAreaExpanded = true;
                    sfimpg.GroupColumnDescriptions.Clear();
                    sfimpg.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    if (DataSource.importGoods.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.importGoods.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.importGoods.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        // Same group arithmetic: with three flag groups the index is 0.
                        toBeExpanded = sfimpg.View.Groups[sfimpg.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.importGoods.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.importGoods.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfimpg.View.Groups[sfimpg.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sfimpg.View.Groups[sfimpg.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sfimpg.ExpandGroup(toBeExpanded);

                }
                else
                {
                    // The reset clears only grouping and colour. Row flags set before stay.
                    sfimpg.GroupColumnDescriptions.Clear();
                    tabIMPG.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion IMPG

                #region IMPS
                // IMPS errors are flat like IMPG and are matched by invoice number alone.
                if (ReturnStatus is not null && ReturnStatus.error_report?.imps?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.imps)
                    {
                        // The invoice number is compared ignoring case under the current culture.
                        // A row whose InvoiceNum is null throws and ends all remaining sections.
                        foreach (var i in DataSource.ImportServices.Where(yuj => yuj.InvoiceNum.Equals(item.inum, StringComparison.CurrentCultureIgnoreCase)).ToList())
                        {
                            i.ErrorCode = item.error_cd;
                            i.ErrorMessage = item.error_msg;
                            i.ctlUploadFlag = "E";
                        }
                    }
                    // The styling and group choice below mirror the other sections for the
                    // ImportServices rows.
                    tabIMPS.Foreground = System.Windows.Media.Brushes.Red;
                    sfimps.ShowGroupDropArea = true;
                    sfimps.IsGroupDropAreaExpanded = true;
                    sfimps.GroupColumnDescriptions.Clear();
                    sfimps.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    if (DataSource.ImportServices.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.ImportServices.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.ImportServices.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfimps.View.Groups[sfimps.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.ImportServices.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.ImportServices.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfimps.View.Groups[sfimps.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sfimps.View.Groups[sfimps.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    // The group picked by the flag mix above is expanded.
                    sfimps.ExpandGroup(toBeExpanded);
                }
                else
                {
                    sfimps.GroupColumnDescriptions.Clear();
                    tabIMPS.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion IMPS
                #region CDN
                // CDN entries group notes by supplier. The code and message come from the supplier
                // entry and apply to all its notes.
                if (ReturnStatus is not null && ReturnStatus.error_report?.cdn?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.cdn)
                    {
                        foreach (var nt in item.nt)
                        {
                            // Three keys must agree: note number and supplier GSTIN ignoring case,
                            // and NoteType equal to the note type upper-cased, so a
                            // lower-case ntty like "c" matches a stored "C". A null ntty throws
                            // here.
                            foreach (var i in DataSource.CreditDebits.Where(rup => rup.NoteNum.Equals(nt.inum, StringComparison.CurrentCultureIgnoreCase) && rup.CTIN.Equals(item.ctin, StringComparison.CurrentCultureIgnoreCase) && rup.NoteType == nt.ntty.ToUpper()).ToList())
                            {
                                // As in B2B, these values come from the outer supplier entry, not
                                // from the note.
                                i.ErrorCode = item.error_cd;
                                i.ErrorMessage = item.error_msg;
                                i.ctlUploadFlag = "E";
                            }
                        }
                    }
                    // The tab turns red even if none of the listed notes matched a row.
                    tabCDN.Foreground = System.Windows.Media.Brushes.Red;
                    sfcdn.ShowGroupDropArea = true;
                    sfcdn.IsGroupDropAreaExpanded = true;
                    // As in B2B, the grouping is cleared before this Add, so repeated calls do not
                    // stack descriptions for ctlUploadFlag on this grid.
                    sfcdn.GroupColumnDescriptions.Clear();
                    sfcdn.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    // Same three-way group choice, counted over CreditDebits.
                    if (DataSource.CreditDebits.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.CreditDebits.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.CreditDebits.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfcdn.View.Groups[sfcdn.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.CreditDebits.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.CreditDebits.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfcdn.View.Groups[sfcdn.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sfcdn.View.Groups[sfcdn.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sfcdn.ExpandGroup(toBeExpanded);


                }
                else
                {
                    // With no CDN errors, the grid returns to ungrouped and the tab to black.
                    sfcdn.GroupColumnDescriptions.Clear();
                    tabCDN.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion CDN

                #region NIL
                // nil_supplies is a single object rather than a list, so this tests for null
                // instead of a count.
                if (ReturnStatus?.error_report?.nil_supplies is not null)
                {
                    Gstr2Json.NilSupply nilSupply = ReturnStatus.error_report.nil_supplies;
                    // Only when inter or intra is present is a row marked, and then only the first
                    // nilData row. Any further rows are left untouched.
                    if(nilSupply.inter is not null || nilSupply.intra is not null)
                    {
                        // FirstOrDefault returns null on an empty nilData, and the next line then
                        // throws into the outer catch.
                        NilData nilData = DataSource.nilData.FirstOrDefault();
                        nilData.ErrorCode = nilSupply.error_cd;
                        nilData.ErrorMessage = nilSupply.error_msg;
                        nilData.ctlUploadFlag = "E";
                    }
                    // The tab and grouping change whenever nil_supplies exists, even if neither
                    // inter nor intra is set and no row was marked.
                    tabNil.Foreground = System.Windows.Media.Brushes.Red;
                    sfnil.ShowGroupDropArea = true;
                    sfnil.IsGroupDropAreaExpanded = true;
                    // NIL chooses no single group; AutoExpandGroups expands groups instead of a
                    // call to ExpandGroup.
                    sfnil.AutoExpandGroups = true;
                    sfnil.GroupColumnDescriptions.Clear();
                    sfnil.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    // With no nil_supplies object, the NIL grid grouping is cleared.
                    sfnil.GroupColumnDescriptions.Clear();
                    tabNil.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion NIL
                #region TXI
                // TXI entries are matched by place of supply alone, with no invoice key.
                if (ReturnStatus is not null && ReturnStatus.error_report?.txi?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.txi)
                    {
                        // Only the first two characters of POS are compared with pos, so
                        // every row sharing that two-character prefix gets the error. A
                        // POS shorter than two characters throws into the outer catch.
                        foreach (var i in DataSource.AdvTaxPaidForReverseCharge.Where(gdfg => gdfg.POS.Substring(0, 2) == item.pos).ToList())
                        {
                            i.ErrorCode = item.error_cd;
                            i.ErrorMessage = item.error_msg;
                            i.ctlUploadFlag = "E";
                        }
                    }
                    // TXI sets AutoExpandGroups and also calls ExpandGroup below, so the chosen
                    // group is expanded explicitly on top.
                    tabAdvTaxPaid.Foreground = System.Windows.Media.Brushes.Red;
                    sftxi.ShowGroupDropArea = true;
                    sftxi.IsGroupDropAreaExpanded = true;
                    sftxi.AutoExpandGroups = true;
                    sftxi.GroupColumnDescriptions.Clear();
                    sftxi.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    // Same three-way group choice, counted over AdvTaxPaidForReverseCharge.
                    if (DataSource.AdvTaxPaidForReverseCharge.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.AdvTaxPaidForReverseCharge.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.AdvTaxPaidForReverseCharge.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sftxi.View.Groups[sftxi.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.AdvTaxPaidForReverseCharge.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.AdvTaxPaidForReverseCharge.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sftxi.View.Groups[sftxi.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sftxi.View.Groups[sftxi.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sftxi.ExpandGroup(toBeExpanded);
                }
                else
                {
                    // The reset clears sftxi grouping. AutoExpandGroups set by an earlier call
                    // stays on.
                    sftxi.GroupColumnDescriptions.Clear();
                    tabAdvTaxPaid.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion TXI
                #region TXPD
                // TXPD writes to AdvanceAdjustedForReverseCharge, shown in sftaxpaid under
                // tabAdvAdjust, not to the TXI table.
                if (ReturnStatus is not null && ReturnStatus.error_report?.txpd?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.txpd)
                    {
                        // Same two-character prefix match on POS as the advance-tax
                        // section; all rows with that prefix are marked.
                        foreach (var i in DataSource.AdvanceAdjustedForReverseCharge.Where(aa => aa.POS.Substring(0, 2) == item.pos).ToList())
                        {
                            i.ErrorCode = item.error_cd;
                            i.ErrorMessage = item.error_msg;
                            i.ctlUploadFlag = "E";
                        }
                    }
                    // The tab, grid and group choice follow the TXI pattern for the
                    // adjusted-advance rows.
                    tabAdvAdjust.Foreground = System.Windows.Media.Brushes.Red;
                    sftaxpaid.ShowGroupDropArea = true;
                    sftaxpaid.IsGroupDropAreaExpanded = true;
                    sftaxpaid.AutoExpandGroups = true;
                    sftaxpaid.GroupColumnDescriptions.Clear();
                    sftaxpaid.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    // The three flags are counted over AdvanceAdjustedForReverseCharge, and the
                    // group index is taken from sftaxpaid's view.
                    if (DataSource.AdvanceAdjustedForReverseCharge.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.AdvanceAdjustedForReverseCharge.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.AdvanceAdjustedForReverseCharge.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sftaxpaid.View.Groups[sftaxpaid.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.AdvanceAdjustedForReverseCharge.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.AdvanceAdjustedForReverseCharge.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sftaxpaid.View.Groups[sftaxpaid.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sftaxpaid.View.Groups[sftaxpaid.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sftaxpaid.ExpandGroup(toBeExpanded);
                }
                else
                {
                    // With no TXPD errors, sftaxpaid grouping is removed and tabAdvAdjust turns
                    // black.
                    sftaxpaid.GroupColumnDescriptions.Clear();
                    tabAdvAdjust.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion TXPD
                #region HSNSUM
                // HSNSUM entries hold a det list, and each element names one HSN/SAC code to
                // match.
                if (ReturnStatus is not null && ReturnStatus.error_report?.hsnsum?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.hsnsum)
                    {
                        foreach (var hsnitem in item.det)
                        {
                            // HsnSac uses plain Equals, which is ordinal and case-sensitive. All
                            // rows with that code take the outer entry's code and message.
                            foreach (var i in DataSource.HsnSummary.Where(joiy => joiy.HsnSac.Equals(hsnitem.hsn_sc)).ToList())
                            {
                                i.ErrorCode = item.error_cd;
                                i.ErrorMessage = item.error_msg;
                                i.ctlUploadFlag = "E";
                            }
                        }
                    }
                    // The styling and three-way group choice repeat for sfhsn.
                    tabHSN.Foreground = System.Windows.Media.Brushes.Red;
                    sfhsn.ShowGroupDropArea = true;
                    sfhsn.IsGroupDropAreaExpanded = true;
                    sfhsn.GroupColumnDescriptions.Clear();
                    sfhsn.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    // Same three-way group choice, counted over HsnSummary.
                    if (DataSource.HsnSummary.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.HsnSummary.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.HsnSummary.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfhsn.View.Groups[sfhsn.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.HsnSummary.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.HsnSummary.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfhsn.View.Groups[sfhsn.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sfhsn.View.Groups[sfhsn.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sfhsn.ExpandGroup(toBeExpanded);
                }
                else
                {
                    // The reset removes grouping from an earlier call with HSN errors.
                    sfhsn.GroupColumnDescriptions.Clear();
                    tabHSN.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion HSNSUM
                #region CDNUR
                // CDNUR entries carry the note number on the entry itself, plus an itms list.
                if (ReturnStatus is not null && ReturnStatus.error_report?.cdnur?.Count > 0)
                {
                    foreach (var item in ReturnStatus.error_report.cdnur)
                    {
                        // The filter reads only item.inum, so each pass over itms gives the same
                        // value to the same rows. The result is as if done once, but an empty itms
                        // list marks nothing.
                        foreach (var itm8 in item.itms)
                        {
                            // The note number is compared ignoring case under the current culture.
                            // The supplier is not part of the match.
                            foreach (var i in DataSource.CreditDebitsUnregister.Where(rt => rt.NoteNum.Equals(item.inum, StringComparison.CurrentCultureIgnoreCase)).ToList())
                            {
                                i.ErrorCode = item.error_cd;
                                i.ErrorMessage = item.error_msg;
                                i.ctlUploadFlag = "E";
                            }
                        }
                    }

                    // The styling and group choice mirror the other sections for sfcdnur.
                    tabCDNUR.Foreground = System.Windows.Media.Brushes.Red;
                    sfcdnur.ShowGroupDropArea = true;
                    sfcdnur.IsGroupDropAreaExpanded = true;
                    sfcdnur.GroupColumnDescriptions.Clear();
                    sfcdnur.GroupColumnDescriptions.Add(new Syncfusion.UI.Xaml.Grid.GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Syncfusion.Data.Group toBeExpanded = null;
                    // Same three-way group choice, counted over CreditDebitsUnregister.
                    if (DataSource.CreditDebitsUnregister.Where(ij => ij.ctlUploadFlag == "E").Count() > 0
                        && DataSource.CreditDebitsUnregister.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.CreditDebitsUnregister.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfcdnur.View.Groups[sfcdnur.View.Groups.Count - 3] as Syncfusion.Data.Group;
                    }
                    else if (DataSource.CreditDebitsUnregister.Where(ij => ij.ctlUploadFlag == "").Count() > 0
                        && DataSource.CreditDebitsUnregister.Where(ij => ij.ctlUploadFlag == "P").Count() > 0)
                    {
                        toBeExpanded = sfcdnur.View.Groups[sfcdnur.View.Groups.Count - 2] as Syncfusion.Data.Group;
                    }
                    else
                    {
                        toBeExpanded = sfcdnur.View.Groups[sfcdnur.View.Groups.Count - 1] as Syncfusion.Data.Group;
                    }
                    sfcdnur.ExpandGroup(toBeExpanded);
                }
                else
                {
                    // A response without CDNUR errors resets only this grid and tab.
                    sfcdnur.GroupColumnDescriptions.Clear();
                    tabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion CDNUR

                #region ITC REVERSAL
                // The test is for null, not for a count, so an empty itc_rvsl list still turns the
                // tab red with no row marked.
                if (ReturnStatus?.error_report?.itc_rvsl is not null)
                {
                    foreach (var item in ReturnStatus.error_report.itc_rvsl)
                    {
                        // Every entry writes to the same first ItcReversal row. With two entries,
                        // the second's code and message are the ones that stay. An empty
                        // ItcReversal gives null here and throws into the catch.
                        ITCReversal itcRev = DataSource.ItcReversal.FirstOrDefault();
                        itcRev.ErrorCode = item.error_cd;
                        itcRev.ErrorMessage = item.error_msg;
                        itcRev.ctlUploadFlag = "E";
                    }
                    // ITC reversal changes only the tab colour; its grid is neither grouped nor
                    // expanded.
                    tabITCRevrsl.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    // With no itc_rvsl list, only the colour is reset, because no grouping was
                    // ever applied.
                    tabITCRevrsl.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion ITC REVERSAL
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller gets no sign that later
                // sections were skipped.
                Logger.Error(ex);
            }
        }
        #endregion UPLOAD PROCESS
    }
}
