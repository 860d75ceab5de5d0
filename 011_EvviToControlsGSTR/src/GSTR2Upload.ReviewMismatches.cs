/*
 * Builds the review lists of unreconciled B2B invoices and credit/debit notes, then lets the user
 * page backwards through the B2B invoices. ReveiwMismatches reloads the saved purchase-register
 * row for this taxpayer and period, filters DataSource into two collections and resets both pagers
 * to their first item. The pager position decides which entry AssignB2bInvToRecModel or
 * AssignCdnInvToRecModel loads. B2BPager_PrevClick moves only after SaveB2BAction returns true.
 * Exceptions in every method are caught and shown in the status bar instead of being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// An empty search string lists every pending item; otherwise only invoices or notes whose
        /// number contains the given text are listed.
        /// </summary>
        public async Task ReveiwMismatches(string searchInvNo = "", string searchNoteNo = "")
        {
            try
            {
                MsgStatusBar.Text = "";

                // Takes the first gstr2 row marked "Saved Data" for this client and period, or
                // null if there is none.
                DataSourcePurchaseRegister = await DatabaseContext.dbGstr2.Where
                    (s => s.ClientId == TaxPayerID
                        && s.FilingPeriod == FilingPeriod && s.ViewMode == "Saved Data").FirstOrDefaultAsync();

                if (DataSource.B2BInvs != null)
                {
                    // Keeps invoices not flagged 1 whose ActionFlag is empty or "N". Distinct on
                    // the projection collapses rows that repeat the same CTIN, number, type, flag
                    // and date, such as several lines of one invoice. Only CTIN, number and type
                    // reach the list item, so two rows that differ only in date or flag still
                    // appear twice.
                    var lstRwInv = string.IsNullOrEmpty(searchInvNo)
                        ? DataSource.B2BInvs.Where(rd => rd.ReconcilationFlag != 1 && (string.IsNullOrEmpty(rd.ActionFlag) || rd.ActionFlag == "N"))
                        .Select(rd => new
                              {
                                  rd.CTIN,
                                  rd.InvoiceNum,
                                  rd.InvoiceType,
                                  rd.ReconcilationFlag,
                                  rd.InvoiceDate
                              }).Distinct().OrderBy(o => o.ReconcilationFlag).ThenBy(o => o.InvoiceDate).ToList()
                       : DataSource.B2BInvs.Where(rd => rd.ReconcilationFlag != 1
                                                           && (string.IsNullOrEmpty(rd.ActionFlag) || rd.ActionFlag == "N")
                                                           && rd.InvoiceNum.Contains(searchInvNo))
                       .Select(rd =>
                                      new
                                      {
                                          rd.CTIN,
                                          rd.InvoiceNum,
                                          rd.InvoiceType,
                                          rd.ReconcilationFlag,
                                          rd.InvoiceDate
                                      }).Distinct().OrderBy(o => o.ReconcilationFlag).ThenBy(o => o.InvoiceDate).ToList();

                    // A fresh collection replaces the previous one on each call, so earlier search
                    // results are dropped.
                    lstMismatchedB2bInvs = new ObservableCollection<ReconcilationListItem>();

                    if (lstRwInv != null)
                    {
                        foreach (var bt in lstRwInv)
                            lstMismatchedB2bInvs.Add(new ReconcilationListItem()
                            {
                                CTIN = bt.CTIN,
                                InvOrNoteNo = bt.InvoiceNum,
                                InvOrNoteType = bt.InvoiceType,
                            });
                    }
                }

                if (DataSource.CreditDebits != null)
                {
                    // Unlike invoices, notes with ActionFlag "N" are excluded; only an empty
                    // ActionFlag counts as pending.
                    var lstRwInv1 = string.IsNullOrEmpty(searchNoteNo)
                        ? DataSource.CreditDebits.Where(cd => cd.ReconcilationFlag != 1 && string.IsNullOrEmpty(cd.ActionFlag))
                        .Select(cd => new
                                {
                                    cd.CTIN,
                                    cd.NoteNum,
                                    cd.NoteType,
                                    cd.NoteDate,
                                    cd.ReconcilationFlag
                                }).Distinct().OrderBy(o => o.ReconcilationFlag).ThenBy(o => o.NoteDate).ToList()
                       : DataSource.CreditDebits.Where(cd => cd.ReconcilationFlag != 1 && string.IsNullOrEmpty(cd.ActionFlag) && cd.NoteNum.Contains(searchNoteNo))
                        .Select(cd => new
                               {
                                   cd.CTIN,
                                   cd.NoteNum,
                                   cd.NoteType,
                                   cd.NoteDate,
                                   cd.ReconcilationFlag
                               }).Distinct().OrderBy(o => o.ReconcilationFlag).ThenBy(o => o.NoteDate).ToList();

                    lstMismatchedCdnInvs = new ObservableCollection<ReconcilationListItem>();

                    if (lstRwInv1 != null)
                    {
                        foreach (var bt in lstRwInv1)
                            lstMismatchedCdnInvs.Add(new ReconcilationListItem()
                            {
                                CTIN = bt.CTIN,
                                InvOrNoteNo = bt.NoteNum,
                                InvOrNoteType = bt.NoteType,
                            });
                    }
                }


                // Positions are 1-based: a count of 3 gives positions 1 to 3, and each new search
                // starts again at the first item.
                B2BPager.Count = lstMismatchedB2bInvs.Count();
                CDNPager.Count = lstMismatchedCdnInvs.Count();
                B2BPager.Position = 1;
                CDNPager.Position = 1;
                AssignB2bInvToRecModel(B2BPager.Position);
                AssignCdnInvToRecModel(CDNPager.Position);
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Because this handler is async void, the try/catch is what keeps an exception from
        /// escaping to the UI dispatcher.
        /// </summary>
        async void B2BPager_PrevClick(object sender, EventArgs e)
        {
            try
            {
                MsgStatusBar.Text = "";
                // At the first invoice there is no earlier one, so nothing is saved or moved.
                if (B2BPager.Position == 1) return;

                // If the save is refused, the user stays on the current invoice to complete it.
                if (!await SaveB2BAction()) return;

                B2BPager.Position--;
                AssignB2bInvToRecModel(B2BPager.Position);
                // The animation starts only after the model has switched to the previous invoice.
                sbPagePrev.Begin(InvoiceView);
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Returns false only when some reconciliation line has no ITCEligibilityType. Other errors
        /// are reported and true is still returned, so navigation continues.
        /// </summary>
        private async Task<bool> SaveB2BAction()
        {
            try
            {
                if (RecB2BInvAP != null)
                {
                    if (RecB2BInvAP.b2bReconsile.Where(x => string.IsNullOrEmpty(x.ITCEligibilityType)).Count() > 0)
                    {
                        MessageBox.Show("ITC Eligibility Type Not Selected. It is mandatory.");
                        return false;
                    }
                }

                // For items flagged "A" or "M" that are not already "Matched", the user chooses
                // whether to write the change back into the purchase register.
                if (RecB2BInvAP.ActionFlag == "A" || RecB2BInvAP.ActionFlag == "M")
                {
                    if (RecB2BInvAP.ReconcilationStatus != "Matched" && MessageBox.Show("Do you want to update Accepted / Modified record in Saved Data (i.e. in Purchase Register)?", "Update in Saved Data(Purchase Register)?",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        await ReconcilationSaveB2BRecInPurchaseRegister();
                }

                // The reconciliation record is saved on every path that reaches here, whatever the
                // user answered above.
                await SaveRenconcilationB2BRecord();
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
            return true;
        }
    }
}
