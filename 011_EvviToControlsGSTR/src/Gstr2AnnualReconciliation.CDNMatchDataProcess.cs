/*
 * Rebuilds CDNMatchData, the list of matched credit/debit notes, grouped by supplier tax ID and
 * then note number, both in ascending order. Each group lists its auto-filled rows, sorted by
 * rate, and then, when the match-without-invoice-number box is unchecked, the saved rows for the
 * same supplier and note. Any exception is logged through Logger.DBError with the progress panel
 * and is not rethrown.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region Data
        private async Task ProcessCDNMatchData()
        {
            try
            {
                await Task.Delay(10);
                // A new collection replaces the old one, so earlier results are dropped, not
                // merged.
                CDNMatchData = new ObservableCollection<CreditDebit>();
                // Only matched auto-filled notes with a supplier tax ID are grouped (as the B2B
                // match data is); rows with an empty ID never reach the match list.
                var gstCtins = (from x in DataSourceAutoFillCDN.Where(x => x.ReconcilationFlag == (int)ReconcilationFlag.Matched && !string.IsNullOrEmpty(x.CTIN)) select new { x.CTIN }).Distinct().OrderBy(x => x.CTIN).ToList();
                if (gstCtins != null)
                {
                    foreach (var ctin in gstCtins)
                    {
                        var gstNoteNum = (from x in DataSourceAutoFillCDN.Where(x => x.ReconcilationFlag == (int)ReconcilationFlag.Matched && x.CTIN == ctin.CTIN) select new { x.NoteNum }).Distinct().OrderBy(x => x.NoteNum).ToList();
                        if (gstNoteNum != null)
                        {
                            foreach (var note in gstNoteNum)
                            {
                                // A note split across several rates yields one row per rate; e.g.
                                // note N1 at rates 18 and 5 gives the 5 row, then the 18 row.
                                var gstNoteRate = (from x in DataSourceAutoFillCDN.Where(x => x.ReconcilationFlag == (int)ReconcilationFlag.Matched && x.CTIN == ctin.CTIN && x.NoteNum == note.NoteNum) select x).OrderBy(x => x.Rate).ToList();
                                if (gstNoteRate != null)
                                {
                                    foreach (var note4ui in gstNoteRate)
                                    {
                                        CDNMatchData.Add(note4ui);
                                    }
                                }
                                // With the box checked, only auto-filled rows appear in the list.
                                if (chkMatchWithoutInvNo.IsChecked.Value == false)
                                {
                                    // Saved rows are looked up only for supplier and note pairs
                                    // found among matched auto-filled rows, so a matched saved
                                    // note with no auto-filled counterpart is left out.
                                    var autoFillNote = (from x in DataSourceSavedDataCDN.Where(x => x.ReconcilationFlag == (int)ReconcilationFlag.Matched && x.CTIN == ctin.CTIN && x.NoteNum == note.NoteNum) select x).OrderBy(x => x.Rate).ToList();
                                    if (autoFillNote != null)
                                    {
                                        foreach (var note4DB in autoFillNote)
                                        {
                                            CDNMatchData.Add(note4DB);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
