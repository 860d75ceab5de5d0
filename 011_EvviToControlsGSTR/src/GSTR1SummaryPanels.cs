/*
 * Holds the state of eleven summary panels for a view to bind to. Each panel has a bool flag named
 * inProgress… and a SummaryPanelModel property: b2b, b2cl, b2cs, nil, exp, at, txpd, hsnSac, cdnr,
 * cdnur and DocIssued. Every setter compares the new value with the stored one and returns when
 * they match. Otherwise it stores the value and raises PropertyChanged through the private
 * RaisePropertyChanged, using a string equal to the property's name. Flags and models are separate
 * fields, so setting a model never clears its flag; the caller must set each one.
 */
using Syncfusion.Licensing;
using Syncfusion.Windows.Shared;
using System;
using EvviTo.Core;
using EvviTo.Controls;

namespace EvviTo.Controls.GSTR
{
    public class GSTR1SummaryPanels: System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Fields come in pairs, a progress flag next to the panel model it belongs to. Both start
        /// as false and null until a setter runs.
        /// </summary>
        bool _inProgressB2b;
        SummaryPanelModel _b2binv;
        bool _inProgressB2cl;
        SummaryPanelModel _b2cl;
        bool _inProgressB2cs;
        SummaryPanelModel _b2cs;
        bool _inProgressNil;
        SummaryPanelModel _nil;
        bool _inProgressExp;
        SummaryPanelModel _exp;
        bool _inProgressAt;
        SummaryPanelModel _at;
        bool _inProgressTxpd;
        SummaryPanelModel _txpd;
        bool _inProgressHsnSac;
        SummaryPanelModel _hsnSac;
        bool _inProgressCdnr;
        SummaryPanelModel _cdnr;
        bool _inProgressCdnur;
        SummaryPanelModel _cdnur;
        bool _inProgressDocIssued;
        SummaryPanelModel _DocIssued;


        public bool inProgressB2b
        {
            get { return _inProgressB2b; }
            set
            {
                // Setting the flag to the value it already holds returns here, so turning a flag
                // on twice raises inProgressB2b only once.
                if (_inProgressB2b==value)
                {
                    return;
                }
                _inProgressB2b = value;
                // The string must match the property name exactly, including its lower-case start.
                // If the property is renamed and the string is not, bindings stop refreshing and
                // the compiler gives no error.
                RaisePropertyChanged("inProgressB2b");
            }
        }
   
        public SummaryPanelModel b2binv
        {
            get { return _b2binv; }
            set
            {
                // object.Equals returns true when both sides are the same reference or both are
                // null. Otherwise it calls the stored model's Equals. Assigning the same instance
                // again raises nothing. Changing fields inside the current model also raises
                // nothing from this class.
                if (object.Equals(_b2binv, value))
                {
                    return;
                }
                _b2binv = value;
                // The field name b2binv and this event name match the property. The related flag,
                // however, is named inProgressB2b without the "inv" suffix.
                RaisePropertyChanged("b2binv");
            }
        }
        public bool inProgressB2cl
        {
            get { return _inProgressB2cl; }
            set
            {
                if (_inProgressB2cl == value)
                {
                    return;
                }
                _inProgressB2cl = value;
                RaisePropertyChanged("inProgressB2cl");
            }
        }

        public SummaryPanelModel b2cl
        {
            get { return _b2cl; }
            set
            {
                // The same equality rule as b2binv applies. Replacing a non-null model with null
                // raises b2cl, because object.Equals treats one null side as unequal.
                if (object.Equals(_b2cl, value))
                {
                    return;
                }
                _b2cl = value;
                RaisePropertyChanged("b2cl");
            }
        }
        public bool inProgressB2cs
        {
            get { return _inProgressB2cs; }
            set
            {
                if (_inProgressB2cs == value)
                {
                    return;
                }
                _inProgressB2cs = value;
                RaisePropertyChanged("inProgressB2cs");
            }
        }

        public SummaryPanelModel b2cs
        {
            get { return _b2cs; }
            set
            {
                if (object.Equals(_b2cs, value))
                {
                    return;
                }
                _b2cs = value;
                RaisePropertyChanged("b2cs");
            }
        }
        public bool inProgressNil
        {
            get { return _inProgressNil; }
            set
            {
                if (_inProgressNil == value)
                {
                    return;
                }
                _inProgressNil = value;
                RaisePropertyChanged("inProgressNil");
            }
        }

