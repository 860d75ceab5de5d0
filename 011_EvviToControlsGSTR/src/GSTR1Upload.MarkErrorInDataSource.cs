/*
 * Takes the error report returned for an uploaded return and writes each entry's error code and
 * message onto the matching rows of the in-memory section lists that the grids show, flagging
 * those rows "E". It then recolours the section tabs and regroups each grid by that flag so failed
 * rows stand out. Sections run in a fixed order: B2B, B2BA, B2CL, B2CLA, B2CS, B2CSA, exports,
 * nil, notes, advances, tax paid, documents, HSN, and the e-commerce schedules when they are
 * shown. Every section keys its rows differently but repeats the same mark, colour and group
 * steps. Each amendment section runs after its base section because both share one combined parent
 * tab, and the final colour of that tab depends on both.
 */
#region NameSpaces

#region System Based NameSpace
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using EvviTo.Core;
using Newtonsoft.Json;
using System.Windows.Media.Effects;
using Syncfusion.Data;
using Application = System.Windows.Forms.Application;
using Syncfusion.UI.Xaml.Grid;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using EvviTo.JsonModels;
using System.Data.Entity.SqlServer;
using static EvviTo.Controls.GSTR.GSTR1Upload;
#endregion

#region 3rd Party NameSpace

#endregion

#region Core NameSpace

using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.JsonModels.Gstr1Json;

#endregion


