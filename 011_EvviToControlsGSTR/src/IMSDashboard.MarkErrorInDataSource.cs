/*
 * Applies an upload error report to the rows already loaded in the dashboard's grids and shows
 * which tabs have errors. For each report section (B2B, B2BA, debit and credit notes and their
 * amendments, ECOM, ECOMA, IMPG, IMPGA, IMPGSEZ, IMPGSEZA) it finds the matching rows in the
 * shared DataSource collections, copies the entry's error code and message onto them, and sets
 * their ctlUploadFlag to "E". A section with errors turns its tab red, groups its grid by
 * ctlUploadFlag and expands one group, chosen by which flag values are present. A section without
 * errors clears that grouping and turns its tab black. The debit and credit note sections share
 * one collection, grid and tab, as do their amendments, so their order and the else-if checks
 * matter.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Data;
using System.Text.RegularExpressions;
using EvviTo.API;
using System.Windows.Media.Animation;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System.Windows.Threading;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using static EvviTo.Core.IMSModel;
using Group = Syncfusion.Data.Group;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMS_x0020_Dashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Changes DataSource rows in place and reconfigures grids and tabs. It returns nothing and
        /// reports failures only through the catch below. It sets WPF control properties directly,
        /// so it has to run on the UI thread. Rows that the report does not name keep whatever
        /// ErrorCode, ErrorMessage and ctlUploadFlag they already had, because nothing here clears
        /// marks left by an earlier call.
        /// </summary>
        private void MarkErrorInDataSource(EvviTo.JsonModels.IMSReturnStatusJson returnStatus)
        {
            // Every section is inside this one try. An exception in an earlier section, such as a
            // group index outside View.Groups, therefore skips all later sections, and their rows,
            // grids and tabs are not touched by this call.
            try
            {
                // A null report returns before SetDefaultTabColor is reached, so nothing on the
                // screen changes.
                if (returnStatus == null) return;

                // Called once before any section is processed, so it also runs when the report has
                // no error sections at all.
                SetDefaultTabColor();

                #region B2B
                // If error_report or b2b is missing, the ?. chain yields a null int?, and Count >
                // 0 on a null int? is false. A missing list and an empty list therefore both take
                // the else branch below.
                if (returnStatus?.error_report?.b2b?.Count > 0)
                {
                    // Each report entry has one stin and one error_cd/error_msg pair that applies
                    // to every invoice listed under it. As a result, all invoices matched for one
                    // entry get the same code and message.
                    foreach (var b2b in returnStatus.error_report.b2b)
                    {
                        // An entry with a null inv list marks no rows. It still makes the section
                        // count as having errors, so the tab below still turns red and the grid is
                        // still grouped.
                        if (b2b.inv != null)
                        {
                            foreach (var b2bInv in b2b.inv)
                            {
                                // A row matches only when its STIN equals the entry's stin and its
                                // InvoiceNum equals the invoice's inum, and every such row is
                                // taken, duplicates included. For example, an entry with invoices
                                // 101 and 102 marks every B2B row that has that STIN and
                                // InvoiceNum 101 or 102.
                                var artvB2Binv = DataSource.B2BInvs.Where(x => x.STIN == b2b.stin && x.InvoiceNum == b2bInv.inum).ToList();
                                if (artvB2Binv != null)
                                {
                                    foreach (var item in artvB2Binv)
                                    {
                                        // If a later entry matches the same row, it overwrites the
                                        // code and message written by an earlier entry, so the
                                        // last matching entry in report order wins.
                                        item.ErrorCode = b2b.error_cd;
                                        item.ErrorMessage = b2b.error_msg;
                                        // The "E" flag puts the row in the "E" group once the grid
                                        // is grouped below. It also feeds the flag counts that
                                        // decide which group is expanded.
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabB2B.Foreground = Brushes.Red;
                    // The group drop area is shown and expanded so the user can see the grouping
                    // added next.
                    sfB2B.ShowGroupDropArea = true;
                    sfB2B.IsGroupDropAreaExpanded = true;
                    // Clearing first leaves the grid grouped by this one column only, even when an
                    // earlier call or user action left a grouping in place.
                    sfB2B.GroupColumnDescriptions.Clear();
                    // nameof yields only the property name, so the grid groups on the column named
                    // ctlUploadFlag.
                    sfB2B.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(B2BInv.ctlUploadFlag)
                    });

                    // The group to expand is counted back from the end of View.Groups. Which
                    // offset is used depends on which of the flags "U", "E" and "V" occur anywhere
                    // in B2BInvs, not only in the rows matched above.
                    Group grp = null;
                    // The counts are taken after marking, so rows just set to "E" already count.
                    // Example with three groups: if U, E and V all occur, the index is 3 - 3 = 0.
                    // If only U and E occur and there are two groups, it is 2 - 2 = 0. In every
                    // other case the last group, Count - 1, is used.
                    if (DataSource.B2BInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.B2BInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        // If View.Groups has fewer entries than the offset subtracted, the index
                        // is negative and the indexer throws, which sends control to the catch.
                        // The as cast gives null rather than throwing when the entry is not a
                        // Group.
                        grp = sfB2B.View.Groups[(sfB2B.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        // This branch is reached when U and E occur but V does not, so it steps
                        // back two groups from the end.
                        grp = sfB2B.View.Groups[(sfB2B.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        // This branch covers every other mix of flags, including only "E" rows,
                        // and takes the final group. With an empty View.Groups the index is -1 and
                        // the indexer throws.
                        grp = sfB2B.View.Groups[(sfB2B.View.Groups.Count - 1)] as Group;
                    }
                    // Only the one chosen group is expanded here; the other groups are left as the
                    // grid has them.
                    sfB2B.ExpandGroup(grp);
                }
                else
                {
                    // With no B2B errors, only the grouping and the tab colour are reset.
                    // ShowGroupDropArea and any ErrorCode, ErrorMessage or flag values already on
                    // rows stay as they are.
                    sfB2B.GroupColumnDescriptions.Clear();
                    TabB2B.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion B2B

                #region B2BA
                // Same steps as the B2B section, applied to the amendment collection B2BAInvs,
                // grid sfB2BA and tab TabB2BA.
                if (returnStatus?.error_report?.b2ba?.Count > 0)
                {
                    foreach (var b2ba in returnStatus.error_report.b2ba)
                    {
                        if (b2ba.inv != null)
                        {
                            foreach (var b2bInv in b2ba.inv)
                            {
                                // Rows are matched on STIN and InvoiceNum as for B2B, but only
                                // inside B2BAInvs. An invoice number that also appears in B2BInvs
                                // is marked there only if the b2b section reports it.
                                var artvB2Binv = DataSource.B2BAInvs.Where(x => x.STIN == b2ba.stin && x.InvoiceNum == b2bInv.inum).ToList();
                                if (artvB2Binv != null)
                                {
                                    foreach (var item in artvB2Binv)
                                    {
                                        item.ErrorCode = b2ba.error_cd;
                                        item.ErrorMessage = b2ba.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabB2BA.Foreground = Brushes.Red;
                    sfB2BA.ShowGroupDropArea = true;
                    sfB2BA.IsGroupDropAreaExpanded = true;
                    // The grouping is cleared before it is added, so repeated calls do not stack
                    // group columns on sfB2BA.
                    sfB2BA.GroupColumnDescriptions.Clear();
                    sfB2BA.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(B2BAInv.ctlUploadFlag)
                    });
                    Group grp = null;
                    // The flags are counted over B2BAInvs after marking. The branch rules and the
                    // index offsets of 3, 2 and 1 are the same as in the B2B section.
                    if (DataSource.B2BAInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BAInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.B2BAInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfB2BA.View.Groups[(sfB2BA.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BAInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BAInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfB2BA.View.Groups[(sfB2BA.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfB2BA.View.Groups[(sfB2BA.View.Groups.Count - 1)] as Group;
                    }
                    sfB2BA.ExpandGroup(grp);
                }
                else
                {
                    // Resets only the grouping and the tab colour. Earlier error marks on B2BAInvs
                    // rows remain.
                    sfB2BA.GroupColumnDescriptions.Clear();
                    TabB2BA.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion B2BA

                #region B2BDN
                // Debit notes come from b2bdn but live in the shared B2BCDNR collection next to
                // credit notes. The B2BCN section below writes to the same collection, grid and
                // tab, and its else-if depends on this section running first.
                if (returnStatus?.error_report?.b2bdn?.Count > 0)
                {
                    foreach (var b2bdn in returnStatus.error_report.b2bdn)
                    {
                        if (b2bdn.inv != null)
                        {
                            foreach (var b2bdnInv in b2bdn.inv)
                            {
                                // NoteType "D" limits matching to debit notes, and NoteNum is
                                // compared with each listed inum. A credit note with the same STIN
                                // and number is therefore not marked here.
                                var artvB2Bdninv = DataSource.B2BCDNR.Where(x => x.NoteType == "D" && x.STIN == b2bdn.stin && x.NoteNum == b2bdnInv.inum).ToList();
                                if (artvB2Bdninv != null)
                                {
                                    foreach (var item in artvB2Bdninv)
                                    {
                                        // As with B2B, every matched note of one entry receives
                                        // that entry's single error code and message.
                                        item.ErrorCode = b2bdn.error_cd;
                                        item.ErrorMessage = b2bdn.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabB2BCDNR.Foreground = Brushes.Red;
                    sfB2BCDNR.ShowGroupDropArea = true;
                    sfB2BCDNR.IsGroupDropAreaExpanded = true;

                    // Clearing before adding keeps exactly one ctlUploadFlag grouping on
                    // sfB2BCDNR.
                    sfB2BCDNR.GroupColumnDescriptions.Clear();
                    sfB2BCDNR.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(B2BCreditDebit.ctlUploadFlag)
                    });

                    var grpDR = null as Group;
                    // The counts run over all of B2BCDNR, credit notes included, so the group
                    // chosen here depends on both note types.
                    if (DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grpDR = sfB2BCDNR.View.Groups[(sfB2BCDNR.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grpDR = sfB2BCDNR.View.Groups[(sfB2BCDNR.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grpDR = sfB2BCDNR.View.Groups[(sfB2BCDNR.View.Groups.Count - 1)] as Group;
                    }
                    // If b2bcn also has errors, this grid is regrouped and expanded again by the
                    // credit note section, using counts that include both sections' marks.
                    sfB2BCDNR.ExpandGroup(grpDR);
                }
                else
                {
                    // This reset can be undone below when b2bcn reports errors, because that
                    // section turns the shared tab red again and regroups the grid.
                    sfB2BCDNR.GroupColumnDescriptions.Clear();
                    TabB2BCDNR.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion B2BDN

                #region B2BDNA
                // Debit note amendments are matched in B2BCDNRA. The B2BCNA section below shares
                // this collection, grid and tab in the same way B2BCN shares with B2BDN.
                if (returnStatus?.error_report?.b2bdna?.Count > 0)
                {
                    foreach (var b2bdna in returnStatus.error_report.b2bdna)
                    {
                        if (b2bdna.inv != null)
                        {
                            foreach (var b2bdnaInv in b2bdna.inv)
                            {
                                // Same rule as for debit notes: NoteType "D", STIN and NoteNum
                                // must all match within the amendment collection.
                                var artvB2Bdnainv = DataSource.B2BCDNRA.Where(x => x.NoteType == "D" && x.STIN == b2bdna.stin && x.NoteNum == b2bdnaInv.inum).ToList();
                                if (artvB2Bdnainv != null)
                                {
                                    foreach (var item in artvB2Bdnainv)
                                    {
                                        item.ErrorCode = b2bdna.error_cd;
                                        item.ErrorMessage = b2bdna.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabB2BCDNRA.Foreground = Brushes.Red;
                    sfB2BCDNRA.ShowGroupDropArea = true;
                    sfB2BCDNRA.IsGroupDropAreaExpanded = true;

                    sfB2BCDNRA.GroupColumnDescriptions.Clear();
                    sfB2BCDNRA.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(B2BCreditDebitAmendment.ctlUploadFlag)
                    });

                    var grp = null as Group;
                    // The counts include credit note amendments in B2BCDNRA, since both note types
                    // sit in the one collection.
                    if (DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfB2BCDNRA.View.Groups[(sfB2BCDNRA.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfB2BCDNRA.View.Groups[(sfB2BCDNRA.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfB2BCDNRA.View.Groups[(sfB2BCDNRA.View.Groups.Count - 1)] as Group;
                    }
                    sfB2BCDNRA.ExpandGroup(grp);
                }
                else
                {
                    // Runs whenever b2bdna has no errors. If b2bcna has errors, the section below
                    // sets the tab back to red and regroups.
                    sfB2BCDNRA.GroupColumnDescriptions.Clear();
                    TabB2BCDNRA.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion B2BDNA

                #region B2BCN
                // Credit notes are processed after debit notes. When both report errors, this
                // section regroups sfB2BCDNR and chooses the group to expand from counts that
                // include rows marked by both sections.
                if (returnStatus?.error_report?.b2bcn?.Count > 0)
                {
                    foreach (var b2bcn in returnStatus.error_report.b2bcn)
                    {
                        if (b2bcn.inv != null)
                        {
                            foreach (var b2bcnInv in b2bcn.inv)
                            {
                                // NoteType "C" keeps credit notes apart from debit notes that
                                // carry the same number in the shared collection.
                                var artvB2Bcninv = DataSource.B2BCDNR.Where(x => x.NoteType == "C" && x.STIN == b2bcn.stin && x.NoteNum == b2bcnInv.inum).ToList();
                                if (artvB2Bcninv != null)
                                {
                                    foreach (var item in artvB2Bcninv)
                                    {
                                        // A row matched by both a debit and a credit entry cannot
                                        // occur here, because the NoteType filters exclude each
                                        // other.
                                        item.ErrorCode = b2bcn.error_cd;
                                        item.ErrorMessage = b2bcn.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabB2BCDNR.Foreground = Brushes.Red;
                    sfB2BCDNR.ShowGroupDropArea = true;
                    sfB2BCDNR.IsGroupDropAreaExpanded = true;

                    // This is the same grid as in the B2BDN section. The grouping is cleared first,
                    // so when both sections report errors it is not added twice.
                    sfB2BCDNR.GroupColumnDescriptions.Clear();
                    sfB2BCDNR.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(B2BCreditDebit.ctlUploadFlag)
                    });

                    Group grp = null;
                    // Same branch rules as in the debit note section, applied to the whole B2BCDNR
                    // collection as it stands after both sections have marked their rows.
                    if (DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfB2BCDNR.View.Groups[(sfB2BCDNR.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNR.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfB2BCDNR.View.Groups[(sfB2BCDNR.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfB2BCDNR.View.Groups[(sfB2BCDNR.View.Groups.Count - 1)] as Group;
                    }
                    // When both note sections report errors, ExpandGroup is called on this grid
                    // twice, each time with a group chosen from the counts at that moment.
                    sfB2BCDNR.ExpandGroup(grp);
                }
                else if (!(returnStatus?.error_report?.b2bdn?.Count > 0))
                {
                    // Runs only when the B2BDN section reported no errors either, so nothing it
                    // marked on the same tab and grid is reset here.
                    sfB2BCDNR.GroupColumnDescriptions.Clear();
                    TabB2BCDNR.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion B2BCN

                #region B2BCNA
                // Credit note amendments are processed after debit note amendments, for the same
                // reason that B2BCN follows B2BDN.
                if (returnStatus?.error_report?.b2bcna?.Count > 0)
                {
                    foreach (var b2bcna in returnStatus.error_report.b2bcna)
                    {
                        if (b2bcna.inv != null)
                        {
                            foreach (var b2bcnaInv in b2bcna.inv)
                            {
                                // NoteType "C" within B2BCDNRA. STIN and NoteNum must match the
                                // entry's stin and each listed inum.
                                var artvB2Bcnainv = DataSource.B2BCDNRA.Where(x => x.NoteType == "C" && x.STIN == b2bcna.stin && x.NoteNum == b2bcnaInv.inum).ToList();
                                if (artvB2Bcnainv != null)
                                {
                                    foreach (var item in artvB2Bcnainv)
                                    {
                                        item.ErrorCode = b2bcna.error_cd;
                                        item.ErrorMessage = b2bcna.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabB2BCDNRA.Foreground = Brushes.Red;
                    sfB2BCDNRA.ShowGroupDropArea = true;
                    sfB2BCDNRA.IsGroupDropAreaExpanded = true;

                    // This is the same grid as in the B2BDNA section, which may already have added
                    // this grouping, so it is cleared first.
                    sfB2BCDNRA.GroupColumnDescriptions.Clear();
                    sfB2BCDNRA.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(B2BCreditDebitAmendment.ctlUploadFlag)
                    });

                    Group grp = null;
                    // The counts cover both note types in B2BCDNRA after every mark made by the
                    // two amendment sections.
                    if (DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfB2BCDNRA.View.Groups[(sfB2BCDNRA.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.B2BCDNRA.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfB2BCDNRA.View.Groups[(sfB2BCDNRA.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfB2BCDNRA.View.Groups[(sfB2BCDNRA.View.Groups.Count - 1)] as Group;
                    }
                    sfB2BCDNRA.ExpandGroup(grp);
                }
                else if (!(returnStatus?.error_report?.b2bdna?.Count > 0))
                {
                    // Runs only when the B2BDNA section reported no errors either, so nothing it
                    // marked on the same tab and grid is reset here.
                    sfB2BCDNRA.GroupColumnDescriptions.Clear();
                    TabB2BCDNRA.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion B2BCNA

                #region ECOM
                // E-commerce invoices follow the B2B pattern using EcomInvs, sfEcom and TabEcom,
                // and rows are matched on STIN and InvoiceNum.
                if (returnStatus?.error_report?.ecom?.Count > 0)
                {
                    foreach (var ecom in returnStatus.error_report.ecom)
                    {
                        if (ecom.inv != null)
                        {
                            foreach (var ecomInv in ecom.inv)
                            {
                                // Every EcomInvs row with the entry's stin and the invoice's inum
                                // is marked, duplicates included.
                                var artvB2Ecominv = DataSource.EcomInvs.Where(x => x.STIN == ecom.stin && x.InvoiceNum == ecomInv.inum).ToList();
                                if (artvB2Ecominv != null)
                                {
                                    foreach (var item in artvB2Ecominv)
                                    {
                                        item.ErrorCode = ecom.error_cd;
                                        item.ErrorMessage = ecom.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabEcom.Foreground = Brushes.Red;
                    sfEcom.ShowGroupDropArea = true;
                    sfEcom.IsGroupDropAreaExpanded = true;



                    // Clearing before adding keeps a single ctlUploadFlag grouping on sfEcom
                    // across repeated calls.
                    sfEcom.GroupColumnDescriptions.Clear();
                    sfEcom.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(EcomDetails.ctlUploadFlag)
                    });

                    Group grp = null;
                    // Same offset rules as for B2B, applied to the flags found in EcomInvs.
                    if (DataSource.EcomInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.EcomInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.EcomInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfEcom.View.Groups[(sfEcom.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.EcomInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.EcomInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfEcom.View.Groups[(sfEcom.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfEcom.View.Groups[(sfEcom.View.Groups.Count - 1)] as Group;
                    }
                    sfEcom.ExpandGroup(grp);
                }
                else
                {
                    // Resets grouping and tab colour only; row error fields are left untouched.
                    sfEcom.GroupColumnDescriptions.Clear();
                    TabEcom.Foreground = System.Windows.Media.Brushes.Black;

                }
                #endregion ECOM
               
                #region ECOMA
                // Same pattern for the amendment collection EcomaInvs, grid sfEcomA and tab
                // TabEcomA.
                if (returnStatus?.error_report?.ecoma?.Count > 0)
                {
                    foreach (var ecoma in returnStatus.error_report.ecoma)
                    {
                        if (ecoma.inv != null)
                        {
                            foreach (var ecomaInv in ecoma.inv)
                            {
                                // Matching is on STIN and InvoiceNum within EcomaInvs only.
                                var artvB2EcomaInv = DataSource.EcomaInvs.Where(x => x.STIN == ecoma.stin && x.InvoiceNum == ecomaInv.inum).ToList();
                                if (artvB2EcomaInv != null)
                                {
                                    foreach (var item in artvB2EcomaInv)
                                    {
                                        item.ErrorCode = ecoma.error_cd;
                                        item.ErrorMessage = ecoma.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabEcomA.Foreground = Brushes.Red;
                    sfEcomA.ShowGroupDropArea = true;
                    sfEcomA.IsGroupDropAreaExpanded = true;

                    sfEcomA.GroupColumnDescriptions.Clear();
                    // The grouping name is taken from EcomDetails. Because nameof gives only the
                    // member name, the column name is ctlUploadFlag either way.
                    sfEcomA.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(EcomDetails.ctlUploadFlag)
                    });
                    Group grp = null;
                    // The flag counts run over EcomaInvs after marking; the index rules are those
                    // of the B2B section.
                    if (DataSource.EcomaInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.EcomaInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.EcomaInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfEcomA.View.Groups[(sfEcomA.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.EcomaInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.EcomaInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfEcomA.View.Groups[(sfEcomA.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfEcomA.View.Groups[(sfEcomA.View.Groups.Count - 1)] as Group;
                    }
                    sfEcomA.ExpandGroup(grp);
                }
                else
                {
                    sfEcomA.GroupColumnDescriptions.Clear();
                    TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion ECOMA

                #region IMPG
                // The IMPG sections match on a different key: the entry's rtin against the row's
                // RTIN, and each listed item's referenceId against the row's ReferenceId, instead
                // of stin and invoice number.
                if (returnStatus?.error_report?.impg?.Count > 0)
                {
                    foreach (var impg in returnStatus.error_report.impg)
                    {
                        // The list of documents is the referenceId property. A null list marks
                        // nothing, but the tab still turns red and the grid is grouped.
                        if (impg.referenceId != null)
                        {
                            foreach (var ImpgDet in impg.referenceId)
                            {
                                // Every ImpgInvs row with that RTIN and ReferenceId is marked, so
                                // duplicate rows are all updated with the entry's single code and
                                // message.
                                var artvb2cInv = DataSource.ImpgInvs.Where(x => x.RTIN == impg.rtin && x.ReferenceId == ImpgDet.referenceId).ToList();
                                if (artvb2cInv != null)
                                {
                                    foreach (var item in artvb2cInv)
                                    {
                                        item.ErrorCode = impg.error_cd;
                                        item.ErrorMessage = impg.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabIMPG.Foreground = Brushes.Red;
                    sfIMPG.ShowGroupDropArea = true;
                    sfIMPG.IsGroupDropAreaExpanded = true;



                    sfIMPG.GroupColumnDescriptions.Clear();
                    sfIMPG.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(IMPGDetail.ctlUploadFlag)
                    });

                    Group grp = null;
                    // The flags are counted over ImpgInvs after marking; the index offsets of 3, 2
                    // and 1 follow the B2B rules.
                    if (DataSource.ImpgInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.ImpgInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfIMPG.View.Groups[(sfIMPG.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.ImpgInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfIMPG.View.Groups[(sfIMPG.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfIMPG.View.Groups[(sfIMPG.View.Groups.Count - 1)] as Group;
                    }
                    sfIMPG.ExpandGroup(grp);
                }
                else
                {
                    // Resets grouping and tab colour only. ShowGroupDropArea and row marks stay as
                    // they are.
                    sfIMPG.GroupColumnDescriptions.Clear();
                    TabIMPG.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion IMPG

                #region IMPGA
                // Same as IMPG, but for ImpgaInvs, grid sfIMPGA and tab TabIMPGA, still keyed on
                // RTIN and ReferenceId.
                if (returnStatus?.error_report?.impga?.Count > 0)
                {
                    foreach (var impga in returnStatus.error_report.impga)
                    {
                        if (impga.referenceId != null)
                        {
                            foreach (var ImpgaDet in impga.referenceId)
                            {
                                // Only ImpgaInvs is searched, so a reference that also exists in
                                // ImpgInvs is marked there only if the impg section lists it.
                                var artvb2cInv = DataSource.ImpgaInvs.Where(x => x.RTIN == impga.rtin && x.ReferenceId == ImpgaDet.referenceId).ToList();
                                if (artvb2cInv != null)
                                {
                                    foreach (var item in artvb2cInv)
                                    {
                                        item.ErrorCode = impga.error_cd;
                                        item.ErrorMessage = impga.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabIMPGA.Foreground = Brushes.Red;
                    sfIMPGA.ShowGroupDropArea = true;
                    sfIMPGA.IsGroupDropAreaExpanded = true;

                    sfIMPGA.GroupColumnDescriptions.Clear();
                    sfIMPGA.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(IMPGADetail.ctlUploadFlag)
                    });

                    Group grp = null;
                    // Flag counts over ImpgaInvs decide the group, as in the other sections.
                    if (DataSource.ImpgaInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgaInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.ImpgaInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfIMPGA.View.Groups[(sfIMPGA.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.ImpgaInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgaInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfIMPGA.View.Groups[(sfIMPGA.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfIMPGA.View.Groups[(sfIMPGA.View.Groups.Count - 1)] as Group;
                    }
                    sfIMPGA.ExpandGroup(grp);
                }
                else
                {
                    sfIMPGA.GroupColumnDescriptions.Clear();
                    TabIMPGA.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion IMPGA


                #region IMPGSEZ
                // Same RTIN and ReferenceId matching applied to ImpgSezInvs, with grid sfIMPGSEZ
                // and tab TabIMPGSEZ.
                if (returnStatus?.error_report?.impgsez?.Count > 0)
                {
                    foreach (var impgsez in returnStatus.error_report.impgsez)
                    {
                        if (impgsez.referenceId != null)
                        {
                            foreach (var ImpgDet in impgsez.referenceId)
                            {
                                // Every ImpgSezInvs row whose RTIN and ReferenceId match is given
                                // the entry's code, message and the "E" flag.
                                var artvb2cInv = DataSource.ImpgSezInvs.Where(x => x.RTIN == impgsez.rtin && x.ReferenceId == ImpgDet.referenceId).ToList();
                                if (artvb2cInv != null)
                                {
                                    foreach (var item in artvb2cInv)
                                    {
                                        item.ErrorCode = impgsez.error_cd;
                                        item.ErrorMessage = impgsez.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabIMPGSEZ.Foreground = Brushes.Red;
                    sfIMPGSEZ.ShowGroupDropArea = true;
                    sfIMPGSEZ.IsGroupDropAreaExpanded = true;

                    sfIMPGSEZ.GroupColumnDescriptions.Clear();
                    sfIMPGSEZ.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(IMPGSezDetail.ctlUploadFlag)
                    });
                    Group grp = null;
                    // The group is chosen from the flags present in ImpgSezInvs after marking.
                    if (DataSource.ImpgSezInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgSezInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.ImpgSezInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfIMPGSEZ.View.Groups[(sfIMPGSEZ.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.ImpgSezInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgSezInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfIMPGSEZ.View.Groups[(sfIMPGSEZ.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfIMPGSEZ.View.Groups[(sfIMPGSEZ.View.Groups.Count - 1)] as Group;
                    }
                    sfIMPGSEZ.ExpandGroup(grp);
                }
                else
                {
                    sfIMPGSEZ.GroupColumnDescriptions.Clear();
                    TabIMPGSEZ.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion IMPGSEZ

                #region IMPGSEZA
                // The last section, for ImpgSezaInvs with grid sfIMPGSEZA and tab TabIMPGSEZA. It
                // is reached only if no earlier section threw.
                if (returnStatus?.error_report?.impgseza?.Count > 0)
                {
                    foreach (var impgseza in returnStatus.error_report.impgseza)
                    {
                        if (impgseza.referenceId != null)
                        {
                            foreach (var ImpgDet in impgseza.referenceId)
                            {
                                // Matching is on RTIN and ReferenceId within ImpgSezaInvs only.
                                var artvb2cInv = DataSource.ImpgSezaInvs.Where(x => x.RTIN == impgseza.rtin && x.ReferenceId == ImpgDet.referenceId).ToList();
                                if (artvb2cInv != null)
                                {
                                    foreach (var item in artvb2cInv)
                                    {
                                        item.ErrorCode = impgseza.error_cd;
                                        item.ErrorMessage = impgseza.error_msg;
                                        item.ctlUploadFlag = "E";
                                    }
                                }
                            }
                        }
                    }
                    // Update tab color
                    TabIMPGSEZA.Foreground = Brushes.Red;
                    sfIMPGSEZA.ShowGroupDropArea = true;
                    sfIMPGSEZA.IsGroupDropAreaExpanded = true;

                    sfIMPGSEZA.GroupColumnDescriptions.Clear();
                    sfIMPGSEZA.GroupColumnDescriptions.Add(new GroupColumnDescription()
                    {
                        ColumnName = nameof(IMPGSezaDetail.ctlUploadFlag)
                    });
                    Group grp = null;
                    // Same offset rules. An empty View.Groups here would also throw into the
                    // catch, but no sections remain to be skipped.
                    if (DataSource.ImpgSezaInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgSezaInvs.Count(x => x.ctlUploadFlag == "E") > 0 && DataSource.ImpgSezaInvs.Count(x => x.ctlUploadFlag == "V") > 0)
                    {
                        grp = sfIMPGSEZA.View.Groups[(sfIMPGSEZA.View.Groups.Count - 3)] as Group;
                    }
                    else if (DataSource.ImpgSezaInvs.Count(x => x.ctlUploadFlag == "U") > 0 && DataSource.ImpgSezaInvs.Count(x => x.ctlUploadFlag == "E") > 0)
                    {
                        grp = sfIMPGSEZA.View.Groups[(sfIMPGSEZA.View.Groups.Count - 2)] as Group;
                    }
                    else
                    {
                        grp = sfIMPGSEZA.View.Groups[(sfIMPGSEZA.View.Groups.Count - 1)] as Group;
                    }
                    sfIMPGSEZA.ExpandGroup(grp);
                }
                else
                {
                    sfIMPGSEZA.GroupColumnDescriptions.Clear();
                    TabIMPGSEZA.Foreground = System.Windows.Media.Brushes.Black;
                }
                #endregion IMPGSEZA
            }
            catch (Exception ex)
            {

                // Logging is the only handling and nothing is rethrown. The caller cannot tell
                // that sections were skipped, and any sections already finished keep their
                // changes.
                Logger.Error(ex);
            }
        }
    }
}
