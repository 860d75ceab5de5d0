/*
 * Defines two nested row types of Gstr9. Each is mapped by its Table attribute to its own database
 * table and holds nullable double amounts, an Id key, a required Gstr9Id, an action flag, a
 * checksum, and an error message and code. Every property shown follows one pattern: the getter
 * returns the backing field, and the setter compares the incoming value with the stored one. If
 * they match, the setter returns early; otherwise it stores the value and raises PropertyChanged
 * with the property's name. A binding or change tracker subscribed to PropertyChanged therefore
 * gets one notification per real change, and the new value is already readable when it arrives.
 * Figures are held exactly as given, and no total or subtotal is derived from its parts here, so
 * callers must keep them consistent.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
{
    /// <summary>
    /// Each instance maps to one row of FormGSTR9Table5, with Id as key and Gstr9Id as a required
    /// column. It holds taxable values per supply category, two subtotals, and turnover totals
    /// split into Cgst, Sgst, Igst and Cess. A newly constructed instance has every amount and
    /// every string null, because nothing here fills defaults.
    /// </summary>
    [Table("FormGSTR9Table5")]
    public class Table5DetailsOfOutSupplyDuringFyNoTaxPayable : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields change only through the property setters, so every change passes the
            /// equality check and the notification. Writing a field directly would update the value
            /// silently, with no PropertyChanged event.
            /// </summary>
            private int _id;
            private int _gstr9Id;
            private string _actionFlag;
            private string _checkSum;
            /// <summary>
            /// Amounts are nullable doubles, so a row can tell an unreported figure (null) from an
            /// explicit zero. Because the setters use Nullable.Equals, changing null to 0 counts as
            /// a change and raises the event.
            /// </summary>
            private double? _zeroRatedSupplyTaxableValue;
            private double? _sezTaxableValue;
            private double? _reverseChargeTaxableValue;
            private double? _ecomTaxableValue;
            private double? _exemptedTaxableValue;
            private double? _nilRatedTaxableValue;
            private double? _nonGstSupplyTaxableValue;
            /// <summary>
            /// Subtotal and total fields are stored like any other amount, not computed. For
            /// example, setting ZeroRatedSupplyTaxableValue to 100 and SezTaxableValue to 50 leaves
            /// SubTotalAtoFTaxableValue unchanged until a caller assigns 150 to it.
            /// </summary>
            private double? _subTotalAtoFTaxableValue;
            private double? _creditNoteTaxableValue;
            private double? _debitNoteTaxableValue;
            private double? _positiveAmendmentTaxableValue;
            private double? _negativeAmendmentTaxableValue;
            private double? _subTotalHtoKTaxableValue;
            private double? _turnoverTaxNotPaidTaxableValue;
            private double? _totalTurnoverTaxableValue;
            private double? _totalTurnoverCgst;
            private double? _totalTurnoverSgst;
            private double? _totalTurnoverIgst;
            private double? _totalTurnoverCess;
            /// <summary>
            /// Error message and code are plain strings kept alongside the figures; this class only
            /// stores them and reports their changes, and never writes them itself.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;

            /// <summary>
            /// Key marks Id as the primary key for the table mapping. The setter returns before
            /// notifying when the same id is assigned again, so reloading a row with its existing
            /// id produces no change event.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Required marks the mapped column as mandatory. Since an int always holds a value, an
            /// instance whose Gstr9Id was never set still passes that check with 0.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get { return _gstr9Id; }
                set
                {
                    if (_gstr9Id == value)
                        return;
                    _gstr9Id = value;
                    OnPropertyChanged(nameof(Gstr9Id));
                }
            }
            /// <summary>
            /// ActionFlag and CheckSum are carried as opaque strings; nothing in this class reads
            /// or interprets them, it only stores them and reports changes.
            /// </summary>
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    // Ordinal comparison is case-sensitive and treats two nulls as equal. So "a"
                    // replacing "A" raises PropertyChanged and null replacing null does not, while
                    // null replacing an empty string does, because null and "" differ.
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
                        return;
                    _actionFlag = value;
                    OnPropertyChanged(nameof(ActionFlag));
                }
            }
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal))
                        return;
                    _checkSum = value;
                    OnPropertyChanged(nameof(CheckSum));
                }
            }
            /// <summary>
            /// DefaultValue(0) is descriptive metadata read only by tools that look for it. It does
            /// not initialize the field, so ZeroRatedSupplyTaxableValue reads null until something
            /// assigns it.
            /// </summary>
            [DefaultValue(0)]
            public double? ZeroRatedSupplyTaxableValue
            {
                get { return _zeroRatedSupplyTaxableValue; }
                set
                {
                    // Nullable.Equals treats two nulls as equal, null and any number as different,
                    // and two numbers by double equality, under which NaN equals NaN. So assigning
                    // 5.0 twice raises one event, and going from 5.0 to null raises another.
                    if (Nullable.Equals(_zeroRatedSupplyTaxableValue, value))
                        return;
                    // The field is updated before OnPropertyChanged runs, so a handler that reads
                    // ZeroRatedSupplyTaxableValue inside the callback already sees the new value.
                    _zeroRatedSupplyTaxableValue = value;
                    OnPropertyChanged(nameof(ZeroRatedSupplyTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? SezTaxableValue
            {
                get { return _sezTaxableValue; }
                set
                {
                    if (Nullable.Equals(_sezTaxableValue, value))
                        return;
                    _sezTaxableValue = value;
                    OnPropertyChanged(nameof(SezTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? ReverseChargeTaxableValue
            {
                get { return _reverseChargeTaxableValue; }
                set
                {
                    if (Nullable.Equals(_reverseChargeTaxableValue, value))
                        return;
                    _reverseChargeTaxableValue = value;
                    OnPropertyChanged(nameof(ReverseChargeTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? EcomTaxableValue
            {
                get { return _ecomTaxableValue; }
                set
                {
                    if (Nullable.Equals(_ecomTaxableValue, value))
                        return;
                    _ecomTaxableValue = value;
                    OnPropertyChanged(nameof(EcomTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? ExemptedTaxableValue
            {
                get { return _exemptedTaxableValue; }
                set
                {
                    if (Nullable.Equals(_exemptedTaxableValue, value))
                        return;
                    _exemptedTaxableValue = value;
                    OnPropertyChanged(nameof(ExemptedTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? NilRatedTaxableValue
            {
                get { return _nilRatedTaxableValue; }
                set
                {
                    if (Nullable.Equals(_nilRatedTaxableValue, value))
                        return;
                    _nilRatedTaxableValue = value;
                    OnPropertyChanged(nameof(NilRatedTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? NonGstSupplyTaxableValue
            {
                get { return _nonGstSupplyTaxableValue; }
                set
                {
                    if (Nullable.Equals(_nonGstSupplyTaxableValue, value))
                        return;
                    _nonGstSupplyTaxableValue = value;
                    OnPropertyChanged(nameof(NonGstSupplyTaxableValue));
                }
            }
            /// <summary>
            /// Subtotal over the preceding category values. It is only a stored column, and this
            /// class does not keep it in step with those values.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalAtoFTaxableValue
            {
                get { return _subTotalAtoFTaxableValue; }
                set
                {
                    if (Nullable.Equals(_subTotalAtoFTaxableValue, value))
                        return;
                    _subTotalAtoFTaxableValue = value;
                    OnPropertyChanged(nameof(SubTotalAtoFTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? CreditNoteTaxableValue
            {
                get { return _creditNoteTaxableValue; }
                set
                {
                    if (Nullable.Equals(_creditNoteTaxableValue, value))
                        return;
                    _creditNoteTaxableValue = value;
                    OnPropertyChanged(nameof(CreditNoteTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? DebitNoteTaxableValue
            {
                get { return _debitNoteTaxableValue; }
                set
                {
                    if (Nullable.Equals(_debitNoteTaxableValue, value))
                        return;
                    _debitNoteTaxableValue = value;
                    OnPropertyChanged(nameof(DebitNoteTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? PositiveAmendmentTaxableValue
            {
                get { return _positiveAmendmentTaxableValue; }
                set
                {
                    if (Nullable.Equals(_positiveAmendmentTaxableValue, value))
                        return;
                    _positiveAmendmentTaxableValue = value;
                    OnPropertyChanged(nameof(PositiveAmendmentTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? NegativeAmendmentTaxableValue
            {
                get { return _negativeAmendmentTaxableValue; }
                set
                {
                    if (Nullable.Equals(_negativeAmendmentTaxableValue, value))
                        return;
                    _negativeAmendmentTaxableValue = value;
                    OnPropertyChanged(nameof(NegativeAmendmentTaxableValue));
                }
            }
            /// <summary>
            /// Like the other subtotal, this is stored as given; changing CreditNoteTaxableValue,
            /// DebitNoteTaxableValue or the amendment values does not touch it.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalHtoKTaxableValue
            {
                get { return _subTotalHtoKTaxableValue; }
                set
                {
                    if (Nullable.Equals(_subTotalHtoKTaxableValue, value))
                        return;
                    _subTotalHtoKTaxableValue = value;
                    OnPropertyChanged(nameof(SubTotalHtoKTaxableValue));
                }
            }
            [DefaultValue(0)]
            public double? TurnoverTaxNotPaidTaxableValue
            {
                get { return _turnoverTaxNotPaidTaxableValue; }
                set
                {
                    if (Nullable.Equals(_turnoverTaxNotPaidTaxableValue, value))
                        return;
                    _turnoverTaxNotPaidTaxableValue = value;
                    OnPropertyChanged(nameof(TurnoverTaxNotPaidTaxableValue));
                }
            }
            /// <summary>
            /// The turnover total and the four tax totals that follow are independent fields;
            /// nothing here checks that they agree with the subtotals above.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTurnoverTaxableValue
            {
                get { return _totalTurnoverTaxableValue; }
                set
                {
                    if (Nullable.Equals(_totalTurnoverTaxableValue, value))
                        return;
                    _totalTurnoverTaxableValue = value;
                    OnPropertyChanged(nameof(TotalTurnoverTaxableValue));
                }
            }
            /// <summary>
            /// Tax totals use the same null-aware check as the taxable values, so an explicit 0 and
            /// an unset null are distinct states that a subscriber is told apart.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTurnoverCgst
            {
                get { return _totalTurnoverCgst; }
                set
                {
                    if (Nullable.Equals(_totalTurnoverCgst, value))
                        return;
                    _totalTurnoverCgst = value;
                    OnPropertyChanged(nameof(TotalTurnoverCgst));
                }
            }
            [DefaultValue(0)]
            public double? TotalTurnoverSgst
            {
                get { return _totalTurnoverSgst; }
                set
                {
                    if (Nullable.Equals(_totalTurnoverSgst, value))
                        return;
                    _totalTurnoverSgst = value;
                    OnPropertyChanged(nameof(TotalTurnoverSgst));
                }
            }
            [DefaultValue(0)]
            public double? TotalTurnoverIgst
            {
                get { return _totalTurnoverIgst; }
                set
                {
                    if (Nullable.Equals(_totalTurnoverIgst, value))
                        return;
                    _totalTurnoverIgst = value;
                    OnPropertyChanged(nameof(TotalTurnoverIgst));
                }
            }
            [DefaultValue(0)]
            public double? TotalTurnoverCess
            {
                get { return _totalTurnoverCess; }
                set
                {
                    if (Nullable.Equals(_totalTurnoverCess, value))
                        return;
                    _totalTurnoverCess = value;
                    OnPropertyChanged(nameof(TotalTurnoverCess));
                }
            }
            /// <summary>
            /// Error fields use the same ordinal, null-aware change check as the other strings.
            /// Clearing an error by assigning null raises PropertyChanged once, and a second null
            /// assignment is silent.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                        return;
                    _errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }
            /// <summary>
            /// ErrorCode changes independently of ErrorMessage, so setting both raises two separate
            /// events, one per property name.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                        return;
                    _errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// Subscribers receive the changed property's name through PropertyChangedEventArgs.
            /// With no subscriber attached, setters still update their fields and the raise does
            /// nothing.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged for the named property, and every setter in this class routes
            /// through it. Because it is public and virtual, outside code can call it to force a
            /// refresh, and a subclass can override it to add behavior around each notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local before the null test, so a handler removed by
                // another thread between the test and the call cannot leave a null reference to
                // invoke.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    [Table("FormGSTR9Table6")]
    public partial class Table6DetailsOfItcAvailedDuringFY : INotifyPropertyChanged
        {
            /// <summary>
            /// Row for FormGSTR9Table6, following the same pattern as the Table5 row. Each figure
            /// is a nullable double, and figures are grouped four at a time by a shared stem into
            /// Cgst, Sgst, Igst and Cess parts.
            /// </summary>
            private int _id;
            private int _gstr9Id;
            private string _actionFlag;
            private string _checkSum;
            /// <summary>
            /// Fields in a group differ only in their tax suffix, so a figure for one stem stays
            /// comparable across its four columns; keeping the suffix order Cgst, Sgst, Igst, Cess
            /// makes groups easy to line up.
            /// </summary>
            private double? _itc3BCgst;
            private double? _itc3BSgst;
            private double? _itc3BIgst;
            private double? _itc3BCess;
            private double? _itcPFYOtherCgst;
            private double? _itcPFYOtherSgst;
            private double? _itcPFYOtherIgst;
            private double? _itcPFYOtherCess;
            private double? _netItcFYCgst;
            private double? _netItcFYSgst;
            private double? _netItcFYIgst;
            private double? _netItcFYCess;
            private double? _hsnOrServicesItcCgst;
            private double? _hsnOrServicesItcSgst;
            private double? _hsnOrServicesItcIgst;
            private double? _hsnOrServicesItcCess;
            private double? _capitalGoodsItcCgst;
            private double? _capitalGoodsItcSgst;
            private double? _capitalGoodsItcIgst;
            private double? _capitalGoodsItcCess;
            private double? _inputsItcCgst;
            private double? _inputsItcSgst;
            private double? _inputsItcIgst;
            private double? _inputsItcCess;
            private double? _inputsFromIsdCgst;
            private double? _inputsFromIsdSgst;
            private double? _inputsFromIsdIgst;
            private double? _inputsFromIsdCess;
            /// <summary>
            /// Ineligible and reversal amounts are stored separately from the availed amounts
            /// above; no field here is reduced or adjusted when another is set.
            /// </summary>
            private double? _ineligibleItcCgst;
            private double? _ineligibleItcSgst;
            private double? _ineligibleItcIgst;
            private double? _ineligibleItcCess;
            private double? _itcReversalReason3HCgst;
            private double? _itcReversalReason3HSgst;
            private double? _itcReversalReason3HIgst;
            private double? _itcReversalReason3HCess;
            private double? _itcReversalReason345KCgst;
            private double? _itcReversalReason345KSgst;
            private double? _itcReversalReason345KIgst;
            private double? _itcReversalReason345KCess;
            private double? _itcReversalReason345LCgst;
            private double? _itcReversalReason345LSgst;
            private double? _itcReversalReason345LIgst;
            private double? _itcReversalReason345LCess;
            /// <summary>
            /// Subtotal fields are stored values, not sums of the reversal groups above, so callers
            /// must keep them consistent.
            /// </summary>
            private double? _subTotalHCgst;
            private double? _subTotalHSgst;
            private double? _subTotalHIgst;
            private double? _subTotalHCess;
            private double? _valueOfSuppliesReceivedPfyCgst;
            private double? _valueOfSuppliesReceivedPfySgst;
            private double? _valueOfSuppliesReceivedPfyIgst;
            private double? _valueOfSuppliesReceivedPfyCess;
            private double? _rulesManualItc17Cgst;
            private double? _rulesManualItc17Sgst;
            private double? _rulesManualItc17Igst;
            private double? _rulesManualItc17Cess;
            private double? _rulesOtherItc17CCgst;
            private double? _rulesOtherItc17CSgst;
            private double? _rulesOtherItc17CIgst;
            private double? _rulesOtherItc17CCess;
            /// <summary>
            /// The NetItcFYKJ fields, like NetItcFY, are plain stored amounts, with no derivation
            /// in this class.
            /// </summary>
            private double? _netItcFYKJCgst;
            private double? _netItcFYKJSgst;
            private double? _netItcFYKJIgst;
            private double? _netItcFYKJCess;
            private double? _revDueFyIneligibleItcnisedCgst;
            private double? _revDueFyIneligibleItcnisedSgst;
            private double? _revDueFyIneligibleItcnisedIgst;
            private double? _revDueFyIneligibleItcnisedCess;
            private double? _revDueFyInputsItcnisedCgst;
            private double? _revDueFyInputsItcnisedSgst;
            private double? _revDueFyInputsItcnisedIgst;
            private double? _revDueFyInputsItcnisedCess;
            private double? _revDueFyCapitalGoodsItcnisedCgst;
            private double? _revDueFyCapitalGoodsItcnisedSgst;
            private double? _revDueFyCapitalGoodsItcnisedIgst;
            private double? _revDueFyCapitalGoodsItcnisedCess;
            private double? _revDueFyInputsFromIsdItcnisedCgst;
            private double? _revDueFyInputsFromIsdItcnisedSgst;
            private double? _revDueFyInputsFromIsdItcnisedIgst;
            private double? _revDueFyInputsFromIsdItcnisedCess;
            private double? _revDueFyHsnOrServicesItcnisedCgst;
            private double? _revDueFyHsnOrServicesItcnisedSgst;
            private double? _revDueFyHsnOrServicesItcnisedIgst;
            private double? _revDueFyHsnOrServicesItcnisedCess;
            /// <summary>
            /// Unlike the other groups, this stem has only Cgst and Sgst fields, with no Igst or
            /// Cess counterpart.
            /// </summary>
            private double? _rulesItcReversalPfyOnFilingCgst;
            private double? _rulesItcReversalPfyOnFilingSgst;
            /// <summary>
            /// Error fields mirror those in the Table5 row: opaque strings stored with an ordinal
            /// change check.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;

            /// <summary>
            /// As in the Table5 row, Id is the key, and assigning the value it already holds is
            /// ignored without an event.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr9Id carries the same mandatory-column marking; 0 still satisfies it because an
            /// int cannot be null.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get { return _gstr9Id; }
                set
                {
                    if (_gstr9Id == value)
                        return;
                    _gstr9Id = value;
                    OnPropertyChanged(nameof(Gstr9Id));
                }
            }
            /// <summary>
            /// ActionFlag is stored without interpretation, and the setter only decides whether the
            /// text actually changed.
            /// </summary>
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    // Ordinal comparison counts null and "" as different values, so switching
                    // between them raises PropertyChanged, while reassigning identical text does
                    // not.
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
                        return;
                    _actionFlag = value;
                    OnPropertyChanged(nameof(ActionFlag));
                }
            }
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal))
                        return;
                    _checkSum = value;
                    OnPropertyChanged(nameof(CheckSum));
                }
            }
            /// <summary>
            /// DefaultValue(0) documents zero as the default without setting it, so Itc3BCgst
            /// starts as null.
            /// </summary>
            [DefaultValue(0)]
            public double? Itc3BCgst
            {
                get { return _itc3BCgst; }
                set
                {
                    // Nullable.Equals gates the event: assigning null over null, or the same
                    // number again, returns early without notifying.
                    if (Nullable.Equals(_itc3BCgst, value))
                        return;
                    _itc3BCgst = value;
                    OnPropertyChanged(nameof(Itc3BCgst));
                }
            }
            [DefaultValue(0)]
            public double? Itc3BSgst
            {
                get { return _itc3BSgst; }
                set
                {
                    if (Nullable.Equals(_itc3BSgst, value))
                        return;
                    _itc3BSgst = value;
                    OnPropertyChanged(nameof(Itc3BSgst));
                }
            }
            [DefaultValue(0)]
            public double? Itc3BIgst
            {
                get { return _itc3BIgst; }
                set
                {
                    if (Nullable.Equals(_itc3BIgst, value))
                        return;
                    _itc3BIgst = value;
                    OnPropertyChanged(nameof(Itc3BIgst));
                }
            }
            [DefaultValue(0)]
            public double? Itc3BCess
            {
                get { return _itc3BCess; }
                set
                {
                    if (Nullable.Equals(_itc3BCess, value))
                        return;
                    _itc3BCess = value;
                    OnPropertyChanged(nameof(Itc3BCess));
                }
            }
            /// <summary>
            /// The ItcPFYOther group follows the Itc3B group with the same check-store-notify
            /// order; each of its four properties notifies under its own name.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcPFYOtherCgst
            {
                get { return _itcPFYOtherCgst; }
                set
                {
                    if (Nullable.Equals(_itcPFYOtherCgst, value))
                        return;
                    _itcPFYOtherCgst = value;
                    OnPropertyChanged(nameof(ItcPFYOtherCgst));
                }
            }
            [DefaultValue(0)]
            public double? ItcPFYOtherSgst
            {
                get { return _itcPFYOtherSgst; }
                set
                {
                    if (Nullable.Equals(_itcPFYOtherSgst, value))
                        return;
                    _itcPFYOtherSgst = value;
                    OnPropertyChanged(nameof(ItcPFYOtherSgst));
                }
            }
            [DefaultValue(0)]
            public double? ItcPFYOtherIgst
            {
                get { return _itcPFYOtherIgst; }
                set
                {
                    if (Nullable.Equals(_itcPFYOtherIgst, value))
                        return;
                    _itcPFYOtherIgst = value;
                    OnPropertyChanged(nameof(ItcPFYOtherIgst));
                }
            }
            [DefaultValue(0)]
            public double? ItcPFYOtherCess
            {
                get { return _itcPFYOtherCess; }
                set
                {
                    if (Nullable.Equals(_itcPFYOtherCess, value))
                        return;
                    _itcPFYOtherCess = value;
                    OnPropertyChanged(nameof(ItcPFYOtherCess));
                }
            }
            /// <summary>
            /// NetItcFY amounts are stored as given and are not derived from the Itc3B and
            /// ItcPFYOther values in this class.
            /// </summary>
            [DefaultValue(0)]
            public double? NetItcFYCgst
            {
                get { return _netItcFYCgst; }
                set
                {
                    if (Nullable.Equals(_netItcFYCgst, value))
                        return;
                    _netItcFYCgst = value;
                    OnPropertyChanged(nameof(NetItcFYCgst));
                }
            }
            [DefaultValue(0)]
            public double? NetItcFYSgst
            {
                get { return _netItcFYSgst; }
                set
                {
                    if (Nullable.Equals(_netItcFYSgst, value))
                        return;
                    _netItcFYSgst = value;
                    OnPropertyChanged(nameof(NetItcFYSgst));
                }
            }
            /// <summary>
            /// This property follows the same check-store-notify order, so handlers see the updated
            /// NetItcFYIgst when the event fires.
            /// </summary>
            [DefaultValue(0)]
            public double? NetItcFYIgst
            {
                get { return _netItcFYIgst; }
                set
                {
                    if (Nullable.Equals(_netItcFYIgst, value))
                        return;
                    _netItcFYIgst = value;
                    OnPropertyChanged(nameof(NetItcFYIgst));
                }
            }
        }
    }
}
