/*
 * Loads the taxpayer deletion log for display, newest first, when the view model is built. The
 * constructor reads every log row through a short-lived MainContext, sorts the rows by TransDate
 * descending in memory, and wraps them in an observable collection for binding. Any exception is
 * caught and turned into a message in MsgStatusBar rather than leaving the constructor.
 */
#region Namespace Inclusions
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
#endregion

namespace EvviTo
{
    class TaxPayerDeletionLogViewModel : Workspace, INotifyPropertyChanged
    {
        #region ViewProperty and PropertyMembers

        private static NLogLogger Logger = new NLogLogger(typeof(TaxPayerDeletionLogViewModel));

        private ObservableCollection<taxpayerdeletionlog> _DeletionLogList;

        public ObservableCollection<taxpayerdeletionlog> DeletionLogList
        {
            get { return _DeletionLogList; }
            set { if (object.Equals(_DeletionLogList, value)) return; _DeletionLogList = value; RaisePropertyChanged("DeletionLogList"); }
        }

        string _MsgStatusBar;
        public string MsgStatusBar
        {
            get
            {
                return _MsgStatusBar;
            }
            set
            {
                if (string.Equals(_MsgStatusBar, value, StringComparison.Ordinal)) return;
                _MsgStatusBar = value;
                RaisePropertyChanged("MsgStatusBar");
            }
        }
        #endregion

        public TaxPayerDeletionLogViewModel()
        {
            try
            {
                // _MsgStatusBar starts as null, so assigning "" here counts as a change and
                // notifies the status bar.
                MsgStatusBar = "";
                Logger.Debug("Entered Constructor");
                using (MainContext context = new MainContext())
                {
                    // ToList pulls all rows first, so the sort runs in memory; rows with TransDate
                    // values A < B < C are listed as C, B, A.
                    DeletionLogList = new ObservableCollection<taxpayerdeletionlog>(context.dbtaxpayerdeletionlog.ToList().OrderByDescending(x => x.TransDate));

                    if (DeletionLogList == null) { DeletionLogList = new ObservableCollection<taxpayerdeletionlog>(); };
                }
                Logger.Debug("Exited Constructor");
                // The header is assigned only after a successful load, so an exception skips this
                // line.
                Header = "TaxPayer Deletion Logs";
            }
            catch (Exception exc)
            {
                 // If the query throws before the assignment, DeletionLogList stays null, and only
                 // the error text returned by Logger.ErrorMsg reaches the view.
                 MsgStatusBar = Logger.ErrorMsg(exc);
            }
        }
    }
}
