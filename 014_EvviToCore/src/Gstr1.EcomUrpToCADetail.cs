/*
 * Defines two nested row types inside Gstr1 that hold one line of tax figures each: a rate, a
 * taxable value, IGST, CGST, SGST and cess amounts, a total, and error text. Every property setter
 * stores the value only when it differs from the current one, then raises PropertyChanged with the
 * property's name, so bound views refresh only on real changes. DBEcomUrpToCaDetail is mapped to
 * the FormGSTR1EcomUrpToCaDetail table with Id as key and a required Gstr1Id, while members marked
 * [NotMapped] hold per-field mismatch, validation and view state in memory only. No setter derives
 * one value from another, and no call order is required beyond assigning properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        #region "ECOM UR"
        public partial class DBEcomUrpToBaDetail : INotifyPropertyChanged
        {

            /// <summary>
            /// Backing field for TaxableValueFlag; like every byte field in these classes it starts
            /// at 0, and that initial value is never announced through PropertyChanged.
            /// </summary>
            private byte _TaxableValueFlag;

            /// <summary>
            /// [NotMapped] keeps this flag out of the Entity Framework column mapping, so it is
            /// never read from or written to the database and holds 0 again on any freshly loaded
            /// row.
            /// </summary>
            [NotMapped]
            public byte TaxableValueFlag
            {
                get { return _TaxableValueFlag; }
                set
                {
                    // The inequality guard makes assigning the current value a no-op: nothing is
                    // stored and no event fires. Every setter in both classes follows this
                    // pattern, so listeners see one notification per actual change.
                    if (_TaxableValueFlag != value)
                    {
                        _TaxableValueFlag = value;
                        // The property name is passed as a string literal, so any rename of the
                        // property must also edit this text or listeners receive a name that
                        // matches no property.
                        OnPropertyChanged("TaxableValueFlag");
                    }
                }
            }



            /// <summary>
            /// Validation flags are int while mismatch-style flags are byte, so a validation flag
            /// can hold values above 255 that a byte flag cannot; code copying between them must
            /// respect the smaller range.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _TaxableValueValidationFlag; }
                set
                {
                    if (_TaxableValueValidationFlag != value)
                    {
                        _TaxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }

            /// <summary>
            /// [DefaultValue(0)] is descriptive metadata only and assigns nothing, so the backing
            /// field of a nullable amount starts as null rather than 0; code summing amounts has to
            /// treat null explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    // For double? the != operator is lifted: null against 0 counts as different,
                    // so switching 0 to null or back raises the event, while two nulls are equal
                    // and raise nothing. NaN never equals itself, so assigning NaN fires the event
                    // on every set.
                    if (_IGSTAmt != value)
                    {
                        _IGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }


            /// <summary>
            /// The amount itself is a mapped column, but its mismatch flag and validation flag
            /// beside it are in-memory only and vanish on reload.
            /// </summary>
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return _IGSTAmtMismatchFlag; }
                set
                {
                    if (_IGSTAmtMismatchFlag != value)
                    {
                        _IGSTAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }



            /// <summary>
            /// Holds the validation result for IGSTAmt separately from its mismatch flag; setting
            /// one never touches the other.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _IGSTAmtValidationFlag; }
                set
                {
                    if (_IGSTAmtValidationFlag != value)
                    {
                        _IGSTAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// CGSTAmt follows the same shape as IGSTAmt. No setter here recomputes another amount,
            /// so keeping CGST, SGST and IGST consistent with each other and with TaxableValue is
            /// left to the caller.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    if (_CGSTAmt != value)
                    {
                        _CGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }


            /// <summary>
            /// Mismatch flag for CGSTAmt; a byte, so only values 0 through 255 fit.
            /// </summary>
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return _CGSTAmtMismatchFlag; }
                set
                {
                    if (_CGSTAmtMismatchFlag != value)
                    {
                        _CGSTAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }



            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _CGSTAmtValidationFlag; }
                set
                {
                    if (_CGSTAmtValidationFlag != value)
                    {
                        _CGSTAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// SGSTAmt is stored independently of CGSTAmt; assigning one leaves the other and
            /// TotalAmount unchanged.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _SGSTAmt; }
                set
                {
                    if (_SGSTAmt != value)
                    {
                        _SGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }


            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return _SGSTAmtMismatchFlag; }
                set
                {
                    if (_SGSTAmtMismatchFlag != value)
                    {
                        _SGSTAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }



            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _SGSTAmtValidationFlag; }
                set
                {
                    if (_SGSTAmtValidationFlag != value)
                    {
                        _SGSTAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Cess amount, nullable like the other amounts, with the same null-versus-zero change
            /// semantics described for IGSTAmt.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (_InvCessAmt != value)
                    {
                        _InvCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }


            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return _InvCessAmtMismatchFlag; }
                set
                {
                    if (_InvCessAmtMismatchFlag != value)
                    {
                        _InvCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }



            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _InvCessAmtValidationFlag; }
                set
                {
                    if (_InvCessAmtValidationFlag != value)
                    {
                        _InvCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// TotalAmount is not derived: with TaxableValue 100 and IGSTAmt 18, TotalAmount keeps
            /// whatever was last assigned, possibly null, until a caller sets 118 or any other
            /// figure explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (_TotalAmount != value)
                    {
                        _TotalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }


            /// <summary>
            /// TotalAmount carries a mismatch flag but, unlike the tax amounts, has no matching
            /// validation flag in either class.
            /// </summary>
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return _TotalAmountMismatchFlag; }
                set
                {
                    if (_TotalAmountMismatchFlag != value)
                    {
                        _TotalAmountMismatchFlag = value;
                        OnPropertyChanged("TotalAmountMismatchFlag");
                    }
                }
            }


            /// <summary>
            /// ErrorMessage and ErrorCode carry no [NotMapped], so when the class is mapped they
            /// become columns and survive a reload, unlike the flags. String != compares contents,
            /// so assigning an equal copy raises nothing, while null against any text does.
            /// </summary>
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (_ErrorMessage != value)
                    {
                        _ErrorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            /// <summary>
            /// ErrorCode is independent of ErrorMessage; setting or clearing one leaves the other
            /// as it was.
            /// </summary>
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (_ErrorCode != value)
                    {
                        _ErrorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// In-memory int flag; a reloaded row starts it at 0 regardless of what was set before
            /// saving.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _PayLoadGeneratedFlag; }
                set
                {
                    if (_PayLoadGeneratedFlag != value)
                    {
                        _PayLoadGeneratedFlag = value;
                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }


            /// <summary>
            /// The event name uses the same spelling as the property, so listeners filtering by
            /// name must match "ReconcilationFlag" exactly.
            /// </summary>
            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return _ReconcilationFlag; }
                set
                {
                    if (_ReconcilationFlag != value)
                    {
                        _ReconcilationFlag = value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }


            /// <summary>
            /// Free-form in-memory string that starts as null; the setter accepts any value,
            /// including null, without checks.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _Flag; }
                set
                {
                    if (_Flag != value)
                    {
                        _Flag = value;
                        OnPropertyChanged("Flag");
                    }
                }
            }


            /// <summary>
            /// ViewMode is also unmapped, so it describes only the current in-memory instance and
            /// is never persisted with the row.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get { return _ViewMode; }
                set
                {
                    if (_ViewMode != value)
                    {
                        _ViewMode = value;
                        OnPropertyChanged("ViewMode");
                    }
                }
            }

            /// <summary>
            /// [field: NonSerialized] applies to the compiler-generated delegate behind the event,
            /// so serializing a row with a serializer that honors the attribute skips its
            /// subscribers, which may not themselves be serializable.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Virtual so a derived type can intercept every notification; all setters route
            /// through this one method.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local before the null test means a subscriber
                // removed on another thread between the test and the call cannot turn the invoke
                // into a NullReferenceException.
                PropertyChangedEventHandler handler = PropertyChanged;
                // Handlers run synchronously on the setter's thread after the field is updated, so
                // a handler reading the property sees the new value; an exception from a handler
                // leaves the field already changed.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }



        }
        #endregion "ECOM UR"
        #region "ECOM UR CA"
        [Table("FormGSTR1EcomUrpToCaDetail")]
        public partial class DBEcomUrpToCaDetail : INotifyPropertyChanged
        {

            /// <summary>
            /// Backing field for the primary key; a new instance holds 0 until a caller or the
            /// database supplies a value.
            /// </summary>
            private int _Id;

            /// <summary>
            /// [Key] makes Id the primary key of the FormGSTR1EcomUrpToCaDetail table mapped on
            /// this class.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id != value)
                    {
                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }
            private int _Gstr1Id;
            /// <summary>
            /// [Required] on a non-nullable int never fails, because the value is never null; an
            /// unassigned Gstr1Id is 0 and passes this attribute.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return _Gstr1Id; }
                set
                {
                    if (_Gstr1Id != value)
                    {
                        _Gstr1Id = value;
                        OnPropertyChanged("Gstr1Id");
                    }
                }
            }

            /// <summary>
            /// Mapped string column; the setter stores exactly what it is given, with no trimming
            /// or validation.
            /// </summary>
            private string _ctlUploadFlag;

            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (_ctlUploadFlag != value)
                    {
                        _ctlUploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// ActionFlag is persisted as a plain string; nothing here restricts which values it
            /// may hold.
            /// </summary>
            private string _ActionFlag;

            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (_ActionFlag != value)
                    {
                        _ActionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }
            /// <summary>
            /// SupplyType is stored, while its validation outcome in SupplyTypeValidationFlag below
            /// lives only in memory.
            /// </summary>
            private string _SupplyType;
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (_SupplyType != value)
                    {
                        _SupplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }


            /// <summary>
            /// Defaults to 0 and is reset to 0 on reload, since the property is unmapped.
            /// </summary>
            private int _SupplyTypeValidationFlag;

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _SupplyTypeValidationFlag; }
                set
                {
                    if (_SupplyTypeValidationFlag != value)
                    {
                        _SupplyTypeValidationFlag = value;
                        OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// OriginalMonth is kept as raw text; no format or range check happens here, so any
            /// string or null is stored as given.
            /// </summary>
            private string _OriginalMonth;
            public string OriginalMonth
            {
                get { return _OriginalMonth; }
                set
                {
                    if (_OriginalMonth != value)
                    {
                        _OriginalMonth = value;
                        OnPropertyChanged("OriginalMonth");
                    }
                }
            }

            private int _OriginalMonthValidationFlag;

            [NotMapped]
            public int OriginalMonthValidationFlag
            {
                get { return _OriginalMonthValidationFlag; }
                set
                {
                    if (_OriginalMonthValidationFlag != value)
                    {
                        _OriginalMonthValidationFlag = value;
                        OnPropertyChanged("OriginalMonthValidationFlag");
                    }
                }
            }

            /// <summary>
            /// POS has both a mismatch flag and a validation flag, whereas SupplyType and
            /// OriginalMonth have only a validation flag.
            /// </summary>
            private string _POS;
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (_POS != value)
                    {
                        _POS = value;
                        OnPropertyChanged("POS");
                    }
                }
            }



            /// <summary>
            /// Byte mismatch flag for POS; in-memory only.
            /// </summary>
            private byte _POSMismatchFlag;

            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return _POSMismatchFlag; }
                set
                {
                    if (_POSMismatchFlag != value)
                    {
                        _POSMismatchFlag = value;
                        OnPropertyChanged("POSMismatchFlag");
                    }
                }
            }


            /// <summary>
            /// Validation flag for POS, independent of POSMismatchFlag.
            /// </summary>
            private int _POSValidationFlag;

            [NotMapped]
            public int POSValidationFlag
            {
                get { return _POSValidationFlag; }
                set
                {
                    if (_POSValidationFlag != value)
                    {
                        _POSValidationFlag = value;
                        OnPropertyChanged("POSValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Checksum is a mapped string that nothing in this class computes; changing amounts or
            /// other fields leaves it as previously set.
            /// </summary>
            private string _Checksum;
            public string Checksum
            {
                get { return _Checksum; }
                set
                {
                    if (_Checksum != value)
                    {
                        _Checksum = value;
                        OnPropertyChanged("Checksum");
                    }
                }
            }
            /// <summary>
            /// Rate starts as null despite [DefaultValue(0)], since that attribute assigns nothing.
            /// </summary>
            private double? _Rate;

            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    if (_Rate != value)
                    {
                        _Rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// Mismatch flag for Rate; unmapped, so comparison results are not saved with the row.
            /// </summary>
            private byte _RateMismatchFlag;

            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return _RateMismatchFlag; }
                set
                {
                    if (_RateMismatchFlag != value)
                    {
                        _RateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }


            private int _RateValidationFlag;

            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if (_RateValidationFlag != value)
                    {
                        _RateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// TaxableValue is the base figure, yet no setter here uses it to recompute the tax
            /// amounts or the total.
            /// </summary>
            private double? _TaxableValue;

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _TaxableValue; }
                set
                {
                    if (_TaxableValue != value)
                    {
                        _TaxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }

            /// <summary>
            /// Named TaxableValueFlag rather than a mismatch flag, but it is a byte like the
            /// mismatch flags and plays the same role beside TaxableValueValidationFlag.
            /// </summary>
            private byte _TaxableValueFlag;

            [NotMapped]
            public byte TaxableValueFlag
            {
                get { return _TaxableValueFlag; }
                set
                {
                    if (_TaxableValueFlag != value)
                    {
                        _TaxableValueFlag = value;
                        OnPropertyChanged("TaxableValueFlag");
                    }
                }
            }


            private int _TaxableValueValidationFlag;

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _TaxableValueValidationFlag; }
                set
                {
                    if (_TaxableValueValidationFlag != value)
                    {
                        _TaxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Nullable IGST amount; as with the other amounts, changing between null and 0 counts
            /// as a change and raises the event.
            /// </summary>
            private double? _IGSTAmt;

            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    if (_IGSTAmt != value)
                    {
                        _IGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            private byte _IGSTAmtMismatchFlag;

            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return _IGSTAmtMismatchFlag; }
                set
                {
                    if (_IGSTAmtMismatchFlag != value)
                    {
                        _IGSTAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }


            private int _IGSTAmtValidationFlag;

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _IGSTAmtValidationFlag; }
                set
                {
                    if (_IGSTAmtValidationFlag != value)
                    {
                        _IGSTAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// CGST backing field, starting as null.
            /// </summary>
            private double? _CGSTAmt;

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    if (_CGSTAmt != value)
                    {
                        _CGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            private byte _CGSTAmtMismatchFlag;

            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return _CGSTAmtMismatchFlag; }
                set
                {
                    if (_CGSTAmtMismatchFlag != value)
                    {
                        _CGSTAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }


            private int _CGSTAmtValidationFlag;

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _CGSTAmtValidationFlag; }
                set
                {
                    if (_CGSTAmtValidationFlag != value)
                    {
                        _CGSTAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// SGST backing field, starting as null and set independently of CGST.
            /// </summary>
            private double? _SGSTAmt;

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _SGSTAmt; }
                set
                {
                    if (_SGSTAmt != value)
                    {
                        _SGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            private byte _SGSTAmtMismatchFlag;

            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return _SGSTAmtMismatchFlag; }
                set
                {
                    if (_SGSTAmtMismatchFlag != value)
                    {
                        _SGSTAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }


            private int _SGSTAmtValidationFlag;

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _SGSTAmtValidationFlag; }
                set
                {
                    if (_SGSTAmtValidationFlag != value)
                    {
                        _SGSTAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Cess backing field; the same null-versus-zero rules apply.
            /// </summary>
            private double? _InvCessAmt;

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (_InvCessAmt != value)
                    {
                        _InvCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            private byte _InvCessAmtMismatchFlag;

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return _InvCessAmtMismatchFlag; }
                set
                {
                    if (_InvCessAmtMismatchFlag != value)
                    {
                        _InvCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }


            private int _InvCessAmtValidationFlag;

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _InvCessAmtValidationFlag; }
                set
                {
                    if (_InvCessAmtValidationFlag != value)
                    {
                        _InvCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// TotalAmount backing field; never derived from the amounts above.
            /// </summary>
            private double? _TotalAmount;

            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (_TotalAmount != value)
                    {
                        _TotalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }

            private byte _TotalAmountMismatchFlag;

            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return _TotalAmountMismatchFlag; }
                set
                {
                    if (_TotalAmountMismatchFlag != value)
                    {
                        _TotalAmountMismatchFlag = value;
                        OnPropertyChanged("TotalAmountMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Error text is persisted, so a message set during processing remains on the stored
            /// row until overwritten.
            /// </summary>
            private string _ErrorMessage;

            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (_ErrorMessage != value)
                    {
                        _ErrorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }
            private string _ErrorCode;

            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (_ErrorCode != value)
                    {
                        _ErrorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }
            /// <summary>
            /// Unmapped int flag that starts at 0 on every new or reloaded instance.
            /// </summary>
            private int _PayLoadGeneratedFlag;

            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _PayLoadGeneratedFlag; }
                set
                {
                    if (_PayLoadGeneratedFlag != value)
                    {
                        _PayLoadGeneratedFlag = value;
                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            /// In-memory reconciliation flag, reset to 0 on reload.
            /// </summary>
            private byte _ReconcilationFlag;

            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return _ReconcilationFlag; }
                set
                {
                    if (_ReconcilationFlag != value)
                    {
                        _ReconcilationFlag = value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }
            
            /// <summary>
            /// Unmapped string that starts as null; nothing in this class reads it.
            /// </summary>
            private string _Flag;

            [NotMapped]
            public string Flag
            {
                get { return _Flag; }
                set
                {
                    if (_Flag != value)
                    {
                        _Flag = value;
                        OnPropertyChanged("Flag");
                    }
                }
            }

            /// <summary>
            /// Unmapped view state that starts as null; changing it raises PropertyChanged like
            /// every other property, but nothing is saved.
            /// </summary>
            private string _ViewMode;

            [NotMapped]
            public string ViewMode
            {
                get { return _ViewMode; }
                set
                {
                    if (_ViewMode != value)
                    {
                        _ViewMode = value;
                        OnPropertyChanged("ViewMode");
                    }
                }
            }
        }
        #endregion "ECOM UR CA"
    }
}
