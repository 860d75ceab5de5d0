/*
 * Holds the date bounds an ITC ledger workspace filters by, each exposed as a property that raises
 * a change notification only when its value actually changes. The constructor builds a session for
 * the taxpayer and takes the opening date from the financial year selected in the shared taxpayer
 * view model. It then sets three fixed cut-over dates and ends the range at the current moment.
 */
namespace EvviTo
{
    using System;
    using System.Collections.Generic;
    using NLog;
    using EvviTo.Controls;
    using Notifications.Wpf;
    using Caliburn.Micro;
    using EvviTo.Core;
    using System.Windows;

    class LedgerViewModel : Workspace
    {
        DateTime _FromDate;
        /// <summary>
        /// The value for From Date.
        /// </summary>
        public DateTime FromDate
        {
            get { return _FromDate; }
            set
            {
                // EqualityComparer<DateTime> compares ticks only, so two values for the same
                // instant with a different Kind count as equal and raise nothing.
                if (EqualityComparer<DateTime>.Default.Equals(_FromDate, value))
                {
                    return;
                }
                _FromDate = value;
                RaisePropertyChanged("FromDate");
            }
        }


        DateTime _FromCreditReversalDate;
        /// <summary>
        /// The value for From Credit Reversal Date.
        /// </summary>
        public DateTime FromCreditReversalDate
        {
            get { return _FromCreditReversalDate; }
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(_FromCreditReversalDate, value))
                {
                    return;
                }
                _FromCreditReversalDate = value;
                RaisePropertyChanged("FromCreditReversalDate");
            }
        }

        DateTime _FromRCMLedgerStartDate;
        /// <summary>
        /// The value for RCM Ledger Start Date.
        /// </summary>
        public DateTime FromRCMLedgerStartDate
        {
            get { return _FromRCMLedgerStartDate; }
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(_FromRCMLedgerStartDate, value))
                {
                    return;
                }
                _FromRCMLedgerStartDate = value;
                RaisePropertyChanged("FromRCMLedgerStartDate");
            }
        }

        DateTime _FromGstr3BNegBalanceDate;
        /// <summary>
        /// The value for GSTR3B Negative Balance Date.
        /// </summary>
        public DateTime FromGstr3BNegBalanceDate
        {
            get { return _FromGstr3BNegBalanceDate; }
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(_FromGstr3BNegBalanceDate, value))
                {
                    return;
                }
                _FromGstr3BNegBalanceDate = value;
                RaisePropertyChanged("FromGstr3BNegBalanceDate");
            }
        }


        DateTime _ToDate;
        /// <summary>
        /// The value for To Date.
        /// </summary>
        public DateTime ToDate
        {
            get { return _ToDate; }
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(_ToDate, value))
                {
                    return;
                }
                _ToDate = value;
                RaisePropertyChanged("ToDate");
            }
        }


        TPSession _tpSession;
        /// <summary>
        /// The value for TPSession.
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (object.Equals(_tpSession, value))
                {
                    return;
                }
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }

        public LedgerViewModel(EvviTo.Core.SharedModel.TPFormInfo tpfInfo)
        {
            // The session is keyed on the taxpayer ID from the passed form info. A null tpfInfo
            // throws here, before any other property is set.
            tpSession = new TPSession(tpfInfo.TaxPayerID);
            Header = "ITC Ledger";
            FormInfo = tpfInfo;
            // This reads the selected financial year from the static TPviewmodel, so that view
            // model must exist before this workspace is constructed.
            FromDate = Controls.Shared.FYStartDate(DockingAdapterViewModel.TPviewmodel.SelectedFY);
            // The fixed dates are parsed with an explicit day/month/year pattern and
            // InvariantCulture, so the result does not depend on the machine's regional settings.
            FromCreditReversalDate = DateTime.ParseExact("01/09/2023", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            FromRCMLedgerStartDate = DateTime.ParseExact("24/08/2024", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            FromGstr3BNegBalanceDate = DateTime.ParseExact("01/10/2024", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            // DateTime.Now is local time and keeps the time of day, so the upper bound is the
            // moment of construction rather than midnight.
            ToDate = DateTime.Now;
        }

        /// <summary>
        /// The Logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(SearchTaxPayerViewModel));
    }
}
