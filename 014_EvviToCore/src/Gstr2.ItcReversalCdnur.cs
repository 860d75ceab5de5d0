/*
 * Defines change-notifying data holders for a Gstr2 return: an ITCReversal record of reversal and
 * other amounts per tax head, a CDNur row mapped to table FormGSTR2CDNUR holding note, invoice,
 * tax and ITC total fields, and an IsdDtls row mapped to FormGSTR2ISD holding document and
 * counterparty fields. Every property setter shown follows one pattern: compare the incoming value
 * with the stored one, return at once when they are equal, and otherwise store it and raise
 * PropertyChanged with the property's own name, so bound listeners hear only of real changes. The
 * Entity Framework attributes mark Id as the key and keep trade-name fields out of the database
 * mapping. No method depends on another being called first.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2
    {
        public partial class ITCReversal : INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValue(0) is component-model metadata read by designers and some serializers;
            /// it does not initialise anything, so this nullable amount reads null until a value is
            /// assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? RevItcIGSTAmt
            {
                get { return _revItcIGSTAmt; }
                set
                {
                    // The guard uses lifted equality on double?: null to null is no change and
                    // raises nothing, null to 0 or 0 to null is a change and raises, and NaN never
                    // equals itself, so assigning NaN raises a notification every time even when
                    // NaN is already stored.
                    if (_revItcIGSTAmt == value) return;
                    _revItcIGSTAmt = value;
                    OnPropertyChanged("RevItcIGSTAmt");
                }
            }
            /// <summary>
            /// Same guard and notification rule as the IGST reversal amount; each tax head is
            /// stored and notified on its own, so setting CGST does not touch or announce SGST.
            /// </summary>
            [DefaultValue(0)]
            public double? RevItcCGSTAmt
            {
                get { return _revItcCGSTAmt; }
                set
                {
                    if (_revItcCGSTAmt == value) return;
                    _revItcCGSTAmt = value;
                    OnPropertyChanged("RevItcCGSTAmt");
                }
            }
            /// <summary>
            /// SGST reversal amount; like its siblings it is not derived from or checked against
            /// any other field here.
            /// </summary>
            [DefaultValue(0)]
            public double? RevItcSGSTAmt
            {
                get { return _revItcSGSTAmt; }
                set
                {
                    if (_revItcSGSTAmt == value) return;
                    _revItcSGSTAmt = value;
                    OnPropertyChanged("RevItcSGSTAmt");
                }
            }
            /// <summary>
            /// Cess reversal amount, fourth of the RevItc group of IGST, CGST, SGST and cess.
            /// </summary>
            [DefaultValue(0)]
            public double? RevItcInvCessAmt
            {
                get { return _revItcInvCessAmt; }
                set
                {
                    if (_revItcInvCessAmt == value) return;
                    _revItcInvCessAmt = value;
                    OnPropertyChanged("RevItcInvCessAmt");
                }
            }
            /// <summary>
            /// The Other group mirrors the RevItc group head for head; the two groups are
            /// independent, and nothing in this class sums them or compares one against the other.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherIGSTAmt
            {
                get { return _otherIGSTAmt; }
                set
                {
                    if (_otherIGSTAmt == value) return;
                    _otherIGSTAmt = value;
                    OnPropertyChanged("OtherIGSTAmt");
                }
            }
            /// <summary>
            /// CGST member of the Other group; equal values, including two nulls, raise no
            /// notification.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherCGSTAmt
            {
                get { return _otherCGSTAmt; }
                set
                {
                    if (_otherCGSTAmt == value) return;
                    _otherCGSTAmt = value;
                    OnPropertyChanged("OtherCGSTAmt");
                }
            }
            /// <summary>
            /// SGST member of the Other group, handled exactly like the others.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherSGSTAmt
            {
                get { return _otherSGSTAmt; }
                set
                {
                    if (_otherSGSTAmt == value) return;
                    _otherSGSTAmt = value;
                    OnPropertyChanged("OtherSGSTAmt");
                }
            }
            /// <summary>
            /// Cess member of the Other group, last of the eight nullable amounts in this record.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherInvCessAmt
            {
                get { return _otherInvCessAmt; }
                set
                {
                    if (_otherInvCessAmt == value) return;
                    _otherInvCessAmt = value;
                    OnPropertyChanged("OtherInvCessAmt");
                }
            }

            /// <summary>
            /// Ordinal comparison checks characters exactly: changing only letter case counts as a
            /// change and raises, two nulls count as equal and raise nothing, and null versus an
            /// empty string counts as a change.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (String.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Paired with ErrorMessage; the two are set separately, so a listener may see one
            /// change before the other.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (String.Equals(_errorCode, value, StringComparison.Ordinal)) return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Explicit accessors route subscriptions to a private delegate field; += and -= build
            /// a new combined delegate each time, and removing a handler that was never added
            /// leaves the list unchanged.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }
            /// <summary>
            /// Public and virtual so a subclass can hook or widen notification; any caller can also
            /// raise a notification by name without changing a value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null test means a handler removed on
                // another thread between the test and the call cannot turn the call into a null
                // invocation; the local still holds the list as it was.
                PropertyChangedEventHandler handler = _propertyChanged;
                // With no subscribers the method does nothing, and the setter has already stored
                // the new value, so the value never depends on anyone listening.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Table maps this class to FormGSTR2CDNUR; unlike ITCReversal, each backing field sits
        /// next to its property here, and the event is a field-like event that starts with an empty
        /// handler.
        /// </summary>
        [Table("FormGSTR2CDNUR")]
        public class CDNur : INotifyPropertyChanged
        {
            private int _id;
            /// <summary>
            /// Key makes Id the primary key; as a plain int it reads 0 on a new object until set.
            /// </summary>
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
            /// <summary>
            /// Plain non-nullable int, so an unset value reads 0 rather than null.
            /// </summary>
            private int _gstr2id;
            public int Gstr2Id
            {
                get { return _gstr2id; }
                set
                {
                    if (_gstr2id == value) return;
                    _gstr2id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }
            /// <summary>
            /// Ordinal string compare; for example changing "u" to "U" counts as a change and
            /// raises ctlUploadFlag.
            /// </summary>
            private string _ctluploadflag;
            public string ctlUploadFlag
            {
                get { return _ctluploadflag; }
                set
                {
                    if (String.Equals(_ctluploadflag, value, StringComparison.Ordinal)) return;
                    _ctluploadflag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            /// <summary>
            /// Stored as given; no format or length check is made on assignment.
            /// </summary>
            private string _rtin;
            public string RTIN
            {
                get { return _rtin; }
                set
                {
                    if (String.Equals(_rtin, value, StringComparison.Ordinal)) return;
                    _rtin = value;
                    OnPropertyChanged("RTIN");
                }
            }
            private string _rtintradename;
            /// <summary>
            /// NotMapped keeps this property out of the table, so a row loaded from the database
            /// leaves it null until code fills it in memory, and values set here are never saved.
            /// </summary>
            [NotMapped]
            public string RTINTradeName
            {
                get { return _rtintradename; }
                set
                {
                    if (String.Equals(_rtintradename, value, StringComparison.Ordinal)) return;
                    _rtintradename = value;
                    OnPropertyChanged("RTINTradeName");
                }
            }

            /// <summary>
            /// Free text, not an enum, so any string is accepted and compared ordinally.
            /// </summary>
            private string _actionflag;
            public string ActionFlag
            {
                get { return _actionflag; }
                set
                {
                    if (String.Equals(_actionflag, value, StringComparison.Ordinal)) return;
                    _actionflag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// Stored and compared like any other string; nothing in this class computes or
            /// verifies it.
            /// </summary>
            private string _checksum;
            public string CheckSum
            {
                get { return _checksum; }
                set
                {
                    if (String.Equals(_checksum, value, StringComparison.Ordinal)) return;
                    _checksum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// One of several string-typed codes on this row; none is checked against a fixed set
            /// of values here.
            /// </summary>
            private string _invtype;
            public string InvoiceType
            {
                get { return _invtype; }
                set
                {
                    if (String.Equals(_invtype, value, StringComparison.Ordinal)) return;
                    _invtype = value;
                    OnPropertyChanged("InvoiceType");
                }
            }
            private string _notetype;
            public string NoteType
            {
                get { return _notetype; }
                set
                {
                    if (String.Equals(_notetype, value, StringComparison.Ordinal)) return;
                    _notetype = value;
                    OnPropertyChanged("NoteType");
                }
            }
            /// <summary>
            /// Number kept as a string, so leading zeros and mixed letters survive unchanged.
            /// </summary>
            private string _notenum;
            public string NoteNum
            {
                get { return _notenum; }
                set
                {
                    if (String.Equals(_notenum, value, StringComparison.Ordinal)) return;
                    _notenum = value;
                    OnPropertyChanged("NoteNum");
                }
            }
            private DateTime? _notedate;
            public DateTime? NoteDate
            {
                get { return _notedate; }
                set
                {
                    // DateTime equality compares ticks only, ignoring Kind, so reassigning the
                    // same instant with a different Kind raises nothing and keeps the previously
                    // stored Kind.
                    if (_notedate == value) return;
                    _notedate = value;
                    OnPropertyChanged("NoteDate");
                }
            }
            private string _reason;
            public string Reason
            {
                get { return _reason; }
                set
                {
                    if (String.Equals(_reason, value, StringComparison.Ordinal)) return;
                    _reason = value;
                    OnPropertyChanged("Reason");
                }
            }
            /// <summary>
            /// String, not bool, so any text is accepted as-is.
            /// </summary>
            private string _pregstregime;
            public string PreGSTRegime
            {
                get { return _pregstregime; }
                set
                {
                    if (String.Equals(_pregstregime, value, StringComparison.Ordinal)) return;
                    _pregstregime = value;
                    OnPropertyChanged("PreGSTRegime");
                }
            }
            private string _invnum;
            public string InvoiceNum
            {
                get { return _invnum; }
                set
                {
                    if (String.Equals(_invnum, value, StringComparison.Ordinal)) return;
                    _invnum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }
            /// <summary>
            /// Nullable date with the same tick-only comparison as NoteDate.
            /// </summary>
            private DateTime? _invdate;
            public DateTime? InvoiceDate
            {
                get { return _invdate; }
                set
                {
                    if (_invdate == value) return;
                    _invdate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }
            /// <summary>
            /// Unlike the tax amounts below it carries no DefaultValue attribute, yet it starts
            /// null just the same, since that attribute never sets values.
            /// </summary>
            private double? _notevalue;
            public double? NoteValue
            {
                get { return _notevalue; }
                set
                {
                    if (_notevalue == value) return;
                    _notevalue = value;
                    OnPropertyChanged("NoteValue");
                }
            }
            private int _lineno;
            /// <summary>
            /// For this non-nullable int the DefaultValue(0) metadata agrees with the value a new
            /// object actually has.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get { return _lineno; }
                set
                {
                    if (_lineno == value) return;
                    _lineno = value;
                    OnPropertyChanged("LineNo");
                }
            }
            private double? _rate;
            /// <summary>
            /// Nullable rate; nothing here relates it to TaxableValue or the tax amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    if (_rate == value) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }
            private double? _taxablevalue;
            /// <summary>
            /// Stored independently; the tax amounts are not computed from it, so e.g. setting
            /// TaxableValue to 100 and Rate to 18 leaves IGSTAmt unchanged.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxablevalue; }
                set
                {
                    if (_taxablevalue == value) return;
                    _taxablevalue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
            private double? _igstamt;
            /// <summary>
            /// IGST amount; like CGST, SGST and cess below, it is stored exactly as assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _igstamt; }
                set
                {
                    if (_igstamt == value) return;
                    _igstamt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }
            private double? _cgstamt;
            /// <summary>
            /// CGST amount with the usual nullable-double guard.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _cgstamt; }
                set
                {
                    if (_cgstamt == value) return;
                    _cgstamt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
            private double? _sgstamt;
            /// <summary>
            /// SGST amount with the usual nullable-double guard.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sgstamt; }
                set
                {
                    if (_sgstamt == value) return;
                    _sgstamt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
            private double? _invcessamt;
            /// <summary>
            /// Cess amount with the usual nullable-double guard.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invcessamt; }
                set
                {
                    if (_invcessamt == value) return;
                    _invcessamt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private byte _reconcilationflag;
            /// <summary>
            /// A byte holds 0 to 255 and starts at 0; the setter applies no further range check.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return _reconcilationflag; }
                set
                {
                    if (_reconcilationflag == value) return;
                    _reconcilationflag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            private string _itceligtype;
            /// <summary>
            /// Eligibility kept as a string, compared ordinally like the other codes.
            /// </summary>
            public string ITCEligibilityType
            {
                get { return _itceligtype; }
                set
                {
                    if (String.Equals(_itceligtype, value, StringComparison.Ordinal)) return;
                    _itceligtype = value;
                    OnPropertyChanged("ITCEligibilityType");
                }
            }
            private double? _totalitcavailigst;
            /// <summary>
            /// The TotalITCAvailable amounts are stored independently of the tax amounts above;
            /// nothing here derives them or caps them at IGSTAmt and the rest.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalITCAvailableIGST
            {
                get { return _totalitcavailigst; }
                set
                {
                    if (_totalitcavailigst == value) return;
                    _totalitcavailigst = value;
                    OnPropertyChanged("TotalITCAvailableIGST");
                }
            }
            private double? _totalitcavailcgst;
            /// <summary>
            /// CGST member of the available-ITC totals.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalITCAvailableCGST
            {
                get { return _totalitcavailcgst; }
                set
                {
                    if (_totalitcavailcgst == value) return;
                    _totalitcavailcgst = value;
                    OnPropertyChanged("TotalITCAvailableCGST");
                }
            }
            private double? _totalitcavailsgst;
            /// <summary>
            /// SGST member of the available-ITC totals.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalITCAvailableSGST
            {
                get { return _totalitcavailsgst; }
                set
                {
                    if (_totalitcavailsgst == value) return;
                    _totalitcavailsgst = value;
                    OnPropertyChanged("TotalITCAvailableSGST");
                }
            }
            private double? _totalitcavailcess;
            /// <summary>
            /// Cess member of the available-ITC totals.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalITCAvailableCess
            {
                get { return _totalitcavailcess; }
                set
                {
                    if (_totalitcavailcess == value) return;
                    _totalitcavailcess = value;
                    OnPropertyChanged("TotalITCAvailableCess");
                }
            }
            private double? _totalamt;
            /// <summary>
            /// Not computed from the parts: setting IGSTAmt to 18 on a row with TotalAmount 118
            /// leaves TotalAmount at 118 and raises only IGSTAmt.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalamt; }
                set
                {
                    if (_totalamt == value) return;
                    _totalamt = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            private string _errmsg;
            /// <summary>
            /// Same name and notification string as ITCReversal.ErrorMessage, so shared handling
            /// code can treat both alike.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errmsg; }
                set
                {
                    if (String.Equals(_errmsg, value, StringComparison.Ordinal)) return;
                    _errmsg = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            private string _ercode;
            /// <summary>
            /// Ordinal compare, so "e01" and "E01" count as different codes.
            /// </summary>
            public string ErrorCode
            {
                get { return _ercode; }
                set
                {
                    if (String.Equals(_ercode, value, StringComparison.Ordinal)) return;
                    _ercode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The field target puts NonSerialized on the event's backing field, so binary
            /// serialization skips the subscriber list instead of trying to serialize listeners.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged = delegate { };
            /// <summary>
            /// Relies on the empty delegate from the event initializer rather than a null test;
            /// subscribers run in the order they were added, each with this row as sender.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGSTR2ISD")]
        public partial class IsdDtls : INotifyPropertyChanged
        {
            /// <summary>
            /// Table maps this class to FormGSTR2ISD; Id is the key and reads 0 on a new object
            /// until assigned.
            /// </summary>
            private int _id;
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
            /// <summary>
            /// Plain int like in CDNur, so an unset value reads 0.
            /// </summary>
            private int _gstr2id;
            public int Gstr2Id
            {
                get { return _gstr2id; }
                set
                {
                    if (_gstr2id == value) return;
                    _gstr2id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }
            /// <summary>
            /// Same upload-flag field and ordinal compare as in CDNur.
            /// </summary>
            private string _ctluploadflag;
            public string ctlUploadFlag
            {
                get { return _ctluploadflag; }
                set
                {
                    if (String.Equals(_ctluploadflag, value, StringComparison.Ordinal)) return;
                    _ctluploadflag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            /// <summary>
            /// Byte from 0 to 255, starting at 0, with no range check on assignment.
            /// </summary>
            private byte _reconcilationflag;
            public byte ReconcilationFlag
            {
                get { return _reconcilationflag; }
                set
                {
                    if (_reconcilationflag == value) return;
                    _reconcilationflag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// Free-text flag compared ordinally.
            /// </summary>
            private string _actionflag;
            public string ActionFlag
            {
                get { return _actionflag; }
                set
                {
                    if (String.Equals(_actionflag, value, StringComparison.Ordinal)) return;
                    _actionflag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            private string _checksum;
            public string CheckSum
            {
                get { return _checksum; }
                set
                {
                    if (String.Equals(_checksum, value, StringComparison.Ordinal)) return;
                    _checksum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// Stored as given, with no format check on assignment.
            /// </summary>
            private string _gstin;
            public string Gstin
            {
                get { return _gstin; }
                set
                {
                    if (String.Equals(_gstin, value, StringComparison.Ordinal)) return;
                    _gstin = value;
                    OnPropertyChanged("Gstin");
                }
            }
            private string _gstintradename;
            /// <summary>
            /// NotMapped keeps the trade name out of FormGSTR2ISD; it is filled only in memory and
            /// never saved.
            /// </summary>
            [NotMapped]
            public string GstinTradeName
            {
                get { return _gstintradename; }
                set
                {
                    if (String.Equals(_gstintradename, value, StringComparison.Ordinal)) return;
                    _gstintradename = value;
                    OnPropertyChanged("GstinTradeName");
                }
            }
            /// <summary>
            /// Text status, compared ordinally like every other string on this row.
            /// </summary>
            private string _counterpartyfilingstatus;
            public string CounterPartyFilingStatus
            {
                get { return _counterpartyfilingstatus; }
                set
                {
                    if (String.Equals(_counterpartyfilingstatus, value, StringComparison.Ordinal)) return;
                    _counterpartyfilingstatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }
            /// <summary>
            /// Named ErrorMsg here, unlike ErrorMessage on CDNur and ITCReversal, so code and
            /// bindings handling both must use this name and listen for the "ErrorMsg"
            /// notification.
            /// </summary>
            private string _errmsg;
            public string ErrorMsg
            {
                get { return _errmsg; }
                set
                {
                    if (String.Equals(_errmsg, value, StringComparison.Ordinal)) return;
                    _errmsg = value;
                    OnPropertyChanged("ErrorMsg");
                }
            }

            private string _ercode;
            public string ErrorCode
            {
                get { return _ercode; }
                set
                {
                    if (String.Equals(_ercode, value, StringComparison.Ordinal)) return;
                    _ercode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            /// <summary>
            /// Document number kept as a string, preserving leading zeros.
            /// </summary>
            private string _docnum;
            public string DocNum
            {
                get { return _docnum; }
                set
                {
                    if (String.Equals(_docnum, value, StringComparison.Ordinal)) return;
                    _docnum = value;
                    OnPropertyChanged("DocNum");
                }
            }
            private DateTime? _docdate;
            /// <summary>
            /// Tick-only DateTime comparison, so a change of Kind alone raises no notification.
            /// </summary>
            public DateTime? DocDate
            {
                get { return _docdate; }
                set
                {
                    if (_docdate == value) return;
                    _docdate = value;
                    OnPropertyChanged("DocDate");
                }
            }
            private string _doctype;
            public string DocType
            {
                get { return _doctype; }
                set
                {
                    if (String.Equals(_doctype, value, StringComparison.Ordinal)) return;
                    _doctype = value;
                    OnPropertyChanged("DocType");
                }
            }
            /// <summary>
            /// Held as a string rather than a bool, so any text is accepted and compared ordinally.
            /// </summary>
            private string _eligtc;
            public string EligibleForITC
            {
                get { return _eligtc; }
                set
                {
                    if (String.Equals(_eligtc, value, StringComparison.Ordinal)) return;
                    _eligtc = value;
                    OnPropertyChanged("EligibleForITC");
                }
            }

            private string _returnPeriod;
            private string _amendmentType;
            private double? _cGSTAmt;
            private double? _sGSTAmt;
            private double? _iGSTAmt;
            private double? _cessAmt;
            [NonSerialized]
            private PropertyChangedEventHandler uid;
        }

    }
}
