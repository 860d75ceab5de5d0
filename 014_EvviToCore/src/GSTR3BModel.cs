/*
 * Holds one client's GSTR-3B return for a filing period as a change-notifying model for data
 * binding. Each property keeps its value in a private backing field. Its setter compares the
 * incoming value with the stored one and returns early on a match, so OnPropertyChanged is raised
 * only on a real change and only after the field is updated. Scalar amounts are nullable doubles
 * grouped by the form sections named in the regions, and table-like sections are
 * ObservableCollections created empty with the object. Replacing a collection raises
 * PropertyChanged, while adding or removing rows raises only that collection's own
 * CollectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        #region 3.1 Collection
        ///<summary>
        ///Identity column including the autogenerate option
        ///</summary>

        private int _Gstr3BId;
        /// <summary>
        /// Key marks Gstr3BId as the primary key for DataAnnotations-aware mappers. Because the
        /// setter compares ints with ==, assigning 0 to a fresh instance, whose id is already 0,
        /// raises nothing.
        /// </summary>
        [Key]
        public int Gstr3BId { get { return _Gstr3BId; }
            // The early return comes before the assignment, so listeners never get a notification
            // for an unchanged value. The field is written before OnPropertyChanged, so a handler
            // that reads Gstr3BId during the event already sees the new value.
            set { if (_Gstr3BId == value) { return; } _Gstr3BId = value;
                OnPropertyChanged("Gstr3BId"); }
        }

        /// <summary>
        /// ClientId and Gstr3BId are plain ints, so they start at 0 rather than null. That 0 is the
        /// only way this model can show an unassigned client.
        /// </summary>
        private int _ClientId;
        public int ClientId { get { return _ClientId; }
            set { if (_ClientId == value) { return; } _ClientId = value;
                OnPropertyChanged("ClientId"); } }

        /// <summary>
        /// GSTIN is stored exactly as given. No length, case or format check happens here, so null
        /// and empty strings are accepted.
        /// </summary>
        private string _GSTIN;
        public string GSTIN {
            get => _GSTIN;
            // Ordinal comparison is by character code and ignores culture. Changing "abc" to "ABC"
            // counts as a change and notifies. Null to null does not notify, but null to "" does,
            // because the two are not equal.
            set { if (string.Equals(_GSTIN, value, StringComparison.Ordinal)) { return; } _GSTIN = value;
                OnPropertyChanged("GSTIN"); }
        }

        /// <summary>
        /// FilingPeriod is a free string with no format rule enforced here. Two periods that differ
        /// only in spacing or separators count as different values and raise a notification.
        /// </summary>
        private string _FilingPeriod;
        public string FilingPeriod {
            get => _FilingPeriod;
            set { if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal)) { return; } _FilingPeriod = value;
                OnPropertyChanged("FilingPeriod"); }
        }

        /// <summary>
        /// ViewMode follows the same ordinal rule and has no list of allowed values, so any string,
        /// including null, is stored as given.
        /// </summary>
        private string _ViewMode;
        public string ViewMode { get => _ViewMode;
            set { if (string.Equals(_ViewMode, value, StringComparison.Ordinal)) { return; } _ViewMode = value;
                OnPropertyChanged("ViewMode"); }
        }
        #endregion

        #region 3.1 (a) Outward taxable supplies (other than zero, nil rated and exempted
        /// <summary>
        /// Amounts use double? so that null, meaning not entered, stays distinct from an entered 0.
        /// Every amount property below follows this same pattern.
        /// </summary>
        private double? _OutTaxableValue;
        /// <summary>
        /// DefaultValue is only metadata read by designers and serializers; it does not initialize
        /// the field. _OutTaxableValue therefore starts as null, and a fresh instance returns null,
        /// not 0, from OutTaxableValue.
        /// </summary>
        [DefaultValue(0)]
        public double? OutTaxableValue
        {
            get => _OutTaxableValue;
            // Nullable.Equals treats two nulls as equal and null versus 0 as unequal, so setting 0
            // on a fresh instance raises OutTaxableValue. It compares through double.Equals, so
            // assigning double.NaN a second time counts as no change.
            set { if (Nullable.Equals(_OutTaxableValue, value)) { return; } _OutTaxableValue = value;
                OnPropertyChanged("OutTaxableValue"); }
        }

        private double? _OutIGSTAmt;
        [DefaultValue(0)]
        public double? OutIGSTAmt
        {
            get => _OutIGSTAmt;
            // The comparison is exact, with no rounding or tolerance. Storing 0.3 and then
            // assigning 0.1 + 0.2 (0.30000000000000004) raises a notification, even though both
            // show as 0.30 at two decimals.
            set { if (Nullable.Equals(_OutIGSTAmt, value)) { return; } _OutIGSTAmt = value;
                OnPropertyChanged("OutIGSTAmt"); }
        }

        private double? _OutCGSTAmt;
        [DefaultValue(0)]
        public double? OutCGSTAmt
        {
            get => _OutCGSTAmt;
            set { if (Nullable.Equals(_OutCGSTAmt, value)) { return; } _OutCGSTAmt = value;
                OnPropertyChanged("OutCGSTAmt"); }
        }

        private double? _OutSGSTAmt;
        [DefaultValue(0)]
        public double? OutSGSTAmt
        {
            get => _OutSGSTAmt;
            set { if (Nullable.Equals(_OutSGSTAmt, value)) { return; } _OutSGSTAmt = value;
                OnPropertyChanged("OutSGSTAmt"); }
        }

        private double? _OutInvCessAmt;
        [DefaultValue(0)]
        public double? OutInvCessAmt
        {
            get => _OutInvCessAmt;
            set { if (Nullable.Equals(_OutInvCessAmt, value)) { return; } _OutInvCessAmt = value;
                OnPropertyChanged("OutInvCessAmt"); }
        }
        #endregion

        #region 3.1 (b) Outward taxable supplies (zero rated)
        /// <summary>
        /// Unlike 3.1 (a), this section has only a taxable value, an IGST-named amount and a cess
        /// amount; the class has no CGST or SGST properties for it.
        /// </summary>
        private double? _ZeroTaxableValue;
        [DefaultValue(0)]
        public double? ZeroTaxableValue
        {
            get => _ZeroTaxableValue;
            set { if (Nullable.Equals(_ZeroTaxableValue, value)) { return; } _ZeroTaxableValue = value;
                OnPropertyChanged("ZeroTaxableValue"); }
        }

        private double? _ZeroIGSTAmt;
        [DefaultValue(0)]
        public double? ZeroIGSTAmt
        {
            get => _ZeroIGSTAmt;
            set { if (Nullable.Equals(_ZeroIGSTAmt, value)) { return; } _ZeroIGSTAmt = value;
                OnPropertyChanged("ZeroIGSTAmt"); }
        }

        private double? _ZeroInvCessAmt;
        [DefaultValue(0)]
        public double? ZeroInvCessAmt
        {
            get => _ZeroInvCessAmt;
            set { if (Nullable.Equals(_ZeroInvCessAmt, value)) { return; } _ZeroInvCessAmt = value;
                OnPropertyChanged("ZeroInvCessAmt"); }
        }
        #endregion

        #region   3.1 (c) Other outward supplies (Nil rated, exempted)
        /// <summary>
        /// This section carries a single value and no tax amounts, so nothing else in the class
        /// depends on or pairs with it.
        /// </summary>
        private double? _NilTaxableValue;
        [DefaultValue(0)]
        public double? NilTaxableValue
        {
            get => _NilTaxableValue;
            set { if (Nullable.Equals(_NilTaxableValue, value)) { return; } _NilTaxableValue = value;
                OnPropertyChanged("NilTaxableValue"); }
        }
        #endregion

        #region 3.1 (d) Inward supplies (liable to reverse charge)
        /// <summary>
        /// The In-prefixed 3.1 (d) amounts are separate from the ISRC-prefixed 4A (3) amounts
        /// further down. Setting one never updates the other, so keeping them consistent falls to
        /// whoever fills the model.
        /// </summary>
        private double? _InTaxableValue;
        [DefaultValue(0)]
        public double? InTaxableValue
        {
            get => _InTaxableValue;
            set { if (Nullable.Equals(_InTaxableValue, value)) { return; } _InTaxableValue = value;
                OnPropertyChanged("InTaxableValue"); }
        }

        private double? _InIGSTAmt;
        [DefaultValue(0)]
        public double? InIGSTAmt
        {
            get => _InIGSTAmt;
            set { if (Nullable.Equals(_InIGSTAmt, value)) { return; } _InIGSTAmt = value;
                OnPropertyChanged("InIGSTAmt"); }
        }

        private double? _InCGSTAmt;
        [DefaultValue(0)]
        public double? InCGSTAmt
        {
            get => _InCGSTAmt;
            set { if (Nullable.Equals(_InCGSTAmt, value)) { return; } _InCGSTAmt = value;
                OnPropertyChanged("InCGSTAmt"); }
        }

        private double? _InSGSTAmt;
        [DefaultValue(0)]
        public double? InSGSTAmt
        {
            get => _InSGSTAmt;
            set { if (Nullable.Equals(_InSGSTAmt, value)) { return; } _InSGSTAmt = value;
                OnPropertyChanged("InSGSTAmt"); }
        }

        private double? _InInvCessAmt;
        [DefaultValue(0)]
        public double? InInvCessAmt
        {
            get => _InInvCessAmt;
            set { if (Nullable.Equals(_InInvCessAmt, value)) { return; } _InInvCessAmt = value;
                OnPropertyChanged("InInvCessAmt"); }
        }
        #endregion

        #region 3.1 (e) Non GST Outward Supplies 
        /// <summary>
        /// A single stored value with no tax columns. Like all amounts here, its sign is not
        /// checked, so negative figures are kept as entered.
        /// </summary>
        private double? _NonGstOutTaxableValue;
        [DefaultValue(0)]
        public double? NonGstOutTaxableValue
        {
            get => _NonGstOutTaxableValue;
            set { if (Nullable.Equals(_NonGstOutTaxableValue, value)) { return; } _NonGstOutTaxableValue = value;
                OnPropertyChanged("NonGstOutTaxableValue"); }
        }
        #endregion

        #region 4A (1)- Import of goods ITC
        /// <summary>
        /// Each 4A block repeats the same four independent nullable amounts, an IGST, CGST, SGST
        /// and cess figure. Filling one leaves the others at whatever they held, null on a fresh
        /// instance.
        /// </summary>
        private double? _IMPGIGSTAmt;
        [DefaultValue(0)]
        public double? IMPGIGSTAmt
        {
            get => _IMPGIGSTAmt;
            set { if (Nullable.Equals(_IMPGIGSTAmt, value)) { return; } _IMPGIGSTAmt = value;
                OnPropertyChanged("IMPGIGSTAmt"); }
        }

        private double? _IMPGCGSTAmt;
        [DefaultValue(0)]
        public double? IMPGCGSTAmt
        {
            get => _IMPGCGSTAmt;
            set { if (Nullable.Equals(_IMPGCGSTAmt, value)) { return; } _IMPGCGSTAmt = value;
                OnPropertyChanged("IMPGCGSTAmt"); }
        }

        private double? _IMPGSGSTAmt;
        [DefaultValue(0)]
        public double? IMPGSGSTAmt
        {
            get => _IMPGSGSTAmt;
            set { if (Nullable.Equals(_IMPGSGSTAmt, value)) { return; } _IMPGSGSTAmt = value;
                OnPropertyChanged("IMPGSGSTAmt"); }
        }

        private double? _IMPGInvCessAmt;
        [DefaultValue(0)]
        public double? IMPGInvCessAmt
        {
            get => _IMPGInvCessAmt;
            set { if (Nullable.Equals(_IMPGInvCessAmt, value)) { return; } _IMPGInvCessAmt = value;
                OnPropertyChanged("IMPGInvCessAmt"); }
        }
        #endregion

        #region 4A (2)- Import of services ITC
        /// <summary>
        /// No setter in this class range-checks its input. A value such as -500.0 is stored and
        /// notified like any other, and any validation of the import-of-services figures has to
        /// happen before assignment.
        /// </summary>
        private double? _IMPSIGSTAmt;
        public double? IMPSIGSTAmt
        {
            get => _IMPSIGSTAmt;
            set { if (Nullable.Equals(_IMPSIGSTAmt, value)) { return; } _IMPSIGSTAmt = value;
                OnPropertyChanged("IMPSIGSTAmt"); }
        }

        private double? _IMPSCGSTAmt;
        [DefaultValue(0)]
        public double? IMPSCGSTAmt
        {
            get => _IMPSCGSTAmt;
            set { if (Nullable.Equals(_IMPSCGSTAmt, value)) { return; } _IMPSCGSTAmt = value;
                OnPropertyChanged("IMPSCGSTAmt"); }
        }

        private double? _IMPSSGSTAmt;
        [DefaultValue(0)]
        public double? IMPSSGSTAmt
        {
            get => _IMPSSGSTAmt;
            set { if (Nullable.Equals(_IMPSSGSTAmt, value)) { return; } _IMPSSGSTAmt = value;
                OnPropertyChanged("IMPSSGSTAmt"); }
        }

        private double? _IMPSInvCessAmt;
        [DefaultValue(0)]
        public double? IMPSInvCessAmt
        {
            get => _IMPSInvCessAmt;
            set { if (Nullable.Equals(_IMPSInvCessAmt, value)) { return; } _IMPSInvCessAmt = value;
                OnPropertyChanged("IMPSInvCessAmt"); }
        }
        #endregion

        #region 4A (3)- Inward supplies liable to reverse charge
        /// <summary>
        /// The ISRC amounts are stored independently of InIGSTAmt and its siblings in 3.1 (d); no
        /// property here reads one group to fill the other.
        /// </summary>
        private double? _ISRCIGSTAmt;
        [DefaultValue(0)]
        public double? ISRCIGSTAmt
        {
            get => _ISRCIGSTAmt;
            set { if (Nullable.Equals(_ISRCIGSTAmt, value)) { return; } _ISRCIGSTAmt = value;
                OnPropertyChanged("ISRCIGSTAmt"); }
        }

        private double? _ISRCCGSTAmt;
        [DefaultValue(0)]
        public double? ISRCCGSTAmt
        {
            get => _ISRCCGSTAmt;
            set { if (Nullable.Equals(_ISRCCGSTAmt, value)) { return; } _ISRCCGSTAmt = value;
                OnPropertyChanged("ISRCCGSTAmt"); }
        }

        private double? _ISRCSGSTAmt;
        [DefaultValue(0)]
        public double? ISRCSGSTAmt
        {
            get => _ISRCSGSTAmt;
            set { if (Nullable.Equals(_ISRCSGSTAmt, value)) { return; } _ISRCSGSTAmt = value;
                OnPropertyChanged("ISRCSGSTAmt"); }
        }

        private double? _ISRCInvCessAmt;
        [DefaultValue(0)]
        public double? ISRCInvCessAmt
        {
            get => _ISRCInvCessAmt;
            set { if (Nullable.Equals(_ISRCInvCessAmt, value)) { return; } _ISRCInvCessAmt = value;
                OnPropertyChanged("ISRCInvCessAmt"); }
        }
        #endregion

        #region 4A (4)- Inward supplies from ISD
        /// <summary>
        /// The ISD amounts follow the same four-field pattern. Each setter notifies only its own
        /// property name, so a view that shows a section total must listen to all four.
        /// </summary>
        private double? _ISDIGSTAmt;
        [DefaultValue(0)]
        public double? ISDIGSTAmt
        {
            get => _ISDIGSTAmt;
            set { if (Nullable.Equals(_ISDIGSTAmt, value)) { return; } _ISDIGSTAmt = value;
                OnPropertyChanged("ISDIGSTAmt"); }
        }

        private double? _ISDCGSTAmt;
        [DefaultValue(0)]
        public double? ISDCGSTAmt
        {
            get => _ISDCGSTAmt;
            set { if (Nullable.Equals(_ISDCGSTAmt, value)) { return; } _ISDCGSTAmt = value;
                OnPropertyChanged("ISDCGSTAmt"); }
        }

        private double? _ISDSGSTAmt;
        [DefaultValue(0)]
        public double? ISDSGSTAmt
        {
            get => _ISDSGSTAmt;
            set { if (Nullable.Equals(_ISDSGSTAmt, value)) { return; } _ISDSGSTAmt = value;
                OnPropertyChanged("ISDSGSTAmt"); }
        }

        private double? _ISDInvCessAmt;
        [DefaultValue(0)]
        public double? ISDInvCessAmt
        {
            get => _ISDInvCessAmt;
            set { if (Nullable.Equals(_ISDInvCessAmt, value)) { return; } _ISDInvCessAmt = value;
                OnPropertyChanged("ISDInvCessAmt"); }
        }
        #endregion

        #region 4A (5)- All other ITC
        /// <summary>
        /// The 4A (5) amounts complete the available-ITC blocks. The class holds no total across 4A
        /// (1) to 4A (5); a sum must be computed by the reader, treating null as it sees fit.
        /// </summary>
        private double? _OtherIGSTAmt;
        [DefaultValue(0)]
        public double? OtherIGSTAmt
        {
            get => _OtherIGSTAmt;
            set { if (Nullable.Equals(_OtherIGSTAmt, value)) { return; } _OtherIGSTAmt = value;
                OnPropertyChanged("OtherIGSTAmt");  }
        }

        private double? _OtherCGSTAmt;
        [DefaultValue(0)]
        public double? OtherCGSTAmt
        {
            get => _OtherCGSTAmt;
            set { if (Nullable.Equals(_OtherCGSTAmt, value)) { return; } _OtherCGSTAmt = value;
                OnPropertyChanged("OtherCGSTAmt"); }
        }

        private double? _OtherSGSTAmt;
        [DefaultValue(0)]
        public double? OtherSGSTAmt
        {
            get => _OtherSGSTAmt;
            set { if (Nullable.Equals(_OtherSGSTAmt, value)) { return; } _OtherSGSTAmt = value;
                OnPropertyChanged("OtherSGSTAmt"); }
        }

        private double? _OtherInvCessAmt;
        [DefaultValue(0)]
        public double? OtherInvCessAmt
        {
            get => _OtherInvCessAmt;
            set { if (Nullable.Equals(_OtherInvCessAmt, value)) { return; } _OtherInvCessAmt = value;
                OnPropertyChanged("OtherInvCessAmt"); }
        }
        #endregion

        #region 4B (1)- As per rules 42 and 43 of the CGST Rules
        /// <summary>
        /// The 4B amounts are kept as plain positive or negative figures like those of 4A. Nothing
        /// in this class subtracts them from the 4A blocks, so any net ITC figure is derived
        /// outside these properties.
        /// </summary>
        private double? _RuleIGSTAmt;
        [DefaultValue(0)]
        public double? RuleIGSTAmt
        {
            get => _RuleIGSTAmt;
            set { if (Nullable.Equals(_RuleIGSTAmt, value)) { return; } _RuleIGSTAmt = value;
                OnPropertyChanged("RuleIGSTAmt"); }
        }

        private double? _RuleCGSTAmt;
        [DefaultValue(0)]
        public double? RuleCGSTAmt
        {
            get => _RuleCGSTAmt;
            set { if (Nullable.Equals(_RuleCGSTAmt, value)) { return; } _RuleCGSTAmt = value;
                OnPropertyChanged("RuleCGSTAmt"); }
        }

        private double? _RuleSGSTAmt;
        [DefaultValue(0)]
        public double? RuleSGSTAmt
        {
            get => _RuleSGSTAmt;
            set { if (Nullable.Equals(_RuleSGSTAmt, value)) { return; } _RuleSGSTAmt = value;
                OnPropertyChanged("RuleSGSTAmt"); }
        }

        private double? _RuleInvCessAmt;
        [DefaultValue(0)]
        public double? RuleInvCessAmt
        {
            get => _RuleInvCessAmt;
            set { if (Nullable.Equals(_RuleInvCessAmt, value)) { return; } _RuleInvCessAmt = value;
                OnPropertyChanged("RuleInvCessAmt"); }
        }
        #endregion

        #region 4B (2)- Others
        /// <summary>
        /// These OtherRev amounts are separate from the Other-prefixed 4A (5) fields above. The
        /// names differ only by "Rev", so bindings must use the exact property name to reach the
        /// right block.
        /// </summary>
        private double? _OtherRevIGSTAmt;
        [DefaultValue(0)]
        public double? OtherRevIGSTAmt
        {
            get => _OtherRevIGSTAmt;
            set { if (Nullable.Equals(_OtherRevIGSTAmt, value)) { return; } _OtherRevIGSTAmt = value;
                OnPropertyChanged("OtherRevIGSTAmt"); }
        }

        private double? _OtherRevCGSTAmt;
        [DefaultValue(0)]
        public double? OtherRevCGSTAmt
        {
            get => _OtherRevCGSTAmt;
            set { if (Nullable.Equals(_OtherRevCGSTAmt, value)) { return; } _OtherRevCGSTAmt = value;
                OnPropertyChanged("OtherRevCGSTAmt"); }
        }

        private double? _OtherRevSGSTAmt;
        [DefaultValue(0)]
        public double? OtherRevSGSTAmt
        {
            get => _OtherRevSGSTAmt;
            set { if (Nullable.Equals(_OtherRevSGSTAmt, value)) { return; } _OtherRevSGSTAmt = value;
                OnPropertyChanged("OtherRevSGSTAmt"); }
        }

        private double? _OtherRevInvCessAmt;
        [DefaultValue(0)]
        public double? OtherRevInvCessAmt
        {
            get => _OtherRevInvCessAmt;
            set { if (Nullable.Equals(_OtherRevInvCessAmt, value)) { return; } _OtherRevInvCessAmt = value;
                OnPropertyChanged("OtherRevInvCessAmt"); }
        }
        #endregion

        #region 5.1 - Interstate supplies to unregistered persons breakup of place of supply
        /// <summary>
        /// The field starts as an empty instance, so bindings and loops can enumerate it without a
        /// null check. A caller may still assign null through the setter; that is stored and
        /// notified.
        /// </summary>
        private ObservableCollection<InterUnregisteredDetail> _IntrUnregDtls = new ObservableCollection<InterUnregisteredDetail>();
        public ObservableCollection<InterUnregisteredDetail> IntrUnregDtls
        {
            get => _IntrUnregDtls;
            // ReferenceEquals means only a different instance triggers the notification. Assigning
            // a new collection with identical rows still notifies, while adding rows to the
            // current collection raises only its CollectionChanged.
            set { if (ReferenceEquals(_IntrUnregDtls, value)) { return; } _IntrUnregDtls = value;
                OnPropertyChanged("IntrUnregDtls"); }
        }
        #endregion
        #region Panel 6.1 - Payment of Tax
        /// <summary>
        /// Paytaxinttt is the one amount whose setter is laid out on separate lines, but it follows
        /// the same compare-assign-notify order as every other amount.
        /// </summary>
        private double? _Paytaxinttt;
        [DefaultValue(0)]
        public double? Paytaxinttt
        {
            get => _Paytaxinttt;
            set
            {
                if (Nullable.Equals(_Paytaxinttt, value)) { return; }
                _Paytaxinttt = value;
                OnPropertyChanged("Paytaxinttt");
            }
        }
        #endregion
        #region Panel - 4.2 - Details of Offset of Liability
        /// <summary>
        /// Offset rows live in their own collection. Replacing the collection instance tells
        /// bindings to rebind, and editing a row's fields does not raise PropertyChanged on this
        /// class.
        /// </summary>
        private ObservableCollection<Form3BOffsetLiabilityPanelModel> _Gstr3BOffsetLiability = new ObservableCollection<Form3BOffsetLiabilityPanelModel>();
        public ObservableCollection<Form3BOffsetLiabilityPanelModel> Gstr3BOffsetLiability
        {
            get => _Gstr3BOffsetLiability;
            set { if (ReferenceEquals(_Gstr3BOffsetLiability, value)) { return; } _Gstr3BOffsetLiability = value;
                OnPropertyChanged("Gstr3BOffsetLiability"); }
        }
        #endregion
        #region Panel - ITC Cash Balance Details
        /// <summary>
        /// The backing field is _ITCCashBalanceDetails, and the public property is
        /// _ITCCashBalanceDetail, without the final s and with a leading underscore. Bindings and
        /// serializers see the property name exactly as written.
        /// </summary>
        private ObservableCollection<ITCCashBalanceDetails> _ITCCashBalanceDetails = new ObservableCollection<ITCCashBalanceDetails>();
        public ObservableCollection<ITCCashBalanceDetails> _ITCCashBalanceDetail
        {
            get => _ITCCashBalanceDetails;
            set { if (ReferenceEquals(_ITCCashBalanceDetails, value)) { return; } _ITCCashBalanceDetails = value;
                // The string passed matches the public property name, including its underscore.
                // WPF-style bindings match on that name, so changing either one alone would stop
                // updates reaching the view.
                OnPropertyChanged("_ITCCashBalanceDetail"); }
        }
        #endregion
        #region Panel - Estimate Tax and Calculation
        /// <summary>
        /// The property name EstimateTaxCalculations differs from its backing field
        /// _EstimateTaxCalculation. The notification uses the property name, which is what
        /// listeners match.
        /// </summary>
        private ObservableCollection<EstimateTaxCalculation> _EstimateTaxCalculation = new ObservableCollection<EstimateTaxCalculation>();
        public ObservableCollection<EstimateTaxCalculation> EstimateTaxCalculations
        {
            get => _EstimateTaxCalculation;
            set { if (ReferenceEquals(_EstimateTaxCalculation, value)) { return; } _EstimateTaxCalculation = value;
                OnPropertyChanged("EstimateTaxCalculations"); }
        }
        #endregion
        #region Panel - Auto-Populated Details for Rec-2 and Rec-3 of 3.1.1 in FORM GSTR-3B  [Table "3.1.1(i)"], [Table "3.1.1(ii)"], Rows - [Table "ECOngst"], [Table "ECOsgst"], [Table "ECOigst"], [Table "ECOcs"]
        /// <summary>
        /// The auto-populated rows start empty. Replacing the collection wholesale notifies
        /// listeners, which suits reloading a full set of details at once rather than merging rows.
        /// </summary>
        private ObservableCollection<Gstr3BAutoPopulationDtls> _GSTR3BAutoPopulationDetails = new ObservableCollection<Gstr3BAutoPopulationDtls>();
        public ObservableCollection<Gstr3BAutoPopulationDtls> Gstr3BAutoPopulationDetails
        {
            get => _GSTR3BAutoPopulationDetails;
            set { if (ReferenceEquals(_GSTR3BAutoPopulationDetails, value)) { return; } _GSTR3BAutoPopulationDetails = value;
                OnPropertyChanged("Gstr3BAutoPopulationDetails"); }
        }
        #endregion
        #region Panel - Table 4
        /// <summary>
        /// Rows for the Table 4 panel are held as B2BARejInv items. This class only stores them; it
        /// does not filter or validate what is added.
        /// </summary>
        private ObservableCollection<B2BARejInv> _TemptGstr3BrejB2BA = new ObservableCollection<B2BARejInv>();
        public ObservableCollection<B2BARejInv> TemptGSTR3BrejTableB2BA
        {
            get { return _TemptGstr3BrejB2BA; }
            set { if (ReferenceEquals(_TemptGstr3BrejB2BA, value)) { return; } _TemptGstr3BrejB2BA = value;
                OnPropertyChanged("TemptGSTR3BrejTableB2BA"); }
        }
        #endregion
        #region Panel - Table 6A
        /// <summary>
        /// The Table 6A rows use CDNRRejDetail, while 6B below uses CDNRARejDetail. Each panel
        /// binds to its own collection and they share no items.
        /// </summary>
        private ObservableCollection<CDNRRejDetail> _TemptGstr3BrejTable6A = new ObservableCollection<CDNRRejDetail>();
        public ObservableCollection<CDNRRejDetail> TemptGSTR3BrejTable6A
        {
            get { return _TemptGstr3BrejTable6A; }
            set { if (ReferenceEquals(_TemptGstr3BrejTable6A, value)) { return; } _TemptGstr3BrejTable6A = value;
                OnPropertyChanged("TemptGSTR3BrejTable6A"); }
        }
        #endregion
        #region Panel - Table 6B
        private ObservableCollection<CDNRARejDetail> _TemptGstr3BrejTable6B = new ObservableCollection<CDNRARejDetail>();
        public ObservableCollection<CDNRARejDetail> TemptGSTR3BrejTable6B
        {
            get { return _TemptGstr3BrejTable6B; }
            // object.Equals on two collections falls back to reference equality, because
            // ObservableCollection does not override Equals. This check therefore behaves like the
            // ReferenceEquals checks used by the neighbouring collections, and null against null
            // also returns early.
            set { if (Equals(_TemptGstr3BrejTable6B, value)) { return; } _TemptGstr3BrejTable6B = value;
                OnPropertyChanged("TemptGSTR3BrejTable6B"); }
        }
        #endregion
        #region Panel - Table ECO 
        /// <summary>
        /// CurrentECOTab is kept as a plain string next to the ECO table. Only an exact ordinal
        /// match suppresses the notification, so "Tab1" and "tab1" are different values here.
        /// </summary>
        private string _CurrentECOTab;
        public string CurrentECOTab
        {
            get => _CurrentECOTab;
            set { if (string.Equals(_CurrentECOTab, value, StringComparison.Ordinal)) { return; } _CurrentECOTab = value;
                OnPropertyChanged("CurrentECOTab"); }
        }
        #endregion
        #region Panel - Table ECO - Table 
        /// <summary>
        /// The ECO rows are stored as EcomaRejInv items. Like every collection here, the field
        /// starts empty and non-null, and only swapping in a different instance raises
        /// PropertyChanged.
        /// </summary>
        private ObservableCollection<EcomaRejInv> _TemptGstr3BrejTableECO = new ObservableCollection<EcomaRejInv>();
        public ObservableCollection<EcomaRejInv> TemptGSTR3BrejTableECO
        {
            get { return _TemptGstr3BrejTableECO; }
            set { if (ReferenceEquals(_TemptGstr3BrejTableECO, value)) { return; } _TemptGstr3BrejTableECO = value;
                OnPropertyChanged("TemptGSTR3BrejTableECO"); }
        }
        #endregion
        #region New Table
        /// <summary>
        /// The past-liability breakup rows start as an empty collection. The view sees row
        /// additions through CollectionChanged, not through this property's notification.
        /// </summary>
        private ObservableCollection<Gstr3BPastLiabilityBreakup> _PastLiabilityBreakupPanel = new ObservableCollection<Gstr3BPastLiabilityBreakup>();
        public ObservableCollection<Gstr3BPastLiabilityBreakup> PastLiabilityBreakupPanel
        {
            get { return _PastLiabilityBreakupPanel; }
            // Here too Equals reduces to a reference comparison for ObservableCollection.
            // Assigning the same instance returns early, while any other instance, including null,
            // is stored and raises PastLiabilityBreakupPanel.
            set { if (Equals(_PastLiabilityBreakupPanel, value)) { return; } _PastLiabilityBreakupPanel = value;
                OnPropertyChanged("PastLiabilityBreakupPanel"); }
        }
        #endregion
        #region INotifyPropertyChanged Members
        #endregion
    }
}
