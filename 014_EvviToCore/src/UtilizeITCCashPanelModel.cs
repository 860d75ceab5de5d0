/*
 * Holds one row of a panel that sets each payable amount against the amounts used to pay it, and
 * tells listeners when any value changes. There are four descriptive values, then one payable
 * figure and several utilisation figures for each of the Igst, Cgst, Sgst and Cess heads, then a
 * payable and a cash-utilisation pair for interest, penalty, fee and other under each head. Every
 * property setter checks for a real change, stores the value and then calls OnPropertyChanged with
 * the property's own name, so a bound view or other subscriber stays in step. The class holds no
 * logic that ties the figures to each other.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;
    /// <summary>
    /// The Table attribute maps this class to the table "Gstr3UtilizeITCCashPanel" rather than to
    /// one named after the class, for a mapper that reads
    /// System.ComponentModel.DataAnnotations.Schema attributes. Renaming the class leaves the
    /// mapping alone, but changing the string changes which table is used. All amounts are double,
    /// so the usual binary rounding applies: for example, 0.1 + 0.2 is stored as
    /// 0.30000000000000004, not 0.3.
    /// </summary>
    [Table("Gstr3UtilizeITCCashPanel")]
    public class UtilizeITCCashPanelModel : INotifyPropertyChanged
    {
        #region Private Members

        /// <summary>
        /// Backing fields are touched only by their own property, so every write made through a
        /// property goes through the change check and the notification. Writing a field directly
        /// from new code inside the class would skip PropertyChanged and leave bound views showing
        /// the old value.
        /// </summary>
        private string _liabilityPeriod;
        private int _liabilityId;
        private string _description;
        private string _transactionCode;
        /// <summary>
        /// Tax-head fields come in blocks. Each head has a payable amount, a cash amount from the
        /// same head, and ITC and provisional ITC amounts from one or more heads. The Igst block
        /// has ITC and provisional ITC columns for Igst, Cgst and Sgst, while Cgst and Sgst each
        /// have only Igst and their own head, and Cess has only Cess.
        /// </summary>
        private double _igstPayable;
        private double _igstUtilizeCashIgst;
        private double _igstUtilizeItcIgst;
        private double _igstUtilizeItcCgst;
        private double _igstUtilizeItcSgst;
        private double _igstUtilizeProvItcIgst;
        private double _igstUtilizeProvItcCgst;
        private double _igstUtilizeProvItcSgst;
        private double _cgstPayable;
        private double _cgstUtilizeCashCgst;
        private double _cgstUtilizeItcIgst;
        private double _cgstUtilizeItcCgst;
        private double _cgstUtilizeProvItcIgst;
        private double _cgstUtilizeProvItcCgst;
        private double _sgstPayable;
        private double _sgstUtilizeCashSgst;
        private double _sgstUtilizeItcIgst;
        private double _sgstUtilizeItcSgst;
        private double _sgstUtilizeProvItcIgst;
        private double _sgstUtilizeProvItcSgst;
        private double _cessPayable;
        private double _cessUtilizeCashCess;
        private double _cessUtilizeItcCess;
        private double _cessUtilizeProvItcCess;
        /// <summary>
        /// From here on, each head has four charge kinds (interest, penalty, fee and other). Each
        /// kind pairs a payable amount with a cash-utilisation amount and has no ITC column, unlike
        /// the tax blocks above.
        /// </summary>
        private double _igstPayableInterest;
        private double _igstUtilizeCashInterest;
        private double _igstPayablePenality;
        private double _igstUtilizeCashPenality;
        private double _igstPayableFee;
        private double _igstUtilizeCashFee;
        private double _igstPayableOther;
        private double _igstUtilizeCashOther;
        private double _cgstPayableInterest;
        private double _cgstUtilizeCashInterest;
        private double _cgstPayablePenality;
        private double _cgstUtilizeCashPenality;
        private double _cgstPayableFee;
        private double _cgstUtilizeCashFee;
        private double _cgstPayableOther;
        private double _cgstUtilizeCashOther;
        private double _sgstPayableInterest;
        private double _sgstUtilizeCashInterest;
        private double _sgstPayablePenality;
        private double _sgstUtilizeCashPenality;
        private double _sgstPayableFee;
        private double _sgstUtilizeCashFee;
        private double _sgstPayableOther;
        private double _sgstUtilizeCashOther;
        private double _cessPayableInterest;
        private double _cessUtilizeCashInterest;
        private double _cessPayablePenality;
        private double _cessUtilizeCashPenality;
        private double _cessPayableFee;
        private double _cessUtilizeCashFee;
        private double _cessPayableOther;
        private double _cessUtilizeCashOther;
        #endregion 

        #region public Properties

        /// <summary>
        /// Every string property follows the same pattern: compare, store, notify. The name passed
        /// to OnPropertyChanged is a literal that must match the property name exactly, because
        /// listeners that look properties up by name would not find a misspelt or stale one after a
        /// rename.
        /// </summary>
        public string LiabilityPeriod
        {
            get { return _liabilityPeriod; }
            set
            {
                // The static string.Equals compares ordinally and treats two nulls as equal, so
                // setting null over null does nothing. It is case-sensitive and null differs from
                // "", so changing "abc" to "ABC", or null to "", stores the value and raises the
                // event.
                if (string.Equals(_liabilityPeriod, value))
                    return;
                // The field is assigned before the event is raised, so a handler that reads
                // LiabilityPeriod back inside its callback already sees the new value.
                _liabilityPeriod = value;
                OnPropertyChanged("LiabilityPeriod");
            }
        }

        /// <summary>
        /// LiabilityId is the only integer property, and for an int the == check is exact. Setting
        /// 5 over 5 raises nothing, and setting 0 on a fresh instance raises nothing either,
        /// because the field already starts at 0.
        /// </summary>
        public int LiabilityId
        {
            get { return _liabilityId; }
            set
            {
                if (_liabilityId == value)
                    return;
                _liabilityId = value;
                OnPropertyChanged("LiabilityId");
            }
        }
        /// <summary>
        /// Description behaves like LiabilityPeriod: if the new value is the same string, no event
        /// is raised, and any other value, including null, is stored and announced.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value))
                    return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// TransactionCode follows the same string pattern; the class does not restrict which codes
        /// may be stored.
        /// </summary>
        public string TransactionCode
        {
            get { return _transactionCode; }
            set
            {
                if (string.Equals(_transactionCode, value))
                    return;
                _transactionCode = value;
                OnPropertyChanged("TransactionCode");
            }
        }

        /// <summary>
        /// Every double property uses the same compare-store-notify setter. A new instance starts
        /// with all amounts at 0.0, so assigning 0.0 to any of them before any other change raises
        /// no event.
        /// </summary>
        public double IgstPayable
        {
            get { return _igstPayable; }
            set
            {
                // The == test on doubles decides what counts as a change. NaN is never equal to
                // itself, so assigning double.NaN again and again stores it and raises
                // PropertyChanged every time. -0.0 == 0.0 is true, so writing -0.0 over 0.0 is
                // ignored and the stored sign stays positive. A recomputed total that differs only
                // in the last bit, such as 0.30000000000000004 against 0.3, counts as a change and
                // raises the event.
                if (_igstPayable == value)
                    return;
                _igstPayable = value;
                OnPropertyChanged("IgstPayable");
            }
        }
        /// <summary>
        /// IgstUtilizeCashIgst is the Igst cash column for the Igst head. Like every amount here,
        /// it accepts any double, including negatives or values above IgstPayable, because no
        /// property compares itself with another.
        /// </summary>
        public double IgstUtilizeCashIgst
        {
            get { return _igstUtilizeCashIgst; }
            set
            {
                if (_igstUtilizeCashIgst == value)
                    return;
                _igstUtilizeCashIgst = value;
                OnPropertyChanged("IgstUtilizeCashIgst");
            }
        }
        public double IgstUtilizeItcIgst
        {
            get { return _igstUtilizeItcIgst; }
            set
            {
                if (_igstUtilizeItcIgst == value)
                    return;
                _igstUtilizeItcIgst = value;
                OnPropertyChanged("IgstUtilizeItcIgst");
            }
        } 
        /// <summary>
        /// The Igst head is the only one with ITC columns from all three of Igst, Cgst and Sgst;
        /// the matching properties follow.
        /// </summary>
        public double IgstUtilizeItcCgst
        {
            get { return _igstUtilizeItcCgst; }
            set
            {
                if (_igstUtilizeItcCgst == value)
                    return;
                _igstUtilizeItcCgst = value;
                OnPropertyChanged("IgstUtilizeItcCgst");
            }
        }
        public double IgstUtilizeItcSgst
        {
            get { return _igstUtilizeItcSgst; }
            set
            {
                if (_igstUtilizeItcSgst == value)
                    return;
                _igstUtilizeItcSgst = value;
                OnPropertyChanged("IgstUtilizeItcSgst");
            }
        }
        /// <summary>
        /// The provisional ITC columns repeat the ITC layout for the Igst head, one per source
        /// head, and share the same setter behaviour.
        /// </summary>
        public double IgstUtilizeProvItcIgst
        {
            get { return _igstUtilizeProvItcIgst; }
            set
            {
                if (_igstUtilizeProvItcIgst == value)
                    return;
                _igstUtilizeProvItcIgst = value;
                OnPropertyChanged("IgstUtilizeProvItcIgst");
            }
        }
        public double IgstUtilizeProvItcCgst
        {
            get { return _igstUtilizeProvItcCgst; }
            set
            {
                if (_igstUtilizeProvItcCgst == value)
                    return;
                _igstUtilizeProvItcCgst = value;
                OnPropertyChanged("IgstUtilizeProvItcCgst");
            }
        }
        public double IgstUtilizeProvItcSgst
        {
            get { return _igstUtilizeProvItcSgst; }
            set
            {
                if (_igstUtilizeProvItcSgst == value)
                    return;
                _igstUtilizeProvItcSgst = value;
                OnPropertyChanged("IgstUtilizeProvItcSgst");
            }
        }
        /// <summary>
        /// The Cgst block starts here. It has a payable amount, its own cash column, and ITC and
        /// provisional ITC from Igst and Cgst only, with no Sgst source.
        /// </summary>
        public double CgstPayable
        {
            get { return _cgstPayable; }
            set
            {
                if (_cgstPayable == value)
                    return;
                _cgstPayable = value;
                OnPropertyChanged("CgstPayable");
            }
        }
        public double CgstUtilizeCashCgst
        {
            get { return _cgstUtilizeCashCgst; }
            set
            {
                if (_cgstUtilizeCashCgst == value)
                    return;
                _cgstUtilizeCashCgst = value;
                OnPropertyChanged("CgstUtilizeCashCgst");
            }
        }
        /// <summary>
        /// CgstUtilizeItcIgst records Igst credit set against the Cgst head. Its notification name
        /// carries the Cgst prefix, matching the property rather than the source head.
        /// </summary>
        public double CgstUtilizeItcIgst
        {
            get { return _cgstUtilizeItcIgst; }
            set
            {
                if (_cgstUtilizeItcIgst == value)
                    return;
                _cgstUtilizeItcIgst = value;
                OnPropertyChanged("CgstUtilizeItcIgst");
            }
        }
        public double CgstUtilizeItcCgst
        {
            get { return _cgstUtilizeItcCgst; }
            set
            {
                if (_cgstUtilizeItcCgst == value)
                    return;
                _cgstUtilizeItcCgst = value;
                OnPropertyChanged("CgstUtilizeItcCgst");
            }
        }
        public double CgstUtilizeProvItcIgst
        {
            get { return _cgstUtilizeProvItcIgst; }
            set
            {
                if (_cgstUtilizeProvItcIgst == value)
                    return;
                _cgstUtilizeProvItcIgst = value;
                OnPropertyChanged("CgstUtilizeProvItcIgst");
            }
        }
        public double CgstUtilizeProvItcCgst
        {
            get { return _cgstUtilizeProvItcCgst; }
            set
            {
                if (_cgstUtilizeProvItcCgst == value)
                    return;
                _cgstUtilizeProvItcCgst = value;
                OnPropertyChanged("CgstUtilizeProvItcCgst");
            }
        }
        /// <summary>
        /// The Sgst block mirrors the Cgst block, with Igst and Sgst as the only ITC and
        /// provisional ITC sources.
        /// </summary>
        public double SgstPayable
        {
            get { return _sgstPayable; }
            set
            {
                if (_sgstPayable == value)
                    return;
                _sgstPayable = value;
                OnPropertyChanged("SgstPayable");
            }
        }
        public double SgstUtilizeCashSgst
        {
            get { return _sgstUtilizeCashSgst; }
            set
            {
                if (_sgstUtilizeCashSgst == value)
                    return;
                _sgstUtilizeCashSgst = value;
                OnPropertyChanged("SgstUtilizeCashSgst");
            }
        }
        /// <summary>
        /// SgstUtilizeItcIgst is the Igst-source ITC column for the Sgst head. As with the Cgst
        /// counterpart, the event name uses the owning head's prefix.
        /// </summary>
        public double SgstUtilizeItcIgst
        {
            get { return _sgstUtilizeItcIgst; }
            set
            {
                if (_sgstUtilizeItcIgst == value)
                    return;
                _sgstUtilizeItcIgst = value;
                OnPropertyChanged("SgstUtilizeItcIgst");
            }
        }
        public double SgstUtilizeItcSgst
        {
            get { return _sgstUtilizeItcSgst; }
            set
            {
                if (_sgstUtilizeItcSgst == value)
                    return;
                _sgstUtilizeItcSgst = value;
                OnPropertyChanged("SgstUtilizeItcSgst");
            }
        }
        public double SgstUtilizeProvItcIgst
        {
            get { return _sgstUtilizeProvItcIgst; }
            set
            {
                if (_sgstUtilizeProvItcIgst == value)
                    return;
                _sgstUtilizeProvItcIgst = value;
                OnPropertyChanged("SgstUtilizeProvItcIgst");
            }
        }
        public double SgstUtilizeProvItcSgst
        {
            get { return _sgstUtilizeProvItcSgst; }
            set
            {
                if (_sgstUtilizeProvItcSgst == value)
                    return;
                _sgstUtilizeProvItcSgst = value;
                OnPropertyChanged("SgstUtilizeProvItcSgst");
            }
        }
        /// <summary>
        /// The Cess block has the fewest columns. Cess payable can be met from Cess cash, Cess ITC
        /// or Cess provisional ITC, and no other head feeds it.
        /// </summary>
        public double CessPayable
        {
            get { return _cessPayable; }
            set
            {
                if (_cessPayable == value)
                    return;
                _cessPayable = value;
                OnPropertyChanged("CessPayable");
            }
        }
        public double CessUtilizeCashCess
        {
            get { return _cessUtilizeCashCess; }
            set
            {
                if (_cessUtilizeCashCess == value)
                    return;
                _cessUtilizeCashCess = value;
                OnPropertyChanged("CessUtilizeCashCess");
            }
        }
        /// <summary>
        /// CessUtilizeItcCess and CessUtilizeProvItcCess follow below with the same setter;
        /// together with CessUtilizeCashCess they make the three utilisation columns for Cess.
        /// </summary>
        public double CessUtilizeItcCess
        {
            get { return _cessUtilizeItcCess; }
            set
            {
                if (_cessUtilizeItcCess == value)
                    return;
                _cessUtilizeItcCess = value;
                OnPropertyChanged("CessUtilizeItcCess");
            }
        }
        public double CessUtilizeProvItcCess
        {
            get { return _cessUtilizeProvItcCess; }
            set
            {
                if (_cessUtilizeProvItcCess == value)
                    return;
                _cessUtilizeProvItcCess = value;
                OnPropertyChanged("CessUtilizeProvItcCess");
            }
        }
        /// <summary>
        /// The Igst charge pairs start here. Each payable charge sits right before its
        /// cash-utilisation partner, and the two are independent, so setting one never updates or
        /// notifies the other.
        /// </summary>
        public double IgstPayableInterest
        {
            get { return _igstPayableInterest; }
            set
            {
                if (_igstPayableInterest == value)
                    return;
                _igstPayableInterest = value;
                OnPropertyChanged("IgstPayableInterest");
            }
        }
        public double IgstUtilizeCashInterest
        {
            get { return _igstUtilizeCashInterest; }
            set
            {
                if (_igstUtilizeCashInterest == value)
                    return;
                _igstUtilizeCashInterest = value;
                OnPropertyChanged("IgstUtilizeCashInterest");
            }
        }
        /// <summary>
        /// "Penality" is the spelling used in the property names and in the notification strings
        /// alike. Listeners subscribe by that exact text, so correcting the spelling in only one
        /// place would stop the event from matching the property.
        /// </summary>
        public double IgstPayablePenality
        {
            get { return _igstPayablePenality; }
            set
            {
                if (_igstPayablePenality == value)
                    return;
                _igstPayablePenality = value;
                OnPropertyChanged("IgstPayablePenality");
            }
        }
        public double IgstUtilizeCashPenality
        {
            get { return _igstUtilizeCashPenality; }
            set
            {
                if (_igstUtilizeCashPenality == value)
                    return;
                _igstUtilizeCashPenality = value;
                OnPropertyChanged("IgstUtilizeCashPenality");
            }
        }
        public double IgstPayableFee
        {
            get { return _igstPayableFee; }
            set
            {
                if (_igstPayableFee == value)
                    return;
                _igstPayableFee = value;
                OnPropertyChanged("IgstPayableFee");
            }
        }
        public double IgstUtilizeCashFee
        {
            get { return _igstUtilizeCashFee; }
            set
            {
                if (_igstUtilizeCashFee == value)
                    return;
                _igstUtilizeCashFee = value;
                OnPropertyChanged("IgstUtilizeCashFee");
            }
        }
        /// <summary>
        /// The "Other" pair closes the Igst charges; after it the same four pairs repeat for Cgst,
        /// Sgst and Cess in that order.
        /// </summary>
        public double IgstPayableOther
        {
            get { return _igstPayableOther; }
            set
            {
                if (_igstPayableOther == value)
                    return;
                _igstPayableOther = value;
                OnPropertyChanged("IgstPayableOther");
            }
        }
        public double IgstUtilizeCashOther
        {
            get { return _igstUtilizeCashOther; }
            set
            {
                if (_igstUtilizeCashOther == value)
                    return;
                _igstUtilizeCashOther = value;
                OnPropertyChanged("IgstUtilizeCashOther");
            }
        }

        /// <summary>
        /// The Cgst charge pairs repeat the Igst set of interest, penalty, fee and other, each with
        /// a payable figure and a cash figure.
        /// </summary>
        public double CgstPayableInterest
        {
            get { return _cgstPayableInterest; }
            set
            {
                if (_cgstPayableInterest == value)
                    return;
                _cgstPayableInterest = value;
                OnPropertyChanged("CgstPayableInterest");
            }
        }
        public double CgstUtilizeCashInterest
        {
            get { return _cgstUtilizeCashInterest; }
            set
            {
                if (_cgstUtilizeCashInterest == value)
                    return;
                _cgstUtilizeCashInterest = value;
                OnPropertyChanged("CgstUtilizeCashInterest");
            }
        }
        public double CgstPayablePenality
        {
            get { return _cgstPayablePenality; }
            set
            {
                if (_cgstPayablePenality == value)
                    return;
                _cgstPayablePenality = value;
                OnPropertyChanged("CgstPayablePenality");
            }
        }
        public double CgstUtilizeCashPenality
        {
            get { return _cgstUtilizeCashPenality; }
            set
            {
                if (_cgstUtilizeCashPenality == value)
                    return;
                _cgstUtilizeCashPenality = value;
                OnPropertyChanged("CgstUtilizeCashPenality");
            }
        }
        public double CgstPayableFee
        {
            get { return _cgstPayableFee; }
            set
            {
                if (_cgstPayableFee == value)
                    return;
                _cgstPayableFee = value;
                OnPropertyChanged("CgstPayableFee");
            }
        }
        public double CgstUtilizeCashFee
        {
            get { return _cgstUtilizeCashFee; }
            set
            {
                if (_cgstUtilizeCashFee == value)
                    return;
                _cgstUtilizeCashFee = value;
                OnPropertyChanged("CgstUtilizeCashFee");
            }
        }
        /// <summary>
        /// CgstPayableOther and CgstUtilizeCashOther end the Cgst charges; as elsewhere, nothing
        /// checks that the cash figure stays within the payable one.
        /// </summary>
        public double CgstPayableOther
        {
            get { return _cgstPayableOther; }
            set
            {
                if (_cgstPayableOther == value)
                    return;
                _cgstPayableOther = value;
                OnPropertyChanged("CgstPayableOther");
            }
        }
        public double CgstUtilizeCashOther
        {
            get { return _cgstUtilizeCashOther; }
            set
            {
                if (_cgstUtilizeCashOther == value)
                    return;
                _cgstUtilizeCashOther = value;
                OnPropertyChanged("CgstUtilizeCashOther");
            }
        }
        /// <summary>
        /// The Sgst charge pairs have the same four-kind layout and setter behaviour as the Cgst
        /// pairs above.
        /// </summary>
        public double SgstPayableInterest
        {
            get { return _sgstPayableInterest; }
            set
            {
                if (_sgstPayableInterest == value)
                    return;
                _sgstPayableInterest = value;
                OnPropertyChanged("SgstPayableInterest");
            }
        }
        public double SgstUtilizeCashInterest
        {
            get { return _sgstUtilizeCashInterest; }
            set
            {
                if (_sgstUtilizeCashInterest == value)
                    return;
                _sgstUtilizeCashInterest = value;
                OnPropertyChanged("SgstUtilizeCashInterest");
            }
        }
        public double SgstPayablePenality
        {
            get { return _sgstPayablePenality; }
            set
            {
                if (_sgstPayablePenality == value)
                    return;
                _sgstPayablePenality = value;
                OnPropertyChanged("SgstPayablePenality");
            }
        }
        public double SgstUtilizeCashPenality
        {
            get { return _sgstUtilizeCashPenality; }
            set
            {
                if (_sgstUtilizeCashPenality == value)
                    return;
                _sgstUtilizeCashPenality = value;
                OnPropertyChanged("SgstUtilizeCashPenality");
            }
        }
        public double SgstPayableFee
        {
            get { return _sgstPayableFee; }
            set
            {
                if (_sgstPayableFee == value)
                    return;
                _sgstPayableFee = value;
                OnPropertyChanged("SgstPayableFee");
            }
        }
        public double SgstUtilizeCashFee
        {
            get { return _sgstUtilizeCashFee; }
            set
            {
                if (_sgstUtilizeCashFee == value)
                    return;
                _sgstUtilizeCashFee = value;
                OnPropertyChanged("SgstUtilizeCashFee");
            }
        }
        public double SgstPayableOther
        {
            get { return _sgstPayableOther; }
            set
            {
                if (_sgstPayableOther == value)
                    return;
                _sgstPayableOther = value;
                OnPropertyChanged("SgstPayableOther");
            }
        }
        public double SgstUtilizeCashOther
        {
            get { return _sgstUtilizeCashOther; }
            set
            {
                if (_sgstUtilizeCashOther == value)
                    return;
                _sgstUtilizeCashOther = value;
                OnPropertyChanged("SgstUtilizeCashOther");
            }
        }
        /// <summary>
        /// The Cess charge pairs are the last group. They complete a layout of four heads with four
        /// charge kinds each, sixteen payable and cash pairs in all.
        /// </summary>
        public double CessPayableInterest
        {
            get { return _cessPayableInterest; }
            set
            {
                if (_cessPayableInterest == value)
                    return;
                _cessPayableInterest = value;
                OnPropertyChanged("CessPayableInterest");
            }
        }
        public double CessUtilizeCashInterest
        {
            get { return _cessUtilizeCashInterest; }
            set
            {
                if (_cessUtilizeCashInterest == value)
                    return;
                _cessUtilizeCashInterest = value;
                OnPropertyChanged("CessUtilizeCashInterest");
            }
        }
        public double CessPayablePenality
        {
            get { return _cessPayablePenality; }
            set
            {
                if (_cessPayablePenality == value)
                    return;
                _cessPayablePenality = value;
                OnPropertyChanged("CessPayablePenality");
            }
        }
        public double CessUtilizeCashPenality
        {
            get { return _cessUtilizeCashPenality; }
            set
            {
                if (_cessUtilizeCashPenality == value)
                    return;
                _cessUtilizeCashPenality = value;
                OnPropertyChanged("CessUtilizeCashPenality");
            }
        }
        public double CessPayableFee
        {
            get { return _cessPayableFee; }
            set
            {
                if (_cessPayableFee == value)
                    return;
                _cessPayableFee = value;
                OnPropertyChanged("CessPayableFee");
            }
        }
        public double CessUtilizeCashFee
        {
            get { return _cessUtilizeCashFee; }
            set
            {
                if (_cessUtilizeCashFee == value)
                    return;
                _cessUtilizeCashFee = value;
                OnPropertyChanged("CessUtilizeCashFee");
            }
        }
        /// <summary>
        /// CessPayableOther and the property after it are the final pair; any new amount added
        /// later needs its own field, setter check and matching notification string to behave like
        /// the rest.
        /// </summary>
        public double CessPayableOther
        {
            get { return _cessPayableOther; }
            set
            {
                if (_cessPayableOther == value)
                    return;
                _cessPayableOther = value;
                OnPropertyChanged("CessPayableOther");
            }
        }
        /// <summary>
        /// The last property follows the same compare-store-notify sequence, so it raises
        /// PropertyChanged only when the stored double actually changes under ==.
        /// </summary>
        public double CessUtilizeCashOther
        {
            get { return _cessUtilizeCashOther; }
            set
            {
                if (_cessUtilizeCashOther == value)
                    return;
                _cessUtilizeCashOther = value;
                OnPropertyChanged("CessUtilizeCashOther");
            }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// The field: target puts NonSerialized on the delegate field the compiler makes for this
        /// event. A formatter that honours that attribute then leaves out the list of subscribers
        /// and writes only the data fields.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged is public and virtual, so outside code can raise a change notification
        /// without a value changing, and a subclass can override it to add work or hold events
        /// back. An override that does not call the base version stops every setter here from
        /// reaching subscribers.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local first means that a handler removed by another
            // thread between the null check and the call cannot cause a null reference, because
            // the copy still holds the list that was current at the copy.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers the event is null and the call is skipped, so setters work
            // without any listener attached. Otherwise every handler gets this instance as sender
            // and the property name string in the arguments.
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
