/*
 * Holds the figures of one GSTR3B return as nullable amounts and child collections, and tells
 * subscribers, such as data-bound views, whenever one of them changes. Every property setter
 * follows the same path: it compares the new value with the backing field, returns early if they
 * are equal, otherwise stores the value and then calls OnPropertyChanged with the property's name
 * as a string. Entity Framework data annotations shape persistence: NotMapped amounts stay in
 * memory only, ForeignKey collections link child rows through their Gstr3BId column, and the
 * nested B2BARejInv class maps to its own table.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class GSTR3B : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps the subscriber list out of binary serialization, so a serialized
        /// copy of the return does not carry or try to serialize the objects that were listening to
        /// it.
        /// </summary>
        [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// These nullable amounts start as null, the language default. The DefaultValue(0)
        /// attributes on the properties are metadata only and never assign 0, so a new instance
        /// reads null for every amount until a setter runs.
        /// </summary>
        private double? _inelgibileCGSTAmt;
        private double? _inelgibileSGSTAmt;
        private double? _inelgibileInvCessAmt;
        private double? _inelgOthIGSTAmt;
        private double? _netIGSTAmt;
        private double? _inelgOthCGSTAmt;
        private double? _inelgOthSGSTAmt;
        private double? _inelgOthInvCessAmt;
        private double? _gSTInter;
        private double? _gSTIntra;
        private double? _nonGSTInter;
        private double? _nonGSTIntra;
        private double? _interestIGSTAmt;
        private double? _interestCGSTAmt;
        private double? _interestSGSTAmt;
        private double? _netCGSTAmt;
        private double? _interestInvCessAmt;
        private double? _lateCGSTAmt;
        private double? _latetSGSTAmt;
        private double? _itcReversalOpeningBalIgst;
        private double? _itcReversalOpeningBalCgst;
        private double? _itcReversalOpeningBalSgst;
        private double? _itcReversalOpeningBalCess;
        private double? _itcReversalClosingBalIgst;
        private double? _itcReversalClosingBalCgst;
        private double? _netSGSTAmt;
        private double? _itcReversalClosingBalSgst;
        private double? _itcReversalClosingBalCess;
        private double? _rCMOpeningBalIgst;
        private double? _rCMOpeningBalCgst;
        private double? _rCMOpeningBalSgst;
        private double? _rCMOpeningBalCess;
        private double? _rCMITCAvailableForClaimIgst;
        private double? _rCMITCAvailableForClaimCgst;
        private double? _rCMITCAvailableForClaimSgst;
        private double? _rCMITCAvailableForClaimCess;
        private double? _netInvCessAmt;
        private double? _ecomSuppliesTaxableValue;
        private double? _ecomSuppliesIgstAmt;
        private double? _ecomSuppliesCgstAmt;
        private double? _ecomSuppliesSgstAmt;
        private double? _ecomSuppliesCessAmt;
        private double? _ecomSuppliesMadeByRegPersonTaxableValue;
        /// <summary>
        /// Collection backing fields hold whatever instance the setter last received. The class
        /// keeps the reference it is given rather than copying the items, so changes made through
        /// the caller's reference show up here too.
        /// </summary>
        private ObservableCollection<InterUnregisteredDetail> _interUnregisteredDetails;
        private ObservableCollection<Form3BOffsetLiabilityPanelModel> _offsetLiability;
        private ObservableCollection<ITCCashBalanceDetails> _itcCashBalDetails;
        private double? _inelgibileIGSTAmt;
        private ObservableCollection<B2BARejInv> _supB2BARejectedInvs;
        private ObservableCollection<CDNRRejDetail> _supCDNRRejected;
        private ObservableCollection<CDNRARejDetail> _supCDNRARejected;
        private ObservableCollection<EcomaRejInv> _supEcomaRejectedInvs;
        private ObservableCollection<Gstr3BPastLiabilityBreakup> _gstr3BPastLiabilityBreakupDetails;

        /// <summary>
        /// Net amounts per tax head (IGST, CGST, SGST and cess). Like every amount below, the value
        /// may be null, which the setter treats as different from 0, so code that adds these
        /// figures must decide how to treat null.
        /// </summary>
        [DefaultValue(0)]
        public double? NetIGSTAmt
        {
            get
            {
                return _netIGSTAmt;
            }
            set
            {
                // The static object.Equals compares the boxed values. Null against null counts as
                // equal, so no event is raised. Null against 0.0 counts as different, so moving
                // from null to 0 raises NetIGSTAmt. 5.0 against 5.0 is equal, so setting 5 again
                // raises nothing.
                if (Equals(_netIGSTAmt, value))
                {
                    return;
                }
                // The field is assigned before the notification, so a handler that reads
                // NetIGSTAmt while handling the event already sees the new value.
                _netIGSTAmt = value;
                // The name is a literal string. If the property is renamed and this literal is
                // not, listeners filtering on the name stop reacting, and nothing fails at compile
                // time.
                OnPropertyChanged("NetIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? NetCGSTAmt
        {
            get
            {
                return _netCGSTAmt;
            }
            set
            {
                if (Equals(_netCGSTAmt, value))
                {
                    return;
                }
                _netCGSTAmt = value;
                OnPropertyChanged("NetCGSTAmt");
            }
        }

        /// <summary>
        /// The SGST head has the same shape as IGST and CGST above. The field, the property and the
        /// literal must change together if the name changes.
        /// </summary>
        [DefaultValue(0)]
        public double? NetSGSTAmt
        {
            get
            {
                return _netSGSTAmt;
            }
            set
            {
                if (Equals(_netSGSTAmt, value))
                {
                    return;
                }
                _netSGSTAmt = value;
                OnPropertyChanged("NetSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? NetInvCessAmt
        {
            get
            {
                return _netInvCessAmt;
            }
            set
            {
                if (Equals(_netInvCessAmt, value))
                {
                    return;
                }
                _netInvCessAmt = value;
                OnPropertyChanged("NetInvCessAmt");
            }
        }

        /// <summary>
        /// The ineligible group, spelled "Inelgibile" in the code, covers the same four heads. The
        /// event name strings use exactly that spelling, so bindings must match it.
        /// </summary>
        [DefaultValue(0)]
        public double? InelgibileIGSTAmt
        {
            get
            {
                return _inelgibileIGSTAmt;
            }
            set
            {
                // Example: the field holds 120.5, and the setter gets null. Equals(120.5, null) is
                // false, so the field becomes null and InelgibileIGSTAmt is raised once.
                if (Equals(_inelgibileIGSTAmt, value))
                {
                    return;
                }
                _inelgibileIGSTAmt = value;
                OnPropertyChanged("InelgibileIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileCGSTAmt
        {
            get
            {
                return _inelgibileCGSTAmt;
            }
            set
            {
                if (Equals(_inelgibileCGSTAmt, value))
                {
                    return;
                }
                _inelgibileCGSTAmt = value;
                OnPropertyChanged("InelgibileCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileSGSTAmt
        {
            get
            {
                return _inelgibileSGSTAmt;
            }
            set
            {
                if (Equals(_inelgibileSGSTAmt, value))
                {
                    return;
                }
                _inelgibileSGSTAmt = value;
                OnPropertyChanged("InelgibileSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileInvCessAmt
        {
            get
            {
                return _inelgibileInvCessAmt;
            }
            set
            {
                if (Equals(_inelgibileInvCessAmt, value))
                {
                    return;
                }
                _inelgibileInvCessAmt = value;
                OnPropertyChanged("InelgibileInvCessAmt");
            }
        }

        /// <summary>
        /// A second ineligible group with the "Oth" infix, again split into IGST, CGST, SGST and
        /// cess. It is stored and notified on its own, apart from the group above.
        /// </summary>
        [DefaultValue(0)]
        public double? InelgOthIGSTAmt
        {
            get
            {
                return _inelgOthIGSTAmt;
            }
            set
            {
                // Setting the same non-null value twice raises the event only the first time. A
                // loop that writes every field on each refresh therefore does not flood listeners
                // with events.
                if (Equals(_inelgOthIGSTAmt, value))
                {
                    return;
                }
                _inelgOthIGSTAmt = value;
                OnPropertyChanged("InelgOthIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthCGSTAmt
        {
            get
            {
                return _inelgOthCGSTAmt;
            }
            set
            {
                if (Equals(_inelgOthCGSTAmt, value))
                {
                    return;
                }
                _inelgOthCGSTAmt = value;
                OnPropertyChanged("InelgOthCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthSGSTAmt
        {
            get
            {
                return _inelgOthSGSTAmt;
            }
            set
            {
                if (Equals(_inelgOthSGSTAmt, value))
                {
                    return;
                }
                _inelgOthSGSTAmt = value;
                OnPropertyChanged("InelgOthSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthInvCessAmt
        {
            get
            {
                return _inelgOthInvCessAmt;
            }
            set
            {
                if (Equals(_inelgOthInvCessAmt, value))
                {
                    return;
                }
                _inelgOthInvCessAmt = value;
                OnPropertyChanged("InelgOthInvCessAmt");
            }
        }

        /// <summary>
        /// GST and non-GST amounts are split into inter and intra pairs. Each of the four
        /// properties notifies on its own, so a view showing their total has to listen to all four
        /// names.
        /// </summary>
        [DefaultValue(0)]
        public double? GSTInter
        {
            get
            {
                return _gSTInter;
            }
            set
            {
                // For double, Equals treats NaN as equal to NaN. Writing NaN over NaN is therefore
                // ignored, while writing NaN over any number raises GSTInter.
                if (Equals(_gSTInter, value))
                {
                    return;
                }
                _gSTInter = value;
                OnPropertyChanged("GSTInter");
            }
        }

        [DefaultValue(0)]
        public double? GSTIntra
        {
            get
            {
                return _gSTIntra;
            }
            set
            {
                if (Equals(_gSTIntra, value))
                {
                    return;
                }
                _gSTIntra = value;
                OnPropertyChanged("GSTIntra");
            }
        }

        [DefaultValue(0)]
        public double? NonGSTInter
        {
            get
            {
                return _nonGSTInter;
            }
            set
            {
                if (Equals(_nonGSTInter, value))
                {
                    return;
                }
                _nonGSTInter = value;
                OnPropertyChanged("NonGSTInter");
            }
        }

        [DefaultValue(0)]
        public double? NonGSTIntra
        {
            get
            {
                return _nonGSTIntra;
            }
            set
            {
                if (Equals(_nonGSTIntra, value))
                {
                    return;
                }
                _nonGSTIntra = value;
                OnPropertyChanged("NonGSTIntra");
            }
        }

        /// <summary>
        /// Interest amounts cover all four heads, IGST, CGST, SGST and cess.
        /// </summary>
        [DefaultValue(0)]
        public double? InterestIGSTAmt
        {
            get
            {
                return _interestIGSTAmt;
            }
            set
            {
                if (Equals(_interestIGSTAmt, value))
                {
                    return;
                }
                _interestIGSTAmt = value;
                OnPropertyChanged("InterestIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InterestCGSTAmt
        {
            get
            {
                return _interestCGSTAmt;
            }
            set
            {
                if (Equals(_interestCGSTAmt, value))
                {
                    return;
                }
                _interestCGSTAmt = value;
                OnPropertyChanged("InterestCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InterestSGSTAmt
        {
            get
            {
                return _interestSGSTAmt;
            }
            set
            {
                if (Equals(_interestSGSTAmt, value))
                {
                    return;
                }
                _interestSGSTAmt = value;
                OnPropertyChanged("InterestSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InterestInvCessAmt
        {
            get
            {
                return _interestInvCessAmt;
            }
            set
            {
                if (Equals(_interestInvCessAmt, value))
                {
                    return;
                }
                _interestInvCessAmt = value;
                OnPropertyChanged("InterestInvCessAmt");
            }
        }

        /// <summary>
        /// Late amounts exist only for CGST and SGST. No IGST or cess counterpart is declared among
        /// the fields.
        /// </summary>
        [DefaultValue(0)]
        public double? LateCGSTAmt
        {
            get
            {
                return _lateCGSTAmt;
            }
            set
            {
                if (Equals(_lateCGSTAmt, value))
                {
                    return;
                }
                _lateCGSTAmt = value;
                OnPropertyChanged("LateCGSTAmt");
            }
        }

        /// <summary>
        /// The property and its event string are both spelled "LatetSGSTAmt". A listener that waits
        /// for "LateSGSTAmt" never fires.
        /// </summary>
        [DefaultValue(0)]
        public double? LatetSGSTAmt
        {
            get
            {
                return _latetSGSTAmt;
            }
            set
            {
                if (Equals(_latetSGSTAmt, value))
                {
                    return;
                }
                _latetSGSTAmt = value;
                OnPropertyChanged("LatetSGSTAmt");
            }
        }

        /// <summary>
        /// NotMapped excludes this property from Entity Framework's database mapping. The value
        /// exists only in memory on this instance, so it is lost when the entity is reloaded and
        /// must be filled again by code at run time.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalIgst
        {
            get
            {
                return _itcReversalOpeningBalIgst;
            }
            set
            {
                if (Equals(_itcReversalOpeningBalIgst, value))
                {
                    return;
                }
                _itcReversalOpeningBalIgst = value;
                OnPropertyChanged("ItcReversalOpeningBalIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalCgst
        {
            get
            {
                return _itcReversalOpeningBalCgst;
            }
            set
            {
                // Because the value is not persisted, an instance loaded from the database starts
                // with null here, and assigning the first computed number always raises the event.
                if (Equals(_itcReversalOpeningBalCgst, value))
                {
                    return;
                }
                _itcReversalOpeningBalCgst = value;
                OnPropertyChanged("ItcReversalOpeningBalCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalSgst
        {
            get
            {
                return _itcReversalOpeningBalSgst;
            }
            set
            {
                if (Equals(_itcReversalOpeningBalSgst, value))
                {
                    return;
                }
                _itcReversalOpeningBalSgst = value;
                OnPropertyChanged("ItcReversalOpeningBalSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalCess
        {
            get
            {
                return _itcReversalOpeningBalCess;
            }
            set
            {
                if (Equals(_itcReversalOpeningBalCess, value))
                {
                    return;
                }
                _itcReversalOpeningBalCess = value;
                OnPropertyChanged("ItcReversalOpeningBalCess");
            }
        }

        /// <summary>
        /// The closing balances mirror the opening group: four heads, all NotMapped and all
        /// starting as null.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalIgst
        {
            get
            {
                return _itcReversalClosingBalIgst;
            }
            set
            {
                if (Equals(_itcReversalClosingBalIgst, value))
                {
                    return;
                }
                _itcReversalClosingBalIgst = value;
                OnPropertyChanged("ItcReversalClosingBalIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalCgst
        {
            get
            {
                return _itcReversalClosingBalCgst;
            }
            set
            {
                if (Equals(_itcReversalClosingBalCgst, value))
                {
                    return;
                }
                _itcReversalClosingBalCgst = value;
                // The opening and closing balances are independent fields. Setting a closing value
                // does not touch or recompute an opening value, and no listener here links the
                // two.
                OnPropertyChanged("ItcReversalClosingBalCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalSgst
        {
            get
            {
                return _itcReversalClosingBalSgst;
            }
            set
            {
                if (Equals(_itcReversalClosingBalSgst, value))
                {
                    return;
                }
                _itcReversalClosingBalSgst = value;
                OnPropertyChanged("ItcReversalClosingBalSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalCess
        {
            get
            {
                return _itcReversalClosingBalCess;
            }
            set
            {
                if (Equals(_itcReversalClosingBalCess, value))
                {
                    return;
                }
                _itcReversalClosingBalCess = value;
                OnPropertyChanged("ItcReversalClosingBalCess");
            }
        }
        /// <summary>
        /// The reverse-charge opening balances are also NotMapped, with one field per head, like
        /// the reversal balances above.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalIgst
        {
            get
            {
                return _rCMOpeningBalIgst;
            }
            set
            {
                if (Equals(_rCMOpeningBalIgst, value))
                {
                    return;
                }
                _rCMOpeningBalIgst = value;
                OnPropertyChanged("RCMOpeningBalIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalCgst
        {
            get
            {
                return _rCMOpeningBalCgst;
            }
            set
            {
                if (Equals(_rCMOpeningBalCgst, value))
                {
                    return;
                }
                _rCMOpeningBalCgst = value;
                OnPropertyChanged("RCMOpeningBalCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalSgst
        {
            get
            {
                return _rCMOpeningBalSgst;
            }
            set
            {
                if (Equals(_rCMOpeningBalSgst, value))
                {
                    return;
                }
                _rCMOpeningBalSgst = value;
                OnPropertyChanged("RCMOpeningBalSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalCess
        {
            get
            {
                return _rCMOpeningBalCess;
            }
            set
            {
                if (Equals(_rCMOpeningBalCess, value))
                {
                    return;
                }
                _rCMOpeningBalCess = value;
                OnPropertyChanged("RCMOpeningBalCess");
            }
        }

        /// <summary>
        /// The reverse-charge amounts available for claim are NotMapped as well. Together with the
        /// opening balances above, they make up eight in-memory-only figures.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimIgst
        {
            get
            {
                return _rCMITCAvailableForClaimIgst;
            }
            set
            {
                if (Equals(_rCMITCAvailableForClaimIgst, value))
                {
                    return;
                }
                _rCMITCAvailableForClaimIgst = value;
                OnPropertyChanged("RCMITCAvailableForClaimIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimCgst
        {
            get
            {
                return _rCMITCAvailableForClaimCgst;
            }
            set
            {
                if (Equals(_rCMITCAvailableForClaimCgst, value))
                {
                    return;
                }
                _rCMITCAvailableForClaimCgst = value;
                OnPropertyChanged("RCMITCAvailableForClaimCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimSgst
        {
            get
            {
                return _rCMITCAvailableForClaimSgst;
            }
            set
            {
                if (Equals(_rCMITCAvailableForClaimSgst, value))
                {
                    return;
                }
                _rCMITCAvailableForClaimSgst = value;
                OnPropertyChanged("RCMITCAvailableForClaimSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimCess
        {
            get
            {
                return _rCMITCAvailableForClaimCess;
            }
            set
            {
                // As in every setter, the check and the assignment are not synchronized. Two
                // threads setting this at once can both pass the check and raise two events.
                if (Equals(_rCMITCAvailableForClaimCess, value))
                {
                    return;
                }
                _rCMITCAvailableForClaimCess = value;
                OnPropertyChanged("RCMITCAvailableForClaimCess");
            }
        }

        /// <summary>
        /// Unlike the balance groups, the e-commerce supply amounts carry no NotMapped attribute,
        /// so Entity Framework maps them as stored values.
        /// </summary>
        [DefaultValue(0)]
        public double? EcomSuppliesTaxableValue
        {
            get
            {
                return _ecomSuppliesTaxableValue;
            }
            set
            {
                if (Equals(_ecomSuppliesTaxableValue, value))
                {
                    return;
                }
                _ecomSuppliesTaxableValue = value;
                OnPropertyChanged("EcomSuppliesTaxableValue");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesIgstAmt
        {
            get
            {
                return _ecomSuppliesIgstAmt;
            }
            set
            {
                if (Equals(_ecomSuppliesIgstAmt, value))
                {
                    return;
                }
                _ecomSuppliesIgstAmt = value;
                OnPropertyChanged("EcomSuppliesIgstAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesCgstAmt
        {
            get
            {
                return _ecomSuppliesCgstAmt;
            }
            set
            {
                if (Equals(_ecomSuppliesCgstAmt, value))
                {
                    return;
                }
                _ecomSuppliesCgstAmt = value;
                OnPropertyChanged("EcomSuppliesCgstAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesSgstAmt
        {
            get
            {
                return _ecomSuppliesSgstAmt;
            }
            set
            {
                if (Equals(_ecomSuppliesSgstAmt, value))
                {
                    return;
                }
                _ecomSuppliesSgstAmt = value;
                OnPropertyChanged("EcomSuppliesSgstAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesCessAmt
        {
            get
            {
                return _ecomSuppliesCessAmt;
            }
            set
            {
                if (Equals(_ecomSuppliesCessAmt, value))
                {
                    return;
                }
                _ecomSuppliesCessAmt = value;
                OnPropertyChanged("EcomSuppliesCessAmt");
            }
        }

        /// <summary>
        /// This taxable value stands alone. No tax-head amounts for registered-person supplies are
        /// declared beside it.
        /// </summary>
        [DefaultValue(0)]
        public double? EcomSuppliesMadeByRegPersonTaxableValue
        {
            get
            {
                return _ecomSuppliesMadeByRegPersonTaxableValue;
            }
            set
            {
                if (Equals(_ecomSuppliesMadeByRegPersonTaxableValue, value))
                {
                    return;
                }
                _ecomSuppliesMadeByRegPersonTaxableValue = value;
                OnPropertyChanged("EcomSuppliesMadeByRegPersonTaxableValue");
            }
        }

        /// <summary>
        /// ForeignKey("Gstr3BId") names the key property on the child type that points back to this
        /// return. It is a property of InterUnregisteredDetail, not of this class.
        /// </summary>
        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<InterUnregisteredDetail> InterUnregisteredDetails
        {
            get
            {
                return _interUnregisteredDetails;
            }
            set
            {
                // ObservableCollection does not override Equals, so this compares references.
                // Assigning a different collection holding the same items still raises
                // InterUnregisteredDetails.
                if (Equals(_interUnregisteredDetails, value))
                {
                    return;
                }
                // Only replacing the whole collection passes through here. Adding or removing
                // items raises the collection's own CollectionChanged event and never calls
                // OnPropertyChanged.
                _interUnregisteredDetails = value;
                OnPropertyChanged("InterUnregisteredDetails");
            }
        }

        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<Form3BOffsetLiabilityPanelModel> OffsetLiability
        {
            get
            {
                return _offsetLiability;
            }
            set
            {
                if (Equals(_offsetLiability, value))
                {
                    return;
                }
                _offsetLiability = value;
                OnPropertyChanged("OffsetLiability");
            }
        }

        /// <summary>
        /// The cash balance details link back through Gstr3BId in the same way as the two
        /// collections above.
        /// </summary>
        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<ITCCashBalanceDetails> ItcCashBalDetails
        {
            get
            {
                return _itcCashBalDetails;
            }
            set
            {
                if (Equals(_itcCashBalDetails, value))
                {
                    return;
                }
                _itcCashBalDetails = value;
                OnPropertyChanged("ItcCashBalDetails");
            }
        }

        /// <summary>
        /// This collection has no ForeignKey attribute. Its link comes from the child's own
        /// Gstr3BId and from mapping conventions, not from an annotation on this property.
        /// </summary>
        public virtual ObservableCollection<B2BARejInv> SupB2BARejectedInvs
        {
            get
            {
                return _supB2BARejectedInvs;
            }
            set
            {
                if (Equals(_supB2BARejectedInvs, value))
                {
                    return;
                }
                _supB2BARejectedInvs = value;
                OnPropertyChanged("SupB2BARejectedInvs");
            }
        }

        /// <summary>
        /// The rejected credit and debit note details are a second collection without a ForeignKey
        /// annotation. They are stored as the same kind of reference-compared list.
        /// </summary>
        public virtual ObservableCollection<CDNRRejDetail> SupCDNRRejected
        {
            get
            {
                return _supCDNRRejected;
            }
            set
            {
                if (Equals(_supCDNRRejected, value))
                {
                    return;
                }
                _supCDNRRejected = value;
                OnPropertyChanged("SupCDNRRejected");
            }
        }

        public virtual ObservableCollection<CDNRARejDetail> SupCDNRARejected
        {
            get
            {
                return _supCDNRARejected;
            }
            set
            {
                if (Equals(_supCDNRARejected, value))
                {
                    return;
                }
                _supCDNRARejected = value;
                OnPropertyChanged("SupCDNRARejected");
            }
        }

        /// <summary>
        /// The rejected e-commerce amendment invoices follow the same pattern as the other
        /// rejected-detail collections.
        /// </summary>
        public virtual ObservableCollection<EcomaRejInv> SupEcomaRejectedInvs
        {
            get
            {
                return _supEcomaRejectedInvs;
            }
            set
            {
                if (Equals(_supEcomaRejectedInvs, value))
                {
                    return;
                }
                _supEcomaRejectedInvs = value;
                OnPropertyChanged("SupEcomaRejectedInvs");
            }
        }

        /// <summary>
        /// The past liability breakup rows are linked by the same Gstr3BId key property on the
        /// child type.
        /// </summary>
        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<Gstr3BPastLiabilityBreakup> Gstr3BPastLiabilityBreakupDetails
        {
            get
            {
                return _gstr3BPastLiabilityBreakupDetails;
            }
            set
            {
                if (Equals(_gstr3BPastLiabilityBreakupDetails, value))
                {
                    return;
                }
                _gstr3BPastLiabilityBreakupDetails = value;
                OnPropertyChanged("Gstr3BPastLiabilityBreakupDetails");
            }
        }

        /// <summary>
        /// Subscriptions are kept in the _propertyChanged delegate field, which OnPropertyChanged reads. Adding
        /// the same handler twice makes it run twice for each change, and removing it once leaves
        /// one copy attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// Every setter in the class funnels through this method, and so does any caller that wants
        /// to announce a change by hand. Because it is virtual, a derived type can intercept every
        /// notification in one place.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local means a handler removed on another thread between
            // the null check and the call cannot turn the call into a null dereference.
            PropertyChangedEventHandler handler = _propertyChanged;

            // With no subscribers, the delegate is null and the change is silent. The setter has
            // still stored the value.
            if (handler != null)
            {
                // The handlers run synchronously on the thread that called the setter, in
                // subscription order. If one throws, the later ones are skipped, and the exception
                // reaches the setter's caller after the field has already changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGstr3bB2baRejectedDetail")]
        public partial class B2BARejInv : INotifyPropertyChanged
        {
            /// <summary>
            /// The nested entity B2BARejInv holds one rejected row and is mapped to the
            /// FormGstr3bB2baRejectedDetail table. Its fields hold the row's identity, its parent
            /// return, and invoice data: a trade name, values per tax head, dates and original
            /// invoice references.
            /// </summary>
            private int id;
            private int gstr3BId;
            private string ctin;
            private string _tradeName;
            private string _invoiceType;
            private double? _invoiceValue;
            private double? _taxableValue;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            private string _remarks;
            private string _supplyPeriod;
            private string _formType;
            private string _invoiceNo;
            private DateTime? _invoiceDate;
            private string _orgInvoiceNo;
            private DateTime? _orgInvoiceDate;
            /// <summary>
            /// Like the outer class, this entity keeps its own subscriber delegate out of binary
            /// serialization. Its subscribers are separate from those of the parent return.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Key marks Id as the primary key of the mapped table.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    // Ints are compared by value, so setting the same Id again raises nothing.
                    if (id == value)
                    {
                        return;
                    }
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Gstr3BId is the column that ties the row to its parent return. Required marks it as
            /// mandatory. Since it is a plain int, an unset value reads 0 rather than null.
            /// </summary>
            [Required]
            public int Gstr3BId
            {
                get
                {
                    return gstr3BId;
                }
                set
                {
                    if (gstr3BId == value)
                    {
                        return;
                    }
                    gstr3BId = value;
                    OnPropertyChanged("Gstr3BId");
                }
            }

            public string Ctin
            {
                get
                {
                    return ctin;
                }
                set
                {
                    // Ordinal comparison is case-sensitive and culture-independent. Changing
                    // "ab12" to "AB12" raises Ctin, null to null is ignored, and null to an empty
                    // string counts as a change.
                    if (string.Equals(ctin, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }
        }
    }
}
