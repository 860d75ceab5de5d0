/*
 * Applies a portal error report to the local return data, one report section at a time and in a
 * fixed order. Each section pairs a report list with one collection on DataSource, one grid and
 * one or two tabs. For each report entry, it finds local rows by equality on that section's key
 * fields and writes the entry's code and message onto every match. It then regroups that section's
 * grid by ctlUploadFlag and colours its tabs. A base section and its amendment share a combined
 * parent tab, so the base must run first. The method changes WPF controls, so it has to run on the
 * thread that owns them.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Web.UI.WebControls;
using System.Windows.Threading;
using EvviTo.JsonModels;
using System.Text.RegularExpressions;
using Control = System.Windows.Controls.Control;
using System.Reflection.Emit;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Syncfusion.Data;
using GroupBox = System.Windows.Controls.GroupBox;
using MessageBox = System.Windows.MessageBox;
using Group = Syncfusion.Data.Group;
using static System.Net.Mime.MediaTypeNames;
using Syncfusion.XlsIO;
using System.Dynamic;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.Entity;
using System.Security.Policy;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Copies the error report returned by the tax portal onto the matching local rows. Each
        /// match gets the portal's error code and message and ctlUploadFlag "E". In a view mode
        /// containing "Save", its ActionFlag is also cleared. Tabs with errors turn red, and each
        /// affected grid is grouped by ctlUploadFlag. A null report leaves everything unchanged.
        /// Any exception is only logged, so sections after a failing one are skipped.
        /// </summary>
        private void MarkErrorInDataSource(Gstr1AReturnStatusJson ReturnStatus)
        {
            // Every section below sits inside this one try block. Rows already stamped with "E"
            // before an exception keep their new code, message and flag, because nothing is rolled
            // back when a later section throws.
            try
            {
                if (ReturnStatus == null)
                {
                    return;
                }
                // Resets every tab to its default colour first. Each section below only turns tabs
                // red, or black for its own sub-tab, so a later call must not inherit red from an
                // earlier report.
                SetDefaultTabColor();

                // The early return above means ReturnStatus is never null here, so this test and
                // each identical test that opens a later section always pass. Only error_report
                // and the individual lists can be absent, and the ?. chains in each section handle
                // those.
                if (ReturnStatus != null)
                {
                    // The ?. chain yields a nullable count, and comparing null with 0 gives false.
                    // A missing error_report, a missing b2b list and an empty b2b list therefore
                    // all take the else branch, which clears the grouping and turns the tabs
                    // black.
                    if (ReturnStatus.error_report?.b2b?.Count > 0)
                    {
                        // Each b2b entry carries one counterparty id (ctin) and the invoices
                        // reported against it. The loops go from entry to invoice to every
                        // matching local row, so the work grows with report invoices times local
                        // rows.
                        foreach (var b2b in ReturnStatus.error_report.b2b)
                        {
                            // An entry whose inv list is null is skipped and marks no rows. The
                            // tabs below still turn red, because that decision depends only on the
                            // outer b2b list being non-empty.
                            if (b2b.inv != null)
                            {
                                // Every local row with the entry's ctin and the invoice's inum is
                                // matched. A row that has the right invoice number under a
                                // different CTIN is left untouched.
                                foreach (var b2bInv in b2b.inv)
                                {
                                    // ToList never returns null, so the null check below always
                                    // passes. An empty match simply marks nothing. The same
                                    // applies to every lookup in this method.
                                    var b2bInvInvoice = DataSource.B2BInvs.Where(x => x.CTIN == b2b.ctin && x.InvoiceNum == b2bInv.inum).ToList();
                                    if (b2bInvInvoice != null)
                                    {
                                        // Every match is marked, so duplicate local rows sharing
                                        // one CTIN and number all receive the error. When two
                                        // report entries match the same row, each assignment
                                        // overwrites the previous one, so the later entry's code
                                        // and message remain.
                                        foreach (var item in b2bInvInvoice)
                                        {
                                            // Error code and message come from the ctin-level
                                            // entry, not the invoice. Every matched invoice under
                                            // one ctin therefore shows the same message.
                                            item.ErrorCode = b2b.error_cd;
                                            item.ErrorMessage = b2b.error_msg;
                                            // The grouping below separates out the value "E", and
                                            // the group-picking tests count it, so the flag must
                                            // be set on every match before either of them runs.
                                            item.ctlUploadFlag = "E";
                                            // A "Save" view mode clears ActionFlag on failed rows.
                                            // This keeps a later save from treating them as
                                            // pending actions.
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                            }
                        }
                        // Tabs are coloured once per section after the loops, not per matched row.
                        // A non-empty b2b list therefore turns them red even when none of its
                        // invoices matched a local row.
                        TabB2BOrB2BA.Foreground = Brushes.Red;
                        TabB2B.Foreground = Brushes.Red;
                        // These two settings show the grid's group drop area and open it, so the
                        // ctlUploadFlag grouping added next appears as a visible header above the
                        // rows.
                        sfb2binv.ShowGroupDropArea = true;
                        sfb2binv.IsGroupDropAreaExpanded = true;
                        // Clear before adding so that calling this method again does not stack a
                        // second ctlUploadFlag description.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // After this description is added, the grid forms one group per distinct
                        // ctlUploadFlag value in B2BInvs. For example, rows flagged "E", "U" and
                        // "V" produce three groups.
                        sfb2binv.GroupColumnDescriptions.Add(
                            new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                            {
                                ColumnName = "ctlUploadFlag"
                            });
                        // Expands the "E" group so failed rows are visible first. This step is
                        // needed here because this grid, unlike most others, does not set
                        // AutoExpandGroups.
                        Group group = null;
                        // Both tests run after the marking loops, so rows just set to "E" are
                        // counted. Each Where(...).Count() scans all of B2BInvs. With "E" and "U"
                        // groups only, Count is 2 and Count - 2 selects index 0.
                        if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                            DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                        {
                            if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                            {
                                // Picks a group by counting back from the end of View.Groups. This
                                // relies on the groups being sorted by ctlUploadFlag with the
                                // flags present shown here. For example, with "E", "U" and "V"
                                // rows present, Count - 3 is the "E" group. Adding a new flag
                                // value shifts these offsets.
                                group = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 3] as Group;
                            }
                            else
                                group = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 2] as Group;
                        }
                        else if (DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                 DataSource.B2BInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                        {
                            group = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 2] as Group;
                        }
                        else
                            group = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Group;
                        // ExpandGroup receives null if the group at the chosen index is not a
                        // Group.
                        sfb2binv.ExpandGroup(group);
                    }
                    else
                    {
                        // With no b2b errors, the grouping is removed and the grid shows its rows
                        // ungrouped again, even if an earlier call grouped them. ShowGroupDropArea
                        // and IsGroupDropAreaExpanded are left as they were.
                        sfb2binv.GroupColumnDescriptions.Clear();
                        TabB2BOrB2BA.Foreground = Brushes.Black;
                        TabB2B.Foreground = Brushes.Black;
                    }

                    //B2ba SubSection.
                    if (ReturnStatus != null)
                    {
                        // The combined B2B/B2BA tab stays red if either section has errors. This
                        // sub-section only resets it to black when B2B also had none.
                        if (ReturnStatus.error_report?.b2ba?.Count > 0)
                        {
                            // Amendment entries are walked exactly like b2b, but against B2BAInvs.
                            // A B2B row and a B2BA row are therefore marked independently, even
                            // when they carry the same CTIN and number.
                            foreach (var b2ba in ReturnStatus.error_report.b2ba)
                            {
                                if (b2ba.inv != null)
                                {
                                    foreach (var b2bInv in b2ba.inv)
                                    {
                                        // The match uses only CTIN and InvoiceNum, the same pair
                                        // as the B2B section, and every row that has both values
                                        // is marked.
                                        var b2bInvoice = DataSource.B2BAInvs.Where(x => x.CTIN == b2ba.ctin && x.InvoiceNum == b2bInv.inum).ToList();
                                        if (b2bInvoice != null)
                                        {
                                            // Each match is overwritten with the ctin-level code
                                            // and message of the b2ba entry. The Save view-mode
                                            // rule clears ActionFlag exactly as it does for B2B.
                                            foreach (var item in b2bInvoice)
                                            {
                                                item.ErrorCode = b2ba.error_cd;
                                                item.ErrorMessage = b2ba.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // Red is written to the combined tab here without a condition.
                            // Together with the conditional reset in the else branch, the combined
                            // tab ends red whenever either B2B or B2BA had a non-empty list.
                            TabB2BOrB2BA.Foreground = Brushes.Red;
                            TabB2BA.Foreground = Brushes.Red;
                            // The grid is set up as in B2B: drop area shown and opened, any
                            // earlier description cleared, and one ctlUploadFlag description
                            // added.
                            sfb2bainv.ShowGroupDropArea = true;
                            sfb2bainv.IsGroupDropAreaExpanded = true;
                            sfb2bainv.GroupColumnDescriptions.Clear();
                            sfb2bainv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                            // Like B2B, this grid does not set AutoExpandGroups. The group to open
                            // is picked by its position counted from the end of View.Groups and
                            // then passed to ExpandGroup.
                            Group group = null;
                            // Traced through: rows flagged "E", "U" and "V" give Count - 3, rows
                            // flagged "E" and "U" only give Count - 2, and any other mix opens the
                            // last group in View.Groups.
                            if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                            {
                                if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                {
                                    group = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 3] as Group;
                                }
                                else
                                    group = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 2] as Group;
                            }
                            else if (DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                     DataSource.B2BAInvs.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                            {
                                group = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 2] as Group;
                            }
                            else
                                group = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                            sfb2bainv.ExpandGroup(group);
                        }
                        else
                        {
                            // Only the B2BA sub-tab turns black without a condition here. The test
                            // that follows reads the b2b count from the report, not the current
                            // tab colour, so the result is the same on repeated calls.
                            sfb2bainv.GroupColumnDescriptions.Clear();
                            TabB2BA.Foreground = Brushes.Black;
                            // Clears the combined tab only if B2B reported no errors, so the red
                            // set above for B2B is kept.
                            if ((ReturnStatus?.error_report?.b2b?.Count ?? 0) == 0)
                                TabB2BOrB2BA.Foreground = Brushes.Black;
                        }
                    }

                    //B2CL Subsection
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.b2cl?.Count > 0)
                        {
                            // B2CL entries each give one pos. Every local row with that POS and
                            // the invoice's number is marked, so two rows sharing a number within
                            // one place of supply both receive the entry's error.
                            foreach (var b2b2cl in ReturnStatus.error_report.b2cl)
                            {
                                if (b2b2cl.inv != null)
                                {
                                    foreach (var b2bInv in b2b2cl.inv)
                                    {
                                        // B2CL rows are keyed by place of supply and invoice
                                        // number, with no counterparty id.
                                        var b2bInvoice = DataSource.B2CLInvs.Where(x => x.POS == b2b2cl.pos && x.InvoiceNum == b2bInv.inum).ToList();
                                        if (b2bInvoice != null)
                                        {
                                            foreach (var item in b2bInvoice)
                                            {
                                                item.ErrorCode = b2b2cl.error_cd;
                                                item.ErrorMessage = b2b2cl.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // The combined B2CL/B2CLA tab turns red here. The B2CLA section below
                            // clears it only when the report's b2cl list is null or empty.
                            TabB2CLOrB2CLA.Foreground = Brushes.Red;
                            TabB2CL.Foreground = Brushes.Red;
                            sfb2clinv.ShowGroupDropArea = true;
                            sfb2clinv.IsGroupDropAreaExpanded = true;
                            // AutoExpandGroups shows every status group open, so no explicit
                            // ExpandGroup call is needed in this and later sections.
                            sfb2clinv.AutoExpandGroups=true;
                            // Clearing before adding keeps exactly one ctlUploadFlag grouping on
                            // repeated calls.
                            sfb2clinv.GroupColumnDescriptions.Clear();
                            sfb2clinv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            // An error-free B2CL result removes the grouping and clears both tabs.
                            // This runs before B2CLA, so B2CLA can still turn the combined tab red
                            // afterwards.
                            sfb2clinv.GroupColumnDescriptions.Clear();
                            TabB2CLOrB2CLA.Foreground = Brushes.Black;
                            TabB2CL.Foreground = Brushes.Black;
                        }
                    }

                    //B2CLA  Subsection
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.b2cla?.Count > 0)
                        {
                            // Amended B2CL errors are matched against B2CLAInvs with the same POS
                            // and InvoiceNum pair used for B2CL.
                            foreach (var b2b2cl in ReturnStatus.error_report.b2cla)
                            {
                                if (b2b2cl.inv != null)
                                {
                                    foreach (var b2bInv in b2b2cl.inv)
                                    {
                                        var b2bInvoice = DataSource.B2CLAInvs.Where(x => x.POS == b2b2cl.pos && x.InvoiceNum == b2bInv.inum).ToList();
                                        if (b2bInvoice != null)
                                        {
                                            foreach (var item in b2bInvoice)
                                            {
                                                item.ErrorCode = b2b2cl.error_cd;
                                                item.ErrorMessage = b2b2cl.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // Both the combined tab and the B2CLA sub-tab turn red. If b2cl also
                            // had errors, the combined tab is already red and simply stays red.
                            TabB2CLOrB2CLA.Foreground = Brushes.Red;
                            TabB2CLA.Foreground = Brushes.Red;
                            sfb2clainv.ShowGroupDropArea = true;
                            sfb2clainv.IsGroupDropAreaExpanded = true;
                            // AutoExpandGroups is switched on whenever errors arrive. No branch
                            // turns it off, so it stays on for later calls to this method.
                            sfb2clainv.AutoExpandGroups = true;
                            sfb2clainv.GroupColumnDescriptions.Clear();
                            sfb2clainv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfb2clainv.GroupColumnDescriptions.Clear();
                            TabB2CLA.Foreground = Brushes.Black;
                            // The ?? 0 makes a missing b2cl list count as zero entries. For
                            // example, two b2cl entries with an empty b2cla list leave the
                            // combined tab red, and an absent b2cl with an empty b2cla turns it
                            // black.
                            if ((ReturnStatus?.error_report?.b2cl?.Count ?? 0) == 0)
                                TabB2CLOrB2CLA.Foreground = Brushes.Black;
                        }
                    }

                    //B2CS Subsection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.b2cs?.Count > 0)
                        {
                            // B2CS entries have no inner invoice list, so each entry is matched
                            // directly and the loop is one level shallower than in B2B and B2CL.
                            foreach (var b2b2cl in ReturnStatus.error_report.b2cs)
                            {
                                // B2CS rows have no invoice number. All rows sharing place of
                                // supply, supply type and rate get the same error.
                                var b2bInvoice = DataSource.B2CS.Where(x => x.POS == b2b2cl.pos && x.SupplyType == b2b2cl.sply_ty && x.Rate == b2b2cl.rt).ToList();
                                if (b2bInvoice != null)
                                {
                                    foreach (var item in b2bInvoice)
                                    {
                                        // Each match receives the entry's error_cd and error_msg.
                                        // Rate is compared by plain equality: an entry with rt 18
                                        // marks rows whose Rate equals 18, but not a row at 18.01.
                                        item.ErrorCode = b2b2cl.error_cd;
                                        item.ErrorMessage = b2b2cl.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            // TabB2CSOrB2CSA is the parent shared with B2CSA. B2CSA runs next and
                            // can only set it red again or, when b2cs was empty, black.
                            TabB2CSOrB2CSA.Foreground = Brushes.Red;
                            TabB2CS.Foreground = Brushes.Red;
                            // Every row this section marked lands in the "E" group, because the
                            // grid groups purely by ctlUploadFlag value.
                            sfb2csinv.ShowGroupDropArea = true;
                            sfb2csinv.IsGroupDropAreaExpanded = true;
                            sfb2csinv.AutoExpandGroups = true;
                            sfb2csinv.GroupColumnDescriptions.Clear();
                            sfb2csinv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            // Clearing B2CS also clears the combined tab outright. This works
                            // because B2CSA, the only later writer of that tab, runs after it and
                            // sets the tab red again when it has errors.
                            sfb2csinv.GroupColumnDescriptions.Clear();
                            TabB2CSOrB2CSA.Foreground = Brushes.Black;
                            TabB2CS.Foreground = Brushes.Black;
                        }
                    }

                    //B2CSA  Subsection
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.b2csa?.Count > 0)
                        {
                            // An amended entry can list several items. Each item runs its own
                            // lookup in B2CSA, so one entry with three items can mark rows at
                            // three different rates.
                            foreach (var b2baAmendment in ReturnStatus.error_report.b2csa)
                            {
                                // Iterates itms without a null check. A null itms throws and stops
                                // the remaining sections through the catch.
                                foreach (var b2baAmendmentItem in b2baAmendment.itms)
                                {
                                    // The rate comes from each item, while place of supply and
                                    // supply type come from the parent entry.
                                    var b2bInvoice = DataSource.B2CSA.Where(x => x.POS == b2baAmendment.pos &&
                                                                            x.SupplyType == b2baAmendment.sply_ty &&
                                                                            x.Rate == b2baAmendmentItem.rt).ToList();
                                    if (b2bInvoice != null)
                                    {
                                        foreach (var item in b2bInvoice)
                                        {
                                            // Code and message come from the parent amended entry,
                                            // so every rate item under one entry shows the same
                                            // error text.
                                            item.ErrorCode = b2baAmendment.error_cd;
                                            item.ErrorMessage = b2baAmendment.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                            }
                            // Sub-tab and combined tab turn red together. If B2CS already set the
                            // combined tab red, it is only written red again, never reset in
                            // between.
                            TabB2CSOrB2CSA.Foreground = Brushes.Red;
                            TabB2CSA.Foreground = Brushes.Red;
                            sfb2csainv.ShowGroupDropArea = true;
                            sfb2csainv.IsGroupDropAreaExpanded = true;
                            sfb2csainv.AutoExpandGroups = true;
                            sfb2csainv.GroupColumnDescriptions.Clear();
                            sfb2csainv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfb2csainv.GroupColumnDescriptions.Clear();
                            TabB2CSA.Foreground = Brushes.Black;
                            // The combined B2CS/B2CSA tab is cleared only when the b2cs count,
                            // read through ?? 0, is zero, so a B2CS error keeps it red.
                            if ((ReturnStatus?.error_report?.b2cs?.Count ?? 0) == 0)
                                TabB2CSOrB2CSA.Foreground = Brushes.Black;
                        }
                    }

                    //Exports Subsection
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.exp?.Count > 0)
                        {
                            // A non-empty exp list marks rows in DataSource.Export. That
                            // collection keys invoices by InvoiceNo, not by the InvoiceNum used in
                            // the B2B and B2CL collections.
                            foreach (var export in ReturnStatus.error_report.exp)
                            {
                                if (export.inv != null)
                                {
                                    // Each invoice under an export entry runs its own lookup. All
                                    // rows sharing that export type and number take the
                                    // entry-level code and message.
                                    foreach (var ExpInv in export.inv)
                                    {
                                        // Export rows match on export type and invoice number.
                                        var ExportInv = DataSource.Export.Where(x => x.ExportType == export.exp_typ && x.InvoiceNo == ExpInv.inum).ToList();
                                        if (ExportInv != null)
                                        {
                                            foreach (var item in ExportInv)
                                            {
                                                item.ErrorCode = export.error_cd;
                                                item.ErrorMessage = export.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // Export errors turn both the combined export tab and its Export
                            // sub-tab red.
                            TabExportOrExport_A.Foreground = Brushes.Red;
                            TabExport.Foreground = Brushes.Red;
                            sfexpinv.ShowGroupDropArea = true;
                            sfexpinv.IsGroupDropAreaExpanded = true;
                            sfexpinv.AutoExpandGroups = true;
                            sfexpinv.GroupColumnDescriptions.Clear();
                            sfexpinv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            // An error-free export result clears both tabs without a condition.
                            // The amendment section that follows sets the combined tab's final
                            // colour when expa has errors.
                            sfexpinv.GroupColumnDescriptions.Clear();
                            TabExport.Foreground = Brushes.Black;
                            TabExportOrExport_A.Foreground = Brushes.Black;
                        }
                    }

                    //Exports Amendment Subsection
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.expa?.Count > 0)
                        {
                            // Amended export entries are matched against ExportAmedment on the
                            // same ExportType and InvoiceNo pair as the base export section.
                            foreach (var exportamd in ReturnStatus.error_report.expa)
                            {
                                if (exportamd.inv != null)
                                {
                                    foreach (var ExpaInv in exportamd.inv)
                                    {
                                        var ExportInv = DataSource.ExportAmedment.Where(x => x.ExportType == exportamd.exp_typ && x.InvoiceNo == ExpaInv.inum).ToList();
                                        if (ExportInv != null)
                                        {
                                            foreach (var item in ExportInv)
                                            {
                                                item.ErrorCode = exportamd.error_cd;
                                                item.ErrorMessage = exportamd.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // The Export_A sub-tab and the combined tab turn red. An export error
                            // from the base section already made the combined tab red, and it
                            // stays red.
                            TabExport_A.Foreground = Brushes.Red;
                            TabExportOrExport_A.Foreground = Brushes.Red;
                            sfexpainv.ShowGroupDropArea = true;
                            sfexpainv.IsGroupDropAreaExpanded = true;
                            sfexpainv.AutoExpandGroups = true;
                            sfexpainv.GroupColumnDescriptions.Clear();
                            sfexpainv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfexpainv.GroupColumnDescriptions.Clear();
                            TabExport_A.Foreground = Brushes.Black;
                            // The combined export tab is cleared only when the exp count, read
                            // through ?? 0, is zero.
                            if ((ReturnStatus?.error_report?.exp?.Count ?? 0) == 0)
                                TabExportOrExport_A.Foreground = Brushes.Black;
                        }
                    }

                    //Nil Subsection.
                    if (ReturnStatus != null)
                    {
                        // Nil has a single error_cd/error_msg for the whole report. Every row
                        // whose supply type appears in the report receives it.
                        if (ReturnStatus.error_report?.nil?.inv?.Count > 0)
                        {
                            // nil is a single object with its own inv list rather than a list of
                            // entries. The test therefore checks nil.inv, and code and message are
                            // read once from nil.
                            var nil = ReturnStatus.error_report.nil;
                            foreach (var nilinv in nil.inv)
                            {
                                // Each nil line selects every local Nil row whose SupplyType
                                // equals its sply_ty. Two lines with the same sply_ty mark the
                                // same rows twice with identical values.
                                var b2bInvoice = DataSource.Nil.Where(x => x.SupplyType == nilinv.sply_ty).ToList();
                                if (b2bInvoice != null)
                                {
                                    foreach (var item in b2bInvoice)
                                    {
                                        item.ErrorCode = nil.error_cd;
                                        item.ErrorMessage = nil.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            // Nil has no amendment counterpart here, so only TabNIL is coloured
                            // and no combined tab is involved.
                            TabNIL.Foreground = Brushes.Red;
                            sfnil.ShowGroupDropArea = true;
                            sfnil.IsGroupDropAreaExpanded = true;
                            sfnil.AutoExpandGroups = true;
                            sfnil.GroupColumnDescriptions.Clear();
                            sfnil.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            // Clearing the Nil grouping returns the grid to ungrouped rows; TabNIL
                            // goes black with it.
                            sfnil.GroupColumnDescriptions.Clear();
                            TabNIL.Foreground = Brushes.Black;
                        }
                    }

                    //CDNR Subsection.                    
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.cdnr?.Count > 0)
                        {
                            // Each cdnr entry groups notes under one ctin. The note list is named
                            // nt instead of inv, and a null nt is skipped without marking.
                            foreach (var cdnr in ReturnStatus.error_report.cdnr)
                            {
                                if (cdnr.nt != null)
                                {
                                    foreach (var cdnrInv in cdnr.nt)
                                    {
                                        // Credit/debit notes match on counterparty GSTIN, note
                                        // number, note date and note type together. A row whose
                                        // date differs in form from the portal's value is not
                                        // flagged.
                                        var cdnrInvoice = DataSource.CreditDebitsRegDealer.Where(x => x.CGSTIN == cdnr.ctin && x.NoteNum == cdnrInv.nt_num && x.NoteDate == cdnrInv.nt_dt && x.NoteType == cdnrInv.ntty).ToList();
                                        if (cdnrInvoice != null)
                                        {
                                            foreach (var item in cdnrInvoice)
                                            {
                                                // As in B2B, code and message come from the
                                                // ctin-level entry, so every note under one
                                                // counterparty shows the same message.
                                                item.ErrorCode = cdnr.error_cd;
                                                item.ErrorMessage = cdnr.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // CDNR errors turn both the combined CDNR/CDNRA tab and the CDNR
                            // sub-tab red.
                            TabCDNROrCDNRA.Foreground = Brushes.Red;
                            TabCDNR.Foreground = Brushes.Red;
                            sfcdninv.ShowGroupDropArea = true;
                            sfcdninv.IsGroupDropAreaExpanded = true;
                            sfcdninv.AutoExpandGroups = true;
                            sfcdninv.GroupColumnDescriptions.Clear();
                            sfcdninv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfcdninv.GroupColumnDescriptions.Clear();
                            TabCDNR.Foreground = Brushes.Black;
                            // Unlike the amendment sub-sections, B2B notes reset the combined tab
                            // unconditionally. This is safe only because CDNR runs before CDNRA.
                            TabCDNROrCDNRA.Foreground = Brushes.Black;
                        }
                    }

                    if (ReturnStatus != null)
                    {
                        //CDNRA Subsection.
                        if (ReturnStatus.error_report?.cdnra?.Count > 0)
                        {
                            // Amended notes use the same four-key match against
                            // CreditDebitsRegDealerAmedment: CGSTIN, NoteNum, NoteDate and
                            // NoteType.
                            foreach (var cdnra in ReturnStatus.error_report.cdnra)
                            {
                                if (cdnra.nt != null)
                                {
                                    foreach (var cdnraInv in cdnra.nt)
                                    {
                                        var cdnraInvoice = DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CGSTIN == cdnra.ctin && x.NoteNum == cdnraInv.nt_num && x.NoteDate == cdnraInv.nt_dt && x.NoteType == cdnraInv.ntty).ToList();
                                        if (cdnraInvoice != null)
                                        {
                                            foreach (var item in cdnraInvoice)
                                            {
                                                item.ErrorCode = cdnra.error_cd;
                                                item.ErrorMessage = cdnra.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // The combined tab turns red again here, so it stays red if either
                            // credit/debit section had entries.
                            TabCDNROrCDNRA.Foreground = Brushes.Red;
                            TabCDNRA.Foreground = Brushes.Red;
                            sfcdnainv.ShowGroupDropArea = true;
                            sfcdnainv.IsGroupDropAreaExpanded = true;
                            sfcdnainv.AutoExpandGroups = true;
                            sfcdnainv.GroupColumnDescriptions.Clear();
                            sfcdnainv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfcdnainv.GroupColumnDescriptions.Clear();
                            TabCDNRA.Foreground = Brushes.Black;
                            // With both cdnr and cdnra null or empty, the combined tab ends black
                            // after the two sections. With cdnr non-empty, it stays red.
                            if ((ReturnStatus?.error_report?.cdnr?.Count ?? 0) == 0)
                                TabCDNROrCDNRA.Foreground = Brushes.Black;
                        }
                    }


                    //CDNUR  SubSection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.cdnur?.Count > 0)
                        {
                            // Unregistered-note entries are flat: each entry is one note carrying
                            // ntty, nt_num and nt_dt, so there is no inner note loop.
                            foreach (var cdnurinv in ReturnStatus.error_report.cdnur)
                            {
                                // Unregistered notes have no GSTIN. A row with a null NoteDate is
                                // never matched.
                                var cdnurInvoice = DataSource.CreditDebitsUnRegDealer.Where(x => x.NoteType == cdnurinv.ntty &&
                                                                                             x.NoteNum == cdnurinv.nt_num &&
                                                                                             (x.NoteDate == null ? false : x.NoteDate == cdnurinv.nt_dt)).ToList();
                                if (cdnurInvoice != null)
                                {
                                    foreach (var item in cdnurInvoice)
                                    {
                                        // Each match takes the note entry's own code and message,
                                        // so here the message is per note, not shared across a
                                        // counterparty.
                                        item.ErrorCode = cdnurinv.error_cd;
                                        item.ErrorMessage = cdnurinv.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            // CDNUR errors turn the combined CDNUR/CDNURA tab and the CDNUR
                            // sub-tab red.
                            TabCDNUROrCDNURA.Foreground = Brushes.Red;
                            TabCDNUR.Foreground = Brushes.Red;
                            sfcdnurinv.ShowGroupDropArea = true;
                            sfcdnurinv.IsGroupDropAreaExpanded = true;
                            sfcdnurinv.AutoExpandGroups = true;
                            sfcdnurinv.GroupColumnDescriptions.Clear();
                            sfcdnurinv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            // Both CDNUR tabs are cleared here. CDNURA runs next and is the only
                            // later writer of the combined tab.
                            sfcdnurinv.GroupColumnDescriptions.Clear();
                            TabCDNUROrCDNURA.Foreground = Brushes.Black;
                            TabCDNUR.Foreground = Brushes.Black;
                        }
                    }

                    //CDNURA  SubSection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.cdnura?.Count > 0)
                        {
                            // Amended unregistered notes are matched against
                            // CreditDebitsUnRegDealerAmedment with the same three keys and the
                            // same null-date guard as CDNUR.
                            foreach (var cdnurainv in ReturnStatus.error_report.cdnura)
                            {
                                var cdnuraInvoice = DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.NoteType == cdnurainv.ntty && x.NoteNum == cdnurainv.nt_num && (x.NoteDate == null ? false : x.NoteDate == cdnurainv.nt_dt)).ToList();
                                if (cdnuraInvoice != null)
                                {
                                    foreach (var item in cdnuraInvoice)
                                    {
                                        item.ErrorCode = cdnurainv.error_cd;
                                        item.ErrorMessage = cdnurainv.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            // Both the CDNURA sub-tab and the combined CDNUR/CDNURA tab are set red.
                            TabCDNURA.Foreground = Brushes.Red;
                            TabCDNUROrCDNURA.Foreground = Brushes.Red;
                            sfcdnurainv.ShowGroupDropArea = true;
                            sfcdnurainv.IsGroupDropAreaExpanded = true;
                            sfcdnurainv.AutoExpandGroups = true;
                            sfcdnurainv.GroupColumnDescriptions.Clear();
                            sfcdnurainv.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfcdnurainv.GroupColumnDescriptions.Clear();
                            TabCDNURA.Foreground = Brushes.Black;
                            // The combined tab is cleared only when the cdnur count, read through
                            // ?? 0, is zero, so a CDNUR error keeps it red.
                            if ((ReturnStatus?.error_report?.cdnur?.Count ?? 0) == 0)
                                TabCDNUROrCDNURA.Foreground = Brushes.Black;
                        }
                    }

                    //AT SubSection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.at?.Count > 0)
                        {
                            // Each at entry marks every TaxLiabilities row with the same
                            // SupplyType and POS, however many such rows exist.
                            foreach (var at in ReturnStatus.error_report.at)
                            {
                                // Advance-tax rows match on supply type and place of supply only.
                                var atInvoice = DataSource.TaxLiabilities.Where(x => x.SupplyType == at.sply_ty && x.POS == at.pos).ToList();
                                if (atInvoice != null)
                                {
                                    foreach (var item in atInvoice)
                                    {
                                        item.ErrorCode = at.error_cd;
                                        item.ErrorMessage = at.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            // Advance-tax errors turn the AT sub-tab and the combined AT/ATA tab
                            // red.
                            TabAT.Foreground = Brushes.Red;
                            TabATorATA.Foreground = Brushes.Red;
                            sfAT.ShowGroupDropArea = true;
                            sfAT.IsGroupDropAreaExpanded = true;
                            sfAT.AutoExpandGroups = true;
                            sfAT.GroupColumnDescriptions.Clear();
                            sfAT.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfAT.GroupColumnDescriptions.Clear();
                            TabAT.Foreground = Brushes.Black;
                            // The AT section resets TabATorATA outright, because ATA follows and
                            // sets it red again when it has errors.
                            TabATorATA.Foreground = Brushes.Black;
                        }
                    }

                    //ATA  SubSection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.ata?.Count > 0)
                        {
                            foreach (var ata in ReturnStatus.error_report.ata)
                            {
                                // Amended advance-tax rows in TaxLiabilitiesAmedment are matched
                                // on the same SupplyType and POS pair.
                                var ataInvoice = DataSource.TaxLiabilitiesAmedment.Where(x => x.SupplyType == ata.sply_ty && x.POS == ata.pos).ToList();
                                if (ataInvoice != null)
                                {
                                    foreach (var item in ataInvoice)
                                    {
                                        item.ErrorCode = ata.error_cd;
                                        item.ErrorMessage = ata.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            TabATA.Foreground = Brushes.Red;
                            TabATorATA.Foreground = Brushes.Red;
                            sfATA.ShowGroupDropArea = true;
                            sfATA.IsGroupDropAreaExpanded = true;
                            sfATA.AutoExpandGroups = true;
                            sfATA.GroupColumnDescriptions.Clear();
                            sfATA.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfATA.GroupColumnDescriptions.Clear();
                            TabATA.Foreground = Brushes.Black;
                            // TabATorATA goes black only when the at list is null or empty.
                            if ((ReturnStatus?.error_report?.at?.Count ?? 0) == 0)
                                TabATorATA.Foreground = Brushes.Black;
                        }
                    }

                    //TXPD  SubSection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.txpd?.Count > 0)
                        {
                            // Tax-paid entries match DataSource.taxPaid rows on SupplyType and
                            // POS, the same keys as the advance-tax sections.
                            foreach (var txPd in ReturnStatus.error_report.txpd)
                            {
                                var txpdInvoice = DataSource.taxPaid.Where(x => x.SupplyType == txPd.sply_ty && x.POS == txPd.pos).ToList();
                                if (txpdInvoice != null)
                                {
                                    foreach (var item in txpdInvoice)
                                    {
                                        item.ErrorCode = txPd.error_cd;
                                        item.ErrorMessage = txPd.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            // TXPD errors turn the sub-tab and the combined TXPD/TXPDA tab red.
                            TabTxpd.Foreground = Brushes.Red;
                            TabTxpdOrTxpda.Foreground = Brushes.Red;
                            sfTxpd.ShowGroupDropArea = true;
                            sfTxpd.IsGroupDropAreaExpanded = true;
                            sfTxpd.AutoExpandGroups = true;
                            sfTxpd.GroupColumnDescriptions.Clear();
                            sfTxpd.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfTxpd.GroupColumnDescriptions.Clear();
                            TabTxpd.Foreground = Brushes.Black;
                            // Both TXPD tabs are cleared here. TXPDA runs next and can set the
                            // combined tab red again.
                            TabTxpdOrTxpda.Foreground = Brushes.Black;
                        }
                    }

                    //TXPDA SubSection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.txpda?.Count > 0)
                        {
                            foreach (var txpdAmd in ReturnStatus.error_report.txpda)
                            {
                                // Amended tax-paid rows are matched in taxPaidAmedment on the same
                                // SupplyType and POS pair.
                                var doTxpdAmdInvoice = DataSource.taxPaidAmedment.Where(x => x.SupplyType == txpdAmd.sply_ty && x.POS == txpdAmd.pos).ToList();
                                if (doTxpdAmdInvoice != null)
                                {
                                    foreach (var item in doTxpdAmdInvoice)
                                    {
                                        item.ErrorCode = txpdAmd.error_cd;
                                        item.ErrorMessage = txpdAmd.error_msg;
                                        item.ctlUploadFlag = "E";
                                        if (DataSource.ViewMode.Contains("Save"))
                                            item.ActionFlag = "";
                                    }
                                }
                            }
                            TabTxpdA.Foreground = Brushes.Red;
                            TabTxpdOrTxpda.Foreground = Brushes.Red;
                            sfTxpda.ShowGroupDropArea = true;
                            sfTxpda.IsGroupDropAreaExpanded = true;
                            sfTxpda.AutoExpandGroups = true;
                            sfTxpda.GroupColumnDescriptions.Clear();
                            sfTxpda.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfTxpda.GroupColumnDescriptions.Clear();
                            TabTxpdA.Foreground = Brushes.Black;
                            // The combined tab is cleared only when the txpd count, read through
                            // ?? 0, is zero.
                            if ((ReturnStatus?.error_report?.txpd?.Count ?? 0) == 0)
                                TabTxpdOrTxpda.Foreground = Brushes.Black;
                        }
                    }

                    //Doc Issue Subsection.
                    if (ReturnStatus != null)
                    {
                        if (ReturnStatus.error_report?.doc_issue?.Count > 0)
                        {
                            // Each doc_issue entry holds a doc_det list. Code and message come
                            // from the outer entry, so every document number under it shows the
                            // same error.
                            foreach (var docIssue in ReturnStatus.error_report.doc_issue)
                            {
                                if (docIssue.doc_det != null)
                                {
                                    foreach (var docdet in docIssue.doc_det)
                                    {
                                        // Documents match on document number alone, across all
                                        // document natures.
                                        var docIssInvoice = DataSource.DocIssued.Where(x => x.DocumentNo == docdet.doc_num).ToList();
                                        if (docIssInvoice != null)
                                        {
                                            foreach (var item in docIssInvoice)
                                            {
                                                item.ErrorCode = docIssue.error_cd;
                                                item.ErrorMessage = docIssue.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }
                            // Document errors colour only TabDoc. Like Nil, document issues have
                            // no combined amendment tab here.
                            TabDoc.Foreground = Brushes.Red;
                            sfDocIssue.ShowGroupDropArea = true;
                            sfDocIssue.IsGroupDropAreaExpanded = true;
                            sfDocIssue.AutoExpandGroups = true;
                            sfDocIssue.GroupColumnDescriptions.Clear();
                            sfDocIssue.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            sfDocIssue.GroupColumnDescriptions.Clear();
                            TabDoc.Foreground = Brushes.Black;
                        }
                    }

                    // Reads hsnsum when present and falls back to hsn. Only one of the two is
                    // processed.
                    var Hsn = ReturnStatus?.error_report?.hsnsum;

                    // A non-null but empty hsnsum list still takes precedence. In that case hsn is
                    // not read, and the branch below runs with nothing to iterate but still turns
                    // TabHSN red.
                    if (Hsn == null)
                    {
                        Hsn = ReturnStatus?.error_report?.hsn;
                    }

                    if (Hsn != null)
                    {
                        // An HSN entry can hold three lists: data for the single HSN grid, and
                        // hsn_b2b and hsn_b2c for the split summaries. All three are processed for
                        // every entry, whichever grid layout is chosen afterwards.
                        foreach (var hsnO in Hsn)
                        {
                            if(hsnO.data != null)
                            {
                                foreach (var hsn in hsnO.data)
                                {
                                    // Traced through the test below: FY "2021-2022" with Month
                                    // "05" makes the first operand true, so FY is never parsed.
                                    // With Month "04", 2021 > 2021 is false, which selects the
                                    // description match. FY "2022-2023" parses to 2022, which
                                    // selects the rate match.
                                    List<HsnSummary> hsnSummaries = null;

                                    // Before this test, rows are matched by HSN code, rate and
                                    // unit. Afterwards they are matched by HSN code, description
                                    // and unit. The test is true for FY "2021-2022" in any month
                                    // except "04", or for any FY whose first four characters parse
                                    // to a year after 2021. It assumes FY starts with a four-digit
                                    // year; Convert.ToInt16 throws otherwise, and the catch below
                                    // then ends the whole pass.
                                    if (FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                                    {
                                        // Trim is applied only to the local HsnSac. Trailing
                                        // spaces in stored codes are ignored, while the portal's
                                        // hsn_sc is compared as given.
                                        hsnSummaries = DataSource.HsnSac.Where(x => x.HsnSac.Trim() == hsn.hsn_sc &&
                                                                                x.Rate == hsn.rt &&
                                                                                x.UnitOfMeasure == hsn.uqc).ToList();
                                    }
                                    else
                                    {
                                        hsnSummaries = DataSource.HsnSac.Where(x => x.HsnSac.Trim() == hsn.hsn_sc &&
                                                                                x.Description == hsn.desc &&
                                                                                x.UnitOfMeasure == hsn.uqc).ToList();
                                    }

                                    if (hsnSummaries != null)
                                    {
                                        // Each matched row is handled according to the outer
                                        // entry's error_msg, not a per-line message. One entry
                                        // with a message therefore marks every row matched by any
                                        // of its data lines.
                                        foreach (var item in hsnSummaries)
                                        {

                                            // An entry without error_msg leaves existing "E" rows
                                            // alone. Any other flag is blanked, so rows listed
                                            // under an accepted HSN entry lose "U" or "V".
                                            if (!string.IsNullOrEmpty(hsnO.error_msg))
                                            {
                                                item.ErrorCode = hsnO.error_cd;
                                                item.ErrorMessage = hsnO.error_msg;
                                                item.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                            else
                                            {
                                                // Within one pass, an earlier HSN entry with a
                                                // message may already have set a row to "E". A later
                                                // entry without a message for the same row then
                                                // leaves it in error, so entry order cannot undo an
                                                // error.
                                                var checkForErrorRecord = item.ctlUploadFlag == "E";

                                                if (!checkForErrorRecord)
                                                {
                                                    // Blank is the flag written for rows listed under an
                                                    // entry without an error message. Such rows fall
                                                    // outside the "E" group once the grid is grouped
                                                    // below.
                                                    item.ctlUploadFlag = "";
                                                }
                                                // The Save rule applies in both branches. In a Save
                                                // view mode, every matched HSN row loses its
                                                // ActionFlag whether or not it was in error.
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    item.ActionFlag = "";
                                            }
                                        }
                                    }
                                }
                            }                           

                            if (hsnO.hsn_b2b != null)
                            {
                                // Lines are read by index. Each line supplies the code, rate and
                                // unit used as the lookup key in HsnB2BSummary.
                                for (int k = 0; k < hsnO.hsn_b2b.Count; k++)
                                {
                                    string hsn_sc = hsnO.hsn_b2b[k].hsn_sc;
                                    double hsn_rt = hsnO.hsn_b2b[k].rt;
                                    string hsn_uqc = hsnO.hsn_b2b[k].uqc;

                                    // Only the first match is flagged for each B2B HSN line,
                                    // unlike the other sections that flag every match.
                                    var hsnB2BSummaryDetail = DataSource.HsnB2BSummary.FirstOrDefault(x => x.HsnSac.Trim() == hsn_sc && x.Rate == hsn_rt && x.UnitOfMeasure == hsn_uqc);

                                    // A line with no local match changes nothing and leaves
                                    // TabHSNB2B as it was.
                                    if (hsnB2BSummaryDetail != null)
                                    {
                                        if (!string.IsNullOrEmpty(hsnO.error_msg))
                                        {
                                            hsnB2BSummaryDetail.ErrorCode = hsnO.error_cd;
                                            hsnB2BSummaryDetail.ErrorMessage = hsnO.error_msg;
                                            hsnB2BSummaryDetail.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                hsnB2BSummaryDetail.ActionFlag = "";
                                        }
                                        else
                                        {
                                            var checkForErrorRecord = hsnB2BSummaryDetail.ctlUploadFlag == "E";

                                            if (!checkForErrorRecord)
                                            {
                                                hsnB2BSummaryDetail.ctlUploadFlag = "";
                                            }
                                            if (DataSource.ViewMode.Contains("Save"))
                                                hsnB2BSummaryDetail.ActionFlag = "";
                                        }
                                        // The B2B HSN tab turns red whenever a row matched, even
                                        // for an entry with no error message.
                                        TabHSNB2B.Foreground = Brushes.Red;
                                    }
                                }
                            }

                            if (hsnO.hsn_b2c != null)
                            {

                                // B2C HSN lines are only looked at when the entry has an error
                                // message. The inner else branch is therefore never taken.
                                if (!string.IsNullOrEmpty(hsnO.error_msg))
                                {
                                    // Each B2C line supplies code, rate and unit. The outer
                                    // error_msg test means every line here belongs to an entry in
                                    // error.
                                    for (int k = 0; k < hsnO.hsn_b2c.Count; k++)
                                    {
                                        string hsn_sc = hsnO.hsn_b2c[k].hsn_sc;
                                        double hsn_rt = hsnO.hsn_b2c[k].rt;
                                        string hsn_uqc = hsnO.hsn_b2c[k].uqc;

                                        // Rows with empty HsnSac or UnitOfMeasure are skipped so
                                        // that Trim does not throw on null.
                                        var hsnB2CSummaryDetail = DataSource?.HsnB2CSummary?.FirstOrDefault(x => !string.IsNullOrEmpty(x.HsnSac) && !string.IsNullOrEmpty(x.UnitOfMeasure) && x.HsnSac.Trim() == hsn_sc && x.Rate == hsn_rt && x.UnitOfMeasure == hsn_uqc);

                                        // When no B2C summary row matches, or HsnB2CSummary is
                                        // null and the ?. chain yields null, nothing is marked and
                                        // TabHSNB2C keeps its colour.
                                        if (hsnB2CSummaryDetail != null)
                                        {
                                            if (!string.IsNullOrEmpty(hsnO.error_msg))
                                            {
                                                hsnB2CSummaryDetail.ErrorCode = hsnO.error_cd;
                                                hsnB2CSummaryDetail.ErrorMessage = hsnO.error_msg;
                                                hsnB2CSummaryDetail.ctlUploadFlag = "E";
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    hsnB2CSummaryDetail.ActionFlag = "";
                                            }
                                            else
                                            {
                                                var checkForErrorRecord = hsnB2CSummaryDetail.ctlUploadFlag == "E";

                                                if (!checkForErrorRecord)
                                                {
                                                    hsnB2CSummaryDetail.ctlUploadFlag = "";
                                                }
                                                if (DataSource.ViewMode.Contains("Save"))
                                                    hsnB2CSummaryDetail.ActionFlag = "";
                                            }
                                            // TabHSNB2C turns red only after a B2C summary row
                                            // matched under an entry that carries an error
                                            // message.
                                            TabHSNB2C.Foreground = Brushes.Red;
                                        }
                                    }
                                }
                            }
                        }

                        // The HSN tab turns red whenever the report carries any HSN list, even
                        // when every entry lacks an error message.
                        TabHSN.Foreground = Brushes.Red;

                        // Chooses between the split HSN grids (separate B2B and B2C) and the
                        // single HSN grid. This test must match the one in the no-HSN-errors
                        // branch below, or grouping is added to one grid and cleared from another.
                        // A null ApiSetting or ASPName counts as not sandbox.
                        if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) ||
                            (GstSession != null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                        {
                            // Traced through: FY "2025-2026" with FilingPeriod "052025" and the
                            // production flag set gives 2025 > 2024, so both split grids are
                            // grouped. FilingPeriod "042025" fails the first clause and falls to
                            // the sandbox test.
                            sfHSNB2BSummaryNew.ShowGroupDropArea = true;
                            sfHSNB2BSummaryNew.IsGroupDropAreaExpanded = true;
                            sfHSNB2BSummaryNew.AutoExpandGroups = true;
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                            // The B2C grid gets the same set-up as the B2B grid, so both split
                            // grids show their status groups together. AutoExpandGroups opens them
                            // without an explicit ExpandGroup call.
                            sfHSNB2CSummaryNew.ShowGroupDropArea = true;
                            sfHSNB2CSummaryNew.IsGroupDropAreaExpanded = true;
                            sfHSNB2CSummaryNew.AutoExpandGroups = true;
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                        else
                        {
                            // Single-grid layout: only sfHSNSummaryNew is grouped, and the split
                            // grids are left as they were.
                            sfHSNSummaryNew.ShowGroupDropArea = true;
                            sfHSNSummaryNew.IsGroupDropAreaExpanded = true;
                            sfHSNSummaryNew.AutoExpandGroups = true;
                            sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNSummaryNew.GroupColumnDescriptions.Add(
                                new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                {
                                    ColumnName = "ctlUploadFlag"
                                });
                        }
                    }
                    else
                    {
                        // Same test as in the error branch above. Keep the two in step so the grid
                        // that was grouped is the one that gets cleared.
                        if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) ||
                            (GstSession != null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                        {
                            // Both split grids lose their grouping together, mirroring the pair
                            // that the error branch groups.
                            sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                            sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                        }
                        else
                        {
                            sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                        }
                        // Only TabHSN is set here. TabHSNB2B and TabHSNB2C keep the colour they
                        // had after the reset at the top.
                        TabHSN.Foreground = Brushes.Black;
                    }
#region Corporate- SupEco Ecom Tabs
                    // Supplier-through-e-commerce and e-commerce tabs exist only in the corporate
                    // version with the schedule shown. They are reset to black here because
                    // SetDefaultTabColor above is not relied on for them.
                    if (IsCorporateVersion && IsEcomScheduleVisible)
                    {
                        TabSUPECOorSUBECOA.Foreground = Brushes.Black;
                        TabSUPECO.Foreground = Brushes.Black;
                        TabEcomOrEcomA.Foreground = Brushes.Black;
                        TabEcom.Foreground = Brushes.Black;

                        // When IsCorporateVersion or IsEcomScheduleVisible is false, none of the
                        // lists below are read. Their local rows then keep their previous flags
                        // even if the report carries errors for them.
                        if (ReturnStatus != null)
                        {
                            // Count() here is the LINQ extension over the list. A null clttx makes
                            // the ?. chain null and the comparison false, sending control to the
                            // else branch.
                            if (ReturnStatus.error_report?.clttx?.Count() > 0)
                            {
                                foreach (var itemSupEcoSec52 in ReturnStatus.error_report.clttx)
                                {
                                    // Rows match on operator id and the IGST, CGST and supplier
                                    // values. Amounts are compared for exact equality, so any
                                    // rounding difference from the portal leaves the row
                                    // unflagged.
                                    List<DBSupEcoSec52Detail> supEcoSec52Detail = DataSource.SupEcoSec52Detail.Where(x =>
                                                                                     x.ETIN == itemSupEcoSec52.etin &&
                                                                                     x.IGSTAmt == itemSupEcoSec52.igst &&
                                                                                     x.CGSTAmt == itemSupEcoSec52.cgst &&
                                                                                     x.SupplierVal == itemSupEcoSec52.suppval).ToList();
                                    if (supEcoSec52Detail != null)
                                    {
                                        foreach (var item in supEcoSec52Detail)
                                        {
                                            // These entries have no inner list, so each match
                                            // takes the code and message of the one entry whose
                                            // four values it shares.
                                            item.ErrorCode = itemSupEcoSec52.error_cd;
                                            item.ErrorMessage = itemSupEcoSec52.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                                // Three tabs turn red: the supplier tab, its combined parent and
                                // the Sec 52 sub-tab. The two parents were set black at the start
                                // of this block, so red here is the only way they change.
                                TabSUPECO.Foreground = Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = Brushes.Red;
                                tabSupecoCollectTaxSec52.Foreground = Brushes.Red;
                                // These grids, like B2B, do not set AutoExpandGroups, so the
                                // status group is expanded explicitly after the grouping is added.
                                sfSupEcoSec52.ShowGroupDropArea = true;
                                sfSupEcoSec52.IsGroupDropAreaExpanded = true;
                                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                                sfSupEcoSec52.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                // With "E" and "U" rows but no "V", the pick is Count - 2, the
                                // second-to-last group. With "E" rows alone, the single "E" group
                                // is last and Count - 1 opens it.
                                Group group = null;
                                if (DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfSupEcoSec52.View.Groups[sfSupEcoSec52.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfSupEcoSec52.View.Groups[sfSupEcoSec52.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.SupEcoSec52Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfSupEcoSec52.View.Groups[sfSupEcoSec52.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfSupEcoSec52.View.Groups[sfSupEcoSec52.View.Groups.Count - 1] as Group;
                                sfSupEcoSec52.ExpandGroup(group);
                            }
                            else
                            {
                                // Only the Sec 52 sub-tab is reset. The parent tabs were already
                                // set black at the top of this block and are left for the other
                                // sub-sections to turn red.
                                sfSupEcoSec52.GroupColumnDescriptions.Clear();
                                tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                            }

                            // Runs independently of the Sec 52 result above. Both share the parent
                            // tabs, which stay red if either had errors.
                            if (ReturnStatus.error_report?.paytx?.Count() > 0)
                            {
                                // paytx entries are matched against SupEcoSec9Of5Detail on the
                                // same four values used for Sec 52: ETIN, IGSTAmt, CGSTAmt and
                                // SupplierVal.
                                foreach (var itemSupEcoSec9Of5 in ReturnStatus.error_report.paytx)
                                {
                                    List<DBSupEcoSec9Of5Detail> supEcoSec9Of5Detail = DataSource.SupEcoSec9Of5Detail.Where(x =>
                                                                                   x.ETIN == itemSupEcoSec9Of5.etin &&
                                                                                   x.IGSTAmt == itemSupEcoSec9Of5.igst &&
                                                                                   x.CGSTAmt == itemSupEcoSec9Of5.cgst &&
                                                                                   x.SupplierVal == itemSupEcoSec9Of5.suppval).ToList();
                                    if (supEcoSec9Of5Detail != null)
                                    {
                                        foreach (var item in supEcoSec9Of5Detail)
                                        {
                                            item.ErrorCode = itemSupEcoSec9Of5.error_cd;
                                            item.ErrorMessage = itemSupEcoSec9Of5.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                                // The same two parent tabs turn red as for Sec 52, plus the
                                // Sec9Of5 pay-tax sub-tab. Either section alone is enough to keep
                                // the parents red.
                                TabSUPECO.Foreground = Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = Brushes.Red;
                                tabSupecoPayTaxSec9Of5.Foreground = Brushes.Red;
                                sfSupEcoSec9Of5.ShowGroupDropArea = true;
                                sfSupEcoSec9Of5.IsGroupDropAreaExpanded = true;
                                sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                                sfSupEcoSec9Of5.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfSupEcoSec9Of5.View.Groups[sfSupEcoSec9Of5.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfSupEcoSec9Of5.View.Groups[sfSupEcoSec9Of5.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfSupEcoSec9Of5.View.Groups[sfSupEcoSec9Of5.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfSupEcoSec9Of5.View.Groups[sfSupEcoSec9Of5.View.Groups.Count - 1] as Group;
                                sfSupEcoSec9Of5.ExpandGroup(group);
                            }
                            else
                            {
                                // Only tabSupecoPayTaxSec9Of5 is cleared. A red parent set by the
                                // Sec 52 section above stays red.
                                sfSupEcoSec9Of5.GroupColumnDescriptions.Clear();
                                tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;
                            }
                            #region supecoa
                            if (ReturnStatus.error_report?.clttxa?.Count() > 0)
                            {
                                foreach (var itemSupEcoaSec52 in ReturnStatus.error_report.clttxa)
                                {
                                    // clttxa entries are matched against SupEcoASec52Detail on
                                    // ETIN, IGSTAmt, CGSTAmt and SupplierVal, exactly as in the
                                    // base section.
                                    List<DBSupEcoASec52Detail> supEcoaSec52Detail = DataSource.SupEcoASec52Detail.Where(x =>
                                                                                     x.ETIN == itemSupEcoaSec52.etin &&
                                                                                     x.IGSTAmt == itemSupEcoaSec52.igst &&
                                                                                     x.CGSTAmt == itemSupEcoaSec52.cgst &&
                                                                                     x.SupplierVal == itemSupEcoaSec52.suppval).ToList();
                                    if (supEcoaSec52Detail != null)
                                    {
                                        foreach (var item in supEcoaSec52Detail)
                                        {
                                            item.ErrorCode = itemSupEcoaSec52.error_cd;
                                            item.ErrorMessage = itemSupEcoaSec52.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                                // Amended entries turn TabSUPECOA red instead of TabSUPECO. Both
                                // share TabSUPECOorSUBECOA as their parent.
                                TabSUPECOA.Foreground = Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = Brushes.Red;
                                tabSupecoaCollectTaxSec52.Foreground = Brushes.Red;
                                sfSupEcoASec52.ShowGroupDropArea = true;
                                sfSupEcoASec52.IsGroupDropAreaExpanded = true;
                                sfSupEcoASec52.GroupColumnDescriptions.Clear();
                                sfSupEcoASec52.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfSupEcoASec52.View.Groups[sfSupEcoASec52.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfSupEcoASec52.View.Groups[sfSupEcoASec52.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.SupEcoASec52Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfSupEcoASec52.View.Groups[sfSupEcoASec52.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfSupEcoASec52.View.Groups[sfSupEcoASec52.View.Groups.Count - 1] as Group;
                                sfSupEcoASec52.ExpandGroup(group);
                            }
                            else
                            {
                                // Clearing resets only the amended Sec 52 sub-tab; TabSUPECOA
                                // keeps any red set by the section that follows.
                                sfSupEcoASec52.GroupColumnDescriptions.Clear();
                                tabSupecoaCollectTaxSec52.Foreground = Brushes.Black;
                            }

                            if (ReturnStatus.error_report?.paytxa?.Count() > 0)
                            {
                                foreach (var itemSupEcoASec9Of5 in ReturnStatus.error_report.paytxa)
                                {
                                    // paytxa entries are matched against SupEcoASec9Of5Detail with
                                    // the same four exact-equality keys.
                                    List<DBSupEcoASec9Of5Detail> supEcoaSec9Of5Detail = DataSource.SupEcoASec9Of5Detail.Where(x =>
                                                                                   x.ETIN == itemSupEcoASec9Of5.etin &&
                                                                                   x.IGSTAmt == itemSupEcoASec9Of5.igst &&
                                                                                   x.CGSTAmt == itemSupEcoASec9Of5.cgst &&
                                                                                   x.SupplierVal == itemSupEcoASec9Of5.suppval).ToList();
                                    if (supEcoaSec9Of5Detail != null)
                                    {
                                        foreach (var item in supEcoaSec9Of5Detail)
                                        {
                                            item.ErrorCode = itemSupEcoASec9Of5.error_cd;
                                            item.ErrorMessage = itemSupEcoASec9Of5.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                                TabSUPECOA.Foreground = Brushes.Red;
                                TabSUPECOorSUBECOA.Foreground = Brushes.Red;
                                // TabSUPECOA, the shared parent and the amended pay-tax sub-tab
                                // all turn red.
                                tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Red;
                                sfSupEcoASec9Of5.ShowGroupDropArea = true;
                                sfSupEcoASec9Of5.IsGroupDropAreaExpanded = true;
                                sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                                sfSupEcoASec9Of5.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfSupEcoASec9Of5.View.Groups[sfSupEcoASec9Of5.View.Groups.Count - 1] as Group;
                                sfSupEcoASec9Of5.ExpandGroup(group);
                            }
                            else
                            {
                                sfSupEcoASec9Of5.GroupColumnDescriptions.Clear();
                                tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;
                            }
                            #endregion

                            if (ReturnStatus.error_report?.ecom_b2b?.Count() > 0)
                            {
                                foreach (var EcomB2b in ReturnStatus.error_report.ecom_b2b)
                                {
                                    // Entries with a null inv list are skipped. The rest are
                                    // matched per invoice, with code and message taken from the
                                    // rtin/stin entry.
                                    if (EcomB2b.inv != null)
                                    {
                                        foreach (var EcomB2bInv in EcomB2b.inv)
                                        {
                                            // E-commerce B2B rows match on recipient and supplier
                                            // ids, invoice number and invoice type.
                                            List<DBEcomB2bDetail> ecomB2bDetail = DataSource.EcomB2bDetail.Where(x =>
                                                                                  x.RTIN == EcomB2b.rtin &&
                                                                                  x.STIN == EcomB2b.stin &&
                                                                                  x.InvNo == EcomB2bInv.inum &&
                                                                                  x.InvoiceType == EcomB2bInv.inv_typ).ToList();
                                            if (ecomB2bDetail != null)
                                            {
                                                foreach (var item in ecomB2bDetail)
                                                {
                                                    item.ErrorCode = EcomB2b.error_cd;
                                                    item.ErrorMessage = EcomB2b.error_msg;
                                                    item.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        item.ActionFlag = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // E-commerce B2B errors turn the combined e-commerce tab, TabEcom
                                // and the B2B sub-tab red.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcom.Foreground = Brushes.Red;
                                tabEcomB2b.Foreground = Brushes.Red;
                                sfEcomB2binv.ShowGroupDropArea = true;
                                sfEcomB2binv.IsGroupDropAreaExpanded = true;
                                sfEcomB2binv.GroupColumnDescriptions.Clear();
                                sfEcomB2binv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                // This grid, like the other e-commerce grids, uses explicit
                                // ExpandGroup with the position rules used for B2B.
                                Group group = null;
                                if (DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomB2bDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomB2binv.View.Groups[sfEcomB2binv.View.Groups.Count - 1] as Group;
                                sfEcomB2binv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomB2binv.GroupColumnDescriptions.Clear();
                                tabEcomB2b.Foreground = Brushes.Black;
                            }

                            if (ReturnStatus.error_report?.ecom_b2c?.Count() > 0)
                            {
                                foreach (var EcomB2c in ReturnStatus.error_report.ecom_b2c)
                                {
                                    // Taxable value and rate must both equal the portal's values
                                    // exactly for a row to match.
                                    List<DBEcomB2cDetail> ecomB2cDetail = DataSource.EcomB2cDetail.Where(x =>
                                                                                 x.STIN == EcomB2c.stin &&
                                                                                 x.POS == EcomB2c.pos &&
                                                                                 x.SupplyType == EcomB2c.sply_ty &&
                                                                                 x.TaxableValue == EcomB2c.txval &&
                                                                                 x.Rate == EcomB2c.rt).ToList();
                                    if (ecomB2cDetail != null)
                                    {
                                        foreach (var item in ecomB2cDetail)
                                        {
                                            // Every row with all five equal values takes this
                                            // entry's code and message.
                                            item.ErrorCode = EcomB2c.error_cd;
                                            item.ErrorMessage = EcomB2c.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                                // B2C errors turn the same two parents red as B2B, plus
                                // tabEcomB2c.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcom.Foreground = Brushes.Red;
                                tabEcomB2c.Foreground = Brushes.Red;
                                sfEcomB2cinv.ShowGroupDropArea = true;
                                sfEcomB2cinv.IsGroupDropAreaExpanded = true;
                                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                                sfEcomB2cinv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomB2cDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomB2cinv.View.Groups[sfEcomB2cinv.View.Groups.Count - 1] as Group;
                                sfEcomB2cinv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomB2cinv.GroupColumnDescriptions.Clear();
                                tabEcomB2c.Foreground = Brushes.Black;
                            }
                            if (ReturnStatus.error_report?.ecom_urp2b?.Count() > 0)
                            {
                                foreach (var EcomUrp2B in ReturnStatus.error_report.ecom_urp2b)
                                {
                                    if (EcomUrp2B.inv != null)
                                    {
                                        foreach (var EcomUrp2BInv in EcomUrp2B.inv)
                                        {
                                            // Unregistered-supplier B2B rows carry no supplier id,
                                            // so only RTIN, InvNo and InvoiceType are compared.
                                            List<DBEcomUrpToBDetail> ecomUrpToBDetail = DataSource.EcomUrpToBDetail.Where(x =>
                                                                                   x.RTIN == EcomUrp2B.rtin &&
                                                                                   x.InvNo == EcomUrp2BInv.inum &&
                                                                                   x.InvoiceType == EcomUrp2BInv.inv_typ).ToList();
                                            if (ecomUrpToBDetail != null)
                                            {
                                                foreach (var item in ecomUrpToBDetail)
                                                {
                                                    item.ErrorCode = EcomUrp2B.error_cd;
                                                    item.ErrorMessage = EcomUrp2B.error_msg;
                                                    item.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        item.ActionFlag = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // The combined e-commerce tab and TabEcom turn red along with
                                // tabEcomUrp2b.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcom.Foreground = Brushes.Red;
                                tabEcomUrp2b.Foreground = Brushes.Red;
                                sfEcomUrp2binv.ShowGroupDropArea = true;
                                sfEcomUrp2binv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2binv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomUrpToBDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomUrp2binv.View.Groups[sfEcomUrp2binv.View.Groups.Count - 1] as Group;
                                sfEcomUrp2binv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomUrp2binv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2b.Foreground = Brushes.Black;
                            }
                            if (ReturnStatus.error_report?.ecom_urp2c?.Count() > 0)
                            {
                                foreach (var EcomUrp2C in ReturnStatus.error_report.ecom_urp2c)
                                {
                                    // No supplier or recipient id is compared here: POS,
                                    // SupplyType, TaxableValue and Rate must all be equal.
                                    List<DBEcomUrpToCDetail> ecomUrpToCDetail = DataSource.EcomUrpToCDetail.Where(x =>
                                                                                 x.POS == EcomUrp2C.pos &&
                                                                                 x.SupplyType == EcomUrp2C.sply_ty &&
                                                                                 x.TaxableValue == EcomUrp2C.txval &&
                                                                                 x.Rate == EcomUrp2C.rt).ToList();
                                    if (ecomUrpToCDetail != null)
                                    {
                                        foreach (var item in ecomUrpToCDetail)
                                        {
                                            item.ErrorCode = EcomUrp2C.error_cd;
                                            item.ErrorMessage = EcomUrp2C.error_msg;
                                            item.ctlUploadFlag = "E";
                                            if (DataSource.ViewMode.Contains("Save"))
                                                item.ActionFlag = "";
                                        }
                                    }
                                }
                                // URP-to-C errors turn the same two parents red, plus
                                // tabEcomUrp2c.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcom.Foreground = Brushes.Red;
                                tabEcomUrp2c.Foreground = Brushes.Red;
                                sfEcomUrp2cinv.ShowGroupDropArea = true;
                                sfEcomUrp2cinv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2cinv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomUrp2cinv.View.Groups[sfEcomUrp2cinv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomUrp2cinv.View.Groups[sfEcomUrp2cinv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomUrpToCDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomUrp2cinv.View.Groups[sfEcomUrp2cinv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomUrp2cinv.View.Groups[sfEcomUrp2cinv.View.Groups.Count - 1] as Group;
                                sfEcomUrp2cinv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomUrp2cinv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2c.Foreground = Brushes.Black;
                            }
                            if (ReturnStatus.error_report?.ecoma_b2ba?.Count() > 0)
                            {
                                foreach (var EcomB2ba in ReturnStatus.error_report.ecoma_b2ba)
                                {
                                    if (EcomB2ba.inv != null)
                                    {
                                        foreach (var EcomB2baInv in EcomB2ba.inv)
                                        {
                                            // Amended e-commerce B2B rows in EcomB2baDetail use
                                            // the same four keys as ecom_b2b: RTIN, STIN, InvNo
                                            // and InvoiceType.
                                            List<DBEcomB2baDetail> dbEcomB2baDetail = DataSource.EcomB2baDetail.Where(x =>
                                                                                   x.RTIN == EcomB2ba.rtin &&
                                                                                   x.STIN == EcomB2ba.stin &&
                                                                                   x.InvNo == EcomB2baInv.inum &&
                                                                                   x.InvoiceType == EcomB2baInv.inv_typ).ToList();
                                            if (dbEcomB2baDetail != null)
                                            {
                                                foreach (var item in dbEcomB2baDetail)
                                                {
                                                    item.ErrorCode = EcomB2ba.error_cd;
                                                    item.ErrorMessage = EcomB2ba.error_msg;
                                                    item.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        item.ActionFlag = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // Amended sections turn TabEcomA red instead of TabEcom. Both
                                // share TabEcomOrEcomA as their parent.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcomA.Foreground = Brushes.Red;
                                tabEcomB2ba.Foreground = Brushes.Red;
                                sfEcomB2bainv.ShowGroupDropArea = true;
                                sfEcomB2bainv.IsGroupDropAreaExpanded = true;
                                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                                sfEcomB2bainv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomB2baDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomB2bainv.View.Groups[sfEcomB2bainv.View.Groups.Count - 1] as Group;
                                sfEcomB2bainv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomB2bainv.GroupColumnDescriptions.Clear();
                                tabEcomB2ba.Foreground = Brushes.Black;
                            }
                            if (ReturnStatus.error_report?.ecoma_b2ca?.Count() > 0)
                            {
                                foreach (var EcomB2ca in ReturnStatus.error_report.ecoma_b2ca)
                                {
                                    if (EcomB2ca.itms != null)
                                    {
                                        foreach (var item in EcomB2ca.itms)
                                        {
                                            // The amended B2C entries carry rate and taxable value
                                            // per item, so each item is matched separately against
                                            // the same parent keys.
                                            List<DBEcomB2caDetail> dbEcomB2caDetail = DataSource.EcomB2caDetail.Where(x =>
                                                                                     x.STIN == EcomB2ca.stin &&
                                                                                     x.POS == EcomB2ca.pos &&
                                                                                     x.SupplyType == EcomB2ca.sply_ty &&
                                                                                     x.Rate == item.rt &&
                                                                                     x.TaxableValue == item.txval).ToList();
                                            if (dbEcomB2caDetail != null)
                                            {
                                                foreach (var dbitem in dbEcomB2caDetail)
                                                {
                                                    // dbitem names the local row, because item already
                                                    // names the report's rate line in this loop. Code
                                                    // and message still come from the parent entry.
                                                    dbitem.ErrorCode = EcomB2ca.error_cd;
                                                    dbitem.ErrorMessage = EcomB2ca.error_msg;
                                                    dbitem.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        dbitem.ActionFlag = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // TabEcomA, the B2CA sub-tab and the shared parent turn red.
                                TabEcomA.Foreground = Brushes.Red;
                                tabEcomB2ca.Foreground = Brushes.Red;
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                sfEcomB2cainv.ShowGroupDropArea = true;
                                sfEcomB2cainv.IsGroupDropAreaExpanded = true;
                                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                                sfEcomB2cainv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomB2caDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomB2cainv.View.Groups[sfEcomB2cainv.View.Groups.Count - 1] as Group;
                                sfEcomB2cainv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomB2cainv.GroupColumnDescriptions.Clear();
                                tabEcomB2ca.Foreground = Brushes.Black;
                            }
                            if (ReturnStatus.error_report?.ecoma_urp2ba?.Count() > 0)
                            {
                                foreach (var EcomUrp2BA in ReturnStatus.error_report.ecoma_urp2ba)
                                {
                                    if (EcomUrp2BA.inv != null)
                                    {
                                        foreach (var EcomUrp2BAInv in EcomUrp2BA.inv)
                                        {
                                            // Amended URP-to-B rows are matched on RTIN, InvNo and
                                            // InvoiceType, with no supplier id.
                                            List<DBEcomUrpToBaDetail> dbEcomUrpToBaDetail = DataSource.EcomUrpToBaDetail.Where(x =>
                                                                                            x.RTIN == EcomUrp2BA.rtin &&
                                                                                            x.InvNo == EcomUrp2BAInv.inum &&
                                                                                            x.InvoiceType == EcomUrp2BAInv.inv_typ).ToList();
                                            if (dbEcomUrpToBaDetail != null)
                                            {
                                                foreach (var item in dbEcomUrpToBaDetail)
                                                {
                                                    item.ErrorCode = EcomUrp2BA.error_cd;
                                                    item.ErrorMessage = EcomUrp2BA.error_msg;
                                                    item.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        item.ActionFlag = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // The shared parent, TabEcomA and tabEcomUrp2ba turn red.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcomA.Foreground = Brushes.Red;
                                tabEcomUrp2ba.Foreground = Brushes.Red;
                                sfEcomUrp2bainv.ShowGroupDropArea = true;
                                sfEcomUrp2bainv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2bainv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomUrp2bainv.View.Groups[sfEcomUrp2bainv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomUrp2bainv.View.Groups[sfEcomUrp2bainv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomUrp2bainv.View.Groups[sfEcomUrp2bainv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomUrp2bainv.View.Groups[sfEcomUrp2bainv.View.Groups.Count - 1] as Group;
                                sfEcomUrp2bainv.ExpandGroup(group);
                            }
                            else
                            {
                                sfEcomUrp2bainv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2ba.Foreground = Brushes.Black;
                            }
                            if (ReturnStatus.error_report?.ecoma_urp2ca?.Count() > 0)
                            {
                                foreach (var EcomUrp2Ca in ReturnStatus.error_report.ecoma_urp2ca)
                                {
                                    if (EcomUrp2Ca.itms != null)
                                    {
                                        foreach (var item in EcomUrp2Ca.itms)
                                        {
                                            // Each item of an amended URP-to-C entry runs its own
                                            // lookup, combining the parent's POS and SupplyType
                                            // with the item's rate and taxable value.
                                            List<DBEcomUrpToCaDetail> dbEcomUrpToCaDetail = DataSource.EcomUrpToCaDetail.Where(x =>
                                                                                     x.POS == EcomUrp2Ca.pos &&
                                                                                     x.SupplyType == EcomUrp2Ca.sply_ty &&
                                                                                     x.Rate == item.rt &&
                                                                                     x.TaxableValue == item.txval).ToList();
                                            if (dbEcomUrpToCaDetail != null)
                                            {
                                                foreach (var dbitem in dbEcomUrpToCaDetail)
                                                {
                                                    dbitem.ErrorCode = EcomUrp2Ca.error_cd;
                                                    dbitem.ErrorMessage = EcomUrp2Ca.error_msg;
                                                    dbitem.ctlUploadFlag = "E";
                                                    if (DataSource.ViewMode.Contains("Save"))
                                                        dbitem.ActionFlag = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // The shared parent, TabEcomA and tabEcomUrp2ca turn red.
                                TabEcomOrEcomA.Foreground = Brushes.Red;
                                TabEcomA.Foreground = Brushes.Red;
                                tabEcomUrp2ca.Foreground = Brushes.Red;
                                sfEcomUrp2cainv.ShowGroupDropArea = true;
                                sfEcomUrp2cainv.IsGroupDropAreaExpanded = true;
                                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                                sfEcomUrp2cainv.GroupColumnDescriptions.Add(
                                    new Syncfusion.UI.Xaml.Grid.GroupColumnDescription
                                    {
                                        ColumnName = "ctlUploadFlag"
                                    });
                                Group group = null;
                                if (DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                    DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    if (DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    {
                                        group = sfEcomUrp2cainv.View.Groups[sfEcomUrp2cainv.View.Groups.Count - 3] as Group;
                                    }
                                    else
                                        group = sfEcomUrp2cainv.View.Groups[sfEcomUrp2cainv.View.Groups.Count - 2] as Group;
                                }
                                else if (DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "U").Count() > 0 &&
                                         DataSource.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                {
                                    group = sfEcomUrp2cainv.View.Groups[sfEcomUrp2cainv.View.Groups.Count - 2] as Group;
                                }
                                else
                                    group = sfEcomUrp2cainv.View.Groups[sfEcomUrp2cainv.View.Groups.Count - 1] as Group;
                                sfEcomUrp2cainv.ExpandGroup(group);
                            }
                            else
                            {
                                // Only tabEcomUrp2ca is cleared. Parent tabs made red by any
                                // earlier e-commerce sub-section stay red.
                                sfEcomUrp2cainv.GroupColumnDescriptions.Clear();
                                tabEcomUrp2ca.Foreground = Brushes.Black;
                            }
                        }
                    }
#endregion
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The caller sees no failure, and tabs and grids keep
                // whatever state was reached before the exception.
                Logger.Error(ex);
            }
        }
    }
}
