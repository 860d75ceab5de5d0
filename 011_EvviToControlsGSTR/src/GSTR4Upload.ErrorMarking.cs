/*
 * Writes the error codes and messages from a return-status error report onto matching upload
 * records, then restyles each section's tab and Syncfusion grid to match. The single method walks
 * the error_report lists in a fixed order: b2b, b2ba, b2bur, b2bura, imp_s, imp_sa, cdnr, cdnra,
 * cdnur, cdnura, txos, txosa, at, ata, txpd, txpda and tds. In each section it matches report
 * entries to rows of the shared DataSource collections by comparing the row Id with api_ref_id. It
 * sets the code, the message and the "E" upload flag on each match, groups the grid by
 * ctlUploadFlag and turns the tab red. A section with no entries has its grouping cleared and its
 * tab set back to black. Any exception stops the sections that follow it and is only logged.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using static EvviTo.Core.Gstr4;
using EvviTo.JsonModels;
using System.Windows.Media;
using Gstr4Json = EvviTo.JsonModels.Gstr4Json;
using Syncfusion.XlsIO;
using Syncfusion.Data;
using System.Windows.Forms;
using System.Windows;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Changes the DataSource rows in place and returns nothing. Rows that appear in no error
        /// entry keep whatever ErrorCode, ErrorMessage and ctlUploadFlag they already had, because
        /// nothing here resets those fields. Each section's tab and grid, however, is set again on
        /// every call, either to the error style or back to black with no grouping. That means a
        /// second report overrides the look left by the first, even though it does not clear the
        /// row-level marks.
        /// </summary>
        private void MarkErrorInDataSource(Gstr4ReturnStatusJson ReturnStatus)
        {
            // One try block covers every section. An exception in, say, the cdnr section is caught
            // at the bottom, so cdnr and every later section keep the tab colour and grouping from
            // before this call.
            try
            {
                // A null report returns before any tab or grid is touched, so the screen keeps
                // exactly the marking a previous call left on it.
                if (ReturnStatus == null)
                {
                    return;
                }
                // The null-conditional chain makes a null error_report, a null b2b list or an
                // empty one all fail the "> 0" test. Each of those cases goes to the else branch
                // and resets the B2B tab.
                if (ReturnStatus?.error_report?.b2b?.Count > 0)
                {
                    // Each b2b entry carries one error_cd and error_msg. That single pair is
                    // copied to every invoice listed under the entry.
                    foreach (Gstr4Json.B2B b2b in ReturnStatus.error_report.b2b)
                    {
                        foreach (Gstr4Json.B2B.Inv b2bInv in b2b.inv)
                        {
                            // ToList collects the matching rows first, so their fields are set on
                            // a fixed list rather than while the Where query is still running. An
                            // invoice whose api_ref_id matches no row changes nothing, and if
                            // several rows share the Id, all of them are marked.
                            foreach (B2BInv rec in DataSource.B2BInvs.Where(a => a.Id == (int)b2bInv.api_ref_id).ToList())
                            {
                                // If two error entries list the same api_ref_id, the later entry's
                                // code and message overwrite the earlier one's. For example,
                                // entries with codes A then B that both name Id 7 leave row 7
                                // holding code B.
                                rec.ErrorCode = b2b.error_cd;
                                rec.ErrorMessage = b2b.error_msg;
                                // "E" is the value the grid groups on below, so every row marked
                                // in this call lands in the same ctlUploadFlag group.
                                rec.ctlUploadFlag = "E";
                                // Contains does a substring test, so any ViewMode holding "Save"
                                // clears the action flag of each errored row. A null ViewMode
                                // throws here only once some row has matched, and the catch then
                                // skips the remaining sections.
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }
                        }
                    }
                    // A red tab flags sections that have errors even when that tab is not the one
                    // being viewed.
                    TabB2B.Foreground = Brushes.Red;
                    // Showing the group drop area keeps the ctlUploadFlag grouping visible, so the
                    // user can see why the rows are split into groups.
                    sfb2binv.ShowGroupDropArea = true;
                    sfb2binv.IsGroupDropAreaExpanded = true;
                    // Like the other sections, the grouping is cleared before it is added, so a
                    // repeated error report does not append another ctlUploadFlag description.
                    sfb2binv.GroupColumnDescriptions.Clear(); sfb2binv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    // The group to open is picked by position from the end of View.Groups. The
                    // offset is 3, 2 or 1, depending on which action flags are present anywhere in
                    // B2BInvs. These tests run after the loop above, so rows whose flag was just
                    // cleared in Save mode no longer count as I, D or U.
                    Group singleExpandFlag = null;
                    // Each Where/Count pair scans the whole collection, not just the errored rows.
                    // The first branch needs at least one row each flagged I, D and U. For
                    // example, with 4 groups it opens index 4 - 3 = 1.
                    if (DataSource.B2BInvs.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.B2BInvs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2BInvs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        // This index assumes View.Groups already reflects the grouping added
                        // above. If fewer groups exist than the offset, the first group is taken.
                        singleExpandFlag = sfb2binv.View.Groups[Math.Max(0, sfb2binv.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BInvs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2BInvs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        // This branch covers D and U present without I. With 3 groups it opens
                        // index 1. If there is only 1 group, Count - 2 is -1, and Math.Max turns
                        // that into index 0.
                        singleExpandFlag = sfb2binv.View.Groups[Math.Max(0, sfb2binv.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfb2binv.View.Groups[sfb2binv.View.Groups.Count - 1] as Group;
                    }
                    // Only the chosen group is expanded. Other groups keep their current state,
                    // because AutoExpandGroups is not set for this grid.
                    sfb2binv.ExpandGroup(singleExpandFlag);
                }
                else
                {
                    // With no B2B errors, the grouping is removed and the tab goes back to black,
                    // undoing the style a previous report may have applied.
                    sfb2binv.GroupColumnDescriptions.Clear();
                    TabB2B.Foreground = Brushes.Black;
                }


                // B2BA amendments follow the same steps as B2B, using the b2ba entries' inv lists,
                // the B2BAInvs collection, the sfb2bainv grid and TabB2BA.
                if (ReturnStatus?.error_report?.b2ba?.Count > 0)
                {
                    foreach (Gstr4Json.B2BA b2ba in ReturnStatus.error_report.b2ba)
                    {
                        foreach (Gstr4Json.B2BA.B2BAInv b2bInv in b2ba.inv)
                        {
                            // As in B2B, every invoice in one b2ba entry takes that entry's single
                            // error code and message.
                            foreach (B2BAInv rec in DataSource.B2BAInvs.Where(a => a.Id == (int)b2bInv.api_ref_id).ToList())
                            {
                                rec.ErrorCode = b2ba.error_cd;
                                rec.ErrorMessage = b2ba.error_msg;
                                rec.ctlUploadFlag = "E";
                                // Save mode clears ActionFlag before the I/D/U checks below, so
                                // cleared rows no longer steer which group opens.
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }
                        }
                    }
                    TabB2BA.Foreground = Brushes.Red;
                    sfb2bainv.ShowGroupDropArea = true;
                    sfb2bainv.IsGroupDropAreaExpanded = true;
                    sfb2bainv.GroupColumnDescriptions.Clear(); sfb2bainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    // Same positional choice as B2B. The offset from the end of
                    // sfb2bainv.View.Groups is 3, 2 or 1, depending on which action flags B2BAInvs
                    // holds.
                    Group singleExpandFlag = null;
                    if (DataSource.B2BAInvs.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.B2BAInvs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2BAInvs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfb2bainv.View.Groups[Math.Max(0, sfb2bainv.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BAInvs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2BAInvs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfb2bainv.View.Groups[Math.Max(0, sfb2bainv.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        // The fallback takes the last group without a Math.Max clamp, unlike the
                        // two branches above it.
                        singleExpandFlag = sfb2bainv.View.Groups[sfb2bainv.View.Groups.Count - 1] as Group;
                    }
                    sfb2bainv.ExpandGroup(singleExpandFlag);
                }
                else
                {
                    // No b2ba entries: the grouping is cleared and TabB2BA is reset to black.
                    sfb2bainv.GroupColumnDescriptions.Clear();
                    TabB2BA.Foreground = Brushes.Black;
                }

                // Unregistered B2B entries list their records under itms rather than inv, but the
                // marking and grid handling are otherwise the same as B2B.
                if (ReturnStatus?.error_report?.b2bur?.Count > 0)
                {
                    foreach (Gstr4Json.B2BUR b2bur in ReturnStatus.error_report.b2bur)
                    {
                        foreach (Gstr4Json.B2BUR.Itm2 b2burInv in b2bur.itms)
                        {
                            // Matches B2burs rows by Id. Each item takes the error code and
                            // message of the b2bur entry that contains it.
                            foreach (B2BUr rec in DataSource.B2burs.Where(a => a.Id == (int)b2burInv.api_ref_id).ToList())
                            {
                                rec.ErrorCode = b2bur.error_cd;
                                rec.ErrorMessage = b2bur.error_msg;
                                rec.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }
                        }
                    }
                    TabB2BUR.Foreground = Brushes.Red;
                    sfb2bur.ShowGroupDropArea = true;
                    sfb2bur.IsGroupDropAreaExpanded = true;
                    sfb2bur.GroupColumnDescriptions.Clear(); sfb2bur.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    if (DataSource.B2burs.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.B2burs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2burs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfb2bur.View.Groups[Math.Max(0, sfb2bur.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2burs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2burs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfb2bur.View.Groups[Math.Max(0, sfb2bur.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfb2bur.View.Groups[sfb2bur.View.Groups.Count - 1] as Group;
                    }
                    // Only the selected sfb2bur group is expanded.
                    sfb2bur.ExpandGroup(singleExpandFlag);
                }
                else
                {
                    // No b2bur entries: the grouping is cleared and TabB2BUR is reset to black.
                    sfb2bur.GroupColumnDescriptions.Clear();
                    TabB2BUR.Foreground = Brushes.Black;
                }

                // B2BURA amendments repeat the B2BUR steps, using itms lists, the B2burAs
                // collection, the sfb2bura grid and TabB2BURA.
                if (ReturnStatus?.error_report?.b2bura?.Count > 0)
                {
                    foreach (Gstr4Json.B2BURA b2bura in ReturnStatus.error_report.b2bura)
                    {
                        foreach (Gstr4Json.B2BURA.B2BURAItm b2buraInv in b2bura.itms)
                        {
                            // Every matching B2burAs row takes the code and message of the
                            // enclosing b2bura entry. A later entry naming the same Id overwrites
                            // them.
                            foreach (B2BUrA rec in DataSource.B2burAs.Where(b => b.Id == (int)b2buraInv.api_ref_id).ToList())
                            {
                                rec.ErrorCode = b2bura.error_cd;
                                rec.ErrorMessage = b2bura.error_msg;
                                rec.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }
                        }
                    }
                    TabB2BURA.Foreground = Brushes.Red;
                    sfb2bura.ShowGroupDropArea = true;
                    sfb2bura.IsGroupDropAreaExpanded = true;
                    sfb2bura.GroupColumnDescriptions.Clear(); sfb2bura.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // The positional group choice works as in B2B: offsets 3, 2 or 1 from the end
                    // of sfb2bura.View.Groups.
                    if (DataSource.B2burAs.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.B2burAs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2burAs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfb2bura.View.Groups[Math.Max(0, sfb2bura.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2burAs.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.B2burAs.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfb2bura.View.Groups[Math.Max(0, sfb2bura.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfb2bura.View.Groups[sfb2bura.View.Groups.Count - 1] as Group;
                    }
                    sfb2bura.ExpandGroup(singleExpandFlag);

                }
                else
                {
                    // No b2bura entries: the grouping is cleared and TabB2BURA is reset to black.
                    sfb2bura.GroupColumnDescriptions.Clear();
                    TabB2BURA.Foreground = Brushes.Black;
                }

                // Import-of-services entries are flat. Each entry carries its own api_ref_id,
                // error_cd and error_msg, so one entry marks the rows with that Id rather than a
                // list of items.
                if (ReturnStatus?.error_report?.imp_s?.Count > 0)
                {
                    foreach (Gstr4Json.IMPS impsInv in ReturnStatus.error_report.imp_s)
                    {
                        // Because the code comes from the same entry that names the Id, two rows
                        // can carry different messages even though both errors came from the imp_s
                        // section.
                        foreach (ImportService rec in DataSource.ImportServices.Where(a => a.Id == (int)impsInv.api_ref_id).ToList())
                        {
                            rec.ErrorCode = impsInv.error_cd;
                            rec.ErrorMessage = impsInv.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";

                        }
                    }
                    TabImps.Foreground = Brushes.Red;
                    sfimps.ShowGroupDropArea = true;
                    sfimps.IsGroupDropAreaExpanded = true;
                    sfimps.GroupColumnDescriptions.Clear(); sfimps.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // The ImportServices flag checks pick the sfimps group to open, using the same
                    // positional rule as B2B.
                    if (DataSource.ImportServices.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.ImportServices.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.ImportServices.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfimps.View.Groups[Math.Max(0, sfimps.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.ImportServices.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.ImportServices.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfimps.View.Groups[Math.Max(0, sfimps.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        // Fallback: the last sfimps group, with no clamp.
                        singleExpandFlag = sfimps.View.Groups[sfimps.View.Groups.Count - 1] as Group;
                    }
                    sfimps.ExpandGroup(singleExpandFlag);

                }
                else
                {
                    // No imp_s entries: the grouping is cleared and TabImps is reset to black.
                    sfimps.GroupColumnDescriptions.Clear();
                    TabImps.Foreground = Brushes.Black;
                }

                // Import-of-services amendments are flat like imp_s, and are matched against
                // ImportServiceAmedments by Id.
                if (ReturnStatus?.error_report?.imp_sa?.Count > 0)
                {
                    foreach (Gstr4Json.IMPSA impsaInv in ReturnStatus.error_report.imp_sa)
                    {
                        // Each imp_sa entry marks only the rows whose Id equals its own
                        // api_ref_id.
                        foreach (ImportServiceAmedment rec in DataSource.ImportServiceAmedments.Where(a => a.Id == (int)impsaInv.api_ref_id).ToList())
                        {
                            rec.ErrorCode = impsaInv.error_cd;
                            rec.ErrorMessage = impsaInv.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";

                        }
                    }
                    TabImpsa.Foreground = Brushes.Red;
                    sfimpsa.ShowGroupDropArea = true;
                    sfimpsa.IsGroupDropAreaExpanded = true;
                    sfimpsa.GroupColumnDescriptions.Clear(); sfimpsa.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // Group choice for sfimpsa follows the same I/D/U rule used by the earlier
                    // sections.
                    if (DataSource.ImportServiceAmedments.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.ImportServiceAmedments.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.ImportServiceAmedments.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfimpsa.View.Groups[Math.Max(0, sfimpsa.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.ImportServiceAmedments.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.ImportServiceAmedments.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfimpsa.View.Groups[Math.Max(0, sfimpsa.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfimpsa.View.Groups[sfimpsa.View.Groups.Count - 1] as Group;
                    }
                    sfimpsa.ExpandGroup(singleExpandFlag);

                }
                else
                {
                    // No imp_sa entries: the grouping is cleared and TabImpsa is reset to black.
                    sfimpsa.GroupColumnDescriptions.Clear();
                    TabImpsa.Foreground = Brushes.Black;
                }

                // Credit/debit note entries list their notes under nt, and each note's api_ref_id
                // is matched against CreditDebits.
                if (ReturnStatus?.error_report?.cdnr?.Count > 0)
                {
                    foreach (Gstr4Json.CDNR cdn in ReturnStatus.error_report.cdnr)
                    {
                        foreach (Gstr4Json.CDNR.Nt cdnnote in cdn.nt)
                        {
                            // Every note in one cdnr entry takes that entry's single code and
                            // message.
                            foreach (CreditDebit rec in DataSource.CreditDebits.Where(a => a.Id == (int)cdnnote.api_ref_id).ToList())
                            {
                                rec.ErrorCode = cdn.error_cd;
                                rec.ErrorMessage = cdn.error_msg;
                                rec.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }

                        }
                    }
                    TabCDNR.Foreground = Brushes.Red;
                    sfcdninv.ShowGroupDropArea = true;
                    sfcdninv.IsGroupDropAreaExpanded = true;
                    // Like the B2B grid, this clears the grouping before adding it.
                    sfcdninv.GroupColumnDescriptions.Clear(); sfcdninv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // The flag checks over CreditDebits decide whether the third-last, second-last
                    // or last sfcdninv group is expanded.
                    if (DataSource.CreditDebits.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.CreditDebits.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CreditDebits.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdninv.View.Groups[Math.Max(0, sfcdninv.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.CreditDebits.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CreditDebits.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdninv.View.Groups[Math.Max(0, sfcdninv.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfcdninv.View.Groups[sfcdninv.View.Groups.Count - 1] as Group;
                    }
                    sfcdninv.ExpandGroup(singleExpandFlag);
                }
                else
                {
                    // No cdnr entries: the grouping is cleared and TabCDNR is reset to black.
                    sfcdninv.GroupColumnDescriptions.Clear();
                    TabCDNR.Foreground = Brushes.Black;
                }

                // Credit/debit note amendments follow the cdnr pattern, using nt lists and the
                // CreditDebitAmedments collection.
                if (ReturnStatus?.error_report?.cdnra?.Count > 0)
                {
                    foreach (Gstr4Json.CDNRA cdna in ReturnStatus.error_report.cdnra)
                    {
                        foreach (Gstr4Json.CDNRA.CDNRANT cdnnote in cdna.nt)
                        {
                            // Notes with no matching CreditDebitAmedments row are passed over
                            // without any effect.
                            foreach (CreditDebitAmedment rec in DataSource.CreditDebitAmedments.Where(a => a.Id == (int)cdnnote.api_ref_id).ToList())
                            {
                                rec.ErrorCode = cdna.error_cd;
                                rec.ErrorMessage = cdna.error_msg;
                                rec.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }

                        }
                    }
                    TabCDNRA.Foreground = Brushes.Red;
                    sfcdnainv.ShowGroupDropArea = true;
                    sfcdnainv.IsGroupDropAreaExpanded = true;
                    // The grouping is cleared before it is added, so repeated error reports do
                    // not append duplicate ctlUploadFlag descriptions.
                    sfcdnainv.GroupColumnDescriptions.Clear(); sfcdnainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // The positional group choice for sfcdnainv uses the same offsets as the other
                    // nested sections.
                    if (DataSource.CreditDebitAmedments.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.CreditDebitAmedments.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CreditDebitAmedments.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdnainv.View.Groups[Math.Max(0, sfcdnainv.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.CreditDebitAmedments.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CreditDebitAmedments.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdnainv.View.Groups[Math.Max(0, sfcdnainv.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfcdnainv.View.Groups[sfcdnainv.View.Groups.Count - 1] as Group;
                    }
                    sfcdnainv.ExpandGroup(singleExpandFlag);
                }
                else
                {
                    // No cdnra entries: the grouping is cleared and TabCDNRA is reset to black.
                    sfcdnainv.GroupColumnDescriptions.Clear();
                    TabCDNRA.Foreground = Brushes.Black;
                }

                // Unregistered credit/debit notes list their records under itms, matched against
                // CreditDebitsUnregister.
                if (ReturnStatus?.error_report?.cdnur?.Count > 0)
                {
                    foreach (Gstr4Json.CDNUR cdnur in ReturnStatus.error_report.cdnur)
                    {
                        foreach (Gstr4Json.CDNUR.Itm8 cdnritem in cdnur.itms)
                        {
                            // Each matched row takes the enclosing cdnur entry's code and message.
                            // In Save mode its ActionFlag is also cleared.
                            foreach (CDNur rec in DataSource.CreditDebitsUnregister.Where(a => a.Id == (int)cdnritem.api_ref_id).ToList())
                            {
                                rec.ErrorCode = cdnur.error_cd;
                                rec.ErrorMessage = cdnur.error_msg;
                                rec.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }

                        }
                    }
                    TabCDNUR.Foreground = Brushes.Red;
                    sfcdnurinv.ShowGroupDropArea = true;
                    sfcdnurinv.IsGroupDropAreaExpanded = true;
                    sfcdnurinv.GroupColumnDescriptions.Clear(); sfcdnurinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // CreditDebitsUnregister flags decide which sfcdnurinv group opens, by the
                    // same offsets from the end of the group list.
                    if (DataSource.CreditDebitsUnregister.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.CreditDebitsUnregister.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CreditDebitsUnregister.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdnurinv.View.Groups[Math.Max(0, sfcdnurinv.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.CreditDebitsUnregister.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CreditDebitsUnregister.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdnurinv.View.Groups[Math.Max(0, sfcdnurinv.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfcdnurinv.View.Groups[sfcdnurinv.View.Groups.Count - 1] as Group;
                    }
                    sfcdnurinv.ExpandGroup(singleExpandFlag);

                }
                else
                {
                    // No cdnur entries: the grouping is cleared and TabCDNUR is reset to black.
                    sfcdnurinv.GroupColumnDescriptions.Clear();
                    TabCDNUR.Foreground = Brushes.Black;
                }

                // Unregistered note amendments use itms lists and the DataSource.CDNURA
                // collection.
                if (ReturnStatus?.error_report?.cdnura?.Count > 0)
                {
                    foreach (Gstr4Json.CDNURA cdnura in ReturnStatus.error_report.cdnura)
                    {
                        foreach (Gstr4Json.CDNURA.CDNURAItm cdnritem in cdnura.itms)
                        {
                            // Matching is by Id against each item's api_ref_id, with the
                            // entry-level code and message applied to every item.
                            foreach (CDNurA rec in DataSource.CDNURA.Where(a => a.Id == (int)cdnritem.api_ref_id).ToList())
                            {
                                rec.ErrorCode = cdnura.error_cd;
                                rec.ErrorMessage = cdnura.error_msg;
                                rec.ctlUploadFlag = "E";
                                if (DataSource.ViewMode.Contains("Save"))
                                    rec.ActionFlag = "";
                            }

                        }
                    }
                    TabCDNURA.Foreground = Brushes.Red;
                    sfcdnurainv.ShowGroupDropArea = true;
                    sfcdnurainv.IsGroupDropAreaExpanded = true;
                    sfcdnurainv.GroupColumnDescriptions.Clear(); sfcdnurainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                    Group singleExpandFlag = null;
                    // The flag checks over DataSource.CDNURA select which sfcdnurainv group to
                    // expand.
                    if (DataSource.CDNURA.Where(a => a.ActionFlag == "I").Count() > 0 && DataSource.CDNURA.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CDNURA.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdnurainv.View.Groups[Math.Max(0, sfcdnurainv.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.CDNURA.Where(a => a.ActionFlag == "D").Count() > 0 && DataSource.CDNURA.Where(a => a.ActionFlag == "U").Count() > 0)
                    {
                        singleExpandFlag = sfcdnurainv.View.Groups[Math.Max(0, sfcdnurainv.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        singleExpandFlag = sfcdnurainv.View.Groups[sfcdnurainv.View.Groups.Count - 1] as Group;
                    }
                    sfcdnurainv.ExpandGroup(singleExpandFlag);

                }
                else
                {
                    // No cdnura entries: the grouping is cleared and TabCDNURA is reset to black.
                    sfcdnurainv.GroupColumnDescriptions.Clear();
                    TabCDNURA.Foreground = Brushes.Black;
                }

                // Tax-on-outward-supply entries are nested under itms like the unregistered
                // sections. From here on, the grids open all their groups instead of choosing a
                // single one.
                if (ReturnStatus?.error_report?.txos?.Count > 0)
                {
                    foreach (Gstr4Json.TXOS txos in ReturnStatus.error_report.txos)
                    {
                        // An entry whose itms list is null is skipped, so its error code reaches
                        // no row.
                        if (txos.itms != null)
                        {
                            foreach (Gstr4Json.TXOS.Itm txositm in txos.itms)
                            {
                                // Each item is matched against TaxOnOutwardSupply by Id and takes
                                // its enclosing entry's code and message.
                                foreach (TXOS rec in DataSource.TaxOnOutwardSupply.Where(a => a.Id == (int)txositm.api_ref_id).ToList())
                                {
                                    rec.ErrorCode = txos.error_cd;
                                    rec.ErrorMessage = txos.error_msg;
                                    rec.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        rec.ActionFlag = "";
                                }
                            }

                        }
                    }
                    TabTXOS.Foreground = Brushes.Red;
                    sftxos.ShowGroupDropArea = true;
                    sftxos.IsGroupDropAreaExpanded = true;
                    // AutoExpandGroups opens every ctlUploadFlag group, so this section has no
                    // positional I/D/U choice.
                    sftxos.AutoExpandGroups = true;
                    sftxos.GroupColumnDescriptions.Clear(); sftxos.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    // No txos entries: the grouping is cleared and TabTXOS is reset to black.
                    sftxos.GroupColumnDescriptions.Clear();
                    TabTXOS.Foreground = Brushes.Black;
                }

                // Amendments to tax on outward supply repeat the txos steps against
                // TaxOnOutwardSupplyAmedment, including the null itms check.
                if (ReturnStatus?.error_report?.txosa?.Count > 0)
                {
                    foreach (Gstr4Json.TXOSA txosa in ReturnStatus.error_report.txosa)
                    {
                        if (txosa.itms != null)
                        {
                            foreach (Gstr4Json.TXOSA.Itm txosaitm in txosa.itms)
                            {
                                // Only rows whose Id equals an item's api_ref_id are marked. The
                                // rest of the collection is left untouched.
                                foreach (TXOSA rec in DataSource.TaxOnOutwardSupplyAmedment.Where(a => a.Id == (int)txosaitm.api_ref_id).ToList())
                                {
                                    rec.ErrorCode = txosa.error_cd;
                                    rec.ErrorMessage = txosa.error_msg;
                                    rec.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        rec.ActionFlag = "";
                                }
                            }

                        }

                    }
                    TabTXOSA.Foreground = Brushes.Red;
                    sftxosa.ShowGroupDropArea = true;
                    sftxosa.IsGroupDropAreaExpanded = true;
                    // Every group of sftxosa is expanded automatically instead of picking a single
                    // one.
                    sftxosa.AutoExpandGroups = true;
                    sftxosa.GroupColumnDescriptions.Clear(); sftxosa.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    // No txosa entries: the grouping is cleared and TabTXOSA is reset to black.
                    sftxosa.GroupColumnDescriptions.Clear();
                    TabTXOSA.Foreground = Brushes.Black;
                }

                // Advance-tax entries are flat. Each entry's own api_ref_id is matched against
                // AdvTaxPaidForReverseCharge.
                if (ReturnStatus?.error_report?.at?.Count > 0)
                {
                    foreach (Gstr4Json.AT at in ReturnStatus.error_report.at)
                    {
                        // Each matched row takes the same entry's error code and message.
                        foreach (AdvTaxPaid rec in DataSource.AdvTaxPaidForReverseCharge.Where(a => a.Id == (int)at.api_ref_id).ToList())
                        {
                            rec.ErrorCode = at.error_cd;
                            rec.ErrorMessage = at.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";
                        }
                    }
                    TabAT.Foreground = Brushes.Red;
                    sfAT.ShowGroupDropArea = true;
                    sfAT.IsGroupDropAreaExpanded = true;
                    // AutoExpandGroups opens every group in sfAT.
                    sfAT.AutoExpandGroups = true;
                    sfAT.GroupColumnDescriptions.Clear(); sfAT.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                }
                else
                {
                    // No at entries: the grouping is cleared and TabAT is reset to black.
                    sfAT.GroupColumnDescriptions.Clear();
                    TabAT.Foreground = Brushes.Black;
                }

                // Advance-tax amendments are flat like at, and are matched against
                // AdvTaxPaidForReverseChargeAmedment.
                if (ReturnStatus?.error_report?.ata?.Count > 0)
                {
                    foreach (Gstr4Json.ATA ata in ReturnStatus.error_report.ata)
                    {
                        foreach (AdvTaxPaidAmedment rec in DataSource.AdvTaxPaidForReverseChargeAmedment.Where(a => a.Id == (int)ata.api_ref_id).ToList())
                        {
                            rec.ErrorCode = ata.error_cd;
                            rec.ErrorMessage = ata.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";
                        }
                    }
                    TabATA.Foreground = Brushes.Red;
                    sfATA.ShowGroupDropArea = true;
                    sfATA.IsGroupDropAreaExpanded = true;
                    // All sfATA groups open automatically.
                    sfATA.AutoExpandGroups = true;
                    sfATA.GroupColumnDescriptions.Clear(); sfATA.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                }
                else
                {
                    // No ata entries: the grouping is cleared and TabATA is reset to black.
                    sfATA.GroupColumnDescriptions.Clear();
                    TabATA.Foreground = Brushes.Black;
                }

                // txpd entries mark rows of AdvanceAdjusted, and the result shows on the sfAdadj
                // grid and TabAtadj.
                if (ReturnStatus?.error_report?.txpd?.Count > 0)
                {
                    foreach (Gstr4Json.TXPD txpd in ReturnStatus.error_report.txpd)
                    {
                        // Flat matching: each txpd entry names one Id and supplies its own code
                        // and message.
                        foreach (AdvTaxAdj rec in DataSource.AdvanceAdjusted.Where(a => a.Id == (int)txpd.api_ref_id).ToList())
                        {
                            rec.ErrorCode = txpd.error_cd;
                            rec.ErrorMessage = txpd.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";
                        }
                    }
                    TabAtadj.Foreground = Brushes.Red;
                    sfAdadj.ShowGroupDropArea = true;
                    sfAdadj.IsGroupDropAreaExpanded = true;
                    // Every sfAdadj group is expanded automatically.
                    sfAdadj.AutoExpandGroups = true;
                    sfAdadj.GroupColumnDescriptions.Clear(); sfAdadj.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    // No txpd entries: the grouping is cleared and TabAtadj is reset to black.
                    sfAdadj.GroupColumnDescriptions.Clear();
                    TabAtadj.Foreground = Brushes.Black;
                }

                // txpda entries mark AdvanceAdjustedAmedment rows, shown on sfATAadj and
                // TabAtAadj.
                if (ReturnStatus?.error_report?.txpda?.Count > 0)
                {
                    foreach (Gstr4Json.TXPDA txpd in ReturnStatus.error_report.txpda)
                    {
                        // Rows are matched by Id against the entry's api_ref_id. If several
                        // entries name the same Id, the last one's message wins.
                        foreach (AdvTaxAdjAmedment rec in DataSource.AdvanceAdjustedAmedment.Where(a => a.Id == (int)txpd.api_ref_id).ToList())
                        {
                            rec.ErrorCode = txpd.error_cd;
                            rec.ErrorMessage = txpd.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";
                        }
                    }
                    TabAtAadj.Foreground = Brushes.Red;
                    sfATAadj.ShowGroupDropArea = true;
                    sfATAadj.IsGroupDropAreaExpanded = true;
                    // All sfATAadj groups open automatically.
                    sfATAadj.AutoExpandGroups = true;
                    sfATAadj.GroupColumnDescriptions.Clear(); sfATAadj.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    // No txpda entries: the grouping is cleared and TabAtAadj is reset to black.
                    sfATAadj.GroupColumnDescriptions.Clear();
                    TabAtAadj.Foreground = Brushes.Black;
                }

                // TDS entries are flat and mark TDSDetails rows. This is the last section handled.
                if (ReturnStatus?.error_report?.tds?.Count > 0)
                {
                    foreach (Gstr4Json.TDS tds in ReturnStatus.error_report.tds)
                    {
                        // Each matched TDS row takes its own entry's code and message. In Save
                        // mode its ActionFlag is cleared too.
                        foreach (TDS rec in DataSource.TDSDetails.Where(a => a.Id == (int)tds.api_ref_id).ToList())
                        {
                            rec.ErrorCode = tds.error_cd;
                            rec.ErrorMessage = tds.error_msg;
                            rec.ctlUploadFlag = "E";
                            if (DataSource.ViewMode.Contains("Save"))
                                rec.ActionFlag = "";
                        }
                    }
                    TabTDS.Foreground = Brushes.Red;
                    sfTDS.ShowGroupDropArea = true;
                    sfTDS.IsGroupDropAreaExpanded = true;
                    // Every sfTDS group is expanded automatically.
                    sfTDS.AutoExpandGroups = true;
                    sfTDS.GroupColumnDescriptions.Clear(); sfTDS.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });
                }
                else
                {
                    // No tds entries: the grouping is cleared and TabTDS is reset to black.
                    sfTDS.GroupColumnDescriptions.Clear();
                    TabTDS.Foreground = Brushes.Black;
                }



            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller cannot tell a partly
                // applied report from a complete one. Rows marked before the failure keep their
                // new values.
                Logger.Error(ex);
            }

        }
    }
}
