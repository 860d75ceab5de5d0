/*
 * Workspace tab for the GSP API transaction log, holding a TPSession that is created at
 * construction.
 */
using EvviTo.Controls;
using EvviTo.Core;

namespace EvviTo
{
    class GSPTxnLogViewModel : Workspace
    {
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1ViewModel));
        
        public GSPTxnLogViewModel()
        {
            try
            {
                // If creating the session throws, the error is logged, tpSession stays null and
                // the header is not set.
                tpSession = new TPSession();
                Header = $"GSP API Txn Log";
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }
	

		private TPSession _tpSession;
		public TPSession tpSession
		{
			get => _tpSession;
			set
			{
				// Assigning the same session again raises no change notification.
				if (Equals(_tpSession, value))
				{ return; }
				_tpSession = value;
				RaisePropertyChanged("tpSession");
			}
		}
		

    }
}