        public SummaryPanelModel nil
        {
            get { return _nil; }
            set
            {
                if (object.Equals(_nil, value))
                {
                    return;
                }
                _nil = value;
                RaisePropertyChanged("nil");
            }
        }
        /// <summary>
        /// The flag and the exp model are independent. A caller that finishes loading must set both
        /// the model and inProgressExp to false itself.
        /// </summary>
        public bool inProgressExp
        {
            get { return _inProgressExp; }
            set
            {
                if (_inProgressExp == value)
                {
                    return;
                }
                _inProgressExp = value;
                RaisePropertyChanged("inProgressExp");
            }
        }

        public SummaryPanelModel exp
        {
            get { return _exp; }
            set
            {
                if (object.Equals(_exp, value))
                {
                    return;
                }
                _exp = value;
                RaisePropertyChanged("exp");
            }
        }
        public bool inProgressAt
        {
            get { return _inProgressAt; }
            set
            {
                if (_inProgressAt == value)
                {
                    return;
                }
                _inProgressAt = value;
                RaisePropertyChanged("inProgressAt");
            }
        }

        public SummaryPanelModel at
        {
            get { return _at; }
            set
            {
                if (object.Equals(_at, value))
                {
                    return;
                }
                _at = value;
                RaisePropertyChanged("at");
            }
        }
        public bool inProgressTxpd
        {
            get { return _inProgressTxpd; }
            set
            {
                if (_inProgressTxpd == value)
                {
                    return;
                }
                _inProgressTxpd = value;
                RaisePropertyChanged("inProgressTxpd");
            }
        }

        public SummaryPanelModel txpd
        {
            get { return _txpd; }
            set
            {
                if (object.Equals(_txpd, value))
                {
                    return;
                }
                _txpd = value;
                RaisePropertyChanged("txpd");
            }
        }
        public bool inProgressHsnSac
        {
            get { return _inProgressHsnSac; }
            set
            {
                if (_inProgressHsnSac == value)
                {
                    return;
                }
                _inProgressHsnSac = value;
                RaisePropertyChanged("inProgressHsnSac");
            }
        }

        public SummaryPanelModel hsnSac
        {
            get { return _hsnSac; }
            set
            {
                if (object.Equals(_hsnSac, value))
                {
                    return;
                }
                _hsnSac = value;
                RaisePropertyChanged("hsnSac");
            }
        }
        public bool inProgressCdnr
        {
            get { return _inProgressCdnr; }
            set
            {
                if (_inProgressCdnr == value)
                {
                    return;
                }
                _inProgressCdnr = value;
                RaisePropertyChanged("inProgressCdnr");
            }
        }

        public SummaryPanelModel cdnr
        {
            get { return _cdnr; }
            set
            {
                if (object.Equals(_cdnr, value))
                {
                    return;
                }
                _cdnr = value;
                RaisePropertyChanged("cdnr");
            }
        }
        public bool inProgressCdnur
        {
            get { return _inProgressCdnur; }
            set
            {
                if (_inProgressCdnur == value)
                {
                    return;
                }
                _inProgressCdnur = value;
                RaisePropertyChanged("inProgressCdnur");
            }
        }

        public SummaryPanelModel cdnur
        {
            get { return _cdnur; }
            set
            {
                if (object.Equals(_cdnur, value))
                {
                    return;
                }
                _cdnur = value;
                RaisePropertyChanged("cdnur");
            }
        }

        /// <summary>
        /// The flag uses a lower-case "inProgress" prefix even though its model property starts
        /// with a capital letter.
        /// </summary>
        public bool inProgressDocIssued
        {
            get { return _inProgressDocIssued; }
            set
            {
                if (_inProgressDocIssued == value)
                {
                    return;
                }
                _inProgressDocIssued = value;
                RaisePropertyChanged("inProgressDocIssued");
            }
        }

        public SummaryPanelModel DocIssued
        {
            get { return _DocIssued; }
            set
            {
                if (object.Equals(_DocIssued, value))
                {
                    return;
                }
                _DocIssued = value;
                // Here the event name keeps the capital "D" of the property, unlike the other
                // panel names, which all begin in lower case.
                RaisePropertyChanged("DocIssued");
            }
        }


        /// <summary>
        /// Views subscribe here. The event has no NonSerialized attribute, unlike the event in the
        /// API log class.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is private and not virtual, so a derived class cannot change how or when
        /// notifications are raised.
        /// </summary>
        void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional operator reads PropertyChanged once, so a handler removed
            // between the check and the call is still invoked on the read value rather than
            // hitting null.
            PropertyChanged?.Invoke(this, new
            System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
