/*
 * Sets up a taxpayer search screen. The constructor stores the form info, clears the search text,
 * opens a session for that form's taxpayer and a master database context, then sets the tab
 * header. Each bindable property raises a change notification only when the new value differs from
 * the stored one, so assigning an equal value does not refresh bindings.
 */
#region Namespace Inclusions
using System;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
#endregion

namespace EvviTo
{
    class SearchTaxPayerViewModel : Workspace
    {
        #region ViewProperty and PropertyMembers

        private static NLogLogger Logger = new NLogLogger(typeof(SearchTaxPayerViewModel));

        TPSession _TPSession;
        public TPSession tpSession
        {
            get
            {
                return _TPSession;
            }
            set
            {
                // object.Equals uses the type's Equals override, or reference identity if there is
                // none; an equal value returns early and raises no notification.
                if (object.Equals(_TPSession, value)) return;
                _TPSession = value;
                RaisePropertyChanged("tpSession");
            }
        }

        private MasterContext _DatabaseContext;
        public MasterContext DatabaseContext
        {
            get
            {
                return (_DatabaseContext);
            }
            set
            {
                if (object.Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }

        string _SearchGSTIN;
        public string SearchGSTIN
        {
            get
            {
                return _SearchGSTIN;
            }
            set
            {
                // Ordinal comparison means a change in letter case alone counts as a new value and
                // is notified.
                if (string.Equals(_SearchGSTIN, value, StringComparison.Ordinal)) return;
                _SearchGSTIN = value;
                RaisePropertyChanged("SearchGSTIN");
            }
        }

        #endregion
        #region Constructor
        public SearchTaxPayerViewModel(TPFormInfo tpfInfo)
        {
            // FormInfo must be set first because the session below reads its TaxPayerID, so
            // tpfInfo must not be null.
            FormInfo = tpfInfo;

            SearchGSTIN = "";
            tpSession = new TPSession(FormInfo.TaxPayerID);
            Header = "Search TaxPayer";

            // The connection string is looked up under the key "MASTER".
            DatabaseContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
        }

        #endregion
    }
}
