/*
 * Holds GSTR-2B document rows for imports of goods, SEZ imports and e-commerce documents as nested
 * classes of Gstr2B, each implementing INotifyPropertyChanged so bound views can follow edits.
 * Every property setter follows one pattern: compare the incoming value with the stored one,
 * return early if they match, otherwise store it and raise PropertyChanged with the property's
 * name, so listeners hear only real changes. Entity Framework attributes map DocImpgSezRejData and
 * DocEcomRejData to named tables with an Id key and a Gstr2BId link, while NotMapped properties
 * such as TotalAmount and Flag live only in memory. DocImpgRejData manages its subscriber list
 * with hand-written lock-free add and remove accessors, whereas DocImpgSezRejData uses a plain
 * field-like event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Data.Entity.Core.Objects;

namespace EvviTo.Core
{
    /// <summary>
    /// ITC summary sections of GSTR-2B
    /// </summary>
    public partial class Gstr2B : INotifyPropertyChanged
    {
        #region ITC Summary class definitions
        /// <summary>Rejected IMPG data</summary>
        public partial class DocImpgRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// The three totals are nullable, so null means no amount was given and stays distinct
            /// from 0. The DeclCess and DeclIgst fields below are plain double and can never hold
            /// null.
            /// </summary>
            private double? _totalTaxableValue;
            private double? _totalIgst;
            private double? _totalCess;
            /// <summary>
            /// tgb backs the NotMapped Flag property, so its value is kept in memory only and is
            /// not written to the database.
            /// </summary>
            private string tgb;
            private double _declCess;
            private double _declIgst;
            /// <summary>
            /// These status strings are stored exactly as assigned, with no check against the
            /// letters their summaries list, and they are compared ordinally in their setters.
            /// </summary>
            private string _isReversal;
            private string _amendType;
            private string _itcRedReq;
            private string _imsStatus;
            private DateTime? _receivedDateInGstSystem;
            /// <summary>
            /// The subscriber list is marked NonSerialized, so handlers attached to a record are
            /// not written out when the record is binary-serialized and do not travel with the
            /// data.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            private string _supplierFilingPeriod;
            /// <summary>
            /// tfs, tft, tfu and tfv back PortCode, BillOfEntryNumber, BillOfEntryDate and
            /// IsAmended respectively; each is read and written only through its property.
            /// </summary>
            private string tfs;
            private string tft;
            private DateTime? tfu;
            private string tfv;
            /// <summary>Date of receipt in the GST system</summary>
            public DateTime? ReceivedDateInGstSystem
            {
                get { return _receivedDateInGstSystem; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and otherwise compares dates by
                    // value, so assigning the same date or null again raises nothing. DateTime
                    // equality compares ticks only, so a Utc and a Local value with the same ticks
                    // count as equal and raise no event.
                    if (Nullable.Equals(_receivedDateInGstSystem, value)) return;
                    _receivedDateInGstSystem = value;
                    OnPropertyChanged("ReceivedDateInGstSystem");
                }
            }

            /// <summary>Supplier filing period</summary>
            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    // Ordinal comparison is case-sensitive and culture-free: changing "042024" to
                    // the same text raises nothing, but a change in case raises an event. Null and
                    // the empty string differ, so clearing to "" notifies.
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal)) return;
                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>Port code</summary>
            public string PortCode
            {
                get { return tfs; }
                set
                {
                    // The same ordinal early return keeps PortCode quiet when the same code is
                    // assigned again, for example when a bound control writes back its unchanged
                    // text.
                    if (string.Equals(tfs, value, StringComparison.Ordinal)) return;
                    tfs = value;
                    OnPropertyChanged("PortCode");
                }
            }

            /// <summary>Bill of entry number</summary>
            public string BillOfEntryNumber
            {
                get { return tft; }
                set
                {
                    if (string.Equals(tft, value, StringComparison.Ordinal)) return;
                    tft = value;
                    OnPropertyChanged("BillOfEntryNumber");
                }
            }

            /// <summary>Bill of entry date</summary>
            public DateTime? BillOfEntryDate
            {
                get { return tfu; }
                set
                {
                    // Same null-aware check as ReceivedDateInGstSystem: moving from null to a
                    // date, or back to null, raises BillOfEntryDate; re-assigning an equal date
                    // does not.
                    if (Nullable.Equals(tfu, value)) return;
                    tfu = value;
                    OnPropertyChanged("BillOfEntryDate");
                }
            }

            /// <summary>boe first/amended</summary>
            public string IsAmended
            {
                get { return tfv; }
                set
                {
                    // Any text is accepted here; the setter does not limit the value to a
                    // first-or-amended marker.
                    if (string.Equals(tfv, value, StringComparison.Ordinal)) return;
                    tfv = value;
                    OnPropertyChanged("IsAmended");
                }
            }

            /// <summary>Amount of taxable value</summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                // The DefaultValue(0) attribute above only records a default in metadata for tools
                // that read it; it does not itself assign _totalTaxableValue.
                get { return _totalTaxableValue; }
                set
                {
                    // For double?, Nullable.Equals falls back to double.Equals, which treats NaN
                    // as equal to NaN. Assigning NaN twice therefore raises one event, while 0.1 +
                    // 0.2 against a stored 0.3 counts as a change and notifies.
                    if (Nullable.Equals(_totalTaxableValue, value)) return;
                    _totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }

            /// <summary>Integrated tax</summary>
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totalIgst; }
                set
                {
                    // The check runs before the assignment, so listeners are told only after
                    // _totalIgst already holds the new amount.
                    if (Nullable.Equals(_totalIgst, value)) return;
                    _totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }

            /// <summary>Amount of cess</summary>
            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value)) return;
                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>Reconciled (0) / Misssing from 2A (1)/ Reconciled with differences (2) / Actual taxable value is less than 2A (3) / Additional Record In 2B (4)</summary>
            public byte ReconcilationFlag
            {
                // The setter takes any byte from 0 to 255; the meanings 0 to 4 in the summary are
                // not enforced here, so a value such as 7 is stored and notified like any other.
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value) return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary> Transient ITC Amount...</summary>
            [NotMapped]
            public double? TotalAmount
            {
                // TotalAmount is NotMapped, so Entity Framework neither stores nor loads it, yet
                // edits still raise PropertyChanged for bound views.
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value)) return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>Not Required for DB - Record Action</summary>
            [NotMapped]
            public string Flag
            {
                // Flag is also NotMapped; it exists only on the in-memory object and raises
                // notifications like the mapped properties.
                get { return tgb; }
                set
                {
                    if (string.Equals(tgb, value, StringComparison.Ordinal)) return;
                    tgb = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>Amount of cess as declared by recipient for reporting in the GSTR-3B.</summary>
            public double DeclCess
            {
                get { return _declCess; }
                set
                {
                    // Unlike the nullable totals, DeclCess is compared with ==. NaN == NaN is
                    // false, so assigning NaN while it already holds NaN raises PropertyChanged
                    // each time; 0.0 == -0.0 is true, so flipping the sign of zero raises nothing.
                    if (_declCess == value) return;
                    _declCess = value;
                    OnPropertyChanged("DeclCess");
                }
            }

            /// <summary>Amount of Integrated tax as declared by recipient for reporting in the GSTR-3B.</summary>
            public double DeclIgst
            {
                get { return _declIgst; }
                set
                {
                    // The same == comparison applies to DeclIgst, so an identical finite amount
                    // such as 1500.0 assigned twice produces only one notification.
                    if (_declIgst == value) return;
                    _declIgst = value;
                    OnPropertyChanged("DeclIgst");
                }
            }

            /// <summary>Is ITC being reversed - Y/N/E.</summary>
            public string IsReversal
            {
                get { return _isReversal; }
                set
                {
                    // The ordinal check means "y" and "Y" are different values; lowercase input is
                    // stored as given and raises a change.
                    if (string.Equals(_isReversal, value, StringComparison.Ordinal)) return;
                    _isReversal = value;
                    OnPropertyChanged("IsReversal");
                }
            }

            /// <summary>If row is for amendment, should state type like R-Regular,D-Debit Credit Note.</summary>
            public string AmendType
            {
                get { return _amendType; }
                set
                {
                    // AmendType is free text; the R and D codes named in the summary are not
                    // validated by this setter.
                    if (string.Equals(_amendType, value, StringComparison.Ordinal)) return;
                    _amendType = value;
                    OnPropertyChanged("AmendType");
                }
            }

            /// <summary>Whether supplier wants to proceed with actual values attempting modifications...</summary>
            public string ItcRedReq
            {
                get { return _itcRedReq; }
                set
                {
                    // ItcRedReq follows the same ordinal early return, so null and "" are distinct
                    // states that each raise a change when switched.
                    if (string.Equals(_itcRedReq, value, StringComparison.Ordinal)) return;
                    _itcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }

            /// <summary>IMS related flags</summary>
            public string ImsStatus
            {
                get { return _imsStatus; }
                set
                {
                    // ImsStatus is stored as a single string; no parsing of separate flags happens
                    // in this class.
                    if (string.Equals(_imsStatus, value, StringComparison.Ordinal)) return;
                    _imsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            /// <summary>
            /// Custom add and remove accessors change the handler list without a lock. Delegates
            /// are immutable, so Combine and Remove build a new delegate each time. CompareExchange
            /// stores it only if _propertyChangedHandlers still holds the delegate read at the start of the attempt.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegate.Combine appends, so adding the same handler twice subscribes it twice
                // and it then runs twice per notification. Adding null returns the current list
                // unchanged, so the loop stores the same delegate and ends.
                add
                {
                    PropertyChangedEventHandler current = _propertyChangedHandlers, previous;
                    do
                    {
                        previous = current;
                        // CompareExchange returns the value _propertyChangedHandlers held before the call. If another
                        // thread subscribed or unsubscribed in between, that value differs from
                        // previous, and the loop retries with it. A retry never drops the other
                        // thread's handler.
                        current = Interlocked.CompareExchange(ref _propertyChangedHandlers, (PropertyChangedEventHandler)Delegate.Combine(previous, value), previous);
                    } while (current != previous);
                }
                // When a handler was added twice, Delegate.Remove takes out only its last
                // occurrence, so one copy stays subscribed until it is removed again.
                remove
                {
                    // Removing a handler that is not subscribed leaves the list unchanged.
                    // Removing the last handler leaves _propertyChangedHandlers null, which OnPropertyChanged checks
                    // for.
                    PropertyChangedEventHandler current = _propertyChangedHandlers, previous;
                    do
                    {
                        previous = current;
                        current = Interlocked.CompareExchange(ref _propertyChangedHandlers, (PropertyChangedEventHandler)Delegate.Remove(previous, value), previous);
                    } while (current != previous);
                }
            }
            /// <summary>
            /// Each setter calls this after its field is assigned, so a handler that reads the
            /// property back sees the new value. It is virtual, so a derived class can override it
            /// to add to or replace the notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The handler list is copied to a local before the null check. A concurrent remove
                // that sets _propertyChangedHandlers to null between the check and the call then cannot cause a
                // NullReferenceException. Handlers removed after the copy may still receive this
                // one notification.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                // Handlers run synchronously on the thread that called the setter. An exception
                // thrown by a handler propagates out of the setter, but the field has already been
                // changed by then.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }

        } // End of Class DocImpgRejData
        #endregion - GSTR2B ITC Summary section Rejected  definitions

        #region ITC Summary sezclass definitions
        /// <summary>Rejected Impg Sez data</summary>
        [Table("FormGSTR2BDocImpgSezRejectedData")]
        public class DocImpgSezRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// _id backs the [Key] property, which Entity Framework uses as the primary key of the
            /// FormGSTR2BDocImpgSezRejectedData table named on the class.
            /// </summary>
            private int _id;
            /// <summary>Unique ID</summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    // Re-assigning the same Id raises nothing, so materializing or re-setting a
                    // key to its current value does not notify listeners.
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Gstr2BId is an int and cannot hold null, so the [Required] attribute never finds it
            /// missing; the link value is whatever number is assigned.
            /// </summary>
            private int _gstr2BId;
            /// <summary>Foreign key to FormGSTR2B.Id</summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value) return;
                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// The supplier GSTIN is stored as given, with no length or format check, and compared
            /// ordinally so a case change counts as an edit.
            /// </summary>
            private string _ctin;
            /// <summary>GSTIN of the supplier, for which ITC details are given.</summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) return;
                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            private string _tradeName;
            /// <summary>Trade Name of the supplier, for which ITC details are Given.</summary>
            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal)) return;
                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// This reference date is mapped like the other dates; its null-aware comparison lets a
            /// row move between having and lacking a date with a notification each way.
            /// </summary>
            private DateTime? _icegateReferenceDate;// ICEGATE reference date
            /// <summary>ICEGATE reference date</summary>
            public DateTime? IcegateReferenceDate
            {
                get { return _icegateReferenceDate; }
                set
                {
                    if (Nullable.Equals(_icegateReferenceDate, value)) return;
                    _icegateReferenceDate = value;
                    OnPropertyChanged("IcegateReferenceDate");
                }
            }

            private DateTime? _receivedDateInGstSystem;
            /// <summary>Date of receipt in the GST system</summary>
            public DateTime? ReceivedDateInGstSystem
            {
                get { return _receivedDateInGstSystem; }
                set
                {
                    // Identical in behaviour to the ReceivedDateInGstSystem setter in
                    // DocImpgRejData: ticks are compared and the Kind is ignored.
                    if (Nullable.Equals(_receivedDateInGstSystem, value)) return;
                    _receivedDateInGstSystem = value;
                    OnPropertyChanged("ReceivedDateInGstSystem");
                }
            }

            private string _supplierFilingPeriod;
            /// <summary>Supplier filing period</summary>
            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal)) return;
                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            private string _portCode;
            /// <summary>Port code</summary>
            public string PortCode
            {
                get { return _portCode; }
                set
                {
                    // PortCode here has its own backing field _portCode; the rows of the two
                    // classes share no state.
                    if (string.Equals(_portCode, value, StringComparison.Ordinal)) return;
                    _portCode = value;
                    OnPropertyChanged("PortCode");
                }
            }

            private string _billOfEntryNumber;
            /// <summary>Bill of entry number</summary>
            public string BillOfEntryNumber
            {
                get { return _billOfEntryNumber; }
                set
                {
                    if (string.Equals(_billOfEntryNumber, value, StringComparison.Ordinal)) return;
                    _billOfEntryNumber = value;
                    OnPropertyChanged("BillOfEntryNumber");
                }
            }

            private DateTime? _billOfEntryDate;
            /// <summary>Bill of entry date</summary>
            public DateTime? BillOfEntryDate
            {
                get { return _billOfEntryDate; }
                set
                {
                    if (Nullable.Equals(_billOfEntryDate, value)) return;
                    _billOfEntryDate = value;
                    OnPropertyChanged("BillOfEntryDate");
                }
            }

            /// <summary>
            /// IsAmended accepts any string, as in DocImpgRejData.
            /// </summary>
            private string _isAmended;
            /// <summary>boe first/amended</summary>
            public string IsAmended
            {
                get { return _isAmended; }
                set
                {
                    if (string.Equals(_isAmended, value, StringComparison.Ordinal)) return;
                    _isAmended = value;
                    OnPropertyChanged("IsAmended");
                }
            }

            private double? _totalTaxableValue;
            /// <summary>Amount of taxable value</summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totalTaxableValue; }
                set
                {
                    // The nullable totals in this class use Nullable.Equals, so the NaN and null
                    // behaviour is the same as in DocImpgRejData.
                    if (Nullable.Equals(_totalTaxableValue, value)) return;
                    _totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }

            private double? _totalIgst;
            /// <summary>Integrated tax</summary>
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totalIgst; }
                set
                {
                    if (Nullable.Equals(_totalIgst, value)) return;
                    _totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }

            private double? _totalCess;
            /// <summary>Amount of cess</summary>
            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value)) return;
                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>
            /// _reconcilationFlag belongs to this class; its setter stores any byte without a range
            /// check.
            /// </summary>
            private byte _reconcilationFlag;
            /// <summary>Reconciled (0) / Misssing from 2A (1)/ Reconciled with differences (2) / Actual taxable value is less than 2A (3) / Additional Record In 2B (4)</summary>
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value) return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// TotalAmount is NotMapped, so it is not part of the table row and is kept only while
            /// the object is in memory.
            /// </summary>
            private double? _totalAmount;
            /// <summary> Transient ITC Amount...</summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value)) return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Flag is NotMapped as well; a value set here is not persisted with the row.
            /// </summary>
            private string _flag;
            /// <summary>Not Required for DB - Record Action</summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    if (string.Equals(_flag, value, StringComparison.Ordinal)) return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            private double _declCess;
            /// <summary>Amount of cess as declared by recipient for reporting in the GSTR-3B.</summary>
            public double DeclCess
            {
                get { return _declCess; }
                set
                {
                    // DeclCess uses ==, so repeated NaN assignments raise every time, while the
                    // nullable totals above raise only once.
                    if (_declCess == value) return;
                    _declCess = value;
                    OnPropertyChanged("DeclCess");
                }
            }

            private double _declIgst;
            /// <summary>Amount of Integrated tax as declared by recipient for reporting in the GSTR-3B.</summary>
            public double DeclIgst
            {
                get { return _declIgst; }
                set
                {
                    if (_declIgst == value) return;
                    _declIgst = value;
                    OnPropertyChanged("DeclIgst");
                }
            }

            private string _isReversal;
            /// <summary>Is ITC being reversed - Y/N/E.</summary>
            public string IsReversal
            {
                get { return _isReversal; }
                set
                {
                    // IsReversal is stored with exact case, so "E" and "e" are different values.
                    if (string.Equals(_isReversal, value, StringComparison.Ordinal)) return;
                    _isReversal = value;
                    OnPropertyChanged("IsReversal");
                }
            }

            private string _amendType;
            /// <summary>If row is for amendment, should state type like R-Regular,D-Debit Credit Note.</summary>
            public string AmendType
            {
                get { return _amendType; }
                set
                {
                    if (string.Equals(_amendType, value, StringComparison.Ordinal)) return;
                    _amendType = value;
                    OnPropertyChanged("AmendType");
                }
            }

            private string _itcRedReq;
            /// <summary>Whether supplier wants to proceed with actual values attempting modifications...</summary>
            public string ItcRedReq
            {
                get { return _itcRedReq; }
                set
                {
                    if (string.Equals(_itcRedReq, value, StringComparison.Ordinal)) return;
                    _itcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }

            private string _imsStatus;
            /// <summary>IMS related flags</summary>
            public string ImsStatus
            {
                get { return _imsStatus; }
                set
                {
                    if (string.Equals(_imsStatus, value, StringComparison.Ordinal)) return;
                    _imsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            /// <summary>
            /// [field: NonSerialized] applies to the delegate field behind this field-like event,
            /// so subscribers are not serialized with the row. Unlike DocImpgRejData, the default
            /// add and remove accessors are used here.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The event is read once into handler, so the null check and the call act on the
                // same list. Handlers run with this row as the sender before the setter returns.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }

        } // End of Class DocImpgSezRejData
        #endregion - GSTR2B ITC Summary sez section Rejected definitions

        #region ITC Summary ECOM  definitions
        /// <summary>Rejected ECOM data</summary>
        [Table("FormGSTR2BDocEcomRejectedData")]
        public partial class DocEcomRejData : INotifyPropertyChanged
        {
            private double? thy;
            private double? thz;
            private double? tia;
            private double? tib;
            private double? tic;
            private byte tid;
            private double? tie;
            private string tif;
            private string tig;
            private string tih;
            private DateTime? tii;
            private string tij;
            private string tik;
            [NonSerialized]
            private PropertyChangedEventHandler til;

            /// <summary>
            /// _id backs the [Key] of the FormGSTR2BDocEcomRejectedData table named on the class.
            /// </summary>
            private int _id;
            /// <summary>Unique Id</summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _gstr2BId;
            /// <summary>Foreign key to Gstr2B.Id</summary>
            [Required]
            public int Gstr2BId
            {
                // As in the SEZ class, Gstr2BId is a non-nullable int, so [Required] cannot find
                // it missing.
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value) return;
                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            private string _ctin;
            /// <summary>GSTIN of the supplier, for which ITC details are given.</summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) return;
                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            private string _tradeName;
            /// <summary>Name of supplier as per GSTIN</summary>
            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal)) return;
                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// This class stores a supplier filing date, whereas the import classes store the date
            /// of receipt in the GST system; the null-aware date comparison is the same.
            /// </summary>
            private DateTime? _supplierFilingDate;
            /// <summary>Supplier filing date</summary>
            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    if (Nullable.Equals(_supplierFilingDate, value)) return;
                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            private string _supplierFilingPeriod;
            /// <summary>Supplier filing period</summary>
            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal)) return;
                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            private string _invoiceNumber;
            /// <summary>Invoice Number</summary>
            public string InvoiceNumber
            {
                get { return _invoiceNumber; }
                set
                {
                    if (string.Equals(_invoiceNumber, value, StringComparison.Ordinal)) return;
                    _invoiceNumber = value;
                    OnPropertyChanged("InvoiceNumber");
                }
            }

            /// <summary>
            /// InvoiceType is free text; values other than R or SP are stored without complaint.
            /// </summary>
            private string _invoiceType;
            /// <summary>Document Type (R-Regular/SP-Supplementary)</summary>
            public string InvoiceType
            {
                get { return _invoiceType; }
                set
                {
                    if (string.Equals(_invoiceType, value, StringComparison.Ordinal)) return;
                    _invoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            private DateTime? _invoiceDate;
            /// <summary>Invoice date</summary>
            public DateTime? InvoiceDate
            {
                get { return _invoiceDate; }
                set
                {
                    if (Nullable.Equals(_invoiceDate, value)) return;
                    _invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// The value is stored exactly as assigned; nothing here adds a taxable value and taxes
            /// together, so InvoiceValue is not derived from Rate or any other property.
            /// </summary>
            private double? _invoiceValue;
            /// <summary>Taxable Value + Taxes</summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _invoiceValue; }
                set
                {
                    if (Nullable.Equals(_invoiceValue, value)) return;
                    _invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// Place of supply is kept as one string, so the state code and name are not split
            /// apart or checked.
            /// </summary>
            private string _placeOfSupply;
            /// <summary>Place of Supply (STATECODE-NAME)</summary>
            public string PlaceOfSupply
            {
                get { return _placeOfSupply; }
                set
                {
                    if (string.Equals(_placeOfSupply, value, StringComparison.Ordinal)) return;
                    _placeOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            private string _reverseCharge;
            /// <summary>Reverse Charge applicable (Y/N)</summary>
            public string ReverseCharge
            {
                get { return _reverseCharge; }
                set
                {
                    if (string.Equals(_reverseCharge, value, StringComparison.Ordinal)) return;
                    _reverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// ITCAvailability is compared ordinally; the Y/N/T codes in the summary are not
            /// enforced.
            /// </summary>
            private string _itcAvailability;
            /// <summary>ITC Availability (Y/N/T)</summary>
            public string ITCAvailability
            {
                get { return _itcAvailability; }
                set
                {
                    if (string.Equals(_itcAvailability, value, StringComparison.Ordinal)) return;
                    _itcAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }

            /// <summary>
            /// The reason code is stored as given; no link is enforced between it and
            /// ITCAvailability.
            /// </summary>
            private string _reasonItcUnavailability;
            /// <summary>Reason for ITC Unavailability (IM8/IM12/IM13/IM807/IM808)</summary>
            public string ReasonItcUnavailability
            {
                get { return _reasonItcUnavailability; }
                set
                {
                    if (string.Equals(_reasonItcUnavailability, value, StringComparison.Ordinal)) return;
                    _reasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

            /// <summary>
            /// The percentage is stored with no scaling or range check, so a stored 70 and a stored
            /// 0.7 are simply different numbers.
            /// </summary>
            private double? _differentialPercentage;
            /// <summary>Differential Percentage as per Prov-IV(Rule 42(1)(a)) [70%/75%/80% etc]</summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }
                set
                {
                    if (Nullable.Equals(_differentialPercentage, value)) return;
                    _differentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            /// <summary>
            /// ItemNumber is a plain int compared with ==, so it is never null and assigning the
            /// same serial number again raises nothing.
            /// </summary>
            private int _itemNumber;
            /// <summary>S.No. of the item in the invoice</summary>
            public int ItemNumber
            {
                get { return _itemNumber; }
                set
                {
                    if (_itemNumber == value) return;
                    _itemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

            private double? _rate;
            /// <summary>GST Rate (in %) applicable</summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    // Nullable.Equals compares the numeric values, so setting 18 on a rate already
                    // holding 18.0 raises no event, while changing 18 to 12 does.
                    if (Nullable.Equals(_rate, value)) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        } // End of Class DocEcomRejData
        #endregion - GSTR2B ITC Summary ECOM Rejected definitions
    }
}
