/*
 * Defines two entities for return status results. ReturnStatusModel mirrors one ReturnStatusDetail
 * row and exposes a collection of ReturnStatusModel.ReturnStatusErrorDetail rows, each of which
 * points back to its parent through its own ReturnStatusId. Both classes use the same pattern of
 * private fields behind properties whose setters store the value and raise PropertyChanged only
 * when it differs from the current one. The two classes keep separate PropertyChanged events, so a
 * change on an error row is not reported by its parent, and the parent reports only replacement of
 * the whole collection. Table, Key, MaxLength and ForeignKey annotations carry the mapping to the
 * database.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    /// <summary>
    /// The table name differs from the class name, so without this attribute the mapper would
    /// derive a name from the class or its set instead of using ReturnStatusDetail.
    /// </summary>
    [Table("ReturnStatusDetail")]
    public class ReturnStatusModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs the primary key; error rows carry this same number in their own ReturnStatusId to
        /// belong to this status row.
        /// </summary>
        private int _returnStatusId;
        private int _clientId;
        private string _gstin;
        private string _formName;
        private string _filingPeriod;
        private string _transID;
        private string _refID;
        private string _statusCode;
        private string _remark;
        private string _acknowledgementNo;
        /// <summary>
        /// Stored as a single byte, so any value from 0 to 255 is accepted; the setter does not
        /// limit it to 0 or 1.
        /// </summary>
        private Byte _checkedFlag;
        /// <summary>
        /// Starts null, and nothing in this class creates the collection, so a caller or the data
        /// loader has to assign one before error rows can be added.
        /// </summary>
        private ObservableCollection<ReturnStatusErrorDetail> _returnStatusErrorDetails;

        /// <summary>
        /// Primary key of ReturnStatusDetail and the principal side of the error-row relationship.
        /// Changing it on a loaded object does not update ReturnStatusId on rows already in
        /// ReturnStatusErrorDetails.
        /// </summary>
        [Key]
        public int ReturnStatusId
        {
            get
            {
                return _returnStatusId;
            }

            set
            {
                // An unchanged key returns here, so re-assigning the same number raises nothing.
                if (_returnStatusId == value)
                {
                    return;
                }
                _returnStatusId = value;
                OnPropertyChanged("ReturnStatusId");
            }
        }
        public int ClientId
        {
            get
            {
                return _clientId;
            }

            set
            {
                if (_clientId == value)
                {
                    return;
                }
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }
        public string GSTIN
        {
            get
            {
                return _gstin;
            }

            set
            {
                // Exact ordinal match, so differences only in case or whitespace count as a change
                // and raise GSTIN; null against null does not.
                if (String.Equals(_gstin, value, StringComparison.Ordinal))
                {
                    return;
                }
                _gstin = value;
                OnPropertyChanged("GSTIN");
            }
        }
        public string FormName
        {
            get
            {
                return _formName;
            }

            set
            {
                if (String.Equals(_formName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _formName = value;
                OnPropertyChanged("FormName");
            }
        }
        /// <summary>
        /// MaxLength(10) sets the column size and makes validation reject longer values, e.g. an
        /// 11-character period. The setter itself accepts any length, so the limit bites only when
        /// validation or a save runs.
        /// </summary>
        [MaxLength(10)]
        public string FilingPeriod
        {
            get
            {
                return _filingPeriod;
            }

            set
            {
                if (String.Equals(_filingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _filingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }
        public string TransID
        {
            get
            {
                return _transID;
            }

            set
            {
                // Same ordinal rule as the other strings: null to an empty string counts as a
                // change, because String.Equals treats null and empty as different.
                if (String.Equals(_transID, value, StringComparison.Ordinal))
                {
                    return;
                }
                _transID = value;
                OnPropertyChanged("TransID");
            }
        }
        public string RefID
        {
            get
            {
                return _refID;
            }

            set
            {
                if (String.Equals(_refID, value, StringComparison.Ordinal))
                {
                    return;
                }
                _refID = value;
                OnPropertyChanged("RefID");
            }
        }
        public string StatusCode
        {
            get
            {
                return _statusCode;
            }

            set
            {
                if (String.Equals(_statusCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusCode = value;
                OnPropertyChanged("StatusCode");
            }
        }
        public string Remark
        {
            get
            {
                return _remark;
            }

            set
            {
                if (String.Equals(_remark, value, StringComparison.Ordinal))
                {
                    return;
                }
                _remark = value;
                OnPropertyChanged("Remark");
            }
        }
        public string AcknowledgementNo
        {
            get
            {
                return _acknowledgementNo;
            }

            set
            {
                if (String.Equals(_acknowledgementNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _acknowledgementNo = value;
                OnPropertyChanged("AcknowledgementNo");
            }
        }
        public Byte CheckedFlag
        {
            get
            {
                return _checkedFlag;
            }

            set
            {
                // Bytes compare by value, so writing the same flag again stays silent, while a
                // change such as 0 to 1 raises CheckedFlag.
                if (_checkedFlag == value)
                {
                    return;
                }
                _checkedFlag = value;
                OnPropertyChanged("CheckedFlag");
            }
        }
        /// <summary>
        /// On a collection navigation, ForeignKey names the property on the dependent type, here
        /// ReturnStatusErrorDetail.ReturnStatusId, which matches each error row to its parent's
        /// key. Being virtual lets an Entity Framework proxy override the property for lazy
        /// loading.
        /// </summary>
        [ForeignKey("ReturnStatusId")]
        public virtual ObservableCollection<ReturnStatusErrorDetail> ReturnStatusErrorDetails
        {
            get
            {
                return _returnStatusErrorDetails;
            }

            set
            {
                // ObservableCollection does not override Equals, so this is a reference check.
                // Assigning a different collection with the same items still raises, and adding or
                // removing items raises nothing here; listeners for item changes must subscribe to
                // the collection's CollectionChanged.
                if (object.Equals(_returnStatusErrorDetails, value))
                {
                    return;
                }
                _returnStatusErrorDetails = value;
                OnPropertyChanged("ReturnStatusErrorDetails");
            }
        }
        /// <summary>
        /// Nested type, so outside code names it ReturnStatusModel.ReturnStatusErrorDetail. It maps
        /// to its own ReturnStatusErrorDetail table and stores each of its fields exactly as
        /// assigned, with no checks beyond the equality test in each setter.
        /// </summary>
        [Table("ReturnStatusErrorDetail")]
        public class ReturnStatusErrorDetail : INotifyPropertyChanged
        {
            private int _id;
            private int _returnStatusId;
            private string _sectionName;
            private string _errorCode;
            private string _errorMsg;
            private string _supplierTIN;
            private string _stateCode;
            private string _invNo;
            /// <summary>
            /// The nullable dates let rows without a date hold null rather than DateTime.MinValue,
            /// and null survives the round trip through the setter unchanged.
            /// </summary>
            private DateTime? _invDate;
            private string _orgInvNo;
            private DateTime? _orgInvDate;
            private string _noteDocEntryShippingBillNo;
            private DateTime? _noteDocEntryShippingBillDate;
            private string _orgNoteDocEntryShippingBillNo;
            private DateTime? _orgNoteDocEntryShippingBillDate;
            private string _supplyEcomType;
            /// <summary>
            /// No Column attribute is given, so by convention the column name comes from the
            /// property name as spelled; renaming the property changes the mapping.
            /// </summary>
            private string _receipientName;
            private string _noteType;
            private string _itemType;
            private string _originalGSTIN;
            private string _originalName;
            private string _hSN;
            private string _eTIN;
            private string _merchantID;
            private string _reasonITCReversal;

            /// <summary>
            /// Key of the error table, separate from ReturnStatusId, so one status row can own many
            /// error rows with distinct Ids.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }

                set
                {
                    if (_id == value)
                    {
                        return;
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
            
            /// <summary>
            /// Foreign key named by the parent's ForeignKey attribute; a row loads into a parent's
            /// ReturnStatusErrorDetails only when this equals that parent's ReturnStatusId.
            /// </summary>
            public int ReturnStatusId
            {
                get
                {
                    return _returnStatusId;
                }

                set
                {
                    if (_returnStatusId == value)
                    {
                        return;
                    }
                    _returnStatusId = value;
                    OnPropertyChanged("ReturnStatusId");
                }
            }
            public string SectionName
            {
                get
                {
                    return _sectionName;
                }

                set
                {
                    // Ordinal string check, as in the parent: case-only changes raise SectionName,
                    // and null to null returns early.
                    if (String.Equals(_sectionName, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _sectionName = value;
                    OnPropertyChanged("SectionName");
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
                    if (String.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            public string ErrorMsg
            {
                get
                {
                    return _errorMsg;
                }

                set
                {
                    if (String.Equals(_errorMsg, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _errorMsg = value;
                    OnPropertyChanged("ErrorMsg");
                }
            }
            public string SupplierTIN
            {
                get
                {
                    return _supplierTIN;
                }

                set
                {
                    if (String.Equals(_supplierTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _supplierTIN = value;
                    OnPropertyChanged("SupplierTIN");
                }
            }
            public string StateCode
            {
                get
                {
                    return _stateCode;
                }

                set
                {
                    if (String.Equals(_stateCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _stateCode = value;
                    OnPropertyChanged("StateCode");
                }
            }
            public string InvNo
            {
                get
                {
                    return _invNo;
                }

                set
                {
                    if (String.Equals(_invNo, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _invNo = value;
                    OnPropertyChanged("InvNo");
                }
            }
            public DateTime? InvDate
            {
                get
                {
                    return _invDate;
                }

                set
                {
                    // Lifted comparison: null to null returns early, and null to a date or a date
                    // to null raises InvDate. Two dates compare by ticks and ignore DateTimeKind,
                    // so the same day with a different time counts as a change, but the same
                    // instant marked Local versus Utc does not.
                    if (_invDate == value)
                    {
                        return;
                    }
                    _invDate = value;
                    OnPropertyChanged("InvDate");
                }
            }
            public string OrgInvNo
            {
                get
                {
                    return _orgInvNo;
                }

                set
                {
                    if (String.Equals(_orgInvNo, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _orgInvNo = value;
                    OnPropertyChanged("OrgInvNo");
                }
            }
            public DateTime? OrgInvDate
            {
                get
                {
                    return _orgInvDate;
                }

                set
                {
                    // Same tick-based rule as InvDate, so a time-of-day difference alone raises
                    // OrgInvDate.
                    if (_orgInvDate == value)
                    {
                        return;
                    }
                    _orgInvDate = value;
                    OnPropertyChanged("OrgInvDate");
                }
            }
            public string NoteDocEntryShippingBillNo
            {
                get
                {
                    return _noteDocEntryShippingBillNo;
                }

                set
                {
                    if (String.Equals(_noteDocEntryShippingBillNo, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _noteDocEntryShippingBillNo = value;
                    OnPropertyChanged("NoteDocEntryShippingBillNo");
                }
            }
            public DateTime? NoteDocEntryShippingBillDate
            {
                get
                {
                    return _noteDocEntryShippingBillDate;
                }

                set
                {
                    // Same nullable rule: clearing a set date to null raises
                    // NoteDocEntryShippingBillDate once, and clearing it again raises nothing.
                    if (_noteDocEntryShippingBillDate == value)
                    {
                        return;
                    }
                    _noteDocEntryShippingBillDate = value;
                    OnPropertyChanged("NoteDocEntryShippingBillDate");
                }
            }
            public string OrgNoteDocEntryShippingBillNo
            {
                get
                {
                    return _orgNoteDocEntryShippingBillNo;
                }

                set
                {
                    if (String.Equals(_orgNoteDocEntryShippingBillNo, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _orgNoteDocEntryShippingBillNo = value;
                    OnPropertyChanged("OrgNoteDocEntryShippingBillNo");
                }
            }
            public DateTime? OrgNoteDocEntryShippingBillDate
            {
                get
                {
                    return _orgNoteDocEntryShippingBillDate;
                }

                set
                {
                    if (_orgNoteDocEntryShippingBillDate == value)
                    {
                        return;
                    }
                    _orgNoteDocEntryShippingBillDate = value;
                    OnPropertyChanged("OrgNoteDocEntryShippingBillDate");
                }
            }
            public string SupplyEcomType
            {
                get
                {
                    return _supplyEcomType;
                }

                set
                {
                    if (String.Equals(_supplyEcomType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _supplyEcomType = value;
                    OnPropertyChanged("SupplyEcomType");
                }
            }
            public string ReceipientName
            {
                get
                {
                    return _receipientName;
                }

                set
                {
                    if (String.Equals(_receipientName, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _receipientName = value;
                    OnPropertyChanged("ReceipientName");
                }
            }
            public string NoteType
            {
                get
                {
                    return _noteType;
                }

                set
                {
                    if (String.Equals(_noteType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _noteType = value;
                    OnPropertyChanged("NoteType");
                }
            }
            public string ItemType
            {
                get
                {
                    return _itemType;
                }

                set
                {
                    if (String.Equals(_itemType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _itemType = value;
                    OnPropertyChanged("ItemType");
                }
            }
            public string OriginalGSTIN
            {
                get
                {
                    return _originalGSTIN;
                }

                set
                {
                    if (String.Equals(_originalGSTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _originalGSTIN = value;
                    OnPropertyChanged("OriginalGSTIN");
                }
            }
            public string OriginalName
            {
                get
                {
                    return _originalName;
                }

                set
                {
                    if (String.Equals(_originalName, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _originalName = value;
                    OnPropertyChanged("OriginalName");
                }
            }
            public string HSN
            {
                get
                {
                    return _hSN;
                }

                set
                {
                    // Ordinal match on HSN, so values that differ only by leading zeros or spaces
                    // are treated as different and raise the event.
                    if (String.Equals(_hSN, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _hSN = value;
                    OnPropertyChanged("HSN");
                }
            }
            public string ETIN
            {
                get
                {
                    return _eTIN;
                }

                set
                {
                    if (String.Equals(_eTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _eTIN = value;
                    OnPropertyChanged("ETIN");
                }
            }
            public string MerchantID
            {
                get
                {
                    return _merchantID;
                }

                set
                {
                    if (String.Equals(_merchantID, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _merchantID = value;
                    OnPropertyChanged("MerchantID");
                }
            }
            public string ReasonITCReversal
            {
                get
                {
                    return _reasonITCReversal;
                }

                set
                {
                    if (String.Equals(_reasonITCReversal, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _reasonITCReversal = value;
                    OnPropertyChanged("ReasonITCReversal");
                }
            }

            #region Event        
            /// <summary>
            /// This event belongs to each error row alone; the parent's PropertyChanged does not
            /// forward it, so views must subscribe per row to see field changes.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy keeps the null check and the call on the same delegate if a
                // handler is removed on another thread in between.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion Event
        }
        #region Event        
        /// <summary>
        /// Parent-level event; it fires for the parent's own properties and for replacement of
        /// ReturnStatusErrorDetails, not for edits inside error rows.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first guards against a subscriber leaving between the null test
            // and the invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Event
    }
}
