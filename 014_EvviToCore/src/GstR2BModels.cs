/*
 * Holds change-notifying row models nested in Gstr2B: the DocIsdaData members declared here, plus
 * the entity classes DocImpgData and DocImpgSezData, each bound to its own table through data
 * annotations. Every property setter follows one pattern. It compares the incoming value with the
 * backing field and returns early on a match; otherwise it stores the value and calls
 * OnPropertyChanged with the property's name as a string. OnPropertyChanged reads the subscriber
 * delegate once and raises PropertyChanged, so listeners only hear of real changes. Members marked
 * NotMapped hold working values outside the table mapping.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{

    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class DocIsdaData : INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValue(0) is descriptive metadata read by designers and serializers. It never
            /// assigns the property, so the value stays whatever the backing field holds until a
            /// setter call.
            /// </summary>
            [DefaultValue(0)]
            public double? Sgst
            {
                get { return _sgst; }
                set
                {
                    // Nullable.Equals counts two nulls as equal and null versus 0 as different, so
                    // moving Sgst from null to 0 raises a notification. When both sides have
                    // values it uses double equality, under which NaN matches NaN, so a repeated
                    // NaN assignment is ignored.
                    if (Nullable.Equals(_sgst, value))
                        return;

                    _sgst = value;
                    // Listeners match on this text, so it must stay identical to the property
                    // name; a rename that leaves the string behind makes bindings refresh nothing.
                    OnPropertyChanged("Sgst");
                }
            }
            [DefaultValue(0)]
            public double? Cess
            {
                get { return _cess; }
                set
                {
                    if (Nullable.Equals(_cess, value))
                        return;

                    // The field is written before the event fires, so a handler that reads Cess
                    // back from the sender sees the new value.
                    _cess = value;
                    OnPropertyChanged("Cess");
                }
            }
            public string EligibleForITC
            {
                get { return _eligibleForITC; }
                set
                {
                    // Ordinal comparison is exact and case-sensitive: changing "Y" to "y"
                    // notifies, and null and the empty string count as different values.
                    if (string.Equals(_eligibleForITC, value, StringComparison.Ordinal))
                        return;

                    _eligibleForITC = value;
                    OnPropertyChanged("EligibleForITC");
                }
            }
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    // A byte holds 0 to 255, and equal bytes return early, so setting the same
                    // flag twice produces at most one notification.
                    if (_reconcilationFlag == value)
                        return;

                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// NotMapped keeps TotalAmount out of the table mapping, so it is neither loaded nor
            /// saved and holds only what code assigns during the object's lifetime.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value))
                        return;

                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            /// <summary>
            /// Flag is also excluded from mapping, so its value goes with the object when it is
            /// discarded. As a string, it follows the same ordinal rule as EligibleForITC.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    if (string.Equals(_flag, value, StringComparison.Ordinal))
                        return;

                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// Explicit accessors store subscribers in the _propertyChanged delegate, the same
            /// field OnPropertyChanged reads. Adding one handler twice makes it run twice per
            /// change, and removing a handler that was never added has no effect.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                // Reading the delegate into a local once means a handler removed on another thread
                // between the check and the call cannot turn the call into a null dereference.
                PropertyChangedEventHandler handler = _propertyChanged;
                // With no subscribers nothing happens; otherwise every handler receives this
                // instance as sender together with the given name.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Maps DocImpgData to the named table, with Id as its key and Gstr2BId as a required
        /// column; the two NotMapped members stay in memory only.
        /// </summary>
        [Table("FormGSTR2BDocImpgData")]
        public class DocImpgData : INotifyPropertyChanged
        {
            /// <summary>
            /// No field has an initialiser. The nullable numbers, dates and strings start as null,
            /// while id, gstr2BId, reconcilationFlag, declCess and declIgst start at 0.
            /// </summary>
            private double? totalAmount;
            private string flag;
            private int id;
            private int gstr2BId;
            private DateTime? icegateReferenceDate;
            private DateTime? receivedDateInGstSystem;
            private string supplierFilingPeriod;
            private string portCode;
            private string billOfEntryNumber;
            private DateTime? billOfEntryDate;
            private string isAmended;
            private double? totalTaxableValue;
            private double? totalIgst;
            private double? totalCess;
            private byte reconcilationFlag;
            private double declCess;
            private double declIgst;
            private string isReversal;
            private string amendType;
            private string itcRedReq;
            private string imsStatus;

            /// <summary>
            /// Key marks Id as the primary key; a new instance reports 0 until a value is assigned
            /// or loaded.
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;

                    id = value;
                    OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Required on a non-nullable int adds no check beyond the type, because the value can
            /// never be null; an unset Gstr2BId simply reads 0.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return gstr2BId; }
                set
                {
                    if (gstr2BId == value)
                        return;

                    gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }
            public DateTime? IcegateReferenceDate
            {
                get { return icegateReferenceDate; }
                set
                {
                    // DateTime equality compares ticks only. Assigning the same moment with a
                    // different DateTimeKind therefore raises no notification and leaves the old
                    // Kind in place.
                    if (Nullable.Equals(icegateReferenceDate, value))
                        return;

                    icegateReferenceDate = value;
                    OnPropertyChanged("IcegateReferenceDate");
                }
            }
            public DateTime? ReceivedDateInGstSystem
            {
                get { return receivedDateInGstSystem; }
                set
                {
                    // Null and a value differ here, so clearing a received date to null notifies
                    // just as setting one does.
                    if (Nullable.Equals(receivedDateInGstSystem, value))
                        return;

                    receivedDateInGstSystem = value;
                    OnPropertyChanged("ReceivedDateInGstSystem");
                }
            }
            public string SupplierFilingPeriod
            {
                get { return supplierFilingPeriod; }
                set
                {
                    // No format check is made: any string, including null or empty, is stored as
                    // given and compared ordinally.
                    if (string.Equals(supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }
            public string PortCode
            {
                get { return portCode; }
                set
                {
                    // PortCode is compared exactly, so "x" and "x " with a trailing space count as
                    // different values and trigger a notification.
                    if (string.Equals(portCode, value, StringComparison.Ordinal))
                        return;

                    portCode = value;
                    OnPropertyChanged("PortCode");
                }
            }
            public string BillOfEntryNumber
            {
                get { return billOfEntryNumber; }
                set
                {
                    // BillOfEntryNumber is text, not a number, so leading zeros are kept and
                    // "0012" and "12" are distinct values.
                    if (string.Equals(billOfEntryNumber, value, StringComparison.Ordinal))
                        return;

                    billOfEntryNumber = value;
                    OnPropertyChanged("BillOfEntryNumber");
                }
            }
            public DateTime? BillOfEntryDate
            {
                get { return billOfEntryDate; }
                set
                {
                    if (Nullable.Equals(billOfEntryDate, value))
                        return;

                    billOfEntryDate = value;
                    OnPropertyChanged("BillOfEntryDate");
                }
            }
            public string IsAmended
            {
                get { return isAmended; }
                set
                {
                    // IsAmended is free text rather than a bool; the model accepts any string and
                    // leaves its meaning to callers.
                    if (string.Equals(isAmended, value, StringComparison.Ordinal))
                        return;

                    isAmended = value;
                    OnPropertyChanged("IsAmended");
                }
            }
            /// <summary>
            /// The field has no initialiser, so despite DefaultValue(0) a new instance reports null
            /// here, not 0; code summing totals must handle null.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return totalTaxableValue; }
                set
                {
                    if (Nullable.Equals(totalTaxableValue, value))
                        return;

                    totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return totalIgst; }
                set
                {
                    // Null, 0 and any other value are three distinct states for TotalIgst, and
                    // each transition between them raises one notification.
                    if (Nullable.Equals(totalIgst, value))
                        return;

                    totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }
            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return totalCess; }
                set
                {
                    // Without this early return an event would fire on every assignment, even when
                    // TotalCess is set to its current value.
                    if (Nullable.Equals(totalCess, value))
                        return;

                    totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }
            public byte ReconcilationFlag
            {
                get { return reconcilationFlag; }
                set
                {
                    // Callers assigning an int must cast to byte. An unchecked cast keeps only the
                    // low 8 bits, so 256 becomes 0 and 300 becomes 44.
                    if (reconcilationFlag == value)
                        return;

                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// Not mapped, so TotalAmount is never filled when rows are read, and nothing set here
            /// reaches the table.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return totalAmount; }
                set
                {
                    if (Nullable.Equals(totalAmount, value))
                        return;

                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            /// <summary>
            /// Flag, like TotalAmount, lives only in memory alongside the mapped columns.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return flag; }
                set
                {
                    if (string.Equals(flag, value, StringComparison.Ordinal))
                        return;

                    flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            public double DeclCess
            {
                get { return declCess; }
                set
                {
                    // declCess is a plain double compared with ==, so NaN never equals itself and
                    // each NaN assignment notifies again. By contrast, 0.0 and -0.0 compare equal,
                    // so switching between them is silent.
                    if (declCess == value)
                        return;

                    declCess = value;
                    OnPropertyChanged("DeclCess");
                }
            }

            /// <summary>
            /// Being non-nullable, DeclIgst cannot express an absent amount the way TotalIgst's
            /// null can; an untouched instance reports 0.
            /// </summary>
            public double DeclIgst
            {
                get { return declIgst; }
                set
                {
                    if (declIgst == value)
                        return;

                    declIgst = value;
                    OnPropertyChanged("DeclIgst");
                }
            }

            public string IsReversal
            {
                get { return isReversal; }
                set
                {
                    // IsReversal, like IsAmended, is stored as text, and case or whitespace
                    // differences count as changes.
                    if (string.Equals(isReversal, value, StringComparison.Ordinal))
                        return;

                    isReversal = value;
                    OnPropertyChanged("IsReversal");
                }
            }

            public string AmendType
            {
                get { return amendType; }
                set
                {
                    if (string.Equals(amendType, value, StringComparison.Ordinal))
                        return;

                    amendType = value;
                    OnPropertyChanged("AmendType");
                }
            }

            public string ItcRedReq
            {
                get { return itcRedReq; }
                set
                {
                    if (string.Equals(itcRedReq, value, StringComparison.Ordinal))
                        return;

                    itcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }

            public string ImsStatus
            {
                get { return imsStatus; }
                set
                {
                    if (string.Equals(imsStatus, value, StringComparison.Ordinal))
                        return;

                    imsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            /// <summary>
            /// Field-like event: inside the class, PropertyChanged reads as the delegate itself,
            /// which OnPropertyChanged copies and invokes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Virtual, so a derived type can add work or suppress notifications; every setter in
            /// DocImpgData calls it after storing the new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Same columns and notification rules as DocImpgData, plus Ctin and TradeName, mapped to
        /// its own table. The two classes share no base type, so a change to a common property's
        /// handling must be repeated in both.
        /// </summary>
        [Table("FormGSTR2BDocImpgSezData")]
        public class DocImpgSezData : INotifyPropertyChanged
        {
            /// <summary>
            /// No field has an initialiser, so each starts at its type default: null for strings,
            /// dates and nullable amounts, and 0 for the ints, the byte and the two plain doubles.
            /// </summary>
            private int id;
            private int gstr2BId;
            private string ctin;
            private string tradeName;
            private DateTime? icegateReferenceDate;
            private DateTime? receivedDateInGstSystem;
            private string supplierFilingPeriod;
            private string portCode;
            private string billOfEntryNumber;
            private DateTime? billOfEntryDate;
            private string isAmended;
            private double? totalTaxableValue;
            private double? totalIgst;
            private double? totalCess;
            private byte reconcilationFlag;
            private double? totalAmount;
            private string flag;
            private double declCess;
            private double declIgst;
            private string isReversal;
            private string amendType;
            private string itcRedReq;
            private string imsStatus;

            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;

                    id = value;
                    OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Gstr2BId carries Required yet can only be an int; a row never assigned one reads 0
            /// rather than failing validation on null.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return gstr2BId; }
                set
                {
                    if (gstr2BId == value)
                        return;

                    gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }
            /// <summary>
            /// Ctin is stored as any string without length or format checks, and compared
            /// case-sensitively.
            /// </summary>
            public string Ctin
            {
                get { return ctin; }
                set
                {
                    if (string.Equals(ctin, value, StringComparison.Ordinal))
                        return;

                    ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }
            public string TradeName
            {
                get { return tradeName; }
                set
                {
                    // Changes in case or spacing alone still notify, since the comparison is
                    // ordinal.
                    if (string.Equals(tradeName, value, StringComparison.Ordinal))
                        return;

                    tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }
            public DateTime? IcegateReferenceDate
            {
                get { return icegateReferenceDate; }
                set
                {
                    // As in DocImpgData, only ticks are compared, so a change of DateTimeKind
                    // alone is ignored.
                    if (Nullable.Equals(icegateReferenceDate, value))
                        return;

                    icegateReferenceDate = value;
                    OnPropertyChanged("IcegateReferenceDate");
                }
            }
            public DateTime? ReceivedDateInGstSystem
            {
                get { return receivedDateInGstSystem; }
                set
                {
                    if (Nullable.Equals(receivedDateInGstSystem, value))
                        return;

                    receivedDateInGstSystem = value;
                    OnPropertyChanged("ReceivedDateInGstSystem");
                }
            }
            public string SupplierFilingPeriod
            {
                get { return supplierFilingPeriod; }
                set
                {
                    if (string.Equals(supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }
            public string PortCode
            {
                get { return portCode; }
                set
                {
                    if (string.Equals(portCode, value, StringComparison.Ordinal))
                        return;

                    portCode = value;
                    OnPropertyChanged("PortCode");
                }
            }
            public string BillOfEntryNumber
            {
                get { return billOfEntryNumber; }
                set
                {
                    if (string.Equals(billOfEntryNumber, value, StringComparison.Ordinal))
                        return;

                    billOfEntryNumber = value;
                    OnPropertyChanged("BillOfEntryNumber");
                }
            }
            public DateTime? BillOfEntryDate
            {
                get { return billOfEntryDate; }
                set
                {
                    if (Nullable.Equals(billOfEntryDate, value))
                        return;

                    billOfEntryDate = value;
                    OnPropertyChanged("BillOfEntryDate");
                }
            }
            public string IsAmended
            {
                get { return isAmended; }
                set
                {
                    if (string.Equals(isAmended, value, StringComparison.Ordinal))
                        return;

                    isAmended = value;
                    OnPropertyChanged("IsAmended");
                }
            }
            /// <summary>
            /// Null until assigned, since DefaultValue(0) does not run and totalTaxableValue has no
            /// initialiser.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return totalTaxableValue; }
                set
                {
                    if (Nullable.Equals(totalTaxableValue, value))
                        return;

                    totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return totalIgst; }
                set
                {
                    if (Nullable.Equals(totalIgst, value))
                        return;

                    totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }
            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return totalCess; }
                set
                {
                    if (Nullable.Equals(totalCess, value))
                        return;

                    totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }
            public byte ReconcilationFlag
            {
                get { return reconcilationFlag; }
                set
                {
                    // Byte equality makes repeat assignments of the same flag silent.
                    if (reconcilationFlag == value)
                        return;

                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            [NotMapped]
            public double? TotalAmount
            {
                get { return totalAmount; }
                set
                {
                    // TotalAmount and Flag are NotMapped, so they exist only in memory and are
                    // neither read from nor written to the table.
                    if (Nullable.Equals(totalAmount, value))
                        return;

                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            [NotMapped]
            public string Flag
            {
                get { return flag; }
                set
                {
                    if (string.Equals(flag, value, StringComparison.Ordinal))
                        return;

                    flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            public double DeclCess
            {
                get { return declCess; }
                set
                {
                    // Exact == on double means an amount that differs only by rounding, such as
                    // 0.1 + 0.2 against 0.3, counts as a change and notifies.
                    if (declCess == value)
                        return;

                    declCess = value;
                    OnPropertyChanged("DeclCess");
                }
            }

            public double DeclIgst
            {
                get { return declIgst; }
                set
                {
                    // DeclIgst starts at 0 and can never be null, unlike the nullable TotalIgst of
                    // this class.
                    if (declIgst == value)
                        return;

                    declIgst = value;
                    OnPropertyChanged("DeclIgst");
                }
            }

            public string IsReversal
            {
                get { return isReversal; }
                set
                {
                    if (string.Equals(isReversal, value, StringComparison.Ordinal))
                        return;

                    isReversal = value;
                    OnPropertyChanged("IsReversal");
                }
            }

            public string AmendType
            {
                get { return amendType; }
                set
                {
                    if (string.Equals(amendType, value, StringComparison.Ordinal))
                        return;

                    amendType = value;
                    OnPropertyChanged("AmendType");
                }
            }

            public string ItcRedReq
            {
                get { return itcRedReq; }
                set
                {
                    // ItcRedReq, AmendType, IsReversal and ImsStatus are unvalidated strings; the
                    // model stores any text and compares it ordinally.
                    if (string.Equals(itcRedReq, value, StringComparison.Ordinal))
                        return;

                    itcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }

            public string ImsStatus
            {
                get { return imsStatus; }
                set
                {
                    if (string.Equals(imsStatus, value, StringComparison.Ordinal))
                        return;

                    imsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy keeps the call valid if a handler is removed concurrently after
                // the null check; with no subscribers the call is skipped.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