#endregion


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {

        /// <summary>
        /// Applies a portal error report to the in-memory return. Each row that matches an error
        /// entry gets the entry's code and message and an upload flag of "E". Each section tab and
        /// grid is then turned red and grouped by that flag, or reset to black and ungrouped when
        /// its section has no errors. Any exception is logged and swallowed, so rows and tabs
        /// handled before the failure keep their new state.
        /// </summary>
        private void MarkErrorInDataSource(EvviTo.JsonModels.Gstr1ReturnStatusJson ReturnStatus)
        {
            // All sections share this single try. A throw in an early section, such as B2B, skips
            // every later one, including HSN and e-commerce, so those keep the tab colour
            // SetDefaultTabColor gave them and get no new grouping.
            try
            {
                // With no report there is nothing to mark, and the tab colours and grid grouping
                // are left as they are.
                if (ReturnStatus == null) return;

                // Tabs are reset before any section runs, so a colour left over from an earlier
                // report cannot survive when this report has no entries for that section.
                SetDefaultTabColor();
                // Declared here so the HSN region below can fill it from either of two report
                // lists.
                List<Hsn> hsn = null;
                // The early return above ensures this is always entered. The block only wraps the
                // section regions that follow.
                if (ReturnStatus != null)
                {
                    #region Error Details B2B
                    // The ?. chain with "> 0" is false when error_report or b2b is null, so a
                    // missing section is treated like an empty one and goes to the reset branch.
                    if (ReturnStatus.error_report?.b2b?.Count > 0)
                    {

                        // Each report entry is one recipient GSTIN with its own invoice list. The
                        // loop walks recipients first, then their invoices, and runs one lookup
                        // per invoice.
                        foreach (JsonModels.Gstr1Json.B2b b2b in ReturnStatus.error_report.b2b)
                        {
                            // A recipient entry with no invoice list marks no row. It still counts
                            // toward the section's entry count, so the tabs below still turn red.
                            if (b2b.inv != null)
                                foreach (JsonModels.Gstr1Json.B2b.Inv b2bInv in b2b.inv)
                                {
                                    // Rows are matched on recipient GSTIN plus invoice number.
                                    // Every matching row is marked, not just the first, so
                                    // duplicate invoice rows all show the error.
                                    var ictList = DataSource.B2BInvs.Where(x => x.CTIN == b2b.ctin && x.InvoiceNum == b2bInv.inum)?.ToList();
                                    // When no row has both the GSTIN and the invoice number, the
                                    // list is empty and the loop body does not run. Both values
                                    // are compared with plain ==, with no trimming, unlike the HSN
                                    // code further down.
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The error code and message come from the
                                            // recipient-level entry, so all of its listed invoices
                                            // share one message.
                                            ict.ErrorCode = b2b.error_cd;
                                            ict.ErrorMessage = b2b.error_msg;
                                            // The "E" flag places the row in the error group once
                                            // the grid is grouped by ctlUploadFlag below. It is
                                            // also the value the group-picking counts look for.
                                            ict.ctlUploadFlag = "E";
                                            // In a save view the pending action is cleared, so the
                                            // flagged row is not sent again as a new action until
                                            // the user edits it.
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // Both the combined B2B/B2BA tab and the B2B sub-tab are turned red, so
                        // the error is visible from the outer tab strip.
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        // The tabs turn red whenever the report has B2B entries, even when none of
                        // them matched a row in DataSource. The colour reflects the report, not
                        // the rows that were found.
                        TabB2B.Foreground = System.Windows.Media.Brushes.Red;
                        // The drop area shows the ctlUploadFlag grouping column above the grid, so
                        // the user can see the grouping and remove it. Expanding the area keeps it
                        // open instead of collapsed.
                        sfb2binv.ShowGroupDropArea = true;
                        sfb2binv.IsGroupDropAreaExpanded = true;
                        // Grouping by ctlUploadFlag gives one group per flag value. View.Groups is
                        // read right after this, so the grouping must be added before any group is
                        // indexed.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        // Starts null, and every branch of the nested test below assigns it before
                        // ExpandGroup is called.
                        Syncfusion.Data.Group Group = null;

                        // Picks the "E" group by counting back from the end of the group list. The
                        // groups are taken to be in ascending key order, with "E" before "U" and
                        // "V". Example: keys "", "E", "U", "V" give Count 4, and 4 - 3 = 1 is the
                        // "E" group. With only "E" and "U" present, the "E" group is Count - 2.
                        if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                        {
                            // Reached only when some rows are "U". Example: rows flagged "", "E"
                            // and "U" but none "V" give groups "", "E", "U". Count is 3, and 3 - 2
                            // = 1 picks the "E" group.
                            if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                            {
                                // With "U", "E" and "V" all present, the error group is third from
                                // the end. Example: groups "E", "U", "V" give Count 3, and 3 - 3 =
                                // 0 is "E".
                                if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    Group = sfb2binv.View.Groups[(sfb2binv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                else
                                    Group = sfb2binv.View.Groups[(sfb2binv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                            }
                            else
                                Group = sfb2binv.View.Groups[(sfb2binv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                        }
                        else
                            Group = sfb2binv.View.Groups[(sfb2binv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                        // Only the error group is expanded, so failed rows show first and the
                        // other groups stay collapsed.
                        sfb2binv.ExpandGroup(Group);
                    }
                    else
                    {
                        // With no B2B errors the grid is ungrouped and its tabs go back to black.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // Only the grouping and the two tab colours are reset here.
                        // ShowGroupDropArea and IsGroupDropAreaExpanded keep whatever an earlier
                        // report set on this grid.
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details B2BA
                    // B2BA follows the same steps as B2B, using the amendment list and its own
                    // grid and sub-tab.
                    if (ReturnStatus.error_report?.b2ba?.Count > 0)
                    {

                        // B2BA entries have the same recipient-then-invoice shape as B2B. Only the
                        // entry and invoice types differ.
                        foreach (B2ba b2ba in ReturnStatus.error_report.b2ba)
                        {
                            // As in B2B, an entry with no invoice list marks nothing but still
                            // makes the section count as having errors, so its tabs still turn
                            // red.
                            if (b2ba.inv != null)
                                foreach (B2ba.B2baInv b2bInv in b2ba.inv)
                                {
                                    // Amended invoices are matched on recipient GSTIN and invoice
                                    // number, the same key as B2B.
                                    var ictList = DataSource.B2BAInvs.Where(x => x.CTIN == b2ba.ctin && x.InvoiceNum == b2bInv.inum)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Amended rows take the code and message of the
                                            // recipient-level entry, so every invoice listed under
                                            // one recipient shows the same text.
                                            ict.ErrorCode = b2ba.error_cd;
                                            ict.ErrorMessage = b2ba.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            // Contains is a substring test, so any view mode whose
                                            // text includes "Save" clears the pending action. A
                                            // view mode without it keeps the row's ActionFlag.
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // The combined tab is set red here even if B2B left it black. It goes back
                        // to black only in the else branch below, when both sections are empty.
                        TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Red;
                        // The drop area is opened for the amendment grid exactly as for the B2B
                        // grid.
                        sfb2bainv.ShowGroupDropArea = true;
                        sfb2bainv.IsGroupDropAreaExpanded = true;
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        Syncfusion.Data.Group Group = null;

                        // Same counting-back pick as B2B, applied to the amendment rows and the
                        // amendment grid's groups. The counts are read after this report's rows
                        // were flagged.
                        if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                            {
                                if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    Group = sfb2bainv.View.Groups[(sfb2bainv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                else
                                    Group = sfb2bainv.View.Groups[(sfb2bainv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                            }
                            else
                                Group = sfb2bainv.View.Groups[(sfb2bainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                        }
                        else
                            Group = sfb2bainv.View.Groups[(sfb2bainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                        // AutoExpandGroups is not set for this grid, so whether the other flag
                        // groups open depends on the grid's own value of that property. Only the
                        // picked group is opened here.
                        sfb2bainv.ExpandGroup(Group);
                    }
                    else
                    {
                        // Clearing the grouping returns the amendment grid to a flat list of all
                        // its rows.
                        sfb2bainv.GroupColumnDescriptions.Clear();
                        TabB2BA.Foreground = System.Windows.Media.Brushes.Black;

                        // The combined tab is shared with B2B, which ran first and may have turned
                        // it red. It goes back to black only when B2B also had no errors, so this
                        // order of regions must be kept.
                        if ((ReturnStatus?.error_report?.b2b?.Count ?? 0) == 0)
                        {
                            TabB2BOrB2BA.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details B2CL
                    // B2CL and the sections below it rely on AutoExpandGroups instead of expanding
                    // one chosen group, so every flag group opens.
                    if (ReturnStatus.error_report?.b2cl?.Count > 0)
                    {
                        // B2CL entries are keyed by place of supply, with invoices listed under
                        // each.
                        foreach (B2cl b2cl in ReturnStatus.error_report.b2cl)
                        {
                            // An entry with no invoice list marks nothing, but the section still
                            // counts as having errors and its tabs still turn red.
                            if (b2cl.inv != null)
                                foreach (B2cl.Inv2 b2bInv in b2cl.inv)
                                {
                                    // B2CL rows have no recipient GSTIN, so they are matched on
                                    // place of supply plus invoice number.
                                    var ictList = DataSource.B2CLInvs.Where(x => x.POS == b2cl.pos && x.InvoiceNum == b2bInv.inum)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Every invoice under one place-of-supply entry gets
                                            // that entry's code and message.
                                            ict.ErrorCode = b2cl.error_cd;
                                            ict.ErrorMessage = b2cl.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // Unlike B2B, no single group is picked here. With AutoExpandGroups set
                        // just below, every flag group, clean ones included, shows expanded.
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2clinv.ShowGroupDropArea = true;
                        sfb2clinv.IsGroupDropAreaExpanded = true;
                        // Set before the grouping is added, so the groups built by the Add below
                        // are opened as they are created.
                        sfb2clinv.AutoExpandGroups = true;
                        // The grouping is cleared before it is added, so running this again does
                        // not stack a second grouping on the same column.
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        sfb2clinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // Only the grouping is removed. AutoExpandGroups and the drop-area
                        // settings stay as an earlier report left them.
                        sfb2clinv.GroupColumnDescriptions.Clear();
                        // B2CL resets the combined tab outright because it runs before B2CLA,
                        // which may still turn the tab red.
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CL.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details B2CLA
                    // B2CLA follows the B2CL steps, with auto-expanded groups and no picked group,
                    // against the amendment list, its grid and its sub-tab.
                    if (ReturnStatus.error_report?.b2cla?.Count > 0)
                    {
                        foreach (B2cla b2cla in ReturnStatus.error_report.b2cla)
                        {
                            // An amendment entry with no invoice list marks no row but still turns
                            // the tabs red.
                            if (b2cla.inv != null)
                                foreach (B2cla.B2claInv b2cl in b2cla.inv)
                                {
                                    // Amended B2CL rows use the same place-of-supply plus
                                    // invoice-number key as B2CL.
                                    var ictList = DataSource.B2CLAInvs.Where(x => x.POS == b2cla.pos && x.InvoiceNum == b2cl.inum)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The amendment entry's code and message go to every
                                            // row matched for any of its invoices.
                                            ict.ErrorCode = b2cla.error_cd;
                                            ict.ErrorMessage = b2cla.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // The combined tab goes red whether or not B2CL, handled just above, had
                        // errors.
                        TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2clainv.ShowGroupDropArea = true;
                        sfb2clainv.IsGroupDropAreaExpanded = true;
                        sfb2clainv.AutoExpandGroups = true;
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        sfb2clainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // The grouping is cleared so the amendment grid shows a flat list when
                        // this report has no B2CLA entries.
                        sfb2clainv.GroupColumnDescriptions.Clear();
                        TabB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined B2CL/B2CLA tab goes back to black only when B2CL, handled
                        // just above, had no errors either.
                        if ((ReturnStatus?.error_report?.b2cl?.Count ?? 0) == 0)
                        {
                            TabB2CLOrB2CLA.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details B2CS
                    // B2CS entries are summary lines, not invoices, so there is no inner invoice
                    // loop.
                    if (ReturnStatus.error_report?.b2cs?.Count > 0)
                    {
                        // Each B2CS entry is a flat summary keyed by its own place of supply,
                        // supply type and rate. If two entries share all three values, both write
                        // to the same rows and the later entry's code and message remain.
                        foreach (B2cs b2cs in ReturnStatus.error_report.b2cs)
                        {

                            // Rows are matched on place of supply, supply type and rate. Every row
                            // sharing that key is marked with the one entry's error.
                            var ictList = DataSource.B2CS.Where(x => x.POS == b2cs.pos && x.SupplyType == b2cs.sply_ty && x.Rate == b2cs.rt)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // Rate is compared with ==, so a row whose rate differs from
                                    // the report rate by any amount is not matched and keeps its
                                    // previous flag.
                                    ict.ErrorCode = b2cs.error_cd;
                                    ict.ErrorMessage = b2cs.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // Both the B2CS sub-tab and the combined B2CS/B2CSA tab turn red whenever
                        // the report has B2CS entries, matched or not.
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2csinv.ShowGroupDropArea = true;
                        sfb2csinv.IsGroupDropAreaExpanded = true;
                        // All flag groups open as they are built, since no group is picked here.
                        sfb2csinv.AutoExpandGroups = true;
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        sfb2csinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // B2CS resets the shared B2CS/B2CSA tab outright because B2CSA, which runs
                        // next, may still turn it red.
                        sfb2csinv.GroupColumnDescriptions.Clear();
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        TabB2CS.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details B2CSA
                    // Unlike B2CS, an amendment entry can list several rates, and each one is
                    // matched separately.
                    if (ReturnStatus.error_report?.b2csa?.Count > 0)
                    {
                        foreach (B2csa b2csa in ReturnStatus.error_report.b2csa)
                        {
                            // B2CSA entries carry their rates in itms. Each item's rate, together
                            // with the entry's place of supply and supply type, selects the rows
                            // to mark.
                            foreach (B2csa.B2csaItm b2csaitm in b2csa.itms)
                            {
                                // Example: an entry with items at rates 5 and 12 runs two lookups.
                                // Each uses the entry's place of supply and supply type, and the
                                // matched rows of both lookups get the same entry-level code and
                                // message.
                                var ictList = DataSource.B2CSA.Where(x => x.POS == b2csa.pos && x.SupplyType == b2csa.sply_ty && x.Rate == b2csaitm.rt)?.ToList();
                                if (ictList != null)
                                    foreach (var ict in ictList)
                                    {
                                        // The code and message come from the entry, not from the
                                        // item, so every item of one entry gives the same text.
                                        ict.ErrorCode = b2csa.error_cd;
                                        ict.ErrorMessage = b2csa.error_msg;
                                        ict.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            ict.ActionFlag = "";
                                    }
                            }
                        }
                        // The combined tab goes red even if B2CS was clean.
                        TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Red;
                        sfb2csainv.ShowGroupDropArea = true;
                        sfb2csainv.IsGroupDropAreaExpanded = true;
                        sfb2csainv.AutoExpandGroups = true;
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        sfb2csainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // Only the sub-tab is reset unconditionally. The combined tab depends on
                        // B2CS as well.
                        sfb2csainv.GroupColumnDescriptions.Clear();
                        TabB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined B2CS/B2CSA tab goes back to black only when B2CS also had
                        // no errors.
                        if ((ReturnStatus?.error_report?.b2cs?.Count ?? 0) == 0)
                        {
                            TabB2CSOrB2CSA.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details Exp
                    // Export entries are keyed by export type, with invoices listed under each.
                    if (ReturnStatus.error_report?.exp?.Count > 0)
                    {
                        foreach (Exp export in ReturnStatus.error_report.exp)
                        {
                            // An export entry with no invoice list marks nothing but still turns
                            // the export tabs red.
                            if (export.inv != null)
                                foreach (Exp.Inv3 ExpInv in export.inv)
                                {
                                    // Export rows are matched on export type plus invoice number.
                                    var ictList = DataSource.Export.Where(x => x.ExportType == export.exp_typ && x.InvoiceNo == ExpInv.inum)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // All invoices under one export-type entry get that
                                            // entry's code and message.
                                            ict.ErrorCode = export.error_cd;
                                            ict.ErrorMessage = export.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // Both the export sub-tab and the combined export tab turn red whenever
                        // the report has export entries.
                        TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Red;
                        TabExport.Foreground = System.Windows.Media.Brushes.Red;
                        sfexpinv.ShowGroupDropArea = true;
                        sfexpinv.IsGroupDropAreaExpanded = true;
                        sfexpinv.AutoExpandGroups = true;
                        sfexpinv.GroupColumnDescriptions.Clear();
                        sfexpinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // Export resets the combined tab outright. The amendment section that
                        // follows decides its final colour.
                        sfexpinv.GroupColumnDescriptions.Clear();
                        TabExport.Foreground = System.Windows.Media.Brushes.Black;
                        TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details Expa
                    // Amended exports follow the export steps against the amendment list, its grid
                    // and its sub-tab.
                    if (ReturnStatus.error_report?.expa?.Count > 0)
                    {
                        foreach (Expa exportamd in ReturnStatus.error_report.expa)
                        {
                            // An amendment entry with no invoice list marks no row but still turns
                            // the tabs red.
                            if (exportamd.inv != null)
                                foreach (Expa.ExpaInv ExpaInv in exportamd.inv)
                                {
                                    // Amended export rows use the same export-type plus
                                    // invoice-number key.
                                    var ictList = DataSource.ExportAmedment.Where(x => x.ExportType == exportamd.exp_typ && x.InvoiceNo == ExpaInv.inum)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Rows matched for any invoice of one amendment entry
                                            // share its code and message.
                                            ict.ErrorCode = exportamd.error_cd;
                                            ict.ErrorMessage = exportamd.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // The amendment sub-tab and the shared parent both turn red, whatever the
                        // export section did.
                        TabExport_A.Foreground = System.Windows.Media.Brushes.Red;
                        TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Red;
                        sfexpainv.ShowGroupDropArea = true;
                        sfexpainv.IsGroupDropAreaExpanded = true;
                        sfexpainv.AutoExpandGroups = true;
                        sfexpainv.GroupColumnDescriptions.Clear();
                        sfexpainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // The amendment grid is ungrouped and its sub-tab reset when the report
                        // has no amended exports.
                        sfexpainv.GroupColumnDescriptions.Clear();
                        TabExport_A.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined export tab goes back to black only when the export section
                        // also had no errors.
                        if ((ReturnStatus?.error_report?.exp?.Count ?? 0) == 0)
                        {
                            TabExportOrExport_A.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details NIL
                    // The nil section is a single object rather than a list, so the test is on its
                    // inv list.
                    if (ReturnStatus.error_report?.nil?.inv?.Count > 0)
                    {
                        // The nil object is read once. Its code and message apply to every row
                        // matched by any of its items.
                        Nil nil = ReturnStatus.error_report.nil;
                        // Each item names a supply type. Two items with the same supply type mark
                        // the same rows twice with the same values.
                        foreach (Nil.Inv4 nilinv in nil.inv)
                        {
                            // Nil rows are matched on supply type alone, so every row of that
                            // supply type takes the section-level error.
                            var ictList = DataSource.Nil.Where(x => x.SupplyType == nilinv.sply_ty)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // The code and message are read from the nil object, not from
                                    // the individual item.
                                    ict.ErrorCode = nil.error_cd;
                                    ict.ErrorMessage = nil.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }


                        // Nil has a single tab and no combined parent, so only this tab is
                        // coloured.
                        TabNIL.Foreground = System.Windows.Media.Brushes.Red;
                        sfnil.ShowGroupDropArea = true;
                        sfnil.IsGroupDropAreaExpanded = true;
                        sfnil.AutoExpandGroups = true;
                        sfnil.GroupColumnDescriptions.Clear();
                        sfnil.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // This branch also runs when the nil object exists but its item list is
                        // empty or null, so such a report leaves the nil grid ungrouped and its
                        // tab black.
                        sfnil.GroupColumnDescriptions.Clear();
                        TabNIL.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details CDNR
                    if (ReturnStatus.error_report?.cdnr?.Count > 0)
                    {
                        // CDNR entries are keyed by counterparty GSTIN, with notes listed under
                        // each.
                        foreach (Cdnr cdnr in ReturnStatus.error_report.cdnr)
                        {
                            // An entry with no note list marks nothing but still counts toward the
                            // red tabs.
                            if (cdnr.nt != null)
                                foreach (Cdnr.Nt cdnrInv in cdnr.nt)
                                {
                                    // Credit/debit notes for registered dealers are matched on
                                    // counterparty GSTIN, note number, note date and note type.
                                    // All four must be equal.
                                    var ictList = DataSource.CreditDebitsRegDealer.Where(x => x.CGSTIN == cdnr.ctin && x.NoteNum == cdnrInv.nt_num && x.NoteDate == cdnrInv.nt_dt && x.NoteType == cdnrInv.ntty)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Every note matched under one counterparty gets the
                                            // counterparty entry's code and message.
                                            ict.ErrorCode = cdnr.error_cd;
                                            ict.ErrorMessage = cdnr.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }


                        // The combined notes tab and the CDNR sub-tab turn red whenever the report
                        // has CDNR entries, matched or not.
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdninv.ShowGroupDropArea = true;
                        sfcdninv.IsGroupDropAreaExpanded = true;
                        sfcdninv.AutoExpandGroups = true;
                        sfcdninv.GroupColumnDescriptions.Clear();
                        sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // CDNR resets the combined tab outright because it runs before CDNRA,
                        // which may turn it red again.
                        sfcdninv.GroupColumnDescriptions.Clear();
                        TabCDNR.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details CDNRA
                    // CDNRA mirrors CDNR against the amendment list, its grid and its sub-tab.
                    if (ReturnStatus.error_report?.cdnra?.Count > 0)
                    {
                        foreach (Cdnra cdnra in ReturnStatus.error_report.cdnra)
                        {
                            // An amendment entry with no note list marks no row but still turns
                            // the tabs red.
                            if (cdnra.nt != null)
                                foreach (Cdnra.CdnraNt cdnraInv in cdnra.nt)
                                {
                                    // Amended notes use the same four-part key as CDNR.
                                    var ictList = DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CGSTIN == cdnra.ctin && x.NoteNum == cdnraInv.nt_num && x.NoteDate == cdnraInv.nt_dt && x.NoteType == cdnraInv.ntty)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The amendment entry's code and message apply to all
                                            // rows matched for its notes.
                                            ict.ErrorCode = cdnra.error_cd;
                                            ict.ErrorMessage = cdnra.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // The amendment sub-tab and the shared parent turn red regardless of the
                        // CDNR result.
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdnainv.ShowGroupDropArea = true;
                        sfcdnainv.IsGroupDropAreaExpanded = true;
                        sfcdnainv.AutoExpandGroups = true;
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // Only the sub-tab is reset here unconditionally. The combined tab is
                        // reset only when CDNR was empty as well.
                        sfcdnainv.GroupColumnDescriptions.Clear();
                        TabCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined CDNR/CDNRA tab goes back to black only when CDNR also had
                        // no errors.
                        if ((ReturnStatus?.error_report?.cdnr?.Count ?? 0) == 0)
                        {
                            TabCDNROrCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details CDNUR
                    // Each unregistered-dealer entry is a single note rather than a list, so there
                    // is no inner loop.
                    if (ReturnStatus.error_report?.cdnur?.Count > 0)
                    {
                        foreach (Cdnur cdnur in ReturnStatus.error_report.cdnur)
                        {
                            // Unregistered-dealer notes have no GSTIN, so they are matched on note
                            // type, number and date.
                            var ictList = DataSource.CreditDebitsUnRegDealer.Where(x => x.NoteType == cdnur.ntty && x.NoteNum == cdnur.nt_num && x.NoteDate == cdnur.nt_dt)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // Example: a row with the same note number and date as the
                                    // entry but a different note type is not matched and keeps its
                                    // earlier flag.
                                    ict.ErrorCode = cdnur.error_cd;
                                    ict.ErrorMessage = cdnur.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // Both the CDNUR sub-tab and the combined tab turn red whenever the report
                        // has CDNUR entries.
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdnurinv.ShowGroupDropArea = true;
                        sfcdnurinv.IsGroupDropAreaExpanded = true;
                        sfcdnurinv.AutoExpandGroups = true;
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        sfcdnurinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // CDNUR resets the combined tab outright. CDNURA, which runs next, may
                        // turn it red again.
                        sfcdnurinv.GroupColumnDescriptions.Clear();
                        TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                        TabCDNUR.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details CDNURA
                    // CDNURA entries are also single notes keyed by type, number and date.
                    if (ReturnStatus.error_report?.cdnura?.Count > 0)
                    {
                        foreach (Cdnura cdnura in ReturnStatus.error_report.cdnura)
                        {
                            // Same three-part key as CDNUR, read against the amendment list.
                            var ictList = DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.NoteType == cdnura.ntty && x.NoteNum == cdnura.nt_num && x.NoteDate == cdnura.nt_dt)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // A row matched by two entries ends with the code and message
                                    // of the later entry.
                                    ict.ErrorCode = cdnura.error_cd;
                                    ict.ErrorMessage = cdnura.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // Both the CDNURA sub-tab and the combined CDNUR/CDNURA tab are turned red.
                        TabCDNURA.Foreground = System.Windows.Media.Brushes.Red;
                        TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Red;
                        sfcdnurainv.ShowGroupDropArea = true;
                        sfcdnurainv.IsGroupDropAreaExpanded = true;
                        sfcdnurainv.AutoExpandGroups = true;
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        sfcdnurainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // The amendment grid is ungrouped when the report has no CDNURA entries.
                        sfcdnurainv.GroupColumnDescriptions.Clear();
                        TabCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined CDNUR/CDNURA tab goes back to black only when CDNUR had no
                        // errors.
                        if ((ReturnStatus?.error_report?.cdnur?.Count ?? 0) == 0)
                        {
                            TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details AT
                    // Advance entries are keyed by supply type and place of supply, with no
                    // invoice level.
                    if (ReturnStatus.error_report?.at?.Count > 0)
                    {
                        foreach (At at in ReturnStatus.error_report.at)
                        {
                            // Advance-tax rows are matched on supply type and place of supply, so
                            // all rows with that pair are marked.
                            var ictList = DataSource.TaxLiabilities.Where(x => x.SupplyType == at.sply_ty && x.POS == at.pos)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // Every row sharing the pair gets the entry's code and
                                    // message. A later entry with the same pair overwrites them.
                                    ict.ErrorCode = at.error_cd;
                                    ict.ErrorMessage = at.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // The AT sub-tab and the combined AT/ATA tab both turn red.
                        TabAT.Foreground = System.Windows.Media.Brushes.Red;
                        TabATorATA.Foreground = System.Windows.Media.Brushes.Red;
                        sfAT.ShowGroupDropArea = true;
                        sfAT.IsGroupDropAreaExpanded = true;
                        sfAT.AutoExpandGroups = true;
                        sfAT.GroupColumnDescriptions.Clear();
                        sfAT.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // AT resets the combined AT/ATA tab outright. ATA decides its final colour
                        // afterwards.
                        sfAT.GroupColumnDescriptions.Clear();
                        TabAT.Foreground = System.Windows.Media.Brushes.Black;
                        TabATorATA.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details ATA
                    // ATA mirrors AT against the amendment list, its grid and its sub-tab.
                    if (ReturnStatus.error_report?.ata?.Count > 0)
                    {
                        foreach (Ata ata in ReturnStatus.error_report.ata)
                        {
                            // Amended advance-tax rows use the same supply-type plus
                            // place-of-supply key.
                            var ictList = DataSource.TaxLiabilitiesAmedment.Where(x => x.SupplyType == ata.sply_ty && x.POS == ata.pos)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // The amendment entry's code and message go to all rows with
                                    // its supply type and place of supply.
                                    ict.ErrorCode = ata.error_cd;
                                    ict.ErrorMessage = ata.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // The amendment sub-tab and the shared parent turn red regardless of AT.
                        TabATA.Foreground = System.Windows.Media.Brushes.Red;
                        TabATorATA.Foreground = System.Windows.Media.Brushes.Red;
                        sfATA.ShowGroupDropArea = true;
                        sfATA.IsGroupDropAreaExpanded = true;
                        sfATA.AutoExpandGroups = true;
                        sfATA.GroupColumnDescriptions.Clear();
                        sfATA.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // The amendment grid is ungrouped and its sub-tab reset when there are no
                        // ATA entries.
                        sfATA.GroupColumnDescriptions.Clear();
                        TabATA.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined AT/ATA tab goes back to black only when AT also had no
                        // errors.
                        if ((ReturnStatus?.error_report?.at?.Count ?? 0) == 0)
                        {
                            TabATorATA.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details TXPD
                    // Tax-paid entries are keyed like advances, by supply type and place of
                    // supply, with no invoice level.
                    if (ReturnStatus.error_report?.txpd?.Count > 0)
                    {
                        foreach (Txpd txpd in ReturnStatus.error_report.txpd)
                        {
                            // Tax-paid rows are matched on supply type and place of supply.
                            var ictList = DataSource.taxPaid.Where(x => x.SupplyType == txpd.sply_ty && x.POS == txpd.pos)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // Every row with the entry's pair gets its code and message. A
                                    // later entry with the same pair overwrites them.
                                    ict.ErrorCode = txpd.error_cd;
                                    ict.ErrorMessage = txpd.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // Both the tax-paid sub-tab and its combined parent turn red.
                        TabTxpd.Foreground = System.Windows.Media.Brushes.Red;
                        TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Red;
                        sfTxpd.ShowGroupDropArea = true;
                        sfTxpd.IsGroupDropAreaExpanded = true;
                        sfTxpd.AutoExpandGroups = true;
                        sfTxpd.GroupColumnDescriptions.Clear();
                        sfTxpd.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // TXPD resets the combined tab outright because TXPDA runs next and may
                        // turn it red.
                        sfTxpd.GroupColumnDescriptions.Clear();
                        TabTxpd.Foreground = System.Windows.Media.Brushes.Black;
                        TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details TXPDA
                    // TXPDA mirrors TXPD against the amendment list, its grid and its sub-tab.
                    if (ReturnStatus.error_report?.txpda?.Count > 0)
                    {
                        foreach (Txpda txpda in ReturnStatus.error_report.txpda)
                        {
                            // Amended tax-paid rows use the same key as tax-paid.
                            var ictList = DataSource.taxPaidAmedment.Where(x => x.SupplyType == txpda.sply_ty && x.POS == txpda.pos)?.ToList();
                            if (ictList != null)
                                foreach (var ict in ictList)
                                {
                                    // The amendment entry's code and message go to every matched
                                    // amendment row.
                                    ict.ErrorCode = txpda.error_cd;
                                    ict.ErrorMessage = txpda.error_msg;
                                    ict.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        ict.ActionFlag = "";
                                }
                        }
                        // The amendment sub-tab and the shared parent turn red whatever TXPD did.
                        TabTxpdA.Foreground = System.Windows.Media.Brushes.Red;
                        TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Red;
                        sfTxpda.ShowGroupDropArea = true;
                        sfTxpda.IsGroupDropAreaExpanded = true;
                        sfTxpda.AutoExpandGroups = true;
                        sfTxpda.GroupColumnDescriptions.Clear();
                        sfTxpda.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // The amendment grid is ungrouped when the report has no TXPDA entries.
                        sfTxpda.GroupColumnDescriptions.Clear();
                        TabTxpdA.Foreground = System.Windows.Media.Brushes.Black;
                        // The combined TXPD/TXPDA tab goes back to black only when TXPD also had
                        // no errors.
                        if ((ReturnStatus?.error_report?.txpd?.Count ?? 0) == 0)
                        {
                            TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Black;
                        }
                    }
                    #endregion

                    #region Error Details DOC
                    // Document entries group several document lines, and each line's number is
                    // looked up on its own.
                    if (ReturnStatus.error_report?.doc_issue?.Count > 0)
                    {
                        foreach (DocIssue docIssue in ReturnStatus.error_report.doc_issue)
                        {
                            // An entry with no document lines marks nothing but still turns the
                            // document tab red.
                            if (docIssue.doc_det != null)
                                foreach (DocIssue.Doc_Det docdet in docIssue.doc_det)
                                {
                                    // Document rows are matched on document number alone. The
                                    // error comes from the enclosing doc_issue entry.
                                    var ictList = DataSource.DocIssued.Where(x => x.DocumentNo == docdet.doc_num)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // If two lines share a document number, the same rows
                                            // are marked twice with the same entry's values.
                                            ict.ErrorCode = docIssue.error_cd;
                                            ict.ErrorMessage = docIssue.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }
                        }
                        // The document section has one tab and no combined parent.
                        TabDoc.Foreground = System.Windows.Media.Brushes.Red;
                        sfDocIssue.ShowGroupDropArea = true;
                        sfDocIssue.IsGroupDropAreaExpanded = true;
                        sfDocIssue.AutoExpandGroups = true;
                        sfDocIssue.GroupColumnDescriptions.Clear();
                        sfDocIssue.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    }
                    else
                    {
                        // The document grid is ungrouped and its tab reset when the report has no
                        // document entries.
                        sfDocIssue.GroupColumnDescriptions.Clear();
                        TabDoc.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Error Details NEW HSN SUMMARY & HSN B2B SUMMARY & HSN B2C SUMMARY

                    // The hsnsum list is preferred. The hsn list is used only when hsnsum is
                    // absent, so the two are never merged.
                    hsn = ReturnStatus?.error_report?.hsnsum;

                    // An empty but non-null hsnsum list is kept as is. Any hsn list in the same
                    // report is then ignored, and the error branch below still runs with nothing
                    // to mark.
                    if (hsn == null)
                        hsn = ReturnStatus?.error_report?.hsn;

                    // This branch is taken for any non-null list, even an empty one. Unlike the
                    // other sections, the HSN tab rule below does not depend on how many entries
                    // there are.
                    if (hsn != null)
                    {
                        // Each entry may carry data rows, B2B summary rows and B2C summary rows,
                        // and all three read the same entry-level code and message.
                        foreach (var item in hsn)
                        {

                            // An entry with no data list skips straight to its B2B and B2C summary
                            // items.
                            if (item.data != null)
                                foreach (Hsn.Data hsnItem in item.data)
                                {
                                    // Example: FY 2021-2022 with Month 05 matches on rate, and FY
                                    // 2021-2022 with Month 04 matches on description. FY 2022-2023
                                    // matches on rate, since 2022 > 2021. && binds tighter than
                                    // ||, so the month test applies only to 2021-2022.
                                    List<EvviTo.Core.Gstr1.HsnSummary> ictList = null;
                                    // This period test chooses how HSN rows are matched. From FY
                                    // 2021-2022 (except April) and for any later year, rows match
                                    // on HSN code, rate and UQC. For earlier periods they match on
                                    // HSN code, description and UQC. The year is parsed from the
                                    // first four characters of FY, so FY must start with a
                                    // four-digit year.
                                    if (this.FY == "2021-2022" && this.Month != "04" || Convert.ToInt16(this.FY.Substring(0, 4)) > 2021)
                                    {
                                        // The stored HSN code is trimmed before comparing, so
                                        // padded codes still match.
                                        ictList = DataSource.HsnSac.Where(x => x.HsnSac.Trim() == hsnItem.hsn_sc && x.Rate == hsnItem.rt && x.UnitOfMeasure == hsnItem.uqc)?.ToList();

                                        // Fallback when the first match finds nothing: the same
                                        // key, limited to rows with no description that carry some
                                        // tax amount.
                                        if (ictList?.Count == 0)
                                        {
                                            ictList = DataSource.HsnSac.Where(x => x.HsnSac.Trim() == hsnItem.hsn_sc && x.Rate == hsnItem.rt && x.UnitOfMeasure == hsnItem.uqc &&
                                                x.Description == null && (x.Description == null || x.Description == "") && (x.TaxAmount > 0 ||x.IGSTAmt>0 || x.CGSTAmt > 0 || x.SGSTAmt > 0)
                                            )?.ToList();
                                        }
                                    }
                                    else
                                        ictList = DataSource.HsnSac.Where(x => x.HsnSac.Trim() == hsnItem.hsn_sc && x.Description == hsnItem.desc && x.UnitOfMeasure == hsnItem.uqc)?.ToList();

                                    // A row matched by several data items is visited once per
                                    // item. An error from any item sets "E", and the else branch
                                    // keeps that flag when a clean item comes later.
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Only an entry with a message counts as an error. One
                                            // without a message marks its rows as uploaded-clean
                                            // instead.
                                            if (!string.IsNullOrEmpty(item.error_msg))
                                            {
                                                // The code and message belong to the entry, so every
                                                // data item in one entry writes the same text.
                                                ict.ErrorCode = item.error_cd;
                                                ict.ErrorMessage = item.error_msg;
                                                ict.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    ict.ActionFlag = "";
                                            }
                                            else
                                            {
                                                // A row already flagged "E" keeps that flag, so a
                                                // clean entry met later in the report cannot hide an
                                                // earlier error on the same row.
                                                if (ict.ctlUploadFlag != "E")
                                                    ict.ctlUploadFlag = "";
                                                // In a save view the pending action is cleared for a
                                                // clean entry too, so matched rows lose their
                                                // ActionFlag whether or not they carry an error.
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    ict.ActionFlag = "";
                                            }
                                        }
                                }
                            // B2B HSN summary rows are matched on trimmed HSN code, rate and UQC.
                            // Only the first matching row is updated.
                            if (item.hsn_b2b != null)
                            {
                                // An index loop over the B2B summary items. Each item's code, rate
                                // and UQC are copied into locals before the lookup.
                                for (int i = 0; i < item.hsn_b2b.Count; i++)
                                {
                                    string hsn_sc = item.hsn_b2b[i].hsn_sc;
                                    double hsn_rt = item.hsn_b2b[i].rt;
                                    string hsn_uqc = item.hsn_b2b[i].uqc;
                                    // FirstOrDefault marks at most one row per item. The data rows
                                    // above, by contrast, mark every match.
                                    var ict = DataSource.HsnB2BSummary.Where(x => x.HsnSac.Trim() == hsn_sc && x.Rate == hsn_rt && x.UnitOfMeasure == hsn_uqc)?.FirstOrDefault();
                                    // When no row matches, nothing changes for that item,
                                    // including the B2B HSN tab colour.
                                    if (ict != null)
                                    {
                                        // Same rule as the data rows: only a non-empty message
                                        // makes an error, and the flag goes to "E".
                                        if (!string.IsNullOrEmpty(item.error_msg))
                                        {
                                            ict.ErrorCode = item.error_cd;
                                            ict.ErrorMessage = item.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                        else
                                        {
                                            // A row already flagged "E", from this or an earlier
                                            // entry, keeps it when a clean entry matches it again.
                                            if (ict.ctlUploadFlag != "E")
                                                ict.ctlUploadFlag = "";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                        // The B2B HSN tab turns red whenever a row matched, even
                                        // when the entry carried no error message.
                                        TabHSNB2B.Foreground = System.Windows.Media.Brushes.Red;
                                    }
                                }
                            }
                            // B2C HSN rows are visited only when the entry has an error message,
                            // so only the error branch inside this block can run.
                            if (item.hsn_b2c != null)
                            {
                                // An entry without a message skips its B2C items entirely, so
                                // their flags, actions and tab colour are left as they were.
                                if (!string.IsNullOrEmpty(item.error_msg))
                                {
                                    for (int i = 0; i < item.hsn_b2c.Count; i++)
                                    {
                                        // The item's code, rate and UQC are copied into locals
                                        // before the lookup, as in the B2B loop.
                                        string hsn_sc = item.hsn_b2c[i].hsn_sc;
                                        double hsn_rt = item.hsn_b2c[i].rt;
                                        string hsn_uqc = item.hsn_b2c[i].uqc;
                                        // Rows with an empty HSN code or UQC are skipped before
                                        // Trim is called on the code.
                                        var ict = DataSource?.HsnB2CSummary?.Where(x => !string.IsNullOrEmpty(x.HsnSac) && !string.IsNullOrEmpty(x.UnitOfMeasure) && x.HsnSac.Trim() == hsn_sc && x.Rate == hsn_rt && x.UnitOfMeasure == hsn_uqc)?.FirstOrDefault();
                                        // FirstOrDefault again limits marking to one row per item.
                                        if (ict != null)
                                        {
                                            if (!string.IsNullOrEmpty(item.error_msg))
                                            {
                                                ict.ErrorCode = item.error_cd;
                                                ict.ErrorMessage = item.error_msg;
                                                ict.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    ict.ActionFlag = "";
                                            }
                                            else
                                            {
                                                if (ict.ctlUploadFlag != "E")
                                                    ict.ctlUploadFlag = "";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    ict.ActionFlag = "";
                                            }
                                            // The B2C HSN tab turns red only after a row was
                                            // actually matched.
                                            TabHSNB2C.Foreground = System.Windows.Media.Brushes.Red;
                                        }
                                    }
                                }
                            }
                        }
                        // The HSN tab turns red whenever an HSN list exists at all, even when none
                        // of its entries carried a message.
                        TabHSN.Foreground = System.Windows.Media.Brushes.Red;
                        // Chooses which HSN grid is on screen. The split B2B/B2C grids are used in
                        // two cases. The first is a start year after 2024, a filing period other
                        // than 042025, and the bifurcation flag set. The second is a sandbox ASP,
                        // for FY 2023-2024 outside April to June or for any later year. A null
                        // ApiSetting or ASPName counts as not sandbox.
                        if ((Convert.ToInt16(this.FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (this.GstSession != null && this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || Convert.ToInt16(this.FY.Substring(0, 4)) > 2023)))
                        {
                            // Example: FY 2025-2026 with FilingPeriod 052025 and the flag set
                            // takes this branch, since 2025 > 2024. On a sandbox ASP, FY 2023-2024
                            // with Month 07 takes it, but Month 05 does not. Both split grids are
                            // grouped here, whichever one had matches.
                            sfHSNB2BSummaryNew.ShowGroupDropArea = true;
                            sfHSNB2BSummaryNew.IsGroupDropAreaExpanded = true;
                            sfHSNB2BSummaryNew.AutoExpandGroups = true;
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                            // The B2C summary grid gets the same grouping and auto-expand as the
                            // B2B one.
                            sfHSNB2CSummaryNew.ShowGroupDropArea = true;
                            sfHSNB2CSummaryNew.IsGroupDropAreaExpanded = true;
                            sfHSNB2CSummaryNew.AutoExpandGroups = true;
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                        }
                        else
                        {
                            // Otherwise the grid follows the same period split used for matching
                            // above: the newer summary grid from FY 2021-2022 (except April), and
                            // the older one before that.
                            if (this.FY == "2021-2022" && this.Month != "04" || Convert.ToInt16(this.FY.Substring(0, 4)) > 2021)
                            {
                                // The newer single summary grid is grouped by upload flag and its
                                // groups open as they are built.
                                sfHSNSummaryNew.ShowGroupDropArea = true;
                                sfHSNSummaryNew.IsGroupDropAreaExpanded = true;
                                sfHSNSummaryNew.AutoExpandGroups = true;
                                sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                                sfHSNSummaryNew.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            }
                            else
                            {
                                // The older summary grid serves periods before FY 2021-2022 and
                                // April of that year, matching the description-based lookup used
                                // above for those periods.
                                sfHSNSummary.ShowGroupDropArea = true;
                                sfHSNSummary.IsGroupDropAreaExpanded = true;
                                sfHSNSummary.AutoExpandGroups = true;
                                sfHSNSummary.GroupColumnDescriptions.Clear();
                                sfHSNSummary.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                            }
                        }
                    }
                    else
                    {
                        // The same grid choice as the error branch, so the grouping is cleared
                        // from the grid that is actually shown.
                        if ((Convert.ToInt16(this.FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (this.GstSession != null && this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || Convert.ToInt16(this.FY.Substring(0, 4)) > 2023)))
                        {
                            // Both split grids are ungrouped. TabHSNB2B and TabHSNB2C are not
                            // recoloured in this branch, and only TabHSN goes back to black below.
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                        }
                        else
                        {
                            if (this.FY == "2021-2022" && this.Month != "04" || Convert.ToInt16(this.FY.Substring(0, 4)) > 2021)
                            {
                                // Only the newer single summary grid loses its grouping for these
                                // periods.
                                sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                            }
                            else
                            {
                                // Only the older summary grid loses its grouping for these
                                // periods.
                                sfHSNSummary.GroupColumnDescriptions.Clear();
                            }
                        }
                        // TabHSN is the only HSN tab reset when the report has no HSN list.
                        TabHSN.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    #endregion

                    #region Ecom Error
                    // E-commerce sections are handled only in the corporate version with the
                    // schedule visible. In every other case their tabs keep the colour
                    // SetDefaultTabColor gave them.
                    if (IsCorporateVersion == true && this.IsEcomScheduleVisible == true)
                    {
                        // All e-commerce parent tabs are set to black first. Each subsection below
                        // only turns them red, so any one subsection with errors leaves its parent
                        // red.
                        TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Black;
                        // These four parent tabs are reset only when the e-commerce schedule is
                        // shown. Each subsection's own sub-tab is reset in that subsection's else
                        // branch.
                        TabSUPECO.Foreground = System.Windows.Media.Brushes.Black;

                        TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Black;
                        TabEcom.Foreground = System.Windows.Media.Brushes.Black;
                        #region COLLECT 52 ERROR SECTION
                        // Always true at this point. Each e-commerce subsection repeats the test
                        // as its own wrapper.
                        if (ReturnStatus != null)
                        {
                            // Count() is the LINQ extension here. With the ?. chain, a missing
                            // error_report or clttx gives null, which fails the > 0 test, so the
                            // subsection counts as empty.
                            if (ReturnStatus.error_report?.clttx?.Count() > 0)
                            {
                                // Section 52 entries are flat, with no invoice list, so each entry
                                // runs one lookup.
                                foreach (var itemSupEcoSec52 in ReturnStatus.error_report.clttx)
                                {
                                    // Section 52 collection rows are matched on e-commerce GSTIN,
                                    // IGST, CGST and supplier value. These are exact numeric
                                    // comparisons, so amounts must match the report exactly.
                                    var ictList = DataSource.SupEcoSec52Detail.Where(x => x.ETIN == itemSupEcoSec52.etin && x.IGSTAmt == itemSupEcoSec52.igst && x.CGSTAmt == itemSupEcoSec52.cgst && x.SupplierVal == itemSupEcoSec52.suppval)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Each matched row gets this entry's own code and
                                            // message. A row matched again by a later entry ends
                                            // with the later one's text.
                                            ict.ErrorCode = itemSupEcoSec52.error_cd;
                                            ict.ErrorMessage = itemSupEcoSec52.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }

                                // All three tabs for this subsection turn red: the parent pair and
                                // its own sub-tab.
                                TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                                tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;
                                sfSupEcoSec52.ShowGroupDropArea = true;
                                sfSupEcoSec52.IsGroupDropAreaExpanded = true;
                                // The grouping is cleared before it is added, and the error group
                                // is picked and expanded by the same counting-back rule used for
                                // B2B.
                                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                                sfSupEcoSec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                // Example: rows flagged only "E" and "U" give groups "E", "U".
                                // Count 2 minus 2 is 0, which is the "E" group.
                                if (DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfSupEcoSec52.View.Groups[(sfSupEcoSec52.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfSupEcoSec52.View.Groups[(sfSupEcoSec52.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfSupEcoSec52.View.Groups[(sfSupEcoSec52.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfSupEcoSec52.View.Groups[(sfSupEcoSec52.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                // Only the picked group is opened, since AutoExpandGroups is not
                                // set for this grid.
                                sfSupEcoSec52.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only the sub-tab and the grouping are reset. TabSUPECO and its
                                // parent stay black from the reset above unless another subsection
                                // turns them red.
                                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                                tabSupecoCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                            }

                        }
                        #endregion

                        #region PAY TAX ON COLLECTED BY ECOM ERROR SECTION

                        if (ReturnStatus != null)
                        {
                            // The section 9(5) subsection follows the section 52 steps with its
                            // own list, grid and sub-tab.
                            if (ReturnStatus.error_report?.paytx?.Count() > 0)
                            {
                                foreach (var itemSupEcoSec9Of5 in ReturnStatus.error_report.paytx)
                                {
                                    // Section 9(5) rows use the same GSTIN-and-amount key as
                                    // section 52.
                                    var ictList = DataSource.SupEcoSec9Of5Detail.Where(x => x.ETIN == itemSupEcoSec9Of5.etin && x.IGSTAmt == itemSupEcoSec9Of5.igst && x.CGSTAmt == itemSupEcoSec9Of5.cgst && x.SupplierVal == itemSupEcoSec9Of5.suppval)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The matched row gets this entry's code and message.
                                            ict.ErrorCode = itemSupEcoSec9Of5.error_cd;
                                            ict.ErrorMessage = itemSupEcoSec9Of5.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }

                                // TabSUPECO may already be red from section 52. Setting it again
                                // changes nothing.
                                TabSUPECO.Foreground = System.Windows.Media.Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                                tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;
                                sfSupEcoSec9Of5.ShowGroupDropArea = true;
                                sfSupEcoSec9Of5.IsGroupDropAreaExpanded = true;
                                sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                                sfSupEcoSec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                // The counts are read from the list just flagged, and the groups
                                // from the grid just regrouped above.
                                if (DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfSupEcoSec9Of5.View.Groups[(sfSupEcoSec9Of5.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfSupEcoSec9Of5.View.Groups[(sfSupEcoSec9Of5.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfSupEcoSec9Of5.View.Groups[(sfSupEcoSec9Of5.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfSupEcoSec9Of5.View.Groups[(sfSupEcoSec9Of5.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfSupEcoSec9Of5.ExpandGroup(Group);
                            }
                            else
                            {
                                // The sub-tab and grouping are reset, while the parents keep any
                                // red set by section 52.
                                sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                                tabSupecoPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            }

                        }
                        #endregion

                        #region AMMEND - COLLECT 52 ERROR SECTION
                        if (ReturnStatus != null)
                        {
                            // Amended section 52 colours TabSUPECOA instead of TabSUPECO but
                            // shares the TabSUPECOorSUBECOA parent.
                            if (ReturnStatus.error_report?.clttxa?.Count() > 0)
                            {
                                foreach (var itemSupEcoaSec52 in ReturnStatus.error_report.clttxa)
                                {
                                    // Amended section 52 rows use the same GSTIN-and-amount key.
                                    var ictList = DataSource.SupEcoASec52Detail.Where(x => x.ETIN == itemSupEcoaSec52.etin && x.IGSTAmt == itemSupEcoaSec52.igst && x.CGSTAmt == itemSupEcoaSec52.cgst && x.SupplierVal == itemSupEcoaSec52.suppval)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // Each matched amendment row gets the entry's own code
                                            // and message.
                                            ict.ErrorCode = itemSupEcoaSec52.error_cd;
                                            ict.ErrorMessage = itemSupEcoaSec52.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }

                                // The amendment parent and the shared parent both turn red.
                                TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                                tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Red;
                                sfSupEcoASec52.ShowGroupDropArea = true;
                                sfSupEcoASec52.IsGroupDropAreaExpanded = true;
                                sfSupEcoASec52.GroupColumnDescriptions.Clear();
                                sfSupEcoASec52.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfSupEcoASec52.View.Groups[(sfSupEcoASec52.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfSupEcoASec52.View.Groups[(sfSupEcoASec52.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfSupEcoASec52.View.Groups[(sfSupEcoASec52.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfSupEcoASec52.View.Groups[(sfSupEcoASec52.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfSupEcoASec52.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this subsection's sub-tab and grouping are reset.
                                sfSupEcoASec52.GroupColumnDescriptions.Clear();
                                tabSupecoaCollectTaxSec52.Foreground = System.Windows.Media.Brushes.Black;
                            }

                        }
                        #endregion

                        #region AMMEND - PAY TAX ON COLLECTED BY ECOM ERROR SECTION

                        if (ReturnStatus != null)
                        {
                            // Amended section 9(5) follows the same steps with its own list, grid
                            // and sub-tab.
                            if (ReturnStatus.error_report?.paytxa?.Count() > 0)
                            {
                                foreach (var itemSupEcoASec9Of5 in ReturnStatus.error_report.paytxa)
                                {
                                    // Amended section 9(5) rows use the same GSTIN-and-amount key.
                                    var ictList = DataSource.SupEcoASec9Of5Detail.Where(x => x.ETIN == itemSupEcoASec9Of5.etin && x.IGSTAmt == itemSupEcoASec9Of5.igst && x.CGSTAmt == itemSupEcoASec9Of5.cgst && x.SupplierVal == itemSupEcoASec9Of5.suppval)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The matched row gets this entry's code and message.
                                            ict.ErrorCode = itemSupEcoASec9Of5.error_cd;
                                            ict.ErrorMessage = itemSupEcoASec9Of5.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }

                                // TabSUPECOA and the shared parent may already be red from amended
                                // section 52, which ran just before.
                                TabSUPECOA.Foreground = System.Windows.Media.Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = System.Windows.Media.Brushes.Red;
                                tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Red;
                                sfSupEcoASec9Of5.ShowGroupDropArea = true;
                                sfSupEcoASec9Of5.IsGroupDropAreaExpanded = true;
                                sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                                sfSupEcoASec9Of5.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfSupEcoASec9Of5.View.Groups[(sfSupEcoASec9Of5.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfSupEcoASec9Of5.View.Groups[(sfSupEcoASec9Of5.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfSupEcoASec9Of5.View.Groups[(sfSupEcoASec9Of5.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfSupEcoASec9Of5.View.Groups[(sfSupEcoASec9Of5.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfSupEcoASec9Of5.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this subsection's sub-tab and grouping are reset.
                                sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                                tabSupecoAPayTaxSec9Of5.Foreground = System.Windows.Media.Brushes.Black;
                            }

                        }
                        #endregion

                        #region Error Details B2B

                        if (ReturnStatus != null)
                        {
                            // E-commerce B2B entries pair a supplier and a recipient GSTIN and
                            // list invoices under them.
                            if (ReturnStatus.error_report?.ecom_b2b?.Count() > 0)
                            {
                                foreach (var EcomB2b in ReturnStatus.error_report.ecom_b2b)
                                {
                                    // An entry with no invoice list marks nothing but still turns
                                    // the tabs red.
                                    if (EcomB2b.inv != null)
                                        foreach (var EcomB2bInv in EcomB2b.inv)
                                        {
                                            // E-commerce B2B rows are matched on recipient GSTIN,
                                            // supplier GSTIN, invoice number and invoice type.
                                            var ictList = DataSource.EcomB2bDetail.Where(x => x.RTIN == EcomB2b.rtin && x.STIN == EcomB2b.stin && x.InvNo == EcomB2bInv.inum && x.InvoiceType == EcomB2bInv.inv_typ)?.ToList();
                                            if (ictList != null)
                                                foreach (var ict in ictList)
                                                {
                                                    // Every invoice under one entry gets the entry's
                                                    // code and message.
                                                    ict.ErrorCode = EcomB2b.error_cd;
                                                    ict.ErrorMessage = EcomB2b.error_msg;
                                                    ict.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        ict.ActionFlag = "";
                                                }
                                        }
                                }

                                // E-commerce B2B colours TabEcom and TabEcomOrEcomA, the parents
                                // for the e-commerce supplies that are not amendments.
                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomB2b.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomB2binv.ShowGroupDropArea = true;
                                sfEcomB2binv.IsGroupDropAreaExpanded = true;
                                sfEcomB2binv.GroupColumnDescriptions.Clear();
                                sfEcomB2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomB2binv.View.Groups[(sfEcomB2binv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomB2binv.View.Groups[(sfEcomB2binv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomB2binv.View.Groups[(sfEcomB2binv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomB2binv.View.Groups[(sfEcomB2binv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomB2binv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this sub-tab and grouping are reset. TabEcom keeps any red
                                // from another subsection.
                                sfEcomB2binv.GroupColumnDescriptions.Clear();
                                tabEcomB2b.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details B2C

                        if (ReturnStatus != null)
                        {
                            // E-commerce B2C entries are flat, and each carries its own rate and
                            // taxable value.
                            if (ReturnStatus.error_report?.ecom_b2c?.Count() > 0)
                            {
                                foreach (var EcomB2c in ReturnStatus.error_report.ecom_b2c)
                                {
                                    // E-commerce B2C rows are matched on supplier GSTIN, place of
                                    // supply, supply type, taxable value and rate. The taxable
                                    // value must match exactly.
                                    var ictList = DataSource.EcomB2cDetail.Where(x => x.STIN == EcomB2c.stin && x.POS == EcomB2c.pos && x.SupplyType == EcomB2c.sply_ty && x.TaxableValue == EcomB2c.txval && x.Rate == EcomB2c.rt)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The matched rows get this entry's code and message.
                                            ict.ErrorCode = EcomB2c.error_cd;
                                            ict.ErrorMessage = EcomB2c.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }

                                // The same two parent tabs as e-commerce B2B turn red here.
                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomB2c.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomB2cinv.ShowGroupDropArea = true;
                                sfEcomB2cinv.IsGroupDropAreaExpanded = true;
                                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                                sfEcomB2cinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomB2cinv.View.Groups[(sfEcomB2cinv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomB2cinv.View.Groups[(sfEcomB2cinv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomB2cinv.View.Groups[(sfEcomB2cinv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomB2cinv.View.Groups[(sfEcomB2cinv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomB2cinv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only the B2C sub-tab and grouping are reset.
                                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                                tabEcomB2c.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details URP2B
                        if (ReturnStatus != null)
                        {
                            // URP-to-B entries list invoices under a recipient GSTIN.
                            if (ReturnStatus.error_report?.ecom_urp2b?.Count() > 0)
                            {
                                foreach (var EcomUrp2B in ReturnStatus.error_report.ecom_urp2b)
                                {
                                    // An entry with no invoice list marks nothing but still turns
                                    // the tabs red.
                                    if (EcomUrp2B.inv != null)
                                        foreach (var EcomUrp2BInv in EcomUrp2B.inv)
                                        {
                                            // URP-to-B rows have no supplier GSTIN, so they are
                                            // matched on recipient GSTIN, invoice number and
                                            // invoice type.
                                            var ictList = DataSource.EcomUrpToBDetail.Where(x => x.RTIN == EcomUrp2B.rtin && x.InvNo == EcomUrp2BInv.inum && x.InvoiceType == EcomUrp2BInv.inv_typ)?.ToList();
                                            if (ictList != null)
                                                foreach (var ict in ictList)
                                                {
                                                    // Every invoice under one entry gets the entry's
                                                    // code and message.
                                                    ict.ErrorCode = EcomUrp2B.error_cd;
                                                    ict.ErrorMessage = EcomUrp2B.error_msg;
                                                    ict.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        ict.ActionFlag = "";
                                                }
                                        }
                                }

                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomUrp2binv.ShowGroupDropArea = true;
                                sfEcomUrp2binv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomUrp2binv.View.Groups[(sfEcomUrp2binv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomUrp2binv.View.Groups[(sfEcomUrp2binv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomUrp2binv.View.Groups[(sfEcomUrp2binv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomUrp2binv.View.Groups[(sfEcomUrp2binv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomUrp2binv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only the URP-to-B sub-tab and grouping are reset.
                                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2b.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details URP2C
                        if (ReturnStatus != null)
                        {
                            // URP-to-C entries are flat, with no invoice or item list.
                            if (ReturnStatus.error_report?.ecom_urp2c?.Count() > 0)
                            {
                                foreach (var EcomUrp2C in ReturnStatus.error_report.ecom_urp2c)
                                {
                                    // URP-to-C rows are matched on place of supply, supply type,
                                    // taxable value and rate.
                                    var ictList = DataSource.EcomUrpToCDetail.Where(x => x.POS == EcomUrp2C.pos && x.SupplyType == EcomUrp2C.sply_ty && x.TaxableValue == EcomUrp2C.txval && x.Rate == EcomUrp2C.rt)?.ToList();
                                    if (ictList != null)
                                        foreach (var ict in ictList)
                                        {
                                            // The matched rows get this entry's code and message.
                                            // A later entry with the same key overwrites them.
                                            ict.ErrorCode = EcomUrp2C.error_cd;
                                            ict.ErrorMessage = EcomUrp2C.error_msg;
                                            ict.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                ict.ActionFlag = "";
                                        }
                                }

                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcom.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomUrp2c.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomUrp2cinv.ShowGroupDropArea = true;
                                sfEcomUrp2cinv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2cinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomUrp2cinv.View.Groups[(sfEcomUrp2cinv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomUrp2cinv.View.Groups[(sfEcomUrp2cinv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomUrp2cinv.View.Groups[(sfEcomUrp2cinv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomUrp2cinv.View.Groups[(sfEcomUrp2cinv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomUrp2cinv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only the URP-to-C sub-tab and grouping are reset.
                                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2c.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details B2BA
                        if (ReturnStatus != null)
                        {
                            // Amended e-commerce B2B entries have the same
                            // supplier-recipient-invoice shape as e-commerce B2B.
                            if (ReturnStatus.error_report?.ecoma_b2ba?.Count() > 0)
                            {
                                foreach (var EcomB2ba in ReturnStatus.error_report.ecoma_b2ba)
                                {
                                    // An amendment entry with no invoice list marks nothing but
                                    // still turns the tabs red.
                                    if (EcomB2ba.inv != null)
                                        foreach (var EcomB2baInv in EcomB2ba.inv)
                                        {
                                            // Amended e-commerce B2B rows use the same four-part
                                            // key as e-commerce B2B.
                                            var ictList = DataSource.EcomB2baDetail.Where(x => x.RTIN == EcomB2ba.rtin && x.STIN == EcomB2ba.stin && x.InvNo == EcomB2baInv.inum && x.InvoiceType == EcomB2baInv.inv_typ)?.ToList();
                                            if (ictList != null)
                                                foreach (var ict in ictList)
                                                {
                                                    ict.ErrorCode = EcomB2ba.error_cd;
                                                    ict.ErrorMessage = EcomB2ba.error_msg;
                                                    ict.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        ict.ActionFlag = "";
                                                }
                                        }
                                }

                                // The amendment subsections colour TabEcomA instead of TabEcom and
                                // share the TabEcomOrEcomA parent.
                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomB2bainv.ShowGroupDropArea = true;
                                sfEcomB2bainv.IsGroupDropAreaExpanded = true;
                                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                                sfEcomB2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomB2bainv.View.Groups[(sfEcomB2bainv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomB2bainv.View.Groups[(sfEcomB2bainv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomB2bainv.View.Groups[(sfEcomB2bainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomB2bainv.View.Groups[(sfEcomB2bainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomB2bainv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this amendment sub-tab and grouping are reset. TabEcomA
                                // keeps any red from a later amendment subsection.
                                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                                tabEcomB2ba.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details B2CA

                        if (ReturnStatus != null)
                        {
                            // Amended B2C entries list items, so one entry can mark rows at
                            // several rates.
                            if (ReturnStatus.error_report?.ecoma_b2ca?.Count() > 0)
                            {
                                foreach (var EcomB2ca in ReturnStatus.error_report.ecoma_b2ca)
                                {
                                    // Example: items at rate 5 with value 1000 and at rate 18 with
                                    // value 500 make two lookups. Each also requires the entry's
                                    // GSTIN, place of supply and supply type.
                                    if (EcomB2ca.itms != null)
                                        foreach (var item in EcomB2ca.itms)
                                        {
                                            // Amended B2C rate and taxable value come from each
                                            // item, while GSTIN, place of supply and supply type
                                            // come from the entry.
                                            var ictList = DataSource.EcomB2caDetail.Where(x => x.STIN == EcomB2ca.stin && x.POS == EcomB2ca.pos && x.SupplyType == EcomB2ca.sply_ty && x.Rate == item.rt && x.TaxableValue == item.txval)?.ToList();
                                            if (ictList != null)
                                                foreach (var ict in ictList)
                                                {
                                                    // The code and message come from the entry, so rows
                                                    // matched through any of its items share them.
                                                    ict.ErrorCode = EcomB2ca.error_cd;
                                                    ict.ErrorMessage = EcomB2ca.error_msg;
                                                    ict.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        ict.ActionFlag = "";
                                                }
                                        }
                                }


                                // The amendment parent, this sub-tab and the shared parent all
                                // turn red.
                                TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomB2cainv.ShowGroupDropArea = true;
                                sfEcomB2cainv.IsGroupDropAreaExpanded = true;
                                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                                sfEcomB2cainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomB2cainv.View.Groups[(sfEcomB2cainv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomB2cainv.View.Groups[(sfEcomB2cainv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomB2cainv.View.Groups[(sfEcomB2cainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomB2cainv.View.Groups[(sfEcomB2cainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomB2cainv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this sub-tab and grouping are reset.
                                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                                tabEcomB2ca.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details URP2B
                        if (ReturnStatus != null)
                        {
                            // Amended URP-to-B entries list invoices under a recipient GSTIN, like
                            // URP-to-B.
                            if (ReturnStatus.error_report?.ecoma_urp2ba?.Count() > 0)
                            {
                                foreach (var EcomUrp2BA in ReturnStatus.error_report.ecoma_urp2ba)
                                {
                                    // An entry with no invoice list marks nothing but still turns
                                    // the tabs red.
                                    if (EcomUrp2BA.inv != null)
                                        foreach (var EcomUrp2BAInv in EcomUrp2BA.inv)
                                        {
                                            // Amended URP-to-B rows use the same key as URP-to-B.
                                            var ictList = DataSource.EcomUrpToBaDetail.Where(x => x.RTIN == EcomUrp2BA.rtin && x.InvNo == EcomUrp2BAInv.inum && x.InvoiceType == EcomUrp2BAInv.inv_typ)?.ToList();
                                            if (ictList != null)
                                                foreach (var ict in ictList)
                                                {
                                                    // Every invoice under one entry gets the entry's
                                                    // code and message.
                                                    ict.ErrorCode = EcomUrp2BA.error_cd;
                                                    ict.ErrorMessage = EcomUrp2BA.error_msg;
                                                    ict.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        ict.ActionFlag = "";
                                                }
                                        }
                                }

                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomUrp2bainv.ShowGroupDropArea = true;
                                sfEcomUrp2bainv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomUrp2bainv.View.Groups[(sfEcomUrp2bainv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomUrp2bainv.View.Groups[(sfEcomUrp2bainv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomUrp2bainv.View.Groups[(sfEcomUrp2bainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomUrp2bainv.View.Groups[(sfEcomUrp2bainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomUrp2bainv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this sub-tab and grouping are reset.
                                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2ba.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }
                        #endregion

                        #region Error Details URP2C
                        if (ReturnStatus != null)
                        {
                            // Amended URP-to-C entries list items, unlike the flat URP-to-C
                            // entries.
                            if (ReturnStatus.error_report?.ecoma_urp2ca?.Count() > 0)
                            {
                                foreach (var EcomUrp2Ca in ReturnStatus.error_report.ecoma_urp2ca)
                                {
                                    // An entry with no item list marks no row but still turns the
                                    // amendment tabs red.
                                    if (EcomUrp2Ca.itms != null)
                                        foreach (var item in EcomUrp2Ca.itms)
                                        {
                                            // Amended URP-to-C rate and taxable value come from
                                            // each item. Place of supply and supply type come from
                                            // the entry.
                                            var ictList = DataSource.EcomUrpToCaDetail.Where(x => x.POS == EcomUrp2Ca.pos && x.SupplyType == EcomUrp2Ca.sply_ty && x.Rate == item.rt && x.TaxableValue == item.txval)?.ToList();
                                            if (ictList != null)
                                                foreach (var ict in ictList)
                                                {
                                                    // Rows matched through any item of one entry share
                                                    // that entry's code and message.
                                                    ict.ErrorCode = EcomUrp2Ca.error_cd;
                                                    ict.ErrorMessage = EcomUrp2Ca.error_msg;
                                                    ict.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        ict.ActionFlag = "";
                                                }
                                        }
                                }

                                // The shared parent, the amendment parent and this sub-tab all
                                // turn red.
                                TabEcomOrEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                TabEcomA.Foreground = System.Windows.Media.Brushes.Red;
                                tabEcomUrp2ca.Foreground = System.Windows.Media.Brushes.Red;
                                sfEcomUrp2cainv.ShowGroupDropArea = true;
                                sfEcomUrp2cainv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2cainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                                Syncfusion.Data.Group Group = null;

                                if (DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                    {
                                        if (DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                            Group = sfEcomUrp2cainv.View.Groups[(sfEcomUrp2cainv.View.Groups.Count - 3)] as Syncfusion.Data.Group;
                                        else
                                            Group = sfEcomUrp2cainv.View.Groups[(sfEcomUrp2cainv.View.Groups.Count - 2)] as Syncfusion.Data.Group;
                                    }
                                    else
                                        Group = sfEcomUrp2cainv.View.Groups[(sfEcomUrp2cainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;
                                }
                                else
                                    Group = sfEcomUrp2cainv.View.Groups[(sfEcomUrp2cainv.View.Groups.Count - 1)] as Syncfusion.Data.Group;

                                sfEcomUrp2cainv.ExpandGroup(Group);
                            }
                            else
                            {
                                // Only this sub-tab and grouping are reset. The amendment parents
                                // keep any red set by earlier amendment subsections.
                                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2ca.Foreground = System.Windows.Media.Brushes.Black;
                            }
                        }

                        #endregion
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. The screen stays usable, but marking may be
                // only partly done.
                Logger.Error(ex);
            }
        }

    }
}
