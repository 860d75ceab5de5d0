/*
 * Holds nine return-summary sections for a bound view, from turnover through refund claimed, each
 * a SummaryPanelModel paired with a boolean in-progress flag. Each setter raises PropertyChanged
 * with its property name only when the stored value changes. A caller can mark a section busy,
 * assign its panel and clear the flag, and each step notifies independently. Nothing here computes
 * panel contents or links a flag to its panel.
 */
using System.Linq.Expressions;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// The sections are TurnoverDetails, OutwardSupplies, InwardSupplies, TotalTaxLiability,
    /// TDSCredit, TCSCredit, ITCCredit, TaxPaid and RefundClaimed, and each has an inProgress
    /// property of the same suffix.
    /// </summary>
    public class GSTR3SummaryPanels : INotifyPropertyChanged
    {
        /// <summary>
        /// Flags default to false and panels to null, so a new instance shows every section idle
        /// and empty.
        /// </summary>
        private bool _inProgressTurnoverDetails;
        private EvviTo.Core.SummaryPanelModel _TurnoverDetails;
        private bool _inProgressOutwardSupplies;
        private EvviTo.Core.SummaryPanelModel _OutwardSupplies;
        private bool _inProgressInwardSupplies;
        private EvviTo.Core.SummaryPanelModel _InwardSupplies;
        private bool _inProgressTotalTaxLiability;
        private EvviTo.Core.SummaryPanelModel _TotalTaxLiability;        
        private bool _inProgressTDSCredit;
        private EvviTo.Core.SummaryPanelModel _TDSCredit;
        private bool _inProgressTCSCredit;
        private EvviTo.Core.SummaryPanelModel _TCSCredit;
        private bool _inProgressITCCredit;
        private EvviTo.Core.SummaryPanelModel _ITCCredit;
        private bool _inProgressTaxPaid;
        private EvviTo.Core.SummaryPanelModel _TaxPaid;
        private bool _inProgressRefundClaimed;
        private EvviTo.Core.SummaryPanelModel _RefundClaimed;

        public bool inProgressTurnoverDetails
        {
            get { return _inProgressTurnoverDetails; }
            set
            {
                // Only a true/false flip raises the event, so setting false on an idle section is
                // silent.
                if (_inProgressTurnoverDetails != value)
                {
                    _inProgressTurnoverDetails = value;
                    RaisePropertyChanged("inProgressTurnoverDetails");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel TurnoverDetails
        {
            get { return _TurnoverDetails; }
            set
            {
                // object.Equals treats the same reference, and two nulls, as equal without calling
                // SummaryPanelModel.Equals. Only a different instance, or a change to or from
                // null, can notify, and then only if the model's Equals says the two differ.
                if (!object.Equals(_TurnoverDetails, value))
                {
                    _TurnoverDetails = value;
                    // Listeners locate the property by this literal, so it must match
                    // TurnoverDetails exactly.
                    RaisePropertyChanged("TurnoverDetails");
                }
            }
        }
        public bool inProgressOutwardSupplies
        {
            get { return _inProgressOutwardSupplies; }
            set
            {
                if (_inProgressOutwardSupplies != value)
                {
                    _inProgressOutwardSupplies = value;
                    RaisePropertyChanged("inProgressOutwardSupplies");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel OutwardSupplies
        {
            get { return _OutwardSupplies; }
            set
            {
                if (!object.Equals(_OutwardSupplies, value))
                {
                    _OutwardSupplies = value;
                    RaisePropertyChanged("OutwardSupplies");
                }
            }
        }
        public bool inProgressInwardSupplies
        {
            get { return _inProgressInwardSupplies; }
            set
            {
                if (_inProgressInwardSupplies != value)
                {
                    _inProgressInwardSupplies = value;
                    RaisePropertyChanged("inProgressInwardSupplies");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel InwardSupplies
        {
            get { return _InwardSupplies; }
            set
            {
                if (!object.Equals(_InwardSupplies, value))
                {
                    _InwardSupplies = value;
                    RaisePropertyChanged("InwardSupplies");
                }
            }
        }
        public bool inProgressTotalTaxLiability
        {
            get { return _inProgressTotalTaxLiability; }
            set
            {
                if (_inProgressTotalTaxLiability != value)
                {
                    _inProgressTotalTaxLiability = value;
                    RaisePropertyChanged("inProgressTotalTaxLiability");
                }
            }
        }
        /// <summary>
        /// TotalTaxLiability is stored as given; it is not derived from the supply panels above,
        /// and setting them does not change it.
        /// </summary>
        public EvviTo.Core.SummaryPanelModel TotalTaxLiability
        {
            get { return _TotalTaxLiability; }
            set
            {
                if (!object.Equals(_TotalTaxLiability, value))
                {
                    _TotalTaxLiability = value;
                    RaisePropertyChanged("TotalTaxLiability");
                }
            }
        }        
        public bool inProgressTDSCredit
        {
            get { return _inProgressTDSCredit; }
            set
            {
                if (_inProgressTDSCredit != value)
                {
                    _inProgressTDSCredit = value;
                    RaisePropertyChanged("inProgressTDSCredit");
                }
            }
        }
        /// <summary>
        /// TDS and TCS credits are separate panels with separate flags, so each must be loaded and
        /// cleared on its own.
        /// </summary>
        public EvviTo.Core.SummaryPanelModel TDSCredit
        {
            get { return _TDSCredit; }
            set
            {
                if (!object.Equals(_TDSCredit, value))
                {
                    _TDSCredit = value;
                    RaisePropertyChanged("TDSCredit");
                }
            }
        }
        public bool inProgressTCSCredit
        {
            get { return _inProgressTCSCredit; }
            set
            {
                if (_inProgressTCSCredit != value)
                {
                    _inProgressTCSCredit = value;
                    RaisePropertyChanged("inProgressTCSCredit");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel TCSCredit
        {
            get { return _TCSCredit; }
            set
            {
                if (!object.Equals(_TCSCredit, value))
                {
                    _TCSCredit = value;
                    RaisePropertyChanged("TCSCredit");
                }
            }
        }
        public bool inProgressITCCredit
        {
            get { return _inProgressITCCredit; }
            set
            {
                if (_inProgressITCCredit != value)
                {
                    _inProgressITCCredit = value;
                    RaisePropertyChanged("inProgressITCCredit");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel ITCCredit
        {
            get { return _ITCCredit; }
            set
            {
                if (!object.Equals(_ITCCredit, value))
                {
                    _ITCCredit = value;
                    RaisePropertyChanged("ITCCredit");
                }
            }
        }
        /// <summary>
        /// As with the other flags, a caller that sets this to true must set it back to false, or
        /// the section stays marked busy.
        /// </summary>
        public bool inProgressTaxPaid
        {
            get { return _inProgressTaxPaid; }
            set
            {
                if (_inProgressTaxPaid != value)
                {
                    _inProgressTaxPaid = value;
                    RaisePropertyChanged("inProgressTaxPaid");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel TaxPaid
        {
            get { return _TaxPaid; }
            set
            {
                if (!object.Equals(_TaxPaid, value))
                {
                    _TaxPaid = value;
                    RaisePropertyChanged("TaxPaid");
                }
            }
        }
        public bool inProgressRefundClaimed
        {
            get { return _inProgressRefundClaimed; }
            set
            {
                if (_inProgressRefundClaimed != value)
                {
                    _inProgressRefundClaimed = value;
                    RaisePropertyChanged("inProgressRefundClaimed");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel RefundClaimed
        {
            get { return _RefundClaimed; }
            set
            {
                // Clearing RefundClaimed to null notifies, provided a panel was stored before.
                if (!object.Equals(_RefundClaimed, value))
                {
                    _RefundClaimed = value;
                    RaisePropertyChanged("RefundClaimed");
                }
            }
        }
        /// <summary>
        /// Unlike the reconciliation row's event, this one is not marked NonSerialized.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional call reads the delegate once, so a handler removed on another
            // thread cannot cause a null invocation. Every event names this instance as its
            // sender.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
