/*
 * Defines two change-notifying invoice row types nested in Gstr1. B2CLAInv carries e-commerce,
 * rate and amount values. B2CSInv is mapped to the FormGSTR1B2CSInv table and adds a key, a parent
 * id, supply and place fields, and separate tax amounts. Every setter returns early when the new
 * value equals the stored one; otherwise it stores the value and calls OnPropertyChanged with the
 * property's name, which invokes the PropertyChanged delegate. Most data values have a paired int
 * ValidationFlag marked NotMapped, so flags, trade names and the payload flag stay out of the
 * database mapping. Subscribers are added and removed through a lock-free compare-and-swap loop,
 * so concurrent subscriptions are not lost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr1
    {
        #region B2CL

        public partial class B2CLAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Every setter in this type follows one pattern. It compares the incoming value with
            /// the backing field and returns without notifying when they match. Otherwise it stores
            /// the value and raises PropertyChanged under the property's own name. Listeners are
            /// therefore told only about real changes, and re-assigning the same value from a
            /// binding does not echo back as another event.
            /// </summary>
            public string EcomCTIN
            {
                get
                {
                    return _ecomCTIN;
                }

                set
                {
                    // For strings, object.Equals compares by ordinal value and treats two nulls as
                    // equal. Setting null over null is silent, while null over an empty string
                    // counts as a change and raises the event.
                    if (object.Equals(_ecomCTIN, value))
                    {
                        return;
                    }
                    _ecomCTIN = value;
                    // The literal must match the property name exactly, because listeners get only
                    // this string to learn which member changed. If the property is renamed
                    // without updating the literal, listeners keep watching a name that never
                    // fires.
                    OnPropertyChanged("EcomCTIN");
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of the database mapping, so a value set here is not
            /// saved with the row. The flag raises its own property name, so a view can react to it
            /// separately from EcomCTIN.
            /// </summary>
            [NotMapped]
            public int EcomCTINValidationFlag
            {
                get
                {
                    return _ecomCTINValidationFlag;
                }

                set
                {
                    // This is a plain int comparison, so assigning the same flag value again is
                    // silent.
                    if (_ecomCTINValidationFlag == value)
                    {
                        return;
                    }
                    _ecomCTINValidationFlag = value;
                    OnPropertyChanged("EcomCTINValidationFlag");
                }
            }

            /// <summary>
            /// The trade name is also excluded from mapping. It lives only on the in-memory object
            /// beside EcomCTIN, and a row read back from the store does not bring it along.
            /// </summary>
            [NotMapped]
            public string EcomCTINTradeName
            {
                get
                {
                    return _ecomCTINTradeName;
                }

                set
                {
                    if (object.Equals(_ecomCTINTradeName, value))
                    {
                        return;
                    }
                    _ecomCTINTradeName = value;
                    OnPropertyChanged("EcomCTINTradeName");
                }
            }

            /// <summary>
            /// DefaultValue(0) is metadata read by designers and serializers. It assigns nothing,
            /// so the property still holds null until a setter runs.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercent
            {
                get
                {
                    return _differentialPercent;
                }

                set
                {
                    // Nullable Equals treats two nulls as equal and compares present values with
                    // double.Equals. That counts NaN as equal to NaN and 0.0 as equal to -0.0, so
                    // null over null, NaN over NaN and -0.0 over 0.0 are all silent. Null to 0 is
                    // a change and raises the event.
                    if (_differentialPercent.Equals(value))
                    {
                        return;
                    }
                    _differentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get
                {
                    return _differentialPercentValidationFlag;
                }

                set
                {
                    if (_differentialPercentValidationFlag == value)
                    {
                        return;
                    }
                    _differentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            /// <summary>
            /// LineNo is a nullable int, so it can be left unset instead of being forced to 0.
            /// </summary>
            public int? LineNo
            {
                get
                {
                    return _lineNo;
                }

                set
                {
                    // The lifted == operator gives null == null as true and null == 5 as false.
                    // Clearing a set number and setting one on a null field both notify.
                    if (_lineNo == value)
                    {
                        return;
                    }
                    _lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            [NotMapped]
            public int LineNoValidationFlag
            {
                get
                {
                    return _lineNoValidationFlag;
                }

                set
                {
                    if (_lineNoValidationFlag == value)
                    {
                        return;
                    }
                    _lineNoValidationFlag = value;
                    OnPropertyChanged("LineNoValidationFlag");
                }
            }

            /// <summary>
            /// This uses the same early-return rule as DifferentialPercent. Setting 1000.0 while
            /// 1000.0 is stored raises nothing, while changing 1000.0 to 1000.01 raises
            /// TaxableValue.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }

                set
                {
                    if (_taxableValue.Equals(value))
                    {
                        return;
                    }
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _taxableValueValidationFlag;
                }

                set
                {
                    if (_taxableValueValidationFlag == value)
                    {
                        return;
                    }
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// This setter only stores the rate. No amount is recomputed from TaxableValue, so
            /// IGSTAmt and TotalAmount change only when they are assigned directly.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _rate;
                }

                set
                {
                    if (_rate.Equals(value))
                    {
                        return;
                    }
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return _rateValidationFlag;
                }

                set
                {
                    if (_rateValidationFlag == value)
                    {
                        return;
                    }
                    _rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// The IGST amount is kept independently of Rate and TaxableValue, and its validation
            /// flag below is set separately by whoever checks it.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _iGSTAmt;
                }

                set
                {
                    if (_iGSTAmt.Equals(value))
                    {
                        return;
                    }
                    _iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return _iGSTAmtValidationFlag;
                }

                set
                {
                    if (_iGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    _iGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// The cess amount follows the same nullable comparison, so clearing it to null from a
            /// number notifies listeners.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }

                set
                {
                    if (_invCessAmt.Equals(value))
                    {
                        return;
                    }
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return _invCessAmtValidationFlag;
                }

                set
                {
                    if (_invCessAmtValidationFlag == value)
                    {
                        return;
                    }
                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount has no ValidationFlag beside it, and the setter does not sum the other
            /// amounts. It holds whatever value was last assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return _totalAmount;
                }

                set
                {
                    if (_totalAmount.Equals(value))
                    {
                        return;
                    }
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are plain strings without validation flags. They notify
            /// only when the text differs by ordinal comparison, so changing only the letter case
            /// still raises the event.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }

                set
                {
                    if (object.Equals(_errorMessage, value))
                    {
                        return;
                    }
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }

                set
                {
                    if (object.Equals(_errorCode, value))
                    {
                        return;
                    }
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Because this marker is not mapped, it exists only on the live instance and is not
            /// written with the row.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _payLoadGeneratedFlag;
                }

                set
                {
                    if (_payLoadGeneratedFlag == value)
                    {
                        return;
                    }
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            /// <summary>
            /// The value is held as a string, not a bool, so any text is accepted. Nothing here
            /// checks its content, and since the comparison is ordinal, a different letter case
            /// counts as a change.
            /// </summary>
            public string IsSupplyCoveredUnderSec7IgstAct
            {
                get
                {
                    return _isSupplyCoveredUnderSec7IgstAct;
                }

                set
                {
                    if (object.Equals(_isSupplyCoveredUnderSec7IgstAct, value))
                    {
                        return;
                    }
                    _isSupplyCoveredUnderSec7IgstAct = value;
                    OnPropertyChanged("IsSupplyCoveredUnderSec7IgstAct");
                }
            }
            /// <summary>
            /// Custom accessors replace the default field-like event. The subscriber list is
            /// updated with a compare-and-swap loop, and OnPropertyChanged reads the backing
            /// delegate field directly.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // This takes a snapshot of the current delegate. The loop builds a new
                    // combined delegate from it and publishes that only if the field still holds
                    // the same snapshot.
                    PropertyChangedEventHandler handler = _propertyChanged;
                    PropertyChangedEventHandler newHandler;
                    do
                    {
                        newHandler = handler;
                        // Delegate.Combine never changes the existing chain. It returns a new
                        // delegate, or value itself when the field is null, so a failed swap
                        // simply discards the result and retries.
                        PropertyChangedEventHandler curHandler = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                        // CompareExchange writes curHandler only when the field still equals
                        // newHandler, and it returns what it found. For example, thread A
                        // snapshots H1 while thread B installs H1+h2. A's exchange then returns
                        // H1+h2, which differs from H1, so A loops and combines onto H1+h2 instead
                        // of overwriting B's subscriber.
                        handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, curHandler, newHandler);
                    } while (handler != newHandler);
                }
                // Removal uses the same retry loop, so a concurrent add or remove is not lost.
                remove
                {
                    PropertyChangedEventHandler handler = _propertyChanged;
                    PropertyChangedEventHandler newHandler;
                    do
                    {
                        newHandler = handler;
                        // Delegate.Remove drops the last occurrence of value from the chain and
                        // returns the chain unchanged when value is not subscribed. Removing the
                        // only handler yields null, which OnPropertyChanged treats as having no
                        // listeners.
                        PropertyChangedEventHandler curHandler = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, curHandler, newHandler);
                    } while (handler != newHandler);
                }
            }
            /// <summary>
            /// This method is virtual so a derived type can add behaviour around notification, and
            /// every setter in this type goes through it.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The field is copied into a local before the null check. A concurrent removal
                // that sets the field to null between the check and the call therefore cannot
                // cause a NullReferenceException, and the handlers in the snapshot still run.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region B2CS

        /// <summary>
        /// Table maps this type to FormGSTR1B2CSInv. Properties not marked NotMapped become columns
        /// named after the property, so ctlUploadFlag is the column name rather than uploadFlag.
        /// </summary>
        [Table("FormGSTR1B2CSInv")]
        public class B2CSInv : INotifyPropertyChanged
        {
            /// <summary>
            /// None of these backing fields has an initializer. Ints start at 0, and strings and
            /// nullable doubles start at null. The DefaultValue(0) attributes on the properties do
            /// not change that.
            /// </summary>
            private int invId;
            private int gstr1Id;
            private string uploadFlag;
            private string actionFlag;
            private int actionFlagValidationFlag;
            private string checkSum;
            private string supplyType;
            private int supplyTypeValidationFlag;
            private double? differentialPercent;
            private int differentialPercentValidationFlag;
            private double? taxableValue;
            private int taxableValueValidationFlag;
            private string ecomType;
            private int ecomTypeValidationFlag;
            private string ecomCTIN;
            private int ecomCTINValidationFlag;
            private string ecomCTINTradeName;
            private string pOS;
            private int pOSValidationFlag;
            private double? rate;
            private int rateValidationFlag;
            private double? iGSTAmt;
            private int iGSTAmtValidationFlag;
            private double? cGSTAmt;
            private int cGSTAmtValidationFlag;
            private double? sGSTAmt;
            private int sGSTAmtValidationFlag;
            private double? invCessAmt;
            private int invCessAmtValidationFlag;
            private double? totalAmount;
            private string errorMessage;
            private string errorCode;
            private int payLoadGeneratedFlag;

            /// <summary>
            /// NonSerialized keeps subscribers out of binary serialization of the row. After
            /// deserialization the field is null, and no listener is attached until one subscribes
            /// again.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Key marks InvId as the primary key. A new instance holds 0 until an id is assigned.
            /// </summary>
            [Key]
            public int InvId
            {
                get
                {
                    return invId;
                }

                set
                {
                    if (invId == value)
                    {
                        return;
                    }
                    invId = value;
                    OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Required marks the parent id as mandatory. Because the property is a non-nullable
            /// int, 0 counts as a present value, so Required by itself does not reject an unset id.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return gstr1Id;
                }

                set
                {
                    if (gstr1Id == value)
                    {
                        return;
                    }
                    gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            /// <summary>
            /// The property name differs from its backing field uploadFlag. The notification uses
            /// ctlUploadFlag, which is the name listeners and the mapping see.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return uploadFlag;
                }

                set
                {
                    if (object.Equals(uploadFlag, value))
                    {
                        return;
                    }
                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// ActionFlag is a free-form string. Its paired ActionFlagValidationFlag carries the
            /// result of any check made elsewhere; the setter itself checks nothing.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return actionFlag;
                }

                set
                {
                    if (object.Equals(actionFlag, value))
                    {
                        return;
                    }
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return actionFlagValidationFlag;
                }

                set
                {
                    if (actionFlagValidationFlag == value)
                    {
                        return;
                    }
                    actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// The checksum is stored exactly as assigned, with no validation flag. The setter
            /// neither computes nor verifies it.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return checkSum;
                }

                set
                {
                    if (object.Equals(checkSum, value))
                    {
                        return;
                    }
                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// SupplyType is compared by ordinal string equality, like every other string property
            /// on this type.
            /// </summary>
            public string SupplyType
            {
                get
                {
                    return supplyType;
                }

                set
                {
                    if (object.Equals(supplyType, value))
                    {
                        return;
                    }
                    supplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return supplyTypeValidationFlag;
                }

                set
                {
                    if (supplyTypeValidationFlag == value)
                    {
                        return;
                    }
                    supplyTypeValidationFlag = value;
                    OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            /// <summary>
            /// The same nullable rules as in B2CLAInv apply: null over null and NaN over NaN are
            /// silent, while null to 0 notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercent
            {
                get
                {
                    return differentialPercent;
                }

                set
                {
                    if (differentialPercent.Equals(value))
                    {
                        return;
                    }
                    differentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get
                {
                    return differentialPercentValidationFlag;
                }

                set
                {
                    if (differentialPercentValidationFlag == value)
                    {
                        return;
                    }
                    differentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return taxableValue;
                }

                set
                {
                    if (taxableValue.Equals(value))
                    {
                        return;
                    }
                    taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return taxableValueValidationFlag;
                }

                set
                {
                    if (taxableValueValidationFlag == value)
                    {
                        return;
                    }
                    taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// EcomType and EcomCTIN are independent strings. Setting one does not clear or check
            /// the other, and each has its own flag.
            /// </summary>
            public string EcomType
            {
                get
                {
                    return ecomType;
                }

                set
                {
                    if (object.Equals(ecomType, value))
                    {
                        return;
                    }
                    ecomType = value;
                    OnPropertyChanged("EcomType");
                }
            }

            [NotMapped]
            public int EcomTypeValidationFlag
            {
                get
                {
                    return ecomTypeValidationFlag;
                }

                set
                {
                    if (ecomTypeValidationFlag == value)
                    {
                        return;
                    }
                    ecomTypeValidationFlag = value;
                    OnPropertyChanged("EcomTypeValidationFlag");
                }
            }

            public string EcomCTIN
            {
                get
                {
                    return ecomCTIN;
                }

                set
                {
                    if (object.Equals(ecomCTIN, value))
                    {
                        return;
                    }
                    ecomCTIN = value;
                    OnPropertyChanged("EcomCTIN");
                }
            }

            [NotMapped]
            public int EcomCTINValidationFlag
            {
                get
                {
                    return ecomCTINValidationFlag;
                }

                set
                {
                    if (ecomCTINValidationFlag == value)
                    {
                        return;
                    }
                    ecomCTINValidationFlag = value;
                    OnPropertyChanged("EcomCTINValidationFlag");
                }
            }

            /// <summary>
            /// The trade name is held in memory only, so an instance loaded from the table has null
            /// here until it is set again.
            /// </summary>
            [NotMapped]
            public string EcomCTINTradeName
            {
                get
                {
                    return ecomCTINTradeName;
                }

                set
                {
                    if (object.Equals(ecomCTINTradeName, value))
                    {
                        return;
                    }
                    ecomCTINTradeName = value;
                    OnPropertyChanged("EcomCTINTradeName");
                }
            }

            /// <summary>
            /// POS is a string with its own validation flag. The backing field is named pOS, while
            /// the event uses POS.
            /// </summary>
            public string POS
            {
                get
                {
                    return pOS;
                }

                set
                {
                    if (object.Equals(pOS, value))
                    {
                        return;
                    }
                    pOS = value;
                    OnPropertyChanged("POS");
                }
            }

            [NotMapped]
            public int POSValidationFlag
            {
                get
                {
                    return pOSValidationFlag;
                }

                set
                {
                    if (pOSValidationFlag == value)
                    {
                        return;
                    }
                    pOSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return rate;
                }

                set
                {
                    if (rate.Equals(value))
                    {
                        return;
                    }
                    rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return rateValidationFlag;
                }

                set
                {
                    if (rateValidationFlag == value)
                    {
                        return;
                    }
                    rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// This type carries separate IGST, CGST and SGST amounts, each with its own flag. The
            /// setters are independent, so nothing here keeps them consistent with each other, with
            /// Rate or with TaxableValue.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return iGSTAmt;
                }

                set
                {
                    if (iGSTAmt.Equals(value))
                    {
                        return;
                    }
                    iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return iGSTAmtValidationFlag;
                }

                set
                {
                    if (iGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    iGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// CGSTAmt changes nothing else when set, so pairing it with SGSTAmt is left to the
            /// caller.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return cGSTAmt;
                }

                set
                {
                    if (cGSTAmt.Equals(value))
                    {
                        return;
                    }
                    cGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return cGSTAmtValidationFlag;
                }

                set
                {
                    if (cGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    cGSTAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return sGSTAmt;
                }

                set
                {
                    if (sGSTAmt.Equals(value))
                    {
                        return;
                    }
                    sGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return sGSTAmtValidationFlag;
                }

                set
                {
                    if (sGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    sGSTAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return invCessAmt;
                }

                set
                {
                    if (invCessAmt.Equals(value))
                    {
                        return;
                    }
                    invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return invCessAmtValidationFlag;
                }

                set
                {
                    if (invCessAmtValidationFlag == value)
                    {
                        return;
                    }
                    invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount is stored as given. It is not the sum of TaxableValue and the tax
            /// amounts unless the caller makes it so.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return totalAmount;
                }

                set
                {
                    if (totalAmount.Equals(value))
                    {
                        return;
                    }
                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return errorMessage;
                }

                set
                {
                    if (object.Equals(errorMessage, value))
                    {
                        return;
                    }
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return errorCode;
                }

                set
                {
                    if (object.Equals(errorCode, value))
                    {
                        return;
                    }
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The payload marker is not mapped. It resets to 0 for each new instance and is never
            /// written to FormGSTR1B2CSInv.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return payLoadGeneratedFlag;
                }

                set
                {
                    if (payLoadGeneratedFlag == value)
                    {
                        return;
                    }
                    payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            /// <summary>
            /// This uses the same lock-free subscription scheme as B2CLAInv. The add and remove
            /// loops retry until their swap lands on an unchanged field.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler = propertyChanged;
                    PropertyChangedEventHandler newHandler;
                    do
                    {
                        newHandler = handler;
                        PropertyChangedEventHandler curHandler = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                        // If another thread changed propertyChanged after the snapshot, the
                        // returned value differs from newHandler and the combine is redone on the
                        // newer chain.
                        handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, curHandler, newHandler);
                    } while (handler != newHandler);
                }
                remove
                {
                    PropertyChangedEventHandler handler = propertyChanged;
                    PropertyChangedEventHandler newHandler;
                    do
                    {
                        newHandler = handler;
                        // Removing a handler that was never added leaves the chain as it was. The
                        // swap still succeeds and the loop exits.
                        PropertyChangedEventHandler curHandler = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, curHandler, newHandler);
                    } while (handler != newHandler);
                }
            }
            /// <summary>
            /// Every setter in B2CSInv funnels through here. An override that skips the base call
            /// would silence all property notifications.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Reading the field once into a local guards the null check and the invocation
                // against a concurrent unsubscribe.
                PropertyChangedEventHandler handler = propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
