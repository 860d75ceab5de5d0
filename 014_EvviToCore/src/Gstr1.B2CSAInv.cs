/*
 * Defines two nested records inside the partial Gstr1 class, B2CSAInv and
 * CreditDebitRegistredDealer, each mapped by data annotations to its own table and each reporting
 * its own edits to listeners. Every property keeps a private backing field. Its setter returns
 * early when the incoming value equals the stored one; otherwise it stores the value and raises a
 * notification carrying the property's name, so bound views only hear about real changes.
 * Properties marked NotMapped, such as the per-field validation flags, trade names and the
 * mismatch flag, live only in memory and are not persisted. Both records point to their parent row
 * through a required Gstr1Id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core {
    public partial class Gstr1 : INotifyPropertyChanged {

        #region JSON Region


        #region B2C SAll

        /// <summary>
        /// Table pins the storage name to FormGSTR1B2CSAInv rather than one derived from the class
        /// name. Because the class is nested, code outside Gstr1 refers to it as Gstr1.B2CSAInv.
        /// </summary>
        [Table("FormGSTR1B2CSAInv")]
        public class B2CSAInv : INotifyPropertyChanged {
            #region InvId

            private int _invId;

            /// <summary>
            /// Key makes InvId the primary key. Every other public property here is matched to a
            /// column of the same name unless it carries NotMapped.
            /// </summary>
            [Key]
            public int InvId {
                get { return _invId; }
                set {
                    // A new instance already holds 0, so assigning 0 before any other value is
                    // treated as no change and raises nothing.
                    if (_invId == value) {
                        return;
                    }
                    _invId = value;
                    // The string passed here must match the property name exactly. If the property
                    // is renamed but the literal is not, listeners keep watching a name that never
                    // fires again.
                    OnPropertyChanged("InvId");
                }
            }

            #endregion
            #region Foreign Key

            private int _gstr1Id;

            /// <summary>
            /// Required on a non-nullable int makes the column non-null, but validation cannot fail
            /// on it: an unset Gstr1Id of 0 still passes. A real parent id has to be assigned
            /// before saving.
            /// </summary>
            [Required]
            public int Gstr1Id {
                get { return _gstr1Id; }
                set {
                    if (_gstr1Id == value) {
                        return;
                    }
                    _gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            #endregion

            #region Upload Flags

            private string _ctlUploadFlag;

            public string ctlUploadFlag {
                get { return _ctlUploadFlag; }
                set {
                    // The comparison is ordinal and case-sensitive, so changing "a" to "A" raises
                    // a notification. Null and the empty string also count as different, so
                    // switching between them is reported as a change.
                    if (String.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            #endregion

            #region ActionFlag

            private string _actionFlag;

            /// <summary>
            /// ActionFlag is persisted. Its companion ActionFlagValidationFlag below is not, so any
            /// validation result set on it is lost once the record is reloaded.
            /// </summary>
            public string ActionFlag {
                get { return _actionFlag; }
                set {
                    if (String.Equals(_actionFlag, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private int _actionFlagValidationFlag;

            /// <summary>
            /// NotMapped keeps this flag out of the table. It starts at 0 on every freshly loaded
            /// record and only changes when code sets it.
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag {
                get { return _actionFlagValidationFlag; }
                set {
                    if (_actionFlagValidationFlag == value) {
                        return;
                    }
                    _actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            #endregion

            #region CheckSum

            private string _checkSum;

            /// <summary>
            /// CheckSum is stored and compared like any other string. Nothing in this class
            /// computes or checks it against the other fields.
            /// </summary>
            public string CheckSum {
                get { return _checkSum; }
                set {
                    if (String.Equals(_checkSum, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            #endregion


            #region Original Month

            private string _origMonth;

            /// <summary>
            /// OriginalMonth is kept as free text. The setter applies no format or range check, so
            /// any string, including null, is accepted and stored.
            /// </summary>
            public string OriginalMonth {
                get { return _origMonth; }
                set {
                    if (String.Equals(_origMonth, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _origMonth = value;
                    OnPropertyChanged("OriginalMonth");
                }
            }

            private int _orignalMonthValidationFlag;

            [NotMapped]
            public int OriginalMonthValidationFlag {
                get { return _orignalMonthValidationFlag; }
                set {
                    if (_orignalMonthValidationFlag == value) {
                        return;
                    }
                    _orignalMonthValidationFlag = value;
                    OnPropertyChanged("OriginalMonthValidationFlag");
                }
            }

            #endregion

            #region SupplyType

            private string _supplyType;

            public string SupplyType {
                get { return _supplyType; }
                set {
                    if (String.Equals(_supplyType, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _supplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            private int _supplyTypeValidationFlag;

            [NotMapped]
            public int SupplyTypeValidationFlag {
                get { return _supplyTypeValidationFlag; }
                set {
                    if (_supplyTypeValidationFlag == value) {
                        return;
                    }
                    _supplyTypeValidationFlag = value;
                    OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            #endregion

            #region Differential Percent

            private double? _diffPercent;

            /// <summary>
            /// DefaultValue is metadata only and does not initialise the field. DifferentialPercent
            /// stays null until assigned, so readers must handle null rather than assume 0.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercent {
                get { return _diffPercent; }
                set {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                    // the first assignment of 0 to an unset value still notifies. It compares
                    // through double.Equals, so assigning NaN over NaN counts as no change, unlike
                    // the == operator.
                    if (Nullable.Equals(_diffPercent, value)) {
                        return;
                    }
                    _diffPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            private int _differentialPercentValidationFlag;

            [NotMapped]
            public int DifferentialPercentValidationFlag {
                get { return _differentialPercentValidationFlag; }
                set {
                    if (_differentialPercentValidationFlag == value) {
                        return;
                    }
                    _differentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            #endregion

            #region TaxableValue

            private double? _taxableValue;

            /// <summary>
            /// TaxableValue is nullable, so a missing value (null) is distinguishable from an
            /// explicit 0 both in memory and in the mapped column.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue {
                get { return _taxableValue; }
                set {
                    if (Nullable.Equals(_taxableValue, value)) {
                        return;
                    }
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            private int _taxableValueValidationFlag;

            [NotMapped]
            public int TaxableValueValidationFlag {
                get { return _taxableValueValidationFlag; }
                set {
                    if (_taxableValueValidationFlag == value) {
                        return;
                    }
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            #endregion

            #region EcomType

            private string _ecomType;

            /// <summary>
            /// EcomType is stored as an unrestricted string. Its NotMapped validation flag below
            /// holds whatever result other code assigns; this class sets none of the flags itself.
            /// </summary>
            public string EcomType {
                get { return _ecomType; }
                set {
                    if (String.Equals(_ecomType, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _ecomType = value;
                    OnPropertyChanged("EcomType");
                }
            }

            private int _ecomTypeValidationFlag;

            [NotMapped]
            public int EcomTypeValidationFlag {
                get { return _ecomTypeValidationFlag; }
                set {
                    if (_ecomTypeValidationFlag == value) {
                        return;
                    }
                    _ecomTypeValidationFlag = value;
                    OnPropertyChanged("EcomTypeValidationFlag");
                }
            }

            #endregion

            #region EcomCTIN

            private string _ecomCTIN;

            /// <summary>
            /// EcomCTIN is persisted. The trade name further down is NotMapped and must be filled
            /// in again after each load if it is needed.
            /// </summary>
            public string EcomCTIN {
                get { return _ecomCTIN; }
                set {
                    if (String.Equals(_ecomCTIN, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _ecomCTIN = value;
                    OnPropertyChanged("EcomCTIN");
                }
            }

            private int _ecomCTINValidationFlag;

            [NotMapped]
            public int EcomCTINValidationFlag {
                get { return _ecomCTINValidationFlag; }
                set {
                    if (_ecomCTINValidationFlag == value) {
                        return;
                    }
                    _ecomCTINValidationFlag = value;
                    OnPropertyChanged("EcomCTINValidationFlag");
                }
            }

            private string _ecomCTINTradeName;

            /// <summary>
            /// EcomCTINTradeName is display data only. Setting it never touches EcomCTIN, and the
            /// two can disagree without any check here.
            /// </summary>
            [NotMapped]
            public string EcomCTINTradeName {
                get { return _ecomCTINTradeName; }
                set {
                    if (String.Equals(_ecomCTINTradeName, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _ecomCTINTradeName = value;
                    OnPropertyChanged("EcomCTINTradeName");
                }
            }

            #endregion

            #region POS

            private string _pos;

            /// <summary>
            /// POS is a plain string with no length or value check in the setter.
            /// </summary>
            public string POS {
                get { return _pos; }
                set {
                    if (String.Equals(_pos, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _pos = value;
                    OnPropertyChanged("POS");
                }
            }

            private int _posValidationFlag;

            [NotMapped]
            public int POSValidationFlag {
                get { return _posValidationFlag; }
                set {
                    if (_posValidationFlag == value) {
                        return;
                    }
                    _posValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            #endregion

            #region Rate

            private double? _rate;

            /// <summary>
            /// Rate is nullable like the amount fields. The setter does not recompute IGSTAmt,
            /// CGSTAmt or SGSTAmt when it changes, so the amounts stay as last assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate {
                get { return _rate; }
                set {
                    if (Nullable.Equals(_rate, value)) {
                        return;
                    }
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            private int _rateValidationFlag;

            [NotMapped]
            public int RateValidationFlag {
                get { return _rateValidationFlag; }
                set {
                    if (_rateValidationFlag == value) {
                        return;
                    }
                    _rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            #endregion

            #region IGSTAmt

            private double? _igstAmt;

            [DefaultValue(0)]
            public double? IGSTAmt {
                get { return _igstAmt; }
                set {
                    if (Nullable.Equals(_igstAmt, value)) {
                        return;
                    }
                    _igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            private int _igstAmtValidationFlag;

            [NotMapped]
            public int IGSTAmtValidationFlag {
                get { return _igstAmtValidationFlag; }
                set {
                    if (_igstAmtValidationFlag == value) {
                        return;
                    }
                    _igstAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            #endregion

            #region CGSTAmt

            private double? _cgstAmt;

            [DefaultValue(0)]
            public double? CGSTAmt {
                get { return _cgstAmt; }
                set {
                    if (Nullable.Equals(_cgstAmt, value)) {
                        return;
                    }
                    _cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            private int _cgstAmtValidationFlag;

            [NotMapped]
            public int CGSTAmtValidationFlag {
                get { return _cgstAmtValidationFlag; }
                set {
                    if (_cgstAmtValidationFlag == value) {
                        return;
                    }
                    _cgstAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            #endregion

            #region SGSTAmt

            private double? _sgstAmt;

            [DefaultValue(0)]
            public double? SGSTAmt {
                get { return _sgstAmt; }
                set {
                    if (Nullable.Equals(_sgstAmt, value)) {
                        return;
                    }
                    _sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            private int _sgstAmtValidationFlag;

            [NotMapped]
            public int SGSTAmtValidationFlag {
                get { return _sgstAmtValidationFlag; }
                set {
                    if (_sgstAmtValidationFlag == value) {
                        return;
                    }
                    _sgstAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            #endregion

            #region InvCessAmt

            private double? _invCessAmt;

            [DefaultValue(0)]
            public double? InvCessAmt {
                get { return _invCessAmt; }
                set {
                    if (Nullable.Equals(_invCessAmt, value)) {
                        return;
                    }
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private int _invCessAmtValidationFlag;

            [NotMapped]
            public int InvCessAmtValidationFlag {
                get { return _invCessAmtValidationFlag; }
                set {
                    if (_invCessAmtValidationFlag == value) {
                        return;
                    }
                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            #endregion

            #region TotalAmount

            private double? _totalAmount;

            /// <summary>
            /// TotalAmount is stored exactly as assigned. Unlike the other amounts it has no
            /// validation flag, and nothing here sums TaxableValue and the tax amounts into it.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount {
                get { return _totalAmount; }
                set {
                    if (Nullable.Equals(_totalAmount, value)) {
                        return;
                    }
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            #endregion

            #region ErrorMessage

            private string _errorMessage;

            /// <summary>
            /// ErrorMessage and ErrorCode are mapped columns, so any error text assigned to a
            /// record survives a save and reload, unlike the validation flags.
            /// </summary>
            public string ErrorMessage {
                get { return _errorMessage; }
                set {
                    if (String.Equals(_errorMessage, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            #endregion

            #region ErrorCode

            private string _errorCode;

            public string ErrorCode {
                get { return _errorCode; }
                set {
                    if (String.Equals(_errorCode, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            #endregion

            #region PayLoadGeneratedFlag
            private int _payLoadGeneratedFlag;

            /// <summary>
            /// PayLoadGeneratedFlag is NotMapped. It resets to 0 whenever the record is rebuilt
            /// from storage.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag {
                get { return _payLoadGeneratedFlag; }
                set {
                    if (_payLoadGeneratedFlag == value) {
                        return;
                    }
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }
            #endregion

            #region PropertyChange

            /// <summary>
            /// The field: target applies NonSerialized to the event's compiler-generated delegate
            /// field. Binary serialization of a record therefore skips its subscribers instead of
            /// trying to serialize them.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Every setter in this class routes through this method after storing its new value.
            /// Because it is virtual, a subclass can override it to react to any property change in
            /// one place.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName) {
                // Copying the delegate to a local first means a subscriber removing itself between
                // the null check and the call cannot cause a null invocation.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) {
                    // Listeners receive this record as sender and a fresh args object naming the
                    // changed property. When there are no subscribers, nothing is raised and no
                    // args object is created.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

        }

        #endregion



        #region CDNR

        [Table("FormGSTR1CDNR")]
        public partial class CreditDebitRegistredDealer : INotifyPropertyChanged {
            #region CdnId

            /// <summary>
            /// Backing field for the primary key of the credit/debit record, compared and notified
            /// the same way as InvId above.
            /// </summary>
            private int _cdnId;

            /// <summary>
            /// Key makes CdnId the primary key of the FormGSTR1CDNR table named on the class.
            /// </summary>
            [Key]
            public int CdnId {
                get { return _cdnId; }
                set {
                    if (_cdnId == value) {
                        return;
                    }
                    _cdnId = value;
                    OnPropertyChanged("CdnId");
                }
            }

            #endregion
            #region Foreign Key

            private int _gstr1Id;

            /// <summary>
            /// As with B2CSAInv, Required cannot reject an unset 0 here, so the parent id must be
            /// assigned explicitly.
            /// </summary>
            [Required]
            public int Gstr1Id {
                get { return _gstr1Id; }
                set {
                    if (_gstr1Id == value) {
                        return;
                    }
                    _gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            #endregion

            #region Upload Flags

            private string _ctlUploadFlag;

            /// <summary>
            /// ctlUploadFlag is persisted and compared ordinally; the class does not interpret its
            /// value.
            /// </summary>
            public string ctlUploadFlag {
                get { return _ctlUploadFlag; }
                set {
                    if (String.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            #endregion

            #region CGSTIN

            private string _cgstin;

            /// <summary>
            /// CGSTIN is the stored identifier. The mismatch flag, validation flag and trade name
            /// that follow are all NotMapped companions, so only this string survives a reload.
            /// </summary>
            public string CGSTIN {
                get { return _cgstin; }
                set {
                    if (String.Equals(_cgstin, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _cgstin = value;
                    OnPropertyChanged("CGSTIN");
                }
            }

            /// <summary>
            /// The backing field name differs from the CGSTINMismatchFlag property it serves. Its
            /// byte type caps values at 0–255, whereas the other flags in this file are ints.
            /// </summary>
            private byte _gstinMismatchFlag;

            [NotMapped]
            public byte CGSTINMismatchFlag {
                get { return _gstinMismatchFlag; }
                set {
                    if (_gstinMismatchFlag == value) {
                        return;
                    }
                    _gstinMismatchFlag = value;
                    OnPropertyChanged("CGSTINMismatchFlag");
                }
            }

            private int _cgstinValidationFlag;

            /// <summary>
            /// CGSTINValidationFlag behaves like the B2CSAInv flags: it is held only in memory and
            /// starts at 0.
            /// </summary>
            [NotMapped]
            public int CGSTINValidationFlag {
                get { return _cgstinValidationFlag; }
                set {
                    if (_cgstinValidationFlag == value) {
                        return;
                    }
                    _cgstinValidationFlag = value;
                    OnPropertyChanged("CGSTINValidationFlag");
                }
            }

            private string _cgstinTradeName;

            /// <summary>
            /// The trade name is never persisted, and setting it leaves CGSTIN untouched.
            /// </summary>
            [NotMapped]
            public string CGSTINTradeName {
                get { return _cgstinTradeName; }
                set {
                    if (String.Equals(_cgstinTradeName, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _cgstinTradeName = value;
                    OnPropertyChanged("CGSTINTradeName");
                }
            }



            #endregion

            #region CounterPartyFilingStatus

            private string _counterPartyFilingStatus;

            /// <summary>
            /// CounterPartyFilingStatus is a stored free-text string with an ordinal equality check
            /// and no restriction on its values.
            /// </summary>
            public string CounterPartyFilingStatus {
                get { return _counterPartyFilingStatus; }
                set {
                    if (String.Equals(_counterPartyFilingStatus, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _counterPartyFilingStatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            #endregion

            #region ActionFlag

            private string _actionFlag;

            /// <summary>
            /// ActionFlag and its NotMapped validation flag mirror the B2CSAInv pair. Only the flag
            /// text itself is stored.
            /// </summary>
            public string ActionFlag {
                get { return _actionFlag; }
                set {
                    if (String.Equals(_actionFlag, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private int _actionFlagValidationFlag;

            [NotMapped]
            public int ActionFlagValidationFlag {
                get { return _actionFlagValidationFlag; }
                set {
                    if (_actionFlagValidationFlag == value) {
                        return;
                    }
                    _actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            #endregion

            #region CheckSum

            private string _checkSum;

            /// <summary>
            /// CheckSum is persisted as given; nothing in this class derives it.
            /// </summary>
            public string CheckSum {
                get { return _checkSum; }
                set {
                    if (String.Equals(_checkSum, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            #endregion

            #region UploadedBy

            private string _uploadedBy;

            /// <summary>
            /// UploadedBy is a mapped string with no format check. Null and empty are treated as
            /// different values by the ordinal comparison.
            /// </summary>
            public string UploadedBy {
                get { return _uploadedBy; }
                set {
                    if (String.Equals(_uploadedBy, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _uploadedBy = value;
                    OnPropertyChanged("UploadedBy");
                }
            }

            #endregion

            #region CounterPartyFlag

            private string _CounterPartyFlag;

            /// <summary>
            /// The backing field for CounterPartyFlag starts with a capital letter, unlike the
            /// other fields. The setter follows the same compare, assign and notify steps as the
            /// rest.
            /// </summary>
            public string CounterPartyFlag {
                get { return _CounterPartyFlag; }
                set {
                    if (String.Equals(_CounterPartyFlag, value, StringComparison.Ordinal)) {
                        return;
                    }
                    _CounterPartyFlag = value;
                    OnPropertyChanged("CounterPartyFlag");
                }
            }

            #endregion
        }
        #endregion

        #endregion
    }
}
