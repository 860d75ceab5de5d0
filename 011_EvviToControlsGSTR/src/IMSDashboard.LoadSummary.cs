/*
 * Builds the dashboard's Summary list by comparing, for each IMS section, the counts stored in the
 * database with counts taken from the invoices held in DataSource. It works through twelve fixed
 * section names in turn, reading one row per section by DataSource.ImsId and SecName: from
 * dbAllOtherItcSummaryDetail for the B2B, note and ECOM sections, and from dbImpgSummaryDetail for
 * the IMPG sections. For each row found it adds a "GSTN Summary" panel with the stored counts,
 * then a "Current Position" panel counted by ActionFlag from the matching list in DataSource. Any
 * count that differs is marked on both panels of the pair. Every query is awaited one after
 * another, so the panels arrive in a fixed order, and any exception is passed to Logger.DBError
 * with ProgressPanel.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.IMSModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {

        /// <summary>
        /// Declared async void, so callers cannot await it and none of its exceptions reach them;
        /// the catch at the end is the only place failures are handled. It reads DatabaseContext
        /// and DataSource from the class and puts its result into the shared Summary collection.
        /// </summary>
        internal async void LoadSummary()
        {
            // The try wraps the whole body, including the collection set-up and every query and
            // count, so a failure at any step stops the remaining sections and goes to the logger.
            try
            {
                // This check runs before Summary is cleared. With no context the method returns at
                // once, and the panels from the previous load stay as they were.
                if (DatabaseContext == null)
                {
                    return;
                }
                // Summary is created on first use only. Later calls reuse the same collection
                // object and clear it instead of replacing it.
                if (Summary == null)
                {
                    Summary = new ObservableCollection<ImsSummaryPanelModel>();
                }
                // Cleared before the first await, so every reload starts from an empty list.
                // Because the section queries are then awaited one at a time, the list grows
                // section by section while the method runs.
                Summary.Clear();
                // Only one row per section is read. If there are several B2B rows for this ImsId,
                // FirstOrDefaultAsync takes the first one returned. If there are none, it returns
                // null and this section adds no panels at all.
                var B2bSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2B");
                if (B2bSummary != null)
                {
                    // The stored panel copies the four counts from the database row, and ?? 0
                    // turns a missing count into zero. Its mismatch flags are filled in only by
                    // the comparisons below.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = B2bSummary.SecName,
                        Heading = B2bSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = B2bSummary?.AcceptedCount ?? 0,
                        NoActionCount = B2bSummary?.NoActionCount ?? 0,
                        PendingCount = B2bSummary?.PendingCount ?? 0,
                        RejectedCount = B2bSummary?.RejectedCount ?? 0
                    };
                    // Shares SecName and Heading with the stored panel, so the two adjacent
                    // entries describe the same section. Its four counts are computed next from
                    // the in-memory invoices and not read from the database.
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = B2bSummary.SecName,
                        Heading = B2bSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts the B2BInvs entries whose ActionFlag is exactly "A". If DataSource or
                    // B2BInvs is null, the ?. chain yields null and ?? 0 makes the count zero, so
                    // it does not throw.
                    currentPosition.AcceptedCount = DataSource?.B2BInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    // Unflagged invoices count as no action. For example, flags A, null, "", N, R
                    // give Accepted 1, NoAction 3 (null, "" and N), Pending 0 and Rejected 1.
                    currentPosition.NoActionCount = DataSource?.B2BInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    // Each count makes its own pass over the list.
                    currentPosition.PendingCount = DataSource?.B2BInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    // A flag other than A, N, P, R or empty, such as "X", matches none of the four
                    // filters. The four counts can then add up to less than the number of
                    // invoices.
                    currentPosition.RejectedCount = DataSource?.B2BInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;
                    // The chained assignment sets the flag to 1 on both panels at once. For
                    // example, a stored AcceptedCount of 5 against three invoices flagged "A"
                    // gives 3 != 5, so both panels get AcceptedCountMismatchFlag 1. Equal counts
                    // leave both flags as the new objects were created.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    // Each of the four counts is compared on its own, so a section can be marked
                    // on any mix of the four columns.
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    // The stored panel is always added before the live one, so the two panels of a
                    // section sit next to each other, in that order.
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The B2BA section uses the same table and the same pattern. Its live counts come
                // from B2BAInvs and not from B2BInvs, so the two sections count separate lists.
                var B2baSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BA");
                if (B2baSummary != null)
                {
                    // Copies the stored B2BA counts, with zero where a count is missing.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = B2baSummary.SecName,
                        Heading = B2baSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = B2baSummary?.AcceptedCount ?? 0,
                        NoActionCount = B2baSummary?.NoActionCount ?? 0,
                        PendingCount = B2baSummary?.PendingCount ?? 0,
                        RejectedCount = B2baSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = B2baSummary.SecName,
                        Heading = B2baSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts accepted entries in the amended list B2BAInvs. A null list gives
                    // zero.
                    currentPosition.AcceptedCount = DataSource?.B2BAInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    // As in B2B, a null or empty ActionFlag counts under no action.
                    currentPosition.NoActionCount = DataSource?.B2BAInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.B2BAInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.B2BAInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference marks both B2BA panels in the same way as in B2B.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    // Adds the B2BA pair after the B2B pair, or first if no B2B row was found.
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The debit note section, read from dbAllOtherItcSummaryDetail under the name
                // "B2BDN".
                var B2bDNSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BDN");
                if (B2bDNSummary != null)
                {
                    // Holds the stored debit note counts for this ImsId.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = B2bDNSummary.SecName,
                        Heading = B2bDNSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = B2bDNSummary?.AcceptedCount ?? 0,
                        NoActionCount = B2bDNSummary?.NoActionCount ?? 0,
                        PendingCount = B2bDNSummary?.PendingCount ?? 0,
                        RejectedCount = B2bDNSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = B2bDNSummary.SecName,
                        Heading = B2bDNSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Only entries with NoteType "D" are counted here. The same B2BCDNR list is
                    // filtered again with NoteType "C" for the B2BCN section, so notes with any
                    // other NoteType are counted in neither section.
                    currentPosition.AcceptedCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "D" && x.ActionFlag == "A").Count() ?? 0;
                    // The parentheses keep the NoteType test over both sides of the ||. Because &&
                    // binds tighter than ||, leaving them out would count every "N"-flagged entry
                    // in the list, credit notes included.
                    currentPosition.NoActionCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "D" && (x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag))).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "D" && x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "D" && x.ActionFlag == "R").Count() ?? 0;

                    // Debit note mismatches are marked on both panels like the other sections.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    // Adds the B2BDN pair after any B2B and B2BA panels.
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The amended debit note section, stored under "B2BDNA", takes its live counts
                // from B2BCDNRA.
                var B2baDNSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BDNA");
                if (B2baDNSummary != null)
                {
                    // Stored counts for the amended debit notes.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = B2baDNSummary.SecName,
                        Heading = B2baDNSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = B2baDNSummary?.AcceptedCount ?? 0,
                        NoActionCount = B2baDNSummary?.NoActionCount ?? 0,
                        PendingCount = B2baDNSummary?.PendingCount ?? 0,
                        RejectedCount = B2baDNSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = B2baDNSummary.SecName,
                        Heading = B2baDNSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts only NoteType "D" entries of B2BCDNRA. The B2BCNA section below takes
                    // the "C" entries of the same list.
                    currentPosition.AcceptedCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "D" && x.ActionFlag == "A").Count() ?? 0;
                    // Parenthesised for the same reason as in B2BDN, so unflagged or "N" credit
                    // notes are not counted here.
                    currentPosition.NoActionCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "D" && (x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag))).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "D" && x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "D" && x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both B2BDNA panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The credit note section, stored under "B2BCN", reads the same B2BCDNR list as
                // B2BDN.
                var B2bCNSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BCN");
                if (B2bCNSummary != null)
                {
                    // Stored counts for credit notes.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = B2bCNSummary.SecName,
                        Heading = B2bCNSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = B2bCNSummary?.AcceptedCount ?? 0,
                        NoActionCount = B2bCNSummary?.NoActionCount ?? 0,
                        PendingCount = B2bCNSummary?.PendingCount ?? 0,
                        RejectedCount = B2bCNSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = B2bCNSummary.SecName,
                        Heading = B2bCNSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // In this section the accepted count matches "A" only. An unflagged credit
                    // note is counted under no action alone.
                    currentPosition.AcceptedCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "C" && x.ActionFlag == "A").Count() ?? 0;
                    // Keeps the NoteType test over both sides of the ||. For example, notes C/A,
                    // C/null, D/null and C/R give this section Accepted 1, NoAction 1 and Rejected
                    // 1. The D/null note is counted only under B2BDN no action.
                    currentPosition.NoActionCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "C" && (x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag))).Count() ?? 0;
                    // Pending counts only "P" credit notes.
                    currentPosition.PendingCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "C" && x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.B2BCDNR?.Where(x => x.NoteType == "C" && x.ActionFlag == "R").Count() ?? 0;

                    // Credit note mismatches are marked on both panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The amended credit note section, stored under "B2BCNA", reads B2BCDNRA.
                var B2baCNSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BCNA");
                if (B2baCNSummary != null)
                {
                    // Stored counts for the amended credit notes.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = B2baCNSummary.SecName,
                        Heading = B2baCNSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = B2baCNSummary?.AcceptedCount ?? 0,
                        NoActionCount = B2baCNSummary?.NoActionCount ?? 0,
                        PendingCount = B2baCNSummary?.PendingCount ?? 0,
                        RejectedCount = B2baCNSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = B2baCNSummary.SecName,
                        Heading = B2baCNSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts only NoteType "C" entries of B2BCDNRA. Together with B2BDNA this
                    // splits that list by note type.
                    currentPosition.AcceptedCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "C" && x.ActionFlag == "A").Count() ?? 0;
                    // Keeps the NoteType test over both sides of the || here as well.
                    currentPosition.NoActionCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "C" && (x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag))).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "C" && x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "C" && x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both B2BCNA panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The ECOM section is the last one read from dbAllOtherItcSummaryDetail. Its live
                // counts come from EcomInvs and use no NoteType filter.
                var EcomSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "ECOM");
                if (EcomSummary != null)
                {
                    // Stored ECOM counts.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = EcomSummary.SecName,
                        Heading = EcomSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = EcomSummary?.AcceptedCount ?? 0,
                        NoActionCount = EcomSummary?.NoActionCount ?? 0,
                        PendingCount = EcomSummary?.PendingCount ?? 0,
                        RejectedCount = EcomSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = EcomSummary.SecName,
                        Heading = EcomSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts accepted EcomInvs entries. A null DataSource or list gives zero.
                    currentPosition.AcceptedCount = DataSource?.EcomInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    // Null or empty flags count under no action, as in the invoice sections above.
                    currentPosition.NoActionCount = DataSource?.EcomInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.EcomInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.EcomInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both ECOM panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The ECOMA section is compared against the separate EcomaInvs list.
                var EcomaSummary = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "ECOMA");
                if (EcomaSummary != null)
                {
                    // Stored ECOMA counts.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = EcomaSummary.SecName,
                        Heading = EcomaSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = EcomaSummary?.AcceptedCount ?? 0,
                        NoActionCount = EcomaSummary?.NoActionCount ?? 0,
                        PendingCount = EcomaSummary?.PendingCount ?? 0,
                        RejectedCount = EcomaSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = EcomaSummary.SecName,
                        Heading = EcomaSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts accepted EcomaInvs entries. A null list gives zero.
                    currentPosition.AcceptedCount = DataSource?.EcomaInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    currentPosition.NoActionCount = DataSource?.EcomaInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.EcomaInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.EcomaInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both ECOMA panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // From here on the rows come from dbImpgSummaryDetail. The four IMPG section names
                // are looked up only in that table, with the same ImsId filter.
                var ImpgSummary = await DatabaseContext.dbImpgSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "IMPG");
                if (ImpgSummary != null)
                {
                    // Stored import counts, built into the same panel model as the other sections.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgSummary.SecName,
                        Heading = ImpgSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = ImpgSummary?.AcceptedCount ?? 0,
                        NoActionCount = ImpgSummary?.NoActionCount ?? 0,
                        PendingCount = ImpgSummary?.PendingCount ?? 0,
                        RejectedCount = ImpgSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgSummary.SecName,
                        Heading = ImpgSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Live import counts come from ImpgInvs.
                    currentPosition.AcceptedCount = DataSource?.ImpgInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    // Null or empty flags count under no action.
                    currentPosition.NoActionCount = DataSource?.ImpgInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.ImpgInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.ImpgInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both IMPG panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    // Adds the IMPG pair after every section read from the other table.
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The IMPGA section uses the same table and its own list, ImpgaInvs.
                var ImpgaSummary = await DatabaseContext.dbImpgSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "IMPGA");
                if (ImpgaSummary != null)
                {
                    // Stored IMPGA counts.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgaSummary.SecName,
                        Heading = ImpgaSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = ImpgaSummary?.AcceptedCount ?? 0,
                        NoActionCount = ImpgaSummary?.NoActionCount ?? 0,
                        PendingCount = ImpgaSummary?.PendingCount ?? 0,
                        RejectedCount = ImpgaSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgaSummary.SecName,
                        Heading = ImpgaSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts accepted ImpgaInvs entries. A null list gives zero.
                    currentPosition.AcceptedCount = DataSource?.ImpgaInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    currentPosition.NoActionCount = DataSource?.ImpgaInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.ImpgaInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.ImpgaInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both IMPGA panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // The IMPGSEZ section reads ImpgSezInvs.
                var ImpgSezSummary = await DatabaseContext.dbImpgSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "IMPGSEZ");
                if (ImpgSezSummary != null)
                {
                    // Stored IMPGSEZ counts.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgSezSummary.SecName,
                        Heading = ImpgSezSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = ImpgSezSummary?.AcceptedCount ?? 0,
                        NoActionCount = ImpgSezSummary?.NoActionCount ?? 0,
                        PendingCount = ImpgSezSummary?.PendingCount ?? 0,
                        RejectedCount = ImpgSezSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgSezSummary.SecName,
                        Heading = ImpgSezSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // Counts accepted ImpgSezInvs entries. A null list gives zero.
                    currentPosition.AcceptedCount = DataSource?.ImpgSezInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    currentPosition.NoActionCount = DataSource?.ImpgSezInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.ImpgSezInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.ImpgSezInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both IMPGSEZ panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
                // IMPGSEZA is the last section, so its pair, if its row exists, ends the list.
                var ImpgsezaSummary = await DatabaseContext.dbImpgSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "IMPGSEZA");
                if (ImpgsezaSummary != null)
                {
                    // Stored IMPGSEZA counts.
                    var summary = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgsezaSummary.SecName,
                        Heading = ImpgsezaSummary.Heading,
                        ViewMode = "GSTN Summary",
                        AcceptedCount = ImpgsezaSummary?.AcceptedCount ?? 0,
                        NoActionCount = ImpgsezaSummary?.NoActionCount ?? 0,
                        PendingCount = ImpgsezaSummary?.PendingCount ?? 0,
                        RejectedCount = ImpgsezaSummary?.RejectedCount ?? 0
                    };
                    var currentPosition = new ImsSummaryPanelModel()
                    {
                        SecName = ImpgsezaSummary.SecName,
                        Heading = ImpgsezaSummary.Heading,
                        ViewMode = "Current Position"
                    };
                    // This section's live counts read ImpgSezaInvs, the amended SEZ import list,
                    // kept separate from the ImpgSezInvs list of the IMPGSEZ section above.
                    currentPosition.AcceptedCount = DataSource?.ImpgSezaInvs?.Where(x => x.ActionFlag == "A").Count() ?? 0;
                    currentPosition.NoActionCount = DataSource?.ImpgSezaInvs?.Where(x => x.ActionFlag == "N" || string.IsNullOrEmpty(x.ActionFlag)).Count() ?? 0;
                    currentPosition.PendingCount = DataSource?.ImpgSezaInvs?.Where(x => x.ActionFlag == "P").Count() ?? 0;
                    currentPosition.RejectedCount = DataSource?.ImpgSezaInvs?.Where(x => x.ActionFlag == "R").Count() ?? 0;

                    // A difference in any count marks both IMPGSEZA panels.
                    if (currentPosition.AcceptedCount != summary.AcceptedCount)
                    {
                        currentPosition.AcceptedCountMismatchFlag = summary.AcceptedCountMismatchFlag = 1;
                    }
                    if (currentPosition.NoActionCount != summary.NoActionCount)
                    {
                        currentPosition.NoActionCountMismatchFlag = summary.NoActionCountMismatchFlag = 1;
                    }
                    if (currentPosition.PendingCount != summary.PendingCount)
                    {
                        currentPosition.PendingCountMismatchFlag = summary.PendingCountMismatchFlag = 1;
                    }
                    if (currentPosition.RejectedCount != summary.RejectedCount)
                    {
                        currentPosition.RejectedCountMismatchFlag = summary.RejectedCountMismatchFlag = 1;
                    }
                    // After this line Summary holds two panels for each section found, 24 at most.
                    // For example, if only the B2B and IMPG rows exist, it holds four panels in
                    // this order: B2B stored, B2B current, IMPG stored, IMPG current.
                    Summary.Add(summary); Summary.Add(currentPosition);
                }
            }
            catch (Exception ee)
            {
                // Panels added before the failure stay in Summary, so an error partway through
                // leaves only the sections that came before it. The exception and ProgressPanel go
                // to Logger.DBError, and nothing is rethrown.
                Logger.DBError(ee, ProgressPanel);
            }
        }
    }
}
