/*
 * Defines change-notifying records nested in Gstr2B. DocB2baData gains declared-amount and remarks
 * properties. DocCdnrData is a full row mapped to the FormGSTR2BDocCdnrData table, and
 * DocCdnraData, mapped to FormGSTR2BDocCdnraData, carries a similar row with extra Original* note
 * fields. Every shown property works the same way: the setter compares the incoming value with its
 * private backing field, stores it only when they differ, and then calls OnPropertyChanged with
 * the property name as a literal string. OnPropertyChanged invokes the handler delegate that the
 * explicit PropertyChanged accessors build with Delegate.Combine and shrink with Delegate.Remove,
 * so a listener hears only changes made after it subscribes. The Key, Required, Table and
 * NotMapped annotations from System.ComponentModel.DataAnnotations describe the storage mapping to
 * a mapper that reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace EvviTo.Core
{
    public partial class Gstr2B : System.ComponentModel.INotifyPropertyChanged
    {
        public partial class DocB2baData : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined subscriber list for this record. NonSerialized keeps delegates,
            /// which reference arbitrary listener objects, out of binary serialization, so a
            /// deserialized copy starts with this field null and no subscribers.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// Backing fields for the declared tax amounts. As nullable doubles they start as null,
            /// not 0, because the DefaultValue attributes on the properties below are metadata only
            /// and assign nothing.
            /// </summary>
            private double? _declIgst;
            private double? _declSgst;
            private double? _declCgst;
            private double? _declCess;
            /// <summary>
            /// DefaultValue(0) is descriptive metadata for tools that read it. It runs no code, so
            /// the getter returns null until a setter call stores a value.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? DeclIgst {
                get {
                    return _declIgst;
                }
                set {
                    // Nullable<double>.Equals treats two nulls as equal and treats NaN as equal to
                    // NaN. Assigning null over null, or NaN over NaN, therefore raises no event.
                    // Assigning 5.0 over null does raise one, since a null side matches only
                    // another null.
                    if ((_declIgst.Equals(value) != true)) {
                        _declIgst= value;
                        // The name is passed as a literal string, so it must match the property
                        // name exactly. Listeners that filter on "DeclIgst" would otherwise never
                        // see this change.
                        OnPropertyChanged("DeclIgst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? DeclSgst {
                get {
                    return _declSgst;
                }
                set {
                    if ((_declSgst.Equals(value) != true)) {
                        _declSgst= value;
                        OnPropertyChanged("DeclSgst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? DeclCgst {
                get {
                    return _declCgst;
                }
                set {
                    if ((_declCgst.Equals(value) != true)) {
                        _declCgst= value;
                        OnPropertyChanged("DeclCgst");
                    }
                }
            }
            /// <summary>
            /// DeclCess has no DefaultValue attribute, unlike the other three declared amounts. Its
            /// setter compares and notifies exactly like theirs.
            /// </summary>
            public double? DeclCess {
                get {
                    return _declCess;
                }
                set {
                    if ((_declCess.Equals(value) != true)) {
                        _declCess= value;
                        OnPropertyChanged("DeclCess");
                    }
                }
            }
            public string Remarks {
                get {
                    return remarks;
                }
                set {
                    // Static string.Equals is ordinal and case-sensitive and accepts nulls.
                    // Changing "ok" to "OK" raises a notification, null to null does not, and null
                    // to an empty string does, because null and "" are unequal.
                    if ((string.Equals(remarks, value) != true)) {
                        remarks= value;
                        OnPropertyChanged("Remarks");
                    }
                }
            }

            /// <summary>
            /// Explicit accessors keep the subscriber list in the NonSerialized _propertyChanged
            /// field. Subscribing the same handler twice adds it twice, so it runs twice per
            /// change. Delegate.Remove drops only the last matching entry and returns null once the
            /// list is empty.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged {
                add {
                    _propertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(_propertyChanged, value);
                }
                remove {
                    _propertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(_propertyChanged, value);
                }
            }
            
            /// <summary>
            /// Raises PropertyChanged synchronously, with this record as sender, so every listener
            /// runs on the caller's thread before the setter returns. Because the method is public
            /// and virtual, callers can announce any name and subclasses can override it.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The field is null both before the first subscription and after the last removal,
                // so the check keeps a change with no listeners from throwing
                // NullReferenceException.
                if ((_propertyChanged != null)) {
                    _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Table names the storage table for this row type. Of its properties, only TotalAmount and
        /// Flag carry NotMapped and so are excluded from that table.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR2BDocCdnrData")]
        public class DocCdnrData : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Key marks Id as the primary key. As an int it is 0 on a new instance until something
            /// assigns it.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key()]
            public int Id {
                get {
                    return _Id;
                }
                set {
                    // For value types, (_Id == value) != true is a plain inequality test, so
                    // assigning the same Id again stays silent.
                    if ((_Id == value) != true)
                    {
                        _Id= value;
                        OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// Required on a non-nullable int always sees a value. An unset Gstr2BId is 0 and still
            /// passes validation, so callers must assign the real value explicitly.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required()]
            public int Gstr2BId {
                get {
                    return _Gstr2BId;
                }
                set {
                    if ((_Gstr2BId == value) != true)
                    {
                        _Gstr2BId= value;
                        OnPropertyChanged("Gstr2BId");
                    }
                }
            }
            public string Ctin {
                get {
                    return _Ctin;
                }
                set {
                    // As with the other string properties, the comparison is ordinal, so a change
                    // in letter case alone counts as a change and raises a notification.
                    if ((string.Equals(_Ctin, value) != true)) {
                        _Ctin= value;
                        OnPropertyChanged("Ctin");
                    }
                }
            }
            public string TradeName {
                get {
                    return _TradeName;
                }
                set {
                    if ((string.Equals(_TradeName, value) != true)) {
                        _TradeName= value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }
            public DateTime? SupplierFilingDate {
                get {
                    return _SupplierFilingDate;
                }
                set {
                    // DateTime equality compares ticks and ignores Kind. Replacing a Local value
                    // with a Utc value of the same ticks therefore raises no event, even though
                    // the two mean different instants.
                    if ((_SupplierFilingDate.Equals(value) != true)) {
                        _SupplierFilingDate= value;
                        OnPropertyChanged("SupplierFilingDate");
                    }
                }
            }
            public string SupplierFilingPeriod {
                get {
                    return _SupplierFilingPeriod;
                }
                set {
                    if ((string.Equals(_SupplierFilingPeriod, value) != true)) {
                        _SupplierFilingPeriod= value;
                        OnPropertyChanged("SupplierFilingPeriod");
                    }
                }
            }
            public string NoteNumber {
                get {
                    return _NoteNumber;
                }
                set {
                    if ((string.Equals(_NoteNumber, value) != true)) {
                        _NoteNumber= value;
                        OnPropertyChanged("NoteNumber");
                    }
                }
            }
            public string NoteType {
                get {
                    return _NoteType;
                }
                set {
                    if ((string.Equals(_NoteType, value) != true)) {
                        _NoteType= value;
                        OnPropertyChanged("NoteType");
                    }
                }
            }
            public string NoteSupplyType {
                get {
                    return _NoteSupplyType;
                }
                set {
                    if ((string.Equals(_NoteSupplyType, value) != true)) {
                        _NoteSupplyType= value;
                        OnPropertyChanged("NoteSupplyType");
                    }
                }
            }
            public DateTime? NoteDate {
                get {
                    return _NoteDate;
                }
                set {
                    if ((_NoteDate.Equals(value) != true)) {
                        _NoteDate= value;
                        OnPropertyChanged("NoteDate");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? NoteValue {
                get {
                    return _NoteValue;
                }
                set {
                    // Doubles are compared exactly. A recomputed 0.30000000000000004 replacing a
                    // stored 0.3 counts as a change and raises a notification.
                    if ((_NoteValue.Equals(value) != true)) {
                        _NoteValue= value;
                        OnPropertyChanged("NoteValue");
                    }
                }
            }
            public string PlaceOfSupply {
                get {
                    return _PlaceOfSupply;
                }
                set {
                    if ((string.Equals(_PlaceOfSupply, value) != true)) {
                        _PlaceOfSupply= value;
                        OnPropertyChanged("PlaceOfSupply");
                    }
                }
            }
            public string ReverseCharge {
                get {
                    return _ReverseCharge;
                }
                set {
                    if ((string.Equals(_ReverseCharge, value) != true)) {
                        _ReverseCharge= value;
                        OnPropertyChanged("ReverseCharge");
                    }
                }
            }
            public string ITCAvailability {
                get {
                    return _ITCAvailability;
                }
                set {
                    if ((string.Equals(_ITCAvailability, value) != true)) {
                        _ITCAvailability= value;
                        OnPropertyChanged("ITCAvailability");
                    }
                }
            }
            public string ReasonItcUnavailability {
                get {
                    return _ReasonItcUnavailability;
                }
                set {
                    if ((string.Equals(_ReasonItcUnavailability, value) != true)) {
                        _ReasonItcUnavailability= value;
                        OnPropertyChanged("ReasonItcUnavailability");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? DifferentialPercentage {
                get {
                    return _DifferentialPercentage;
                }
                set {
                    if ((_DifferentialPercentage.Equals(value) != true)) {
                        _DifferentialPercentage= value;
                        OnPropertyChanged("DifferentialPercentage");
                    }
                }
            }
            /// <summary>
            /// ItemNumber is a plain int, not nullable, so "no item number" cannot be told apart
            /// from 0.
            /// </summary>
            public int ItemNumber {
                get {
                    return _ItemNumber;
                }
                set {
                    if ((_ItemNumber == value) != true)
                    {
                        _ItemNumber= value;
                        OnPropertyChanged("ItemNumber");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? Rate {
                get {
                    return _Rate;
                }
                set {
                    // Rate is stored as given, and no code here checks whether it agrees with the
                    // tax amounts or TaxableValue.
                    if ((_Rate.Equals(value) != true)) {
                        _Rate= value;
                        OnPropertyChanged("Rate");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? TaxableValue {
                get {
                    return _TaxableValue;
                }
                set {
                    if ((_TaxableValue.Equals(value) != true)) {
                        _TaxableValue= value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// Igst, Cgst, Sgst and Cess are independent nullable amounts. Nothing here derives one
            /// from another or from Rate and TaxableValue, so whoever fills the row must keep them
            /// consistent.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? Igst {
                get {
                    return _Igst;
                }
                set {
                    if ((_Igst.Equals(value) != true)) {
                        _Igst= value;
                        OnPropertyChanged("Igst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? Cgst {
                get {
                    return _Cgst;
                }
                set {
                    if ((_Cgst.Equals(value) != true)) {
                        _Cgst= value;
                        OnPropertyChanged("Cgst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? Sgst {
                get {
                    return _Sgst;
                }
                set {
                    if ((_Sgst.Equals(value) != true)) {
                        _Sgst= value;
                        OnPropertyChanged("Sgst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? Cess {
                get {
                    return _Cess;
                }
                set {
                    if ((_Cess.Equals(value) != true)) {
                        _Cess= value;
                        OnPropertyChanged("Cess");
                    }
                }
            }
            /// <summary>
            /// ReconcilationFlag is a byte, so it holds 0 to 255 and is 0 on a new record. A caller
            /// passing a larger int must cast it, and in an unchecked context (byte)300 wraps to
            /// 44.
            /// </summary>
            public byte ReconcilationFlag {
                get {
                    return _ReconcilationFlag;
                }
                set {
                    if ((_ReconcilationFlag == value) != true)
                    {
                        _ReconcilationFlag= value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }
            /// <summary>
            /// NotMapped keeps TotalAmount out of the table, so it is not saved and reads back as
            /// null after a reload. It is a stored value like the others and is not computed from
            /// the tax columns.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public double? TotalAmount {
                get {
                    return _TotalAmount;
                }
                set {
                    if ((_TotalAmount.Equals(value) != true)) {
                        _TotalAmount= value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }
            /// <summary>
            /// Flag is also NotMapped and lives only in memory. It is separate from the persisted
            /// ReconcilationFlag, and setting one never changes the other.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public string Flag {
                get {
                    return _Flag;
                }
                set {
                    if ((string.Equals(_Flag, value) != true)) {
                        _Flag= value;
                        OnPropertyChanged("Flag");
                    }
                }
            }
            public string InvoiceSourceType {
                get {
                    return _InvoiceSourceType;
                }
                set {
                    if ((string.Equals(_InvoiceSourceType, value) != true)) {
                        _InvoiceSourceType= value;
                        OnPropertyChanged("InvoiceSourceType");
                    }
                }
            }
            public string IRN {
                get {
                    return _IRN;
                }
                set {
                    if ((string.Equals(_IRN, value) != true)) {
                        _IRN= value;
                        OnPropertyChanged("IRN");
                    }
                }
            }
            public DateTime? IrnGenDate {
                get {
                    return _IrnGenDate;
                }
                set {
                    // Same comparison as the other DateTime? properties: two nulls are equal, and
                    // a value replacing null, or null replacing a value, raises a notification.
                    if ((_IrnGenDate.Equals(value) != true)) {
                        _IrnGenDate= value;
                        OnPropertyChanged("IrnGenDate");
                    }
                }
            }
            public string ImsStatus {
                get {
                    return _ImsStatus;
                }
                set {
                    if ((string.Equals(_ImsStatus, value) != true)) {
                        _ImsStatus= value;
                        OnPropertyChanged("ImsStatus");
                    }
                }
            }
            public string ItcRedReq {
                get {
                    return _ItcRedReq;
                }
                set {
                    if ((string.Equals(_ItcRedReq, value) != true)) {
                        _ItcRedReq= value;
                        OnPropertyChanged("ItcRedReq");
                    }
                }
            }
            /// <summary>
            /// These declared amounts repeat the names on DocB2baData but use their own backing
            /// fields, because DocCdnrData and DocB2baData are unrelated types that share only the
            /// INotifyPropertyChanged interface.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? DeclIgst {
                get {
                    return _DeclIgst;
                }
                set {
                    if ((_DeclIgst.Equals(value) != true)) {
                        _DeclIgst= value;
                        OnPropertyChanged("DeclIgst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? DeclSgst {
                get {
                    return _DeclSgst;
                }
                set {
                    if ((_DeclSgst.Equals(value) != true)) {
                        _DeclSgst= value;
                        OnPropertyChanged("DeclSgst");
                    }
                }
            }
            [System.ComponentModel.DefaultValue(0)]
            public double? DeclCgst {
                get {
                    return _DeclCgst;
                }
                set {
                    if ((_DeclCgst.Equals(value) != true)) {
                        _DeclCgst= value;
                        OnPropertyChanged("DeclCgst");
                    }
                }
            }
            public double? DeclCess {
                get {
                    return _DeclCess;
                }
                set {
                    if ((_DeclCess.Equals(value) != true)) {
                        _DeclCess= value;
                        OnPropertyChanged("DeclCess");
                    }
                }
            }
            /// <summary>
            /// Remarks notifies under the same name as DocB2baData.Remarks. Listeners tell the two
            /// apart only by the sender they receive.
            /// </summary>
            public string Remarks {
                get {
                    return _Remarks;
                }
                set {
                    if ((string.Equals(_Remarks, value) != true)) {
                        _Remarks= value;
                        OnPropertyChanged("Remarks");
                    }
                }
            }
            /// <summary>
            /// Backing fields for the properties above. Strings and nullable fields start as null,
            /// and the int and byte fields start at 0. A new instance therefore reads as empty, and
            /// setting a property to that same default raises no event.
            /// </summary>
            private int _Id;
            private int _Gstr2BId;
            private string _Ctin;
            private string _TradeName;
            private DateTime? _SupplierFilingDate;
            private string _SupplierFilingPeriod;
            private string _NoteNumber;
            private string _NoteType;
            private string _NoteSupplyType;
            private DateTime? _NoteDate;
            private double? _NoteValue;
            private string _PlaceOfSupply;
            private string _ReverseCharge;
            private string _ITCAvailability;
            private string _ReasonItcUnavailability;
            private double? _DifferentialPercentage;
            private int _ItemNumber;
            private double? _Rate;
            private double? _TaxableValue;
            private double? _Igst;
            private double? _Cgst;
            private double? _Sgst;
            private double? _Cess;
            private byte _ReconcilationFlag;
            private double? _TotalAmount;
            private string _Flag;
            private string _InvoiceSourceType;
            private string _IRN;
            private DateTime? _IrnGenDate;
            private string _ImsStatus;
            private string _ItcRedReq;
            private double? _DeclIgst;
            private double? _DeclSgst;
            private double? _DeclCgst;
            private double? _DeclCess;
            private string _Remarks;
            /// <summary>
            /// The field: target applies NonSerialized to this delegate field itself, which plays
            /// the same role as _propertyChanged in DocB2baData.
            /// </summary>
            [field: NonSerializedAttribute()]
            private PropertyChangedEventHandler PropertyChangedEvent;

            /// <summary>
            /// Same accessor logic as DocB2baData: Combine appends, Remove drops the last matching
            /// handler, and the field returns to null once the last subscriber leaves.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged {
                add {
                    PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
                }
                remove {
                    PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
                }
            }
            
            /// <summary>
            /// Every setter in this class funnels through here. An override that skips the base
            /// call silences every property notification at once.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Reads the field once for both the check and the call; with no subscribers the
                // field is null and nothing is raised.
                if ((PropertyChangedEvent != null)) {
                    PropertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR2BDocCdnraData")]
        public partial class DocCdnraData : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// DocCdnraData repeats DocCdnrData's leading columns and adds OriginalNoteType,
            /// OriginalNoteNumber and OriginalNoteDate alongside the current note fields. Here too,
            /// Key makes Id the primary key and it is 0 until assigned.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key()]
            public int Id {
                get {
                    return _Id;
                }
                set {
                    if ((_Id == value) != true)
                    {
                        _Id= value;
                        OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// As in DocCdnrData, Required cannot detect an unset int: 0 passes, so callers must
            /// set Gstr2BId themselves.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required()]
            public int Gstr2BId {
                get {
                    return _Gstr2BId;
                }
                set {
                    if ((_Gstr2BId == value) != true)
                    {
                        _Gstr2BId= value;
                        OnPropertyChanged("Gstr2BId");
                    }
                }
            }
            public string Ctin {
                get {
                    return _Ctin;
                }
                set {
                    if ((string.Equals(_Ctin, value) != true)) {
                        _Ctin= value;
                        OnPropertyChanged("Ctin");
                    }
                }
            }
            public string TradeName {
                get {
                    return _TradeName;
                }
                set {
                    if ((string.Equals(_TradeName, value) != true)) {
                        _TradeName= value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }
            public DateTime? SupplierFilingDate {
                get {
                    return _SupplierFilingDate;
                }
                set {
                    if ((_SupplierFilingDate.Equals(value) != true)) {
                        _SupplierFilingDate= value;
                        OnPropertyChanged("SupplierFilingDate");
                    }
                }
            }
            public string SupplierFilingPeriod {
                get {
                    return _SupplierFilingPeriod;
                }
                set {
                    if ((string.Equals(_SupplierFilingPeriod, value) != true)) {
                        _SupplierFilingPeriod= value;
                        OnPropertyChanged("SupplierFilingPeriod");
                    }
                }
            }
            /// <summary>
            /// The Original* properties hold a second note identity next to NoteNumber, NoteType
            /// and NoteSupplyType. Each setter acts alone, so nothing checks that the original and
            /// current values are filled together.
            /// </summary>
            public string OriginalNoteType {
                get {
                    return _OriginalNoteType;
                }
                set {
                    if ((string.Equals(_OriginalNoteType, value) != true)) {
                        _OriginalNoteType= value;
                        OnPropertyChanged("OriginalNoteType");
                    }
                }
            }
            public string OriginalNoteNumber {
                get {
                    return _OriginalNoteNumber;
                }
                set {
                    if ((string.Equals(_OriginalNoteNumber, value) != true)) {
                        _OriginalNoteNumber= value;
                        OnPropertyChanged("OriginalNoteNumber");
                    }
                }
            }
            public DateTime? OriginalNoteDate {
                get {
                    return _OriginalNoteDate;
                }
                set {
                    // Same nullable DateTime comparison as elsewhere: ticks decide equality, and
                    // Kind is ignored.
                    if ((_OriginalNoteDate.Equals(value) != true)) {
                        _OriginalNoteDate= value;
                        OnPropertyChanged("OriginalNoteDate");
                    }
                }
            }
            public string NoteNumber {
                get {
                    return _NoteNumber;
                }
                set {
                    if ((string.Equals(_NoteNumber, value) != true)) {
                        _NoteNumber= value;
                        OnPropertyChanged("NoteNumber");
                    }
                }
            }
            public string NoteType {
                get {
                    return _NoteType;
                }
                set {
                    if ((string.Equals(_NoteType, value) != true)) {
                        _NoteType= value;
                        OnPropertyChanged("NoteType");
                    }
                }
            }
            public string NoteSupplyType {
                get {
                    return _NoteSupplyType;
                }
                set {
                    if ((string.Equals(_NoteSupplyType, value) != true)) {
                        _NoteSupplyType= value;
                        OnPropertyChanged("NoteSupplyType");
                    }
                }
            }
            /// <summary>
            /// Backing state for DocCdnraData. Strings and nullable fields start null, and _Id,
            /// _Gstr2BId, _ItemNumber and _ReconcilationFlag start at 0.
            /// </summary>
            private int _Id;
            private int _Gstr2BId;
            private string _Ctin;
            private string _TradeName;
            private DateTime? _SupplierFilingDate;
            private string _SupplierFilingPeriod;
            private string _OriginalNoteType;
            private string _OriginalNoteNumber;
            private DateTime? _OriginalNoteDate;
            private string _NoteNumber;
            private string _NoteType;
            private string _NoteSupplyType;
            /// <summary>
            /// These fields share names and types with the DocCdnrData fields of the same name.
            /// Unlike DocCdnrData, this class declares no _InvoiceSourceType, _IRN or _IrnGenDate.
            /// </summary>
            private DateTime? _NoteDate;
            private double? _NoteValue;
            private string _PlaceOfSupply;
            private string _ReverseCharge;
            private string _ITCAvailability;
            private string _ReasonItcUnavailability;
            private double? _DifferentialPercentage;
            private int _ItemNumber;
            private double? _Rate;
            private double? _TaxableValue;
            private double? _Igst;
            private double? _Cgst;
            private double? _Sgst;
            private double? _Cess;
            private byte _ReconcilationFlag;
            private double? _TotalAmount;
            private string _Flag;
            private string _ImsStatus;
            private string _ItcRedReq;
            private double? _DeclIgst;
            private double? _DeclSgst;
            private double? _DeclCgst;
            private double? _DeclCess;
            private string _Remarks;
            /// <summary>
            /// NonSerialized keeps this subscriber delegate out of binary serialization, as in
            /// DocCdnrData, so a deserialized instance starts with no listeners.
            /// </summary>
            [field: NonSerializedAttribute()]
            private PropertyChangedEventHandler PropertyChangedEvent;
        }
    }
}
