/*
 * Holds eleven summary sections for a bound view, each as a SummaryPanelModel with a matching
 * boolean in-progress flag. Setters store a value and raise PropertyChanged with the property's
 * name, but only when the value actually changes. A loader can set a section's flag to true,
 * assign its panel and clear the flag, with each step notifying separately. The panel and its flag
 * are not linked inside the class, so assigning a panel leaves the flag as it was.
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
    /// The sections are b2binv, b2bur, impg, imps, cdn, cdnur, nil, AdvTaxPaid, AdvTaxAdjusted,
    /// itcrvsl and hsn. Casing differs between pairs, for example inProgressB2b and b2binv, so
    /// bindings must copy these names exactly.
    /// </summary>
    public class GSTR2SummaryPanels : INotifyPropertyChanged
    {
        /// <summary>
        /// All flags start false and all panels start null, so views should handle a null panel
        /// before the first load.
        /// </summary>
        private bool _inProgressB2b;
        private EvviTo.Core.SummaryPanelModel _b2binv;
        private bool _inProgressB2BUR;
        private EvviTo.Core.SummaryPanelModel _b2bur;
        private bool _inProgressImpg;
        private EvviTo.Core.SummaryPanelModel _impg;
        private bool _inProgressImps;
        private EvviTo.Core.SummaryPanelModel _imps;
        private bool _inProgressCdn;
        private EvviTo.Core.SummaryPanelModel _cdn;
        private bool _inProgressCdnUr;
        private EvviTo.Core.SummaryPanelModel _cdnur;
        private bool _inProgressNil;
        private EvviTo.Core.SummaryPanelModel _nil;      
        private bool _inProgressAdvTaxPaid;
        private EvviTo.Core.SummaryPanelModel _AdvTaxPaid;
        private bool _inProgressAdvTaxAdjusted;
        private EvviTo.Core.SummaryPanelModel _AdvTaxAdjusted;
        private bool _inProgressItcRvsl;
        private EvviTo.Core.SummaryPanelModel _itcrvsl;
        private bool _inProgressHsn;
        private EvviTo.Core.SummaryPanelModel _hsn;

        public bool inProgressB2b
        {
            get { return _inProgressB2b; }
            set
            {
                // Setting true over true raises nothing, so a listener that only reacts to events
                // will not see a repeated start.
                if (_inProgressB2b != value)
                {
                    _inProgressB2b = value;
                    RaisePropertyChanged("inProgressB2b");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel b2binv
        {
            get { return _b2binv; }
            set
            {
                // object.Equals returns true for the same reference or two nulls, and false when
                // only one side is null. Otherwise it defers to SummaryPanelModel.Equals.
                // Reassigning the same instance after changing its contents raises no event, so
                // the view keeps the old display unless a new instance is assigned.
                if (!object.Equals(_b2binv, value))
                {
                    _b2binv = value;
                    // This string must equal the property name for bindings to refresh; a mismatch
                    // fails silently.
                    RaisePropertyChanged("b2binv");
                }
            }
        }
        public bool inProgressB2BUR
        {
            get { return _inProgressB2BUR; }
            set
            {
                if (_inProgressB2BUR != value)
                {
                    _inProgressB2BUR = value;
                    RaisePropertyChanged("inProgressB2BUR");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel b2bur
        {
            get { return _b2bur; }
            set
            {
                // Assigning null over a loaded panel counts as a change and notifies, which lets a
                // caller clear a section.
                if (!object.Equals(_b2bur, value))
                {
                    _b2bur = value;
                    RaisePropertyChanged("b2bur");
                }
            }
        }
        public bool inProgressImpg
        {
            get { return _inProgressImpg; }
            set
            {
                if (_inProgressImpg != value)
                {
                    _inProgressImpg = value;
                    RaisePropertyChanged("inProgressImpg");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel impg
        {
            get { return _impg; }
            set
            {
                if (!object.Equals(_impg, value))
                {
                    _impg = value;
                    RaisePropertyChanged("impg");
                }
            }
        }

        public bool inProgressImps
        {
            get { return _inProgressImps; }
            set
            {
                if (_inProgressImps != value)
                {
                    _inProgressImps = value;
                    RaisePropertyChanged("inProgressImps");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel imps
        {
            get { return _imps; }
            set
            {
                if (!object.Equals(_imps, value))
                {
                    _imps = value;
                    RaisePropertyChanged("imps");
                }
            }
        }

        /// <summary>
        /// The credit and debit note sections, cdn and cdnur, follow the same flag-and-panel
        /// pattern as the invoice sections.
        /// </summary>
        public bool inProgressCdn
        {
            get { return _inProgressCdn; }
            set
            {
                if (_inProgressCdn != value)
                {
                    _inProgressCdn = value;
                    RaisePropertyChanged("inProgressCdn");
                }
            }
        }        
        public EvviTo.Core.SummaryPanelModel cdn
        {
            get { return _cdn; }
            set
            {
                if (!object.Equals(_cdn, value))
                {
                    _cdn = value;
                    RaisePropertyChanged("cdn");
                }
            }
        }

        public bool inProgressCdnUr
        {
            get { return _inProgressCdnUr; }
            set
            {
                if (_inProgressCdnUr != value)
                {
                    _inProgressCdnUr = value;
                    RaisePropertyChanged("inProgressCdnUr");
                }
            }
        }        
        public EvviTo.Core.SummaryPanelModel cdnur
        {
            get { return _cdnur; }
            set
            {
                if (!object.Equals(_cdnur, value))
                {
                    _cdnur = value;
                    RaisePropertyChanged("cdnur");
                }
            }
        }

        public bool inProgressNil
        {
            get { return _inProgressNil; }
            set
            {
                if (_inProgressNil != value)
                {
                    _inProgressNil = value;
                    RaisePropertyChanged("inProgressNil");
                }
            }
        }        
        public EvviTo.Core.SummaryPanelModel nil
        {
            get { return _nil; }
            set
            {
                if (!object.Equals(_nil, value))
                {
                    _nil = value;
                    RaisePropertyChanged("nil");
                }
            }
        }
        /// <summary>
        /// The two advance-tax sections keep separate flags, so one can show progress while the
        /// other is idle.
        /// </summary>
        public bool inProgressAdvTaxPaid
        {
            get { return _inProgressAdvTaxPaid; }
            set
            {
                if (_inProgressAdvTaxPaid != value)
                {
                    _inProgressAdvTaxPaid = value;
                    RaisePropertyChanged("inProgressAdvTaxPaid");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel AdvTaxPaid
        {
            get { return _AdvTaxPaid; }
            set
            {
                if (!object.Equals(_AdvTaxPaid, value))
                {
                    _AdvTaxPaid = value;
                    RaisePropertyChanged("AdvTaxPaid");
                }
            }
        }
        public bool inProgressAdvTaxAdjusted
        {
            get { return _inProgressAdvTaxAdjusted; }
            set
            {
                if (_inProgressAdvTaxAdjusted != value)
                {
                    _inProgressAdvTaxAdjusted = value;
                    RaisePropertyChanged("inProgressAdvTaxAdjusted");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel AdvTaxAdjusted
        {
            get { return _AdvTaxAdjusted; }
            set
            {
                // Whether two distinct panels with equal contents count as the same value depends
                // on how SummaryPanelModel defines Equals, which decides whether a refresh is
                // raised here.
                if (!object.Equals(_AdvTaxAdjusted, value))
                {
                    _AdvTaxAdjusted = value;
                    RaisePropertyChanged("AdvTaxAdjusted");
                }
            }
        }
        public bool inProgressItcRvsl
        {
            get { return _inProgressItcRvsl; }
            set
            {
                if (_inProgressItcRvsl != value)
                {
                    _inProgressItcRvsl = value;
                    RaisePropertyChanged("inProgressItcRvsl");
                }
            }
        }
        public EvviTo.Core.SummaryPanelModel itcrvsl
        {
            get { return _itcrvsl; }
            set
            {
                if (!object.Equals(_itcrvsl, value))
                {
                    _itcrvsl = value;
                    RaisePropertyChanged("itcrvsl");
                }
            }
        }
        /// <summary>
        /// The hsn pair is the last section and follows the same rules as the rest.
        /// </summary>
        public bool inProgressHsn
        {
            get { return _inProgressHsn; }
            set
            {
                if (_inProgressHsn != value)
                {
                    _inProgressHsn = value;
                    RaisePropertyChanged("inProgressHsn");
                }
            }
        }       
        public EvviTo.Core.SummaryPanelModel hsn
        {
            get { return _hsn; }
            set
            {
                if (!object.Equals(_hsn, value))
                {
                    _hsn = value;
                    RaisePropertyChanged("hsn");
                }
            }
        }

        /// <summary>
        /// With no subscribers, setters still store values; the notification is just dropped.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private and non-virtual, so only this class's setters can raise changes and derived
        /// classes cannot intercept them.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            // The ?. operator reads the delegate once, so a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
