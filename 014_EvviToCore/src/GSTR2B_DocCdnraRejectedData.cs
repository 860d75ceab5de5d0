/*
 * Defines change-notifying row classes, nested in Gstr2B, for rejected GSTR-2B document data; the
 * ones marked with Table map to their own database tables. Every property works the same way: the
 * setter compares the new value with its backing field, returns early if nothing changed, and
 * otherwise stores it and calls OnPropertyChanged with the property's name. That method reads the
 * class's delegate and, when handlers are subscribed, passes them a PropertyChangedEventArgs
 * naming the property. The equality test depends on the type: ordinal comparison for strings,
 * Nullable.Equals for nullable numbers and dates, and == for int and byte. Properties marked
 * NotMapped stay in memory only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class DocCdnraRejData : INotifyPropertyChanged
        {

            #region Public Variables

            /// <summary>
            /// The setter returns before storing when the value is unchanged, so assigning the same
            /// status repeatedly raises no notification.
            /// </summary>
            public String ImsStatus
            {
                get { return _imsStatus; }
                set
                {
                    // Ordinal comparison is case-sensitive, and it treats null and the empty
                    // string as different. Changing "a" to "A", or null to "", both count as
                    // changes and raise the event.
                    if (String.Equals(_imsStatus, value, StringComparison.Ordinal))
                        return;
                    _imsStatus = value;
                    // The name is a plain string literal, so it must match the property name
                    // exactly; if the property is renamed and this string is not, subscribers that
                    // filter by name will stop reacting.
                    OnPropertyChanged("ImsStatus");
                }
            }

            public String ItcRedReq
            {
                get { return _itcRedReq; }
                set
                {
                    if (String.Equals(_itcRedReq, value, StringComparison.Ordinal))
                        return;
                    _itcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and assigns nothing to the field. Until a value is
            /// set, the backing nullable double stays null, not 0.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> DeclIgst
            {
                get { return _declIgst; }
                set
                {
                    // Nullable.Equals treats two nulls as equal but null and 0 as different. If
                    // the field is null, setting 0 raises DeclIgst; setting 0 again does not.
                    if (Nullable.Equals(_declIgst, value))
                        return;
                    _declIgst = value;
                    OnPropertyChanged("DeclIgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> DeclSgst
            {
                get { return _declSgst; }
                set
                {
                    if (Nullable.Equals(_declSgst, value))
                        return;
                    _declSgst = value;
                    OnPropertyChanged("DeclSgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> DeclCgst
            {
                get { return _declCgst; }
                set
                {
                    if (Nullable.Equals(_declCgst, value))
                        return;
                    _declCgst = value;
                    OnPropertyChanged("DeclCgst");
                }
            }

            /// <summary>
            /// Unlike the other three declared amounts, DeclCess has no DefaultValue attribute,
            /// though its setter behaves the same way.
            /// </summary>
            public Nullable<double> DeclCess
            {
                get { return _declCess; }
                set
                {
                    if (Nullable.Equals(_declCess, value))
                        return;
                    _declCess = value;
                    OnPropertyChanged("DeclCess");
                }
            }

            /// <summary>
            /// Remarks follows the same ordinal rule, so whitespace or case edits count as changes
            /// and raise the event.
            /// </summary>
            public String Remarks
            {
                get { return _remarks; }
                set
                {
                    if (String.Equals(_remarks, value, StringComparison.Ordinal))
                        return;
                    _remarks = value;
                    OnPropertyChanged("Remarks");
                }
            }

            #endregion Public Variables

            #region Events

            /// <summary>
            /// The explicit add and remove accessors keep subscribers in _propertyChanged.
            /// OnPropertyChanged reads that same field, so both must refer to one delegate or
            /// handlers will never be called.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            #endregion Events

            #region OnPropertyChange

            /// <summary>
            /// Public and virtual, so a caller can raise a notification for any name and a subclass
            /// can override how the event is raised. It is invoked only after a backing field has
            /// already been updated.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local first. If another thread removes the last
                // handler between the null check and the call, the copy still holds the handlers,
                // so the call does not hit a null delegate.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion OnPropertyChange
        }

        /// <summary>
        /// Mapped to the FormGSTR2BDocIsdRejectedData table. Id is the key and Gstr2BId is
        /// required; TotalAmount and Flag are not stored.
        /// </summary>
        [Table("FormGSTR2BDocIsdRejectedData")]
        public class DocIsdRejData : INotifyPropertyChanged
        {

            #region Private Variables

            /// <summary>
            /// These fields back the public properties one-to-one. The properties are the only code
            /// here that writes them, which is what keeps field changes and PropertyChanged in
            /// step.
            /// </summary>
            int _id;
            int _Gstr2BId;
            String _ctin;
            String _tradeName;
            /// <summary>
            /// The explicit null matches the default value of a nullable date; the dates, like the
            /// nullable amounts, start out empty.
            /// </summary>
            System.DateTime? _supplierFilingDate = null;
            String _supplierFilingPeriod;
            String _documentType;
            String _documentNumber;
            DateTime? _documentDate = null;
            String _originalInvoiceNumber;
            DateTime? _originalInvoiceDate = null;
            Nullable<double> _igst;
            Nullable<double> _cgst;
            Nullable<double> _sgst;
            Nullable<double> _cess;
            String _EligibleForITC;
            /// <summary>
            /// A single byte, so values are limited to 0 through 255 and the field starts at 0.
            /// </summary>
            byte _reconcilationFlag;
            Nullable<double> _totalAmount;
            String _flag;

            #endregion Private Variables

            #region Public Variables

            /// <summary>
            /// Key marks Id as the primary key for the Table mapping. Setting the same number again
            /// raises no event.
            /// </summary>
            [Key]
            public Int32 Id
            {
                get { return _id; }
                set
                {
                    // Plain integer equality. Because Id starts at 0, assigning 0 to a new
                    // instance raises no notification.
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required applies to validation and mapping. Because an int can never be null, 0
            /// still passes the attribute's null check.
            /// </summary>
            [Required]
            public Int32 Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public String Ctin
            {
                get { return _ctin; }
                set
                {
                    // Same ordinal rule as the other strings, so a Ctin that differs only in case
                    // is treated as a new value.
                    if (String.Equals(_ctin, value, StringComparison.Ordinal))
                        return;
                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public String TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (String.Equals(_tradeName, value, StringComparison.Ordinal))
                        return;
                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            public System.DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    // For non-null values Nullable.Equals uses DateTime equality, which compares
                    // ticks and ignores DateTimeKind. The same ticks marked Utc or Local count as
                    // unchanged and raise no event.
                    if (Nullable.Equals(_supplierFilingDate, value))
                        return;
                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            public String SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (String.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public String DocumentType
            {
                get { return _documentType; }
                set
                {
                    if (String.Equals(_documentType, value, StringComparison.Ordinal))
                        return;
                    _documentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }

            public String DocumentNumber
            {
                get { return _documentNumber; }
                set
                {
                    if (String.Equals(_documentNumber, value, StringComparison.Ordinal))
                        return;
                    _documentNumber = value;
                    OnPropertyChanged("DocumentNumber");
                }
            }

            public DateTime? DocumentDate
            {
                get { return _documentDate; }
                set
                {
                    if (Nullable.Equals(_documentDate, value))
                        return;
                    _documentDate = value;
                    OnPropertyChanged("DocumentDate");
                }
            }

            public String OriginalInvoiceNumber
            {
                get { return _originalInvoiceNumber; }
                set
                {
                    if (String.Equals(_originalInvoiceNumber, value, StringComparison.Ordinal))
                        return;
                    _originalInvoiceNumber = value;
                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get { return _originalInvoiceDate; }
                set
                {
                    if (Nullable.Equals(_originalInvoiceDate, value))
                        return;
                    _originalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// As with the other amounts, DefaultValue(0) does not initialise the field: Igst reads
            /// null until it is set.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> Igst
            {
                get { return _igst; }
                set
                {
                    if (Nullable.Equals(_igst, value))
                        return;
                    _igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cgst
            {
                get { return _cgst; }
                set
                {
                    if (Nullable.Equals(_cgst, value))
                        return;
                    _cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Sgst
            {
                get { return _sgst; }
                set
                {
                    if (Nullable.Equals(_sgst, value))
                        return;
                    _sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cess
            {
                get { return _cess; }
                set
                {
                    if (Nullable.Equals(_cess, value))
                        return;
                    _cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// EligibleForITC is kept as free text; the setter applies no check beyond the ordinal
            /// change test.
            /// </summary>
            public String EligibleForITC
            {
                get { return _EligibleForITC; }
                set
                {
                    if (String.Equals(_EligibleForITC, value, StringComparison.Ordinal))
                        return;
                    _EligibleForITC = value;
                    OnPropertyChanged("EligibleForITC");
                }
            }

            /// <summary>
            /// The byte comparison works like the integer ones. Writing the current flag value
            /// again is a no-op.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value)
                        return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// NotMapped leaves TotalAmount out of the table, so its value exists only in memory
            /// and is not populated when a row is loaded.
            /// </summary>
            [NotMapped()]
            public Nullable<double> TotalAmount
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
            /// Flag is also NotMapped and lives only in memory, though it raises PropertyChanged
            /// like every other property.
            /// </summary>
            [NotMapped()]
            public String Flag
            {
                get { return _flag; }
                set
                {
                    if (String.Equals(_flag, value, StringComparison.Ordinal))
                        return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            #endregion Public Variables

            #region Events

            /// <summary>
            /// The field: target puts NonSerialized on the event's backing delegate. Binary
            /// serialization then skips the subscribers, which are often objects that are not
            /// serializable.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion Events

            #region OnPropertyChange

            /// <summary>
            /// Same pattern as in DocCdnraRejData, except it reads the field-like event directly
            /// instead of a separate delegate field.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying to a local avoids a race in which the last handler is removed between
                // the null check and the call.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion OnPropertyChange
        }

        /// <summary>
        /// Mapped to FormGSTR2BDocIsdaRejectedData. It has the same members and change rules as
        /// DocIsdRejData, plus three properties for the original document's type, number and date.
        /// </summary>
        [Table("FormGSTR2BDocIsdaRejectedData")]
        public class DocIsdaRejData : INotifyPropertyChanged
        {

            #region Private Variables

            /// <summary>
            /// These fields back the public properties one-to-one. Compared with DocIsdRejData,
            /// only the three _originalDocument fields are new.
            /// </summary>
            int _id;
            int _Gstr2BId;
            String _ctin;
            String _tradeName;
            System.DateTime? _supplierFilingDate = null;
            String _supplierFilingPeriod;
            /// <summary>
            /// The original-document fields are separate from the current DocumentType,
            /// DocumentNumber and DocumentDate, and from the OriginalInvoice pair, so a row holds
            /// three sets of document identifiers.
            /// </summary>
            String _originalDocumentType;
            String _originalDocumentNumber;
            DateTime? _originalDocumentDate = null;
            String _documentType;
            String _documentNumber;
            DateTime? _documentDate = null;
            String _originalInvoiceNumber;
            DateTime? _originalInvoiceDate = null;
            Nullable<double> _igst;
            Nullable<double> _cgst;
            Nullable<double> _sgst;
            Nullable<double> _cess;
            String _EligibleForITC;
            byte _reconcilationFlag;
            Nullable<double> _totalAmount;
            String _flag;
            #endregion Private Variables

            #region Public Variables

            [Key]
            public Int32 Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            [Required]
            public Int32 Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public String Ctin
            {
                get { return _ctin; }
                set
                {
                    if (String.Equals(_ctin, value, StringComparison.Ordinal))
                        return;
                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public String TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (String.Equals(_tradeName, value, StringComparison.Ordinal))
                        return;
                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            public System.DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    if (Nullable.Equals(_supplierFilingDate, value))
                        return;
                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            public String SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (String.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// Uses ordinal string comparison like the rest, so "inv" and "INV" count as different
            /// original document types.
            /// </summary>
            public String OriginalDocumentType
            {
                get { return _originalDocumentType; }
                set
                {
                    if (String.Equals(_originalDocumentType, value, StringComparison.Ordinal))
                        return;
                    _originalDocumentType = value;
                    OnPropertyChanged("OriginalDocumentType");
                }
            }

            public String OriginalDocumentNumber
            {
                get { return _originalDocumentNumber; }
                set
                {
                    if (String.Equals(_originalDocumentNumber, value, StringComparison.Ordinal))
                        return;
                    _originalDocumentNumber = value;
                    OnPropertyChanged("OriginalDocumentNumber");
                }
            }

            /// <summary>
            /// Follows the DateTime rule used elsewhere: equal ticks with a different Kind are not
            /// treated as a change.
            /// </summary>
            public DateTime? OriginalDocumentDate
            {
                get { return _originalDocumentDate; }
                set
                {
                    if (Nullable.Equals(_originalDocumentDate, value))
                        return;
                    _originalDocumentDate = value;
                    OnPropertyChanged("OriginalDocumentDate");
                }
            }

            public String DocumentType
            {
                get { return _documentType; }
                set
                {
                    if (String.Equals(_documentType, value, StringComparison.Ordinal))
                        return;
                    _documentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }

            public String DocumentNumber
            {
                get { return _documentNumber; }
                set
                {
                    if (String.Equals(_documentNumber, value, StringComparison.Ordinal))
                        return;
                    _documentNumber = value;
                    OnPropertyChanged("DocumentNumber");
                }
            }

            public DateTime? DocumentDate
            {
                get { return _documentDate; }
                set
                {
                    if (Nullable.Equals(_documentDate, value))
                        return;
                    _documentDate = value;
                    OnPropertyChanged("DocumentDate");
                }
            }

            public String OriginalInvoiceNumber
            {
                get { return _originalInvoiceNumber; }
                set
                {
                    if (String.Equals(_originalInvoiceNumber, value, StringComparison.Ordinal))
                        return;
                    _originalInvoiceNumber = value;
                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get { return _originalInvoiceDate; }
                set
                {
                    if (Nullable.Equals(_originalInvoiceDate, value))
                        return;
                    _originalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// The nullable amounts start null; DefaultValue(0) does not put 0 into the field.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> Igst
            {
                get { return _igst; }
                set
                {
                    if (Nullable.Equals(_igst, value))
                        return;
                    _igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cgst
            {
                get { return _cgst; }
                set
                {
                    if (Nullable.Equals(_cgst, value))
                        return;
                    _cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Sgst
            {
                get { return _sgst; }
                set
                {
                    if (Nullable.Equals(_sgst, value))
                        return;
                    _sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cess
            {
                get { return _cess; }
                set
                {
                    if (Nullable.Equals(_cess, value))
                        return;
                    _cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            public String EligibleForITC
            {
                get { return _EligibleForITC; }
                set
                {
                    if (String.Equals(_EligibleForITC, value, StringComparison.Ordinal))
                        return;
                    _EligibleForITC = value;
                    OnPropertyChanged("EligibleForITC");
                }
            }

            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value)
                        return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// Not mapped to a column, so TotalAmount is not saved or loaded through the table
            /// mapping.
            /// </summary>
            [NotMapped()]
            public Nullable<double> TotalAmount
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

            [NotMapped()]
            public String Flag
            {
                get { return _flag; }
                set
                {
                    if (String.Equals(_flag, value, StringComparison.Ordinal))
                        return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            #endregion Public Variables

            #region Events

            /// <summary>
            /// NonSerialized on the backing delegate keeps subscribers out of binary serialized
            /// data for this class as well.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion Events

            #region OnPropertyChange

            /// <summary>
            /// A subclass that overrides this must still invoke PropertyChanged itself, or no
            /// setter in this class will notify anyone.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion OnPropertyChange
        }

        [Table("FormGSTR2BDocImpgRejectedData")]
        public partial class DocImpgRejData : INotifyPropertyChanged
        {

            #region Private Variables

            /// <summary>
            /// DocImpgRejData holds port, bill-of-entry, IGST, cess and amendment values. The
            /// _propertyChanged field below is what its notifications go through.
            /// </summary>
            int _id;
            int _Gstr2BId;
            System.DateTime? _icegateReferenceDate = null;
            DateTime? _portCodeDate = null;
            String _portCode;
            String _portName;
            String _billOfEntryNumber;
            DateTime? _billOfEntryDate = null;
            String _isAmended;
            Nullable<double> _igst;
            Nullable<double> _cess;
            Nullable<double> _totalAmount;
            byte _reconcilationFlag;
            Nullable<double> _amendmentIgst;
            String _eligibilityForItc;
            /// <summary>
            /// Unlike the nullable amounts, these two are plain doubles and start at 0; they can
            /// never be empty.
            /// </summary>
            double _igstAmendedIgst;
            double _cessAmendedCess;
            String _flag;
            String _tempReportType;
            String _location;
            String _stName;
            /// <summary>
            /// Here NonSerialized is placed directly on a plain delegate field, which has the same
            /// effect as the field: target used on the event declarations in the other classes.
            /// </summary>
            [NonSerialized()]
            PropertyChangedEventHandler _propertyChanged;
            #endregion Private Variables

            #region Public Variables

            /// <summary>
            /// Key marks Id as the primary key for the FormGSTR2BDocImpgRejectedData mapping, and
            /// changing it raises the event like any other property.
            /// </summary>
            [Key]
            public Int32 Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// An int that can never be null, so Required is always met; 0 still passes.
            /// </summary>
            [Required]
            public Int32 Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// Nullable date that starts null; clearing it back to null raises the event only if a
            /// value was set before.
            /// </summary>
            public System.DateTime? IcegateReferenceDate
            {
                get { return _icegateReferenceDate; }
                set
                {
                    // Two nulls compare equal, so assigning null to an empty date is ignored,
                    // while null versus any date counts as a change.
                    if (Nullable.Equals(_icegateReferenceDate, value))
                        return;
                    _icegateReferenceDate = value;
                    OnPropertyChanged("IcegateReferenceDate");
                }
            }

            #endregion Public Variables
        }
    }
}
