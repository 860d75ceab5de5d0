/*
 * Describes a persisted record in three levels: a DRC01CModel carrying a client id, GSTIN and form
 * type owns a collection of reference-ID rows, and each of those owns collections of mismatch rows
 * and ARN rows. Data annotations map each class to its own table, mark its integer key, and name
 * the integer properties that tie a child to its parent, so a child's Drc01CId or Drc01CRefId has
 * to carry its parent's key. Every property is a field-backed accessor that compares the incoming
 * value with the stored one and raises PropertyChanged only on a real change, so bound views
 * refresh without redundant events. The four classes share no state: each raises its own event,
 * and neither editing a child nor adding to a collection raises the parent's PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    /// <summary>
    /// Maps the root record to the FormDRC01C table; Drc01CId is its key, and the rows in
    /// ReferenceIDList point back to it through their own Drc01CId property.
    /// </summary>
    [Table("FormDRC01C")]
    public class DRC01CModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Primary key of the root record. Children in ReferenceIDList copy this value into their
        /// Drc01CId, so changing it on a saved record without updating every child leaves those
        /// children pointing at the old key.
        /// </summary>
        [Key]
        public Int32 Drc01CId
        {
            get { return _drc01CId; }
            // Every setter in this document follows the same order: compare with the stored value,
            // return early on a match, store, then raise. Raising after the store matters, because
            // a handler that reads Drc01CId during the event must already see the new value.
            set
            {
                // Value types compare with ==, so assigning the current value, such as setting 5
                // when the field already holds 5, returns before the event and listeners see
                // nothing.
                if (_drc01CId == value) return;
                _drc01CId = value;
                OnPropertyChanged("Drc01CId");
            }
        }
        private Int32 _drc01CId;



        public Int32 ClientId
        {
            get { return _clientId; }
            set
            {
                if (_clientId == value) return;
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }
        private Int32 _clientId;



        public String GSTIN
        {
            get { return _gstin; }
            set
            {
                // Ordinal comparison is case-sensitive and ignores culture: changing "abc" to
                // "ABC" raises GSTIN, while null to null or "" to "" does not; null to "" does
                // raise, since the two are not equal.
                if (string.Equals(_gstin, value, StringComparison.Ordinal)) return;
                _gstin = value;
                OnPropertyChanged("GSTIN");
            }
        }
        private String _gstin;



        /// <summary>
        /// Held on the root record separately from the FormType on each reference row; setting one
        /// never updates the other.
        /// </summary>
        public String FormType
        {
            get { return _formType; }
            set
            {
                if (string.Equals(_formType, value, StringComparison.Ordinal)) return;
                _formType = value;
                OnPropertyChanged("FormType");
            }
        }
        private String _formType;



        /// <summary>
        /// ForeignKey on a collection names the property on the element type, here
        /// DbDRC01CReferenceIdDetail.Drc01CId, that holds this record's key.
        /// </summary>
        [ForeignKey("Drc01CId")]
        public virtual ObservableCollection<DbDRC01CReferenceIdDetail> ReferenceIDList
        {
            get { return _referenceIDList; }
            set
            {
                // Static object.Equals returns true when both are null and otherwise falls back to
                // reference identity for ObservableCollection, so assigning a new collection with
                // the same items still raises ReferenceIDList, while Add or Remove on the current
                // collection raises only the collection's own CollectionChanged, not this event.
                if (Equals(_referenceIDList, value)) return;
                _referenceIDList = value;
                OnPropertyChanged("ReferenceIDList");
            }
        }
        /// <summary>
        /// Starts null and nothing in this class creates it, so code that adds reference rows must
        /// assign a collection first.
        /// </summary>
        private ObservableCollection<DbDRC01CReferenceIdDetail> _referenceIDList;


        /// <summary>
        /// The field: target applies NonSerialized to the event's delegate field, so a serializer
        /// that honours the attribute does not try to write out attached handlers with the record.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so outside code can raise a notification by name and a derived class
        /// can intercept every change; the name passed must match the property name exactly for
        /// bindings to react.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler unsubscribed on another thread
            // between the null check and the call cannot make the invocation hit null.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                // A new PropertyChangedEventArgs is built for each raise; bindings match its
                // PropertyName against their own path, so renaming a property without updating its
                // string stops those bindings from refreshing.
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Nested inside DRC01CModel only for naming; it has its own table, key and PropertyChanged
        /// event and shares no fields with the outer class.
        /// </summary>
        [Table("FormDRC01CReferenceIdList")]
        public class DbDRC01CReferenceIdDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Primary key of the reference row; mismatch rows link to it through their own
            /// Drc01CRefId.
            /// </summary>
            [Key]
            public Int32 Drc01CRefId
            {
                get { return _drc01CRefId; }
                set
                {
                    if (_drc01CRefId == value) return;
                    _drc01CRefId = value;
                    OnPropertyChanged("Drc01CRefId");
                }
            }
            private Int32 _drc01CRefId;



            /// <summary>
            /// Required on a non-nullable Int32 always passes validation, because a default 0 is
            /// still a value; the link to the parent depends on this matching the parent's
            /// Drc01CId.
            /// </summary>
            [Required]
            public Int32 Drc01CId
            {
                get { return _drc01CId; }
                set
                {
                    if (_drc01CId == value) return;
                    _drc01CId = value;
                    OnPropertyChanged("Drc01CId");
                }
            }
            private Int32 _drc01CId;



            /// <summary>
            /// Kept per reference row, separately from the parent's FormType; the setter does not
            /// read or copy the parent value.
            /// </summary>
            public String FormType
            {
                get { return _formType; }
                set
                {
                    if (string.Equals(_formType, value, StringComparison.Ordinal)) return;
                    _formType = value;
                    OnPropertyChanged("FormType");
                }
            }
            private String _formType;



            /// <summary>
            /// FY, FilingPeriod, ProfileType and the date fields below are raw strings, so no
            /// parsing or format check happens on assignment and any string, including null, is
            /// accepted and stored as given.
            /// </summary>
            public String FY
            {
                get { return _fy; }
                set
                {
                    if (string.Equals(_fy, value, StringComparison.Ordinal)) return;
                    _fy = value;
                    OnPropertyChanged("FY");
                }
            }
            private String _fy;



            public String FilingPeriod
            {
                get { return _filingPeriod; }
                set
                {
                    if (string.Equals(_filingPeriod, value, StringComparison.Ordinal)) return;
                    _filingPeriod = value;
                    OnPropertyChanged("FilingPeriod");
                }
            }
            private String _filingPeriod;



            public String ProfileType
            {
                get { return _profileType; }
                set
                {
                    if (string.Equals(_profileType, value, StringComparison.Ordinal)) return;
                    _profileType = value;
                    OnPropertyChanged("ProfileType");
                }
            }
            private String _profileType;



            /// <summary>
            /// The reference identifier as text, distinct from the numeric Drc01CRefId key; nothing
            /// here checks that two rows hold different ReferenceID values.
            /// </summary>
            public String ReferenceID
            {
                get { return _referenceId; }
                set
                {
                    if (string.Equals(_referenceId, value, StringComparison.Ordinal)) return;
                    _referenceId = value;
                    OnPropertyChanged("ReferenceID");
                }
            }
            private String _referenceId;



            public String Status
            {
                get { return _status; }
                set
                {
                    if (string.Equals(_status, value, StringComparison.Ordinal)) return;
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
            private String _status;



            /// <summary>
            /// Dates are strings, so sorting or comparing rows by them follows plain string order
            /// and depends entirely on the format callers write in.
            /// </summary>
            public String IntimationDate
            {
                get { return _intimationDate; }
                set
                {
                    if (string.Equals(_intimationDate, value, StringComparison.Ordinal)) return;
                    _intimationDate = value;
                    OnPropertyChanged("IntimationDate");
                }
            }
            private String _intimationDate;



            public String FilingDate
            {
                get { return _filingDate; }
                set
                {
                    if (string.Equals(_filingDate, value, StringComparison.Ordinal)) return;
                    _filingDate = value;
                    OnPropertyChanged("FilingDate");
                }
            }
            private String _filingDate;



            public String AckNo
            {
                get { return _ackNo; }
                set
                {
                    if (string.Equals(_ackNo, value, StringComparison.Ordinal)) return;
                    _ackNo = value;
                    OnPropertyChanged("AckNo");
                }
            }
            private String _ackNo;



            public String Remark
            {
                get { return _remark; }
                set
                {
                    if (string.Equals(_remark, value, StringComparison.Ordinal)) return;
                    _remark = value;
                    OnPropertyChanged("Remark");
                }
            }
            private String _remark;




            /// <summary>
            /// DefaultValue only describes a default to tools that read the attribute; it does not
            /// set the field, so a new row reads null here until something assigns it.
            /// </summary>
            [DefaultValue(false)]
            public Boolean? IsReasonINTXN01Selected
            {
                get { return _isReasonINTXN01Selected; }
                set
                {
                    // Nullable.Equals treats null and false as different, so assigning false to a
                    // fresh row raises the event once, and assigning false again raises nothing.
                    if (Nullable.Equals(_isReasonINTXN01Selected, value)) return;
                    _isReasonINTXN01Selected = value;
                    OnPropertyChanged("IsReasonINTXN01Selected");
                }
            }
            private Boolean? _isReasonINTXN01Selected;



            /// <summary>
            /// Paired with IsReasonINTXN01Selected by name only; the two setters are independent,
            /// so text can be stored while the flag is null or false.
            /// </summary>
            public String INTXN01Explaination
            {
                get { return _iNTX01Explaination; }
                set
                {
                    if (string.Equals(_iNTX01Explaination, value, StringComparison.Ordinal)) return;
                    _iNTX01Explaination = value;
                    OnPropertyChanged("INTXN01Explaination");
                }
            }
            private String _iNTX01Explaination;



            /// <summary>
            /// Same flag-and-text pattern as the INTXN01 pair; each reason code below repeats it
            /// with its own flag, its own text and its own event name.
            /// </summary>
            [DefaultValue(false)]
            public Boolean? IsReasonINADV02Selected
            {
                get { return _isReasonINADV02Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonINADV02Selected, value)) return;
                    _isReasonINADV02Selected = value;
                    OnPropertyChanged("IsReasonINADV02Selected");
                }
            }
            private Boolean? _isReasonINADV02Selected;



            public String INADV02Explaination
            {
                get { return _iNADV02Explaination; }
                set
                {
                    if (string.Equals(_iNADV02Explaination, value, StringComparison.Ordinal)) return;
                    _iNADV02Explaination = value;
                    OnPropertyChanged("INADV02Explaination");
                }
            }
            private String _iNADV02Explaination;




            [DefaultValue(false)]
            public Boolean? IsReasonNOREF03Selected
            {
                get { return _isReasonNOREF03Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonNOREF03Selected, value)) return;
                    _isReasonNOREF03Selected = value;
                    OnPropertyChanged("IsReasonNOREF03Selected");
                }
            }
            private Boolean? _isReasonNOREF03Selected;



            public String NOREF03Explaination
            {
                get { return _nOREF03Explaination; }
                set
                {
                    if (string.Equals(_nOREF03Explaination, value, StringComparison.Ordinal)) return;
                    _nOREF03Explaination = value;
                    OnPropertyChanged("NOREF03Explaination");
                }
            }
            private String _nOREF03Explaination;




            [DefaultValue(false)]
            public Boolean? IsReasonINWR204Selected
            {
                get { return _isReasonINWR204Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonINWR204Selected, value)) return;
                    _isReasonINWR204Selected = value;
                    OnPropertyChanged("IsReasonINWR204Selected");
                }
            }
            private Boolean? _isReasonINWR204Selected;



            public String INWR204Explaination
            {
                get { return _iNWR204Explaination; }
                set
                {
                    if (string.Equals(_iNWR204Explaination, value, StringComparison.Ordinal)) return;
                    _iNWR204Explaination = value;
                    OnPropertyChanged("INWR204Explaination");
                }
            }
            private String _iNWR204Explaination;




            [DefaultValue(false)]
            public Boolean? IsReasonEXREV05Selected
            {
                get { return _isReasonEXREV05Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonEXREV05Selected, value)) return;
                    _isReasonEXREV05Selected = value;
                    OnPropertyChanged("IsReasonEXREV05Selected");
                }
            }
            private Boolean? _isReasonEXREV05Selected;



            public String EXREV05Explaination
            {
                get { return _eXREV05Explaination; }
                set
                {
                    if (string.Equals(_eXREV05Explaination, value, StringComparison.Ordinal)) return;
                    _eXREV05Explaination = value;
                    OnPropertyChanged("EXREV05Explaination");
                }
            }
            private String _eXREV05Explaination;




            [DefaultValue(false)]
            public Boolean? IsReasonRECRE06Selected
            {
                get { return _isReasonRECRE06Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonRECRE06Selected, value)) return;
                    _isReasonRECRE06Selected = value;
                    OnPropertyChanged("IsReasonRECRE06Selected");
                }
            }
            private Boolean? _isReasonRECRE06Selected;



            public String RECRE06Explaination
            {
                get { return _rECRE06Explaination; }
                set
                {
                    if (string.Equals(_rECRE06Explaination, value, StringComparison.Ordinal)) return;
                    _rECRE06Explaination = value;
                    OnPropertyChanged("RECRE06Explaination");
                }
            }
            private String _rECRE06Explaination;




            [DefaultValue(false)]
            public Boolean? IsReasonITFIL07Selected
            {
                get { return _isReasonITFIL07Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonITFIL07Selected, value)) return;
                    _isReasonITFIL07Selected = value;
                    OnPropertyChanged("IsReasonITFIL07Selected");
                }
            }
            private Boolean? _isReasonITFIL07Selected;



            public String ITFIL07Explaination
            {
                get { return _iTFIL07Explaination; }
                set
                {
                    if (string.Equals(_iTFIL07Explaination, value, StringComparison.Ordinal)) return;
                    _iTFIL07Explaination = value;
                    OnPropertyChanged("ITFIL07Explaination");
                }
            }
            private String _iTFIL07Explaination;




            [DefaultValue(false)]
            public Boolean? IsReasonINCR308Selected
            {
                get { return _isReasonINCR308Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonINCR308Selected, value)) return;
                    _isReasonINCR308Selected = value;
                    OnPropertyChanged("IsReasonINCR308Selected");
                }
            }
            private Boolean? _isReasonINCR308Selected;



            public String INCR308Explaination
            {
                get { return _iNCR308Explaination; }
                set
                {
                    if (string.Equals(_iNCR308Explaination, value, StringComparison.Ordinal)) return;
                    _iNCR308Explaination = value;
                    OnPropertyChanged("INCR308Explaination");
                }
            }
            private String _iNCR308Explaination;




            /// <summary>
            /// Last of the nine flag-and-text pairs; no setter clears the others, so several reason
            /// flags can be true on the same row at once.
            /// </summary>
            [DefaultValue(false)]
            public Boolean? IsReasonOTHER09Selected
            {
                get { return _isReasonOTHER09Selected; }
                set
                {
                    if (Nullable.Equals(_isReasonOTHER09Selected, value)) return;
                    _isReasonOTHER09Selected = value;
                    OnPropertyChanged("IsReasonOTHER09Selected");
                }
            }
            private Boolean? _isReasonOTHER09Selected;



            public String OTHER09Explaination
            {
                get { return _oTHER09Explaination; }
                set
                {
                    if (string.Equals(_oTHER09Explaination, value, StringComparison.Ordinal)) return;
                    _oTHER09Explaination = value;
                    OnPropertyChanged("OTHER09Explaination");
                }
            }
            private String _oTHER09Explaination;



            /// <summary>
            /// Supporting-document fields are plain strings set one by one; assigning DocumentName
            /// or ContentType does not touch the others.
            /// </summary>
            public String SuppDocumentID
            {
                get { return _suppDocumentID; }
                set
                {
                    if (string.Equals(_suppDocumentID, value, StringComparison.Ordinal)) return;
                    _suppDocumentID = value;
                    OnPropertyChanged("SuppDocumentID");
                }
            }
            private String _suppDocumentID;



            public String SuppTypeOfDocument
            {
                get { return _suppTypeOfDocument; }
                set
                {
                    if (string.Equals(_suppTypeOfDocument, value, StringComparison.Ordinal)) return;
                    _suppTypeOfDocument = value;
                    OnPropertyChanged("SuppTypeOfDocument");
                }
            }
            private String _suppTypeOfDocument;



            public String ContentType
            {
                get { return _contentType; }
                set
                {
                    if (string.Equals(_contentType, value, StringComparison.Ordinal)) return;
                    _contentType = value;
                    OnPropertyChanged("ContentType");
                }
            }
            private String _contentType;



            public String DocumentName
            {
                get { return _documentName; }
                set
                {
                    if (string.Equals(_documentName, value, StringComparison.Ordinal)) return;
                    _documentName = value;
                    OnPropertyChanged("DocumentName");
                }
            }
            private String _documentName;



            /// <summary>
            /// Stored as an opaque string; nothing here computes it from document content or
            /// compares it, so it holds whatever the caller last assigned.
            /// </summary>
            public String DocumentHash
            {
                get { return _documentHash; }
                set
                {
                    if (string.Equals(_documentHash, value, StringComparison.Ordinal)) return;
                    _documentHash = value;
                    OnPropertyChanged("DocumentHash");
                }
            }
            private String _documentHash;



            /// <summary>
            /// NotMapped keeps this value out of the table, so it exists only in memory and a
            /// freshly loaded row reads null; it still raises change events for binding, and
            /// nothing here derives it from the mismatch rows.
            /// </summary>
            [NotMapped]
            public String TotalDifferenceAmount
            {
                get { return _totalDifferenceAmount; }
                set
                {
                    if (string.Equals(_totalDifferenceAmount, value, StringComparison.Ordinal)) return;
                    _totalDifferenceAmount = value;
                    OnPropertyChanged("TotalDifferenceAmount");
                }
            }
            private String _totalDifferenceAmount;



            /// <summary>
            /// Names DbDRC01CMismatchDetail.Drc01CRefId as the property linking each mismatch row
            /// to this row's Drc01CRefId key.
            /// </summary>
            [ForeignKey("Drc01CRefId")]
            public virtual ObservableCollection<DbDRC01CReferenceIdDetail.DbDRC01CMismatchDetail> MismatchDetails
            {
                get { return _mismatchDetails; }
                set
                {
                    if (Equals(_mismatchDetails, value)) return;
                    _mismatchDetails = value;
                    OnPropertyChanged("MismatchDetails");
                }
            }
            private ObservableCollection<DbDRC01CReferenceIdDetail.DbDRC01CMismatchDetail> _mismatchDetails;



            /// <summary>
            /// Same reference-identity setter as MismatchDetails: only assigning a different
            /// collection instance, or null, raises ARNDetails.
            /// </summary>
            public virtual ObservableCollection<DbDRC01CReferenceIdDetail.DbDRC01CARNDetail> ARNDetails
            {
                get { return _arnDetails; }
                set
                {
                    if (Equals(_arnDetails, value)) return;
                    _arnDetails = value;
                    OnPropertyChanged("ARNDetails");
                }
            }
            private ObservableCollection<DbDRC01CReferenceIdDetail.DbDRC01CARNDetail> _arnDetails;


            /// <summary>
            /// Separate from the outer class's event; subscribing to the root record does not
            /// deliver changes made on reference rows.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same snapshot-then-invoke steps as the outer class; this fires only for this row's
            /// own properties, never for edits inside MismatchDetails or ARNDetails.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// One mismatch row holds amounts for a filing period; nested two deep, so outside code
            /// names it DRC01CModel.DbDRC01CReferenceIdDetail.DbDRC01CMismatchDetail and maps it to
            /// its own table.
            /// </summary>
            [Table("FormDRC01CMismatchDetails")]
            public class DbDRC01CMismatchDetail : INotifyPropertyChanged
            {
                /// <summary>
                /// Primary key of the mismatch row, independent of Drc01CRefId, which links it to
                /// its owner.
                /// </summary>
                [Key]
                public Int32 Id
                {
                    get { return _id; }
                    set
                    {
                        if (_id == value) return;
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
                private Int32 _id;


                /// <summary>
                /// Required cannot fail on an Int32, so a row with the default 0 passes validation
                /// while pointing at no real reference row key.
                /// </summary>
                [Required]
                public Int32 Drc01CRefId
                {
                    get { return _drc01CRefId; }
                    set
                    {
                        if (_drc01CRefId == value) return;
                        _drc01CRefId = value;
                        OnPropertyChanged("Drc01CRefId");
                    }
                }
                private Int32 _drc01CRefId;



                public String FilingPeriod
                {
                    get { return _filingPeriod; }
                    set
                    {
                        if (string.Equals(_filingPeriod, value, StringComparison.Ordinal)) return;
                        _filingPeriod = value;
                        OnPropertyChanged("FilingPeriod");
                    }
                }
                private String _filingPeriod;



                public String FormType
                {
                    get { return _formType; }
                    set
                    {
                        if (string.Equals(_formType, value, StringComparison.Ordinal)) return;
                        _formType = value;
                        OnPropertyChanged("FormType");
                    }
                }
                private String _formType;




                /// <summary>
                /// As with the reason flags, DefaultValue(0.00) does not initialise the field; a
                /// new row reads null, not 0, until assigned.
                /// </summary>
                [DefaultValue(0.00)]
                public Double? Igst
                {
                    get { return _igst; }
                    set
                    {
                        // Nullable.Equals uses Double.Equals, so NaN counts as equal to NaN and
                        // 0.0 as equal to -0.0: re-assigning NaN raises no second event, and
                        // switching 0.0 to -0.0 raises none at all.
                        if (Nullable.Equals(_igst, value)) return;
                        _igst = value;
                        OnPropertyChanged("Igst");
                    }
                }
                private Double? _igst;




                [DefaultValue(0.00)]
                public Double? Cgst
                {
                    get { return _cgst; }
                    set
                    {
                        if (Nullable.Equals(_cgst, value)) return;
                        _cgst = value;
                        OnPropertyChanged("Cgst");
                    }
                }
                private Double? _cgst;




                [DefaultValue(0.00)]
                public Double? Sgst
                {
                    get { return _sgst; }
                    set
                    {
                        if (Nullable.Equals(_sgst, value)) return;
                        _sgst = value;
                        OnPropertyChanged("Sgst");
                    }
                }
                private Double? _sgst;




                [DefaultValue(0.00)]
                public Double? Cess
                {
                    get { return _cess; }
                    set
                    {
                        if (Nullable.Equals(_cess, value)) return;
                        _cess = value;
                        OnPropertyChanged("Cess");
                    }
                }
                private Double? _cess;




                /// <summary>
                /// Stored as given; nothing here sums Igst, Cgst, Sgst and Cess into it, so values
                /// of 10, 10, 0 and 0 can sit beside a Total of 25 unless the caller keeps them in
                /// step.
                /// </summary>
                [DefaultValue(0.00)]
                public Double? Total
                {
                    get { return _total; }
                    set
                    {
                        if (Nullable.Equals(_total, value)) return;
                        _total = value;
                        OnPropertyChanged("Total");
                    }
                }
                private Double? _total;


                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Identical raise logic to the other classes; changing an amount here notifies
                /// only this row's subscribers, not the owning reference row.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    var propertyChanged = PropertyChanged;
                    if (propertyChanged != null)
                    {
                        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// An ARN row carries ARN, TaxpayerAction and TaxHead text plus the same five nullable
            /// amounts as a mismatch row, in its own table with its own event.
            /// </summary>
            [Table("FormDRC01CARNDetails")]
            public class DbDRC01CARNDetail : INotifyPropertyChanged
            {
                [Key]
                public Int32 Id
                {
                    get { return _id; }
                    set
                    {
                        if (_id == value) return;
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
                private Int32 _id;



                /// <summary>
                /// Holds the owning reference row's key; like the other Required integers, a value
                /// of 0 still validates.
                /// </summary>
                [Required]
                public Int32 Drc01CRefId
                {
                    get { return _drc01CRefId; }
                    set
                    {
                        if (_drc01CRefId == value) return;
                        _drc01CRefId = value;
                        OnPropertyChanged("Drc01CRefId");
                    }
                }
                private Int32 _drc01CRefId;



                /// <summary>
                /// Compared ordinally like every other string here, so a change only in letter case
                /// still raises ARN.
                /// </summary>
                public String ARN
                {
                    get { return _arn; }
                    set
                    {
                        if (string.Equals(_arn, value, StringComparison.Ordinal)) return;
                        _arn = value;
                        OnPropertyChanged("ARN");
                    }
                }
                private String _arn;



                public String FilingPeriod
                {
                    get { return _filingPeriod; }
                    set
                    {
                        if (string.Equals(_filingPeriod, value, StringComparison.Ordinal)) return;
                        _filingPeriod = value;
                        OnPropertyChanged("FilingPeriod");
                    }
                }
                private String _filingPeriod;



                /// <summary>
                /// TaxpayerAction and TaxHead are free text; no setter restricts them to a fixed
                /// set of values.
                /// </summary>
                public String TaxpayerAction
                {
                    get { return _taxpayerAction; }
                    set
                    {
                        if (string.Equals(_taxpayerAction, value, StringComparison.Ordinal)) return;
                        _taxpayerAction = value;
                        OnPropertyChanged("TaxpayerAction");
                    }
                }
                private String _taxpayerAction;



                public String TaxHead
                {
                    get { return _taxHead; }
                    set
                    {
                        if (string.Equals(_taxHead, value, StringComparison.Ordinal)) return;
                        _taxHead = value;
                        OnPropertyChanged("TaxHead");
                    }
                }
                private String _taxHead;



                /// <summary>
                /// Same nullable-double comparison as the mismatch amounts, so NaN and signed-zero
                /// assignments behave the same way here.
                /// </summary>
                [DefaultValue(0.00)]
                public Double? Igst
                {
                    get { return _igst; }
                    set
                    {
                        if (Nullable.Equals(_igst, value)) return;
                        _igst = value;
                        OnPropertyChanged("Igst");
                    }
                }
                private Double? _igst;




                [DefaultValue(0.00)]
                public Double? Cgst
                {
                    get { return _cgst; }
                    set
                    {
                        if (Nullable.Equals(_cgst, value)) return;
                        _cgst = value;
                        OnPropertyChanged("Cgst");
                    }
                }
                private Double? _cgst;




                [DefaultValue(0.00)]
                public Double? Sgst
                {
                    get { return _sgst; }
                    set
                    {
                        if (Nullable.Equals(_sgst, value)) return;
                        _sgst = value;
                        OnPropertyChanged("Sgst");
                    }
                }
                private Double? _sgst;




                [DefaultValue(0.00)]
                public Double? Cess
                {
                    get { return _cess; }
                    set
                    {
                        if (Nullable.Equals(_cess, value)) return;
                        _cess = value;
                        OnPropertyChanged("Cess");
                    }
                    
                }
                private Double? _cess;




                /// <summary>
                /// As on mismatch rows, Total is independent of the four component amounts and
                /// changes only when assigned directly.
                /// </summary>
                [DefaultValue(0.00)]
                public Double? Total
                {
                    get { return _total; }
                    set
                    {
                        if (Nullable.Equals(_total, value)) return;
                        _total = value;
                        OnPropertyChanged("Total");
                    }
                }
                private Double? _total;


                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Last copy of the shared raise pattern; each of the four classes keeps its own
                /// handler list, so subscriptions must be made per object.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    var propertyChanged = PropertyChanged;
                    if (propertyChanged != null)
                    {
                        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
    }
}
