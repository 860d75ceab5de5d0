/*
 * Defines data-holding classes nested inside SharedModel: a tax-payable grid and two
 * validation-error rows, a form-selection record, and a set of Entity Framework 6 entities. The
 * entities centre on TaxPayerInfo, with its bank, address, HSN/SAC, registration,
 * authorized-person, return-status, upload and GSTIN collections, plus customer, supplier,
 * auditor, history and API-log rows. Every class repeats one pattern: a private backing field, and
 * a setter that compares the incoming value with the field, stores it, and only then raises
 * PropertyChanged with the property name as a string literal, through an event whose handlers live
 * in a private delegate field. The classes never call each other; they relate only through
 * TaxPayerInfo's navigation collections and the TPClientId integer each dependent row carries,
 * which EF uses to join rows. No value is validated, converted or computed at run time, so the
 * behaviour to preserve when editing is change detection and notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using EvviTo.API;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    /// <summary>
    /// Apart from one static string, SharedModel has no fields and no methods; it serves only as an
    /// outer scope, so other code names every model below as SharedModel.TaxPayerInfo,
    /// SharedModel.BankDetails and so on. The nested classes are instantiated on their own, without
    /// any SharedModel object, and creating a SharedModel gives nothing useful.
    /// </summary>
    public class SharedModel
    {
        /// <summary>
        /// Declared public static and neither const nor readonly, so there is one copy per
        /// application domain and any code with access can reassign it at run time; every later
        /// read, in any class, sees the replacement. No member of this class reads it, and nothing
        /// here synchronizes writes, so a reassignment on one thread is not ordered against reads
        /// on another.
        /// </summary>
        public static string GSPLogGstinForDemoAsp = "27GSPMH0041G1ZZ";
        #region Pending ITC Annexure-1

        /// <summary>
        /// Holds a four-by-six grid of nullable amounts: the rows are the Igst, Cgst, Sgst and Cess
        /// heads, and the columns are Tax, Interest, Penalty, LateFee, Others and Total, giving 24
        /// properties. The Total properties are stored values like the rest and nothing sums the
        /// other five. Setting IgstTaxPayable to 100 and IgstInterestPayable to 5 leaves
        /// IgstTotalPayable null and raises no event for it until a caller assigns 105 itself. The
        /// class carries no EF attributes.
        /// </summary>
        public class BalanceTaxPayableDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValueAttribute is metadata only, read by designers and some serializers; it
            /// assigns nothing, so a new instance still returns null from this getter, not 0. The
            /// same holds for all 24 amounts in this class, because each backing field is a
            /// nullable double and starts as null.
            /// </summary>
            [DefaultValue(0)]
            public Double? IgstTaxPayable
            {
                get { return _igstTaxPayable; }
                set
                {
                    // With Double? the != is a lifted comparison: null against null counts as
                    // equal and raises nothing, null to 0 or 0 to null counts as a change, and
                    // 12.5 to 12.5 does not. NaN is the odd case: NaN != NaN is true, so assigning
                    // NaN again raises PropertyChanged every time even though the stored value
                    // looks the same.
                    if (_igstTaxPayable != value)
                    {
                        // The field is written before the event fires so that a handler reading
                        // IgstTaxPayable inside its callback already sees the new value. If a
                        // handler throws, the exception leaves this setter, but the new value
                        // stays stored because the assignment has already happened.
                        _igstTaxPayable = value;
                        // The string passed here must equal the property name exactly. Binding
                        // engines match on this text, so a typo, or a rename of the property
                        // without the literal, would leave listeners for IgstTaxPayable never
                        // refreshed, and the compiler would not notice.
                        OnPropertyChanged("IgstTaxPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? IgstInterestPayable
            {
                get { return _igstInterestPayable; }
                set
                {
                    if (_igstInterestPayable != value)
                    {
                        _igstInterestPayable = value;
                        OnPropertyChanged("IgstInterestPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? IgstPenaltyPayable
            {
                get { return _igstPenaltyPayable; }
                set
                {
                    if (_igstPenaltyPayable != value)
                    {
                        _igstPenaltyPayable = value;
                        OnPropertyChanged("IgstPenaltyPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? IgstLateFeePayable
            {
                get { return _igstlateFeePayable; }
                set
                {
                    if (_igstlateFeePayable != value)
                    {
                        _igstlateFeePayable = value;
                        OnPropertyChanged("IgstLateFeePayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? IgstOthersPayable
            {
                get { return _igstOthersPayable; }
                set
                {
                    if (_igstOthersPayable != value)
                    {
                        _igstOthersPayable = value;
                        OnPropertyChanged("IgstOthersPayable");
                    }
                }
            }

            /// <summary>
            /// IgstTotalPayable is independent of the five Igst amounts above: changing any of them
            /// raises only its own notification, so a view bound to the total shows a stale figure
            /// unless the caller also writes the total. For example, Tax 40, Interest 2, Penalty 0,
            /// LateFee 1 and Others 0 show a total of 43 here only if someone sets 43.
            /// </summary>
            [DefaultValue(0)]
            public Double? IgstTotalPayable
            {
                get { return _igstTotalPayable; }
                set
                {
                    if (_igstTotalPayable != value)
                    {
                        _igstTotalPayable = value;
                        OnPropertyChanged("IgstTotalPayable");
                    }
                }
            }

            /// <summary>
            /// The Cgst row repeats the six Igst columns with its own fields; nothing pairs it with
            /// the Sgst row, so matching Cgst and Sgst amounts hold only if the caller writes both.
            /// </summary>
            [DefaultValue(0)]
            public Double? CgstTaxPayable
            {
                get { return _cgsttaxPayable; }
                set
                {
                    if (_cgsttaxPayable != value)
                    {
                        _cgsttaxPayable = value;
                        OnPropertyChanged("CgstTaxPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CgstInterestPayable
            {
                get { return _cgstInterestPayable; }
                set
                {
                    if (_cgstInterestPayable != value)
                    {
                        _cgstInterestPayable = value;
                        OnPropertyChanged("CgstInterestPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CgstPenaltyPayable
            {
                get { return _cgstPenaltyPayable; }
                set
                {
                    if (_cgstPenaltyPayable != value)
                    {
                        _cgstPenaltyPayable = value;
                        OnPropertyChanged("CgstPenaltyPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CgstLateFeePayable
            {
                get { return _cgstLateFeePayable; }
                set
                {
                    if (_cgstLateFeePayable != value)
                    {
                        _cgstLateFeePayable = value;
                        OnPropertyChanged("CgstLateFeePayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CgstOthersPayable
            {
                get { return _cgstOthersPayable; }
                set
                {
                    if (_cgstOthersPayable != value)
                    {
                        _cgstOthersPayable = value;
                        OnPropertyChanged("CgstOthersPayable");
                    }
                }
            }

            /// <summary>
            /// As with the Igst row, CgstTotalPayable is not derived from the Cgst amounts. The
            /// same applies to SgstTotalPayable and CessTotalPayable, so all four totals stay
            /// consistent only through the code that fills this object.
            /// </summary>
            [DefaultValue(0)]
            public Double? CgstTotalPayable
            {
                get { return _cgstTotalPayable; }
                set
                {
                    if (_cgstTotalPayable != value)
                    {
                        _cgstTotalPayable = value;
                        OnPropertyChanged("CgstTotalPayable");
                    }
                }
            }

            /// <summary>
            /// Sgst values live in their own six fields; a change here raises only the Sgst name it
            /// belongs to and never one for the matching Cgst property.
            /// </summary>
            [DefaultValue(0)]
            public Double? SgstTaxPayable
            {
                get { return _sgsttaxPayable; }
                set
                {
                    if (_sgsttaxPayable != value)
                    {
                        _sgsttaxPayable = value;
                        OnPropertyChanged("SgstTaxPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? SgstInterestPayable
            {
                get { return _sgstInterestPayable; }
                set
                {
                    if (_sgstInterestPayable != value)
                    {
                        _sgstInterestPayable = value;
                        OnPropertyChanged("SgstInterestPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? SgstPenaltyPayable
            {
                get { return _sgstPenaltyPayable; }
                set
                {
                    if (_sgstPenaltyPayable != value)
                    {
                        _sgstPenaltyPayable = value;
                        OnPropertyChanged("SgstPenaltyPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? SgstLateFeePayable
            {
                get { return _sgstLateFeePayable; }
                set
                {
                    if (_sgstLateFeePayable != value)
                    {
                        _sgstLateFeePayable = value;
                        OnPropertyChanged("SgstLateFeePayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? SgstOthersPayable
            {
                get { return _sgstOthersPayable; }
                set
                {
                    if (_sgstOthersPayable != value)
                    {
                        _sgstOthersPayable = value;
                        OnPropertyChanged("SgstOthersPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? SgstTotalPayable
            {
                get { return _sgstTotalPayable; }
                set
                {
                    if (_sgstTotalPayable != value)
                    {
                        _sgstTotalPayable = value;
                        OnPropertyChanged("SgstTotalPayable");
                    }
                }
            }

            /// <summary>
            /// The Cess row keeps the same six columns. Several of its backing fields use spellings
            /// that differ from the properties, which has no effect on listeners because they only
            /// see the notification strings.
            /// </summary>
            [DefaultValue(0)]
            public Double? CessTaxPayable
            {
                get { return _cesstaxPayable; }
                set
                {
                    if (_cesstaxPayable != value)
                    {
                        _cesstaxPayable = value;
                        OnPropertyChanged("CessTaxPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CessInterestPayable
            {
                get { return _cessInterestPayable; }
                set
                {
                    if (_cessInterestPayable != value)
                    {
                        _cessInterestPayable = value;
                        OnPropertyChanged("CessInterestPayable");
                    }
                }
            }

            /// <summary>
            /// The backing field is named _cesstPenaltyPayable while the property and its
            /// notification string are CessPenaltyPayable. Listeners only ever see the property
            /// name, so the field name can change freely, but the literal must follow the property.
            /// </summary>
            [DefaultValue(0)]
            public Double? CessPenaltyPayable
            {
                get { return _cesstPenaltyPayable; }
                set
                {
                    if (_cesstPenaltyPayable != value)
                    {
                        _cesstPenaltyPayable = value;
                        OnPropertyChanged("CessPenaltyPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CessLateFeePayable
            {
                get { return _cesslateFeePayable; }
                set
                {
                    if (_cesslateFeePayable != value)
                    {
                        _cesslateFeePayable = value;
                        OnPropertyChanged("CessLateFeePayable");
                    }
                }
            }

            /// <summary>
            /// Backed by _cessotherPayable, whose spelling differs from the property. The
            /// notification text CessOthersPayable is what bindings match on, so it, and not the
            /// field name, has to stay in step with the property name.
            /// </summary>
            [DefaultValue(0)]
            public Double? CessOthersPayable
            {
                get { return _cessotherPayable; }
                set
                {
                    if (_cessotherPayable != value)
                    {
                        _cessotherPayable = value;
                        OnPropertyChanged("CessOthersPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public Double? CessTotalPayable
            {
                get { return _cesstotalPayable; }
                set
                {
                    if (_cesstotalPayable != value)
                    {
                        _cesstotalPayable = value;
                        OnPropertyChanged("CessTotalPayable");
                    }
                }
            }

            /// <summary>
            /// Subscribers are kept in this private delegate rather than in a field-like event.
            /// NonSerialized tells formatters that honor the attribute to skip it, so a serialized
            /// copy carries the amounts but none of the listeners, and a deserialized instance
            /// starts with no subscribers, which must be attached again.
            /// </summary>
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Each of the 24 backing fields is a Double? that starts null; a getter returns null
            /// until its setter has run once with a value.
            /// </summary>
            private Double? _igstTaxPayable;
            private Double? _igstInterestPayable;
            private Double? _igstPenaltyPayable;
            private Double? _igstlateFeePayable;
            private Double? _igstOthersPayable;
            private Double? _igstTotalPayable;
            private Double? _cgsttaxPayable;
            private Double? _cgstInterestPayable;
            private Double? _cgstPenaltyPayable;
            private Double? _cgstLateFeePayable;
            private Double? _cgstOthersPayable;
            private Double? _cgstTotalPayable;
            private Double? _sgsttaxPayable;
            private Double? _sgstInterestPayable;
            private Double? _sgstPenaltyPayable;
            private Double? _sgstLateFeePayable;
            private Double? _sgstOthersPayable;
            private Double? _sgstTotalPayable;
            private Double? _cesstaxPayable;
            private Double? _cessInterestPayable;
            private Double? _cesstPenaltyPayable;
            private Double? _cesslateFeePayable;
            private Double? _cessotherPayable;
            private Double? _cesstotalPayable;

            /// <summary>
            /// The add and remove accessors combine and strip delegates with a plain
            /// read-combine-write on the field, with no lock. Subscribing the same handler twice
            /// makes it run twice per change. Removing takes out one occurrence, the last one
            /// added, and removing a handler that was never added does nothing.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            /// <summary>
            /// Public and virtual, so a derived class can override it to observe or suppress every
            /// notification, and outside code can raise one without changing a value. With no
            /// subscribers it does nothing. By the INotifyPropertyChanged convention, a null or
            /// empty name tells listeners that all properties may have changed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local before the null check means that if another
                // thread removes the last handler between the check and the call, the local still
                // holds the old delegate, and the invocation does not throw
                // NullReferenceException.
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    // Handlers run synchronously on the thread that called the setter, in the
                    // order they subscribed, and a fresh PropertyChangedEventArgs is allocated for
                    // every change. The setter does not return until every handler has finished.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// One row of a validation error list: a serial number, the section, party GSTIN, place of
        /// supply, invoice or note number, HSN code and description, the error text and a rate. SNo
        /// and Rate are value types, so a new instance starts with 0 in both, while every string
        /// starts null. Nothing here numbers rows, so SNo holds whatever the caller assigns,
        /// duplicates included. The class carries no EF attributes.
        /// </summary>
        public class ErrorModel : INotifyPropertyChanged
        {
            /// <summary>
            /// For an int the != is exact, so assigning 0 to a fresh instance raises nothing
            /// because the field already holds 0. The first notification for SNo comes only when a
            /// non-zero number, or a later change, is assigned.
            /// </summary>
            public int SNo
            {
                get { return _sNo; }
                set
                {
                    if (_sNo != value)
                    {
                        _sNo = value;
                        OnPropertyChanged("SNo");
                    }
                }
            }

            /// <summary>
            /// SectionName is free text; no list of allowed sections is checked, so any string,
            /// including null, is stored as given.
            /// </summary>
            public string SectionName
            {
                get { return _sectionName; }
                set
                {
                    if (_sectionName != value)
                    {
                        _sectionName = value;
                        OnPropertyChanged("SectionName");
                    }
                }
            }

            /// <summary>
            /// The value is stored in _ctin but announced as GSTIN; listeners and bindings see only
            /// the property name, so the field name does not matter to them.
            /// </summary>
            public string GSTIN
            {
                get { return _ctin; }
                set
                {
                    if (_ctin != value)
                    {
                        _ctin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            /// <summary>
            /// Place of supply is kept as text with no lookup or length check; 27 and 027 are
            /// different values and switching between them raises a change.
            /// </summary>
            public string POS
            {
                get { return _pos; }
                set
                {
                    if (_pos != value)
                    {
                        _pos = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// InvNoteNo holds either number kind in one string; nothing here records which kind it
            /// is.
            /// </summary>
            public string InvNoteNo
            {
                get { return _invNoteNo; }
                set
                {
                    if (_invNoteNo != value)
                    {
                        _invNoteNo = value;
                        OnPropertyChanged("InvNoteNo");
                    }
                }
            }

            /// <summary>
            /// HSN is text, so leading zeros survive. HSN and HSNDescription are set separately:
            /// changing the code does not clear or refresh the description, and each raises only
            /// its own notification.
            /// </summary>
            public string HSN
            {
                get { return _hsn; }
                set
                {
                    if (_hsn != value)
                    {
                        _hsn = value;
                        OnPropertyChanged("HSN");
                    }
                }
            }

            public string HSNDescription
            {
                get { return _hSNDescription; }
                set
                {
                    if (_hSNDescription != value)
                    {
                        _hSNDescription = value;
                        OnPropertyChanged("HSNDescription");
                    }
                }
            }

            /// <summary>
            /// String != compares contents with ordinal, case-sensitive equality. Bad to bad raises
            /// a change, the same text held in a different string instance does not, and null to an
            /// empty string counts as a change because null and empty are different values.
            /// </summary>
            public string ValidationError
            {
                get { return validationError; }
                set
                {
                    if (validationError != value)
                    {
                        validationError = value;
                        OnPropertyChanged("ValidationError");
                    }
                }
            }

            /// <summary>
            /// Rate is a non-nullable double, so it cannot express absence and starts at 0.
            /// Comparison is exact binary equality: the result of 0.1 + 0.2 assigned after 0.3
            /// counts as a change because the two doubles differ in the last bit, and NaN always
            /// counts as a change.
            /// </summary>
            public double Rate
            {
                get { return _rate; }
                set
                {
                    if (_rate != value)
                    {
                        _rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// Written as NonSerialized without the field: target used in most classes here. On a
            /// field declaration both forms attach the attribute to the field, so the subscriber
            /// list is skipped the same way.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            private int _sNo;
            /// <summary>
            /// All seven strings are declared together and start as null; a getter returns null,
            /// not an empty string, until its setter runs.
            /// </summary>
            private string _sectionName, _ctin, _invNoteNo, _pos, _hsn, validationError, _hSNDescription;
            private double _rate;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// A separate error-row shape: it has document type, document number, shipping bill and
        /// port code, in place of ErrorModel's invoice/note number, HSN description and rate. It
        /// does not derive from ErrorModel, so the two are not interchangeable: a list or binding
        /// typed for one will not take the other, and fields common to both must be copied property
        /// by property.
        /// </summary>
        public class ErrorModelNewReturn : INotifyPropertyChanged
        {
            /// <summary>
            /// SNo behaves as in ErrorModel: an int starting at 0, with no automatic numbering, so
            /// the caller sets each row's value.
            /// </summary>
            public int SNo
            {
                get { return _sNo; }
                set
                {
                    if (_sNo != value)
                    {
                        _sNo = value;
                        OnPropertyChanged("SNo");
                    }
                }
            }

            public string SectionName
            {
                get { return _sectionName; }
                set
                {
                    if (_sectionName != value)
                    {
                        _sectionName = value;
                        OnPropertyChanged("SectionName");
                    }
                }
            }

            /// <summary>
            /// DocumentType is free text; nothing restricts it to a set of values, and the
            /// comparison is case-sensitive, as for every string property here.
            /// </summary>
            public string DocumentType
            {
                get { return _DocumentType; }
                set
                {
                    if (_DocumentType != value)
                    {
                        _DocumentType = value;
                        OnPropertyChanged("DocumentType");
                    }
                }
            }

            public string GSTIN
            {
                get { return _ctin; }
                set
                {
                    if (_ctin != value)
                    {
                        _ctin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            public string POS
            {
                get { return _pos; }
                set
                {
                    if (_pos != value)
                    {
                        _pos = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// DocInvNo is held in _docinvNo; the notification text DocInvNo, not the field name,
            /// is what listeners match.
            /// </summary>
            public string DocInvNo
            {
                get { return _docinvNo; }
                set
                {
                    if (_docinvNo != value)
                    {
                        _docinvNo = value;
                        OnPropertyChanged("DocInvNo");
                    }
                }
            }


            /// <summary>
            /// ShippingBillNo and PortCode are independent strings. Setting one never raises a
            /// notification for the other, so a caller that treats them as a pair must assign both.
            /// </summary>
            public string ShippingBillNo
            {
                get { return _shippingBillNo; }
                set
                {
                    if (_shippingBillNo != value)
                    {
                        _shippingBillNo = value;
                        OnPropertyChanged("ShippingBillNo");
                    }
                }
            }

            public string PortCode
            {
                get { return _portCode; }
                set
                {
                    if (_portCode != value)
                    {
                        _portCode = value;
                        OnPropertyChanged("PortCode");
                    }
                }
            }


            public string HSN
            {
                get { return _hsn; }
                set
                {
                    if (_hsn != value)
                    {
                        _hsn = value;
                        OnPropertyChanged("HSN");
                    }
                }
            }
            /// <summary>
            /// The message text is stored as given; the setter does not trim or join, so assigning
            /// the same text with a trailing space raises a change.
            /// </summary>
            public string ValidationError
            {
                get { return _validationError; }
                set
                {
                    if (_validationError != value)
                    {
                        _validationError = value;
                        OnPropertyChanged("ValidationError");
                    }
                }
            }

            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;
            private int _sNo;
            /// <summary>
            /// Nine strings declared on one line, all starting null, back the string properties
            /// above; SNo's int field starts at 0.
            /// </summary>
            private string _sectionName, _DocumentType, _ctin, _docinvNo, _pos, _hsn, _validationError, _shippingBillNo, _portCode;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion              

        #region Create TPForm Model
        /// <summary>
        /// Inherits EventArgs, so an instance can travel as the argument of an
        /// EventHandler&lt;TPFormInfo&gt;, while also notifying its own listeners when its fields
        /// change. A handler that edits the argument therefore fires PropertyChanged in the middle
        /// of the outer event. It carries the form name, taxpayer id and names, GSTIN, selected
        /// period, licence year, mobile number and a Rule 86B flag; every period field is a string,
        /// and nothing here parses or checks it.
        /// </summary>
        public class TPFormInfo : EventArgs, INotifyPropertyChanged
        {
            /// <summary>
            /// FormName is free text; nothing here matches it against a list of forms.
            /// </summary>
            public string FormName
            {
                get { return _formName; }
                set
                {
                    if (_formName != value)
                    {
                        _formName = value;
                        OnPropertyChanged("FormName");
                    }
                }
            }

            /// <summary>
            /// TaxPayerID is an int starting at 0. Nothing in this class ties it to
            /// TaxPayerInfo.TPClientId, so matching the two is up to whoever fills this object.
            /// </summary>
            public int TaxPayerID
            {
                get { return _taxPayerID; }
                set
                {
                    if (_taxPayerID != value)
                    {
                        _taxPayerID = value;
                        OnPropertyChanged("TaxPayerID");
                    }
                }
            }

            public string TaxPayerName
            {
                get { return _taxPayerName; }
                set
                {
                    if (_taxPayerName != value)
                    {
                        _taxPayerName = value;
                        OnPropertyChanged("TaxPayerName");
                    }
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (_tradeName != value)
                    {
                        _tradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            public string GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (_gstin != value)
                    {
                        _gstin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            /// <summary>
            /// SelMonth and SelToMonth are separate strings and no code compares them, so a
            /// to-month earlier than the from-month is stored as given. Because they are compared
            /// as text, 04 and 4 are different values, and switching between them raises a change.
            /// </summary>
            public string SelMonth
            {
                get { return _selMonth; }
                set
                {
                    if (_selMonth != value)
                    {
                        _selMonth = value;
                        OnPropertyChanged("SelMonth");
                    }
                }
            }

            public string SelToMonth
            {
                get { return _selToMonth; }
                set
                {
                    if (_selToMonth != value)
                    {
                        _selToMonth = value;
                        OnPropertyChanged("SelToMonth");
                    }
                }
            }

            /// <summary>
            /// SelYear and LicenseYear are independent strings; changing one raises nothing for the
            /// other.
            /// </summary>
            public string SelYear
            {
                get { return _selYear; }
                set
                {
                    if (_selYear != value)
                    {
                        _selYear = value;
                        OnPropertyChanged("SelYear");
                    }
                }
            }

            public string LicenseYear
            {
                get { return _licenseYear; }
                set
                {
                    if (_licenseYear != value)
                    {
                        _licenseYear = value;
                        OnPropertyChanged("LicenseYear");
                    }
                }
            }

            /// <summary>
            /// The mobile number is a string, so leading zeros and a plus sign are kept; no digit
            /// or length check is applied.
            /// </summary>
            public string MobileNo
            {
                get { return _mobileNo; }
                set
                {
                    if (_mobileNo != value)
                    {
                        _mobileNo = value;
                        OnPropertyChanged("MobileNo");
                    }
                }
            }

            /// <summary>
            /// Here the flag is a plain bool starting false, while
            /// TaxPayerInfo.Rule86BNotApplicable is bool?. Copying from that class needs a choice
            /// for null, for example GetValueOrDefault(), which turns null into false; a direct
            /// assignment will not compile.
            /// </summary>
            public bool Rule86BNotApplicable
            {
                get { return _rule86BNotApplicable; }
                set
                {
                    if (_rule86BNotApplicable != value)
                    {
                        _rule86BNotApplicable = value;
                        OnPropertyChanged("Rule86BNotApplicable");
                    }
                }
            }

            /// <summary>
            /// Without the field: target, this has the same effect as elsewhere: formatters that
            /// honor NonSerialized skip the subscriber list.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            private string _formName;
            private int _taxPayerID;
            private string _taxPayerName;
            private string _tradeName;
            private string _gstin;
            private string _selMonth;
            private string _selToMonth;
            private string _selYear;
            private string _licenseYear;
            private string _mobileNo;
            private bool _rule86BNotApplicable;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            /// <summary>
            /// Because the class is also an EventArgs, handlers of its own PropertyChanged receive
            /// it twice over: as sender, and possibly as the argument of an outer event that is
            /// still running.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion  
        #region CreateTaxpayerModel
        /// <summary>
        /// The principal EF6 entity. Table maps it to the TaxPayerInfo table, TPClientId is its
        /// key, and eight navigation collections hold its dependent rows, each carrying a
        /// TPClientId with this key. Column names come from property names by convention, so
        /// renaming a property here changes the column EF expects.
        /// </summary>
        [Table("TaxPayerInfo")]
        public class TaxPayerInfo : INotifyPropertyChanged
        {
            #region public modelclass properties
            /// <summary>
            /// Key marks TPClientId as the primary key explicitly, which is needed because the name
            /// is neither Id nor TaxPayerInfoId, the two names EF6 picks up by convention. EF6
            /// convention treats a single int key as database-generated, so a new instance holds 0
            /// until SaveChanges returns the stored value.
            /// </summary>
            [Key]
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            /// <summary>
            /// TPHostId is a second integer id with no attribute and no link in this code; it maps
            /// to an ordinary non-nullable int column and starts at 0.
            /// </summary>
            public int TPHostId
            {
                get { return _tPHostId; }
                set
                {
                    if (_tPHostId != value)
                    {
                        _tPHostId = value;
                        OnPropertyChanged("TPHostId");
                    }
                }
            }

            /// <summary>
            /// ClientName, TradeName, LegalNameByPAN and LegalNameByTax are four separate strings.
            /// Setting one never updates or notifies the others, so any rule that they agree is
            /// left to callers.
            /// </summary>
            public string ClientName
            {
                get { return _clientName; }
                set
                {
                    if (_clientName != value)
                    {
                        _clientName = value;
                        OnPropertyChanged("ClientName");
                    }
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (_tradeName != value)
                    {
                        _tradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            /// <summary>
            /// The registration date is kept as a string, not a DateTime, and no format is
            /// enforced. Two spellings of the same date are different values, and sorting or
            /// comparing them is textual.
            /// </summary>
            public string GSTRegDate
            {
                get { return _gstRegDate; }
                set
                {
                    if (_gstRegDate != value)
                    {
                        _gstRegDate = value;
                        OnPropertyChanged("GSTRegDate");
                    }
                }
            }

            public string Flat
            {
                get { return _flat; }
                set
                {
                    if (_flat != value)
                    {
                        _flat = value;
                        OnPropertyChanged("Flat");
                    }
                }
            }

            public string FloorNo
            {
                get { return _floorNo; }
                set
                {
                    if (_floorNo != value)
                    {
                        _floorNo = value;
                        OnPropertyChanged("FloorNo");
                    }
                }
            }

            public string Premises
            {
                get { return _premises; }
                set
                {
                    if (_premises != value)
                    {
                        _premises = value;
                        OnPropertyChanged("Premises");
                    }
                }
            }

            public string Street
            {
                get { return _street; }
                set
                {
                    if (_street != value)
                    {
                        _street = value;
                        OnPropertyChanged("Street");
                    }
                }
            }

            public string Locality
            {
                get { return _locality; }
                set
                {
                    if (_locality != value)
                    {
                        _locality = value;
                        OnPropertyChanged("Locality");
                    }
                }
            }

            public string CityDist
            {
                get { return _cityDist; }
                set
                {
                    if (_cityDist != value)
                    {
                        _cityDist = value;
                        OnPropertyChanged("CityDist");
                    }
                }
            }

            public string State
            {
                get { return _state; }
                set
                {
                    if (_state != value)
                    {
                        _state = value;
                        OnPropertyChanged("State");
                    }
                }
            }

            /// <summary>
            /// PIN is text; 6-digit and 7-character values are stored alike, since no check is
            /// applied.
            /// </summary>
            public string PIN
            {
                get { return _pin; }
                set
                {
                    if (_pin != value)
                    {
                        _pin = value;
                        OnPropertyChanged("PIN");
                    }
                }
            }

            public string ContactPerson
            {
                get { return _contactPerson; }
                set
                {
                    if (_contactPerson != value)
                    {
                        _contactPerson = value;
                        OnPropertyChanged("ContactPerson");
                    }
                }
            }

            public string PhoneNo
            {
                get { return _phoneNo; }
                set
                {
                    if (_phoneNo != value)
                    {
                        _phoneNo = value;
                        OnPropertyChanged("PhoneNo");
                    }
                }
            }

            public string MobileNo
            {
                get { return _mobileNo; }
                set
                {
                    if (_mobileNo != value)
                    {
                        _mobileNo = value;
                        OnPropertyChanged("MobileNo");
                    }
                }
            }

            public string Group
            {
                get { return _group; }
                set
                {
                    if (_group != value)
                    {
                        _group = value;
                        OnPropertyChanged("Group");
                    }
                }
            }

            public string SubGroup
            {
                get { return _subGroup; }
                set
                {
                    if (_subGroup != value)
                    {
                        _subGroup = value;
                        OnPropertyChanged("SubGroup");
                    }
                }
            }

            public string FileNo
            {
                get { return _fileNo; }
                set
                {
                    if (_fileNo != value)
                    {
                        _fileNo = value;
                        OnPropertyChanged("FileNo");
                    }
                }
            }

            public string EmailId
            {
                get { return _emailId; }
                set
                {
                    if (_emailId != value)
                    {
                        _emailId = value;
                        OnPropertyChanged("EmailId");
                    }
                }
            }

            public string BranchName
            {
                get { return _branchName; }
                set
                {
                    if (_branchName != value)
                    {
                        _branchName = value;
                        OnPropertyChanged("BranchName");
                    }
                }
            }

            /// <summary>
            /// DateOfComm, like GSTRegDate, is plain text with no parsing.
            /// </summary>
            public string DateOfComm
            {
                get { return _dateOfComm; }
                set
                {
                    if (_dateOfComm != value)
                    {
                        _dateOfComm = value;
                        OnPropertyChanged("DateOfComm");
                    }
                }
            }

            public string PAN
            {
                get { return _pan; }
                set
                {
                    if (_pan != value)
                    {
                        _pan = value;
                        OnPropertyChanged("PAN");
                    }
                }
            }

            /// <summary>
            /// This GSTIN is independent of the GSTINMasterDetails collection; adding a
            /// GSTINMasterList row does not change it, and changing it does not touch that list.
            /// </summary>
            public string GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (_gstin != value)
                    {
                        _gstin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            /// <summary>
            /// Held as a string so leading zeros survive; 0123 and 123 are different values.
            /// </summary>
            public string OTP
            {
                get { return _oTP; }
                set
                {
                    if (_oTP != value)
                    {
                        _oTP = value;
                        OnPropertyChanged("OTP");
                    }
                }
            }

            public string Constitution
            {
                get { return _constitution; }
                set
                {
                    if (_constitution != value)
                    {
                        _constitution = value;
                        OnPropertyChanged("Constitution");
                    }
                }
            }

            /// <summary>
            /// A non-nullable bool, so its column cannot hold null and a new instance starts false,
            /// unlike the bool? flags further down, which have a third, unset state.
            /// </summary>
            public bool OptComposition
            {
                get { return _optComposition; }
                set
                {
                    if (_optComposition != value)
                    {
                        _optComposition = value;
                        OnPropertyChanged("OptComposition");
                    }
                }
            }

            public string GSTPortalUserName
            {
                get { return _gstPortalUserName; }
                set
                {
                    if (_gstPortalUserName != value)
                    {
                        _gstPortalUserName = value;
                        OnPropertyChanged("GSTPortalUserName");
                    }
                }
            }

            public string GSTPortalPassword
            {
                get { return _gstPortalPassword; }
                set
                {
                    if (_gstPortalPassword != value)
                    {
                        _gstPortalPassword = value;
                        OnPropertyChanged("GSTPortalPassword");
                    }
                }
            }

            /// <summary>
            /// AppKey, AuthToken and SEK are stored strings; TokenExp is held separately, and
            /// nothing in this class compares the current time with it or clears the token.
            /// </summary>
            public string AppKey
            {
                get { return _appKey; }
                set
                {
                    if (_appKey != value)
                    {
                        _appKey = value;
                        OnPropertyChanged("AppKey");
                    }
                }
            }

            public string AuthToken
            {
                get { return _authToken; }
                set
                {
                    if (_authToken != value)
                    {
                        _authToken = value;
                        OnPropertyChanged("AuthToken");
                    }
                }
            }

            /// <summary>
            /// Nullable DateTime: null means no value has been recorded. DateTime equality compares
            /// ticks only, so assigning the same instant with a different DateTimeKind raises no
            /// change, while null to any date, or a date to null, does.
            /// </summary>
            public DateTime? TokenExp
            {
                get { return _tokenExp; }
                set
                {
                    if (_tokenExp != value)
                    {
                        _tokenExp = value;
                        OnPropertyChanged("TokenExp");
                    }
                }
            }

            public string SEK
            {
                get { return _sEK; }
                set
                {
                    if (_sEK != value)
                    {
                        _sEK = value;
                        OnPropertyChanged("SEK");
                    }
                }
            }

            public string Remark
            {
                get { return _remark; }
                set
                {
                    if (_remark != value)
                    {
                        _remark = value;
                        OnPropertyChanged("Remark");
                    }
                }
            }

            /// <summary>
            /// MaxLength(5) makes EF6 create the column with length 5 and reject longer strings
            /// during validation at SaveChanges, throwing DbEntityValidationException. The setter
            /// itself accepts any length, so a six-character value such as ABCDEF is held in memory
            /// without complaint and fails only on save.
            /// </summary>
            [MaxLength(5)]
            public string NatureOfPossessionOfPremises
            {
                get { return _natureOfPossessionOfPremises; }
                set
                {
                    if (_natureOfPossessionOfPremises != value)
                    {
                        _natureOfPossessionOfPremises = value;
                        OnPropertyChanged("NatureOfPossessionOfPremises");
                    }
                }
            }

            /// <summary>
            /// NatureOfBusinessActivity carries no length limit, unlike the premises field above.
            /// </summary>
            public string NatureOfBusinessActivity
            {
                get { return _natureOfBusinessActivity; }
                set
                {
                    if (_natureOfBusinessActivity != value)
                    {
                        _natureOfBusinessActivity = value;
                        OnPropertyChanged("NatureOfBusinessActivity");
                    }
                }
            }

            public string WardSectorCircle
            {
                get { return _wardSectorCircle; }
                set
                {
                    if (_wardSectorCircle != value)
                    {
                        _wardSectorCircle = value;
                        OnPropertyChanged("WardSectorCircle");
                    }
                }
            }
            /// <summary>
            /// The legal name by PAN and by tax record are kept side by side as given; no
            /// comparison between them happens here.
            /// </summary>
            public string LegalNameByPAN
            {
                get { return _legalNameByPAN; }
                set
                {
                    if (_legalNameByPAN != value)
                    {
                        _legalNameByPAN = value;
                        OnPropertyChanged("LegalNameByPAN");
                    }
                }
            }

            public string LegalNameByTax
            {
                get { return _legalNameByTax; }
                set
                {
                    if (_legalNameByTax != value)
                    {
                        _legalNameByTax = value;
                        OnPropertyChanged("LegalNameByTax");
                    }
                }
            }

            /// <summary>
            /// BusDetailsProofDocument and its Type are set independently; storing a new document
            /// does not reset the type, so both must be written together to stay matched.
            /// </summary>
            public string BusDetailsProofDocument
            {
                get { return _busDetailsProofDocument; }
                set
                {
                    if (_busDetailsProofDocument != value)
                    {
                        _busDetailsProofDocument = value;
                        OnPropertyChanged("BusDetailsProofDocument");
                    }
                }
            }
            public string BusDetailsProofDocumentType
            {
                get { return _busDetailsProofDocumentType; }
                set
                {
                    if (_busDetailsProofDocumentType != value)
                    {
                        _busDetailsProofDocumentType = value;
                        OnPropertyChanged("BusDetailsProofDocumentType");
                    }
                }
            }

            /// <summary>
            /// bool? gives three states: true, false and null. The lifted != treats null to false
            /// as a change, so a caller resetting an unset flag to false still raises IsGroupAdmin.
            /// </summary>
            public bool? IsGroupAdmin
            {
                get { return _isGroupAdmin; }
                set
                {
                    if (_isGroupAdmin != value)
                    {
                        _isGroupAdmin = value;
                        OnPropertyChanged("IsGroupAdmin");
                    }
                }
            }

            /// <summary>
            /// IsAPIEnabledOnGSTPortal and IsOTPEmailForwarded follow the same three-state rule;
            /// their columns are nullable because the properties are.
            /// </summary>
            public bool? IsAPIEnabledOnGSTPortal
            {
                get { return _isAPIEnabledOnGSTPortal; }
                set
                {
                    if (_isAPIEnabledOnGSTPortal != value)
                    {
                        _isAPIEnabledOnGSTPortal = value;
                        OnPropertyChanged("IsAPIEnabledOnGSTPortal");
                    }
                }
            }

            public bool? IsOTPEmailForwarded
            {
                get { return _isOTPEmailForwarded; }
                set
                {
                    if (_isOTPEmailForwarded != value)
                    {
                        _isOTPEmailForwarded = value;
                        OnPropertyChanged("IsOTPEmailForwarded");
                    }
                }
            }

            /// <summary>
            /// Nullable here but a plain bool on TPFormInfo; null has no counterpart there, so
            /// copying across must pick a value for it.
            /// </summary>
            public bool? Rule86BNotApplicable
            {
                get { return _rule86BNotApplicable; }
                set
                {
                    if (_rule86BNotApplicable != value)
                    {
                        _rule86BNotApplicable = value;
                        OnPropertyChanged("Rule86BNotApplicable");
                    }
                }
            }

            /// <summary>
            /// WebAccessPermission, ReturnPeriod and ReturnApplicable are free strings with no
            /// parsing.
            /// </summary>
            public string WebAccessPermission
            {
                get { return _webAccessPermission; }
                set
                {
                    if (_webAccessPermission != value)
                    {
                        _webAccessPermission = value;
                        OnPropertyChanged("WebAccessPermission");
                    }
                }
            }

            public string ReturnPeriod
            {
                get { return _returnPeriod; }
                set
                {
                    if (_returnPeriod != value)
                    {
                        _returnPeriod = value;
                        OnPropertyChanged("ReturnPeriod");
                    }
                }
            }

            public string ReturnApplicable
            {
                get { return _returnApplicable; }
                set
                {
                    if (_returnApplicable != value)
                    {
                        _returnApplicable = value;
                        OnPropertyChanged("ReturnApplicable");
                    }
                }
            }

            /// <summary>
            /// Navigation to the taxpayer's other registrations. It is declared virtual so EF6 can
            /// override it in a proxy subclass for lazy loading when that is on, and typed as
            /// ObservableCollection&lt;T&gt;, which implements ICollection&lt;T&gt; as EF requires.
            /// Adding or removing items goes through the collection, not this setter, so it raises
            /// the collection's CollectionChanged but no PropertyChanged for OtherRegDetails.
            /// </summary>
            public virtual ObservableCollection<OtherRegDetails> OtherRegDetails
            {
                get { return _otherRegDetails; }
                set
                {
                    // Static object.Equals first checks reference identity, then nulls, then calls
                    // Equals on the first argument. ObservableCollection does not override Equals,
                    // so this is reference equality: a new collection with the same items counts
                    // as a change, the same instance does not, and null to null raises nothing.
                    if (!Equals(_otherRegDetails, value))
                    {
                        _otherRegDetails = value;
                        OnPropertyChanged("OtherRegDetails");
                    }
                }
            }

            /// <summary>
            /// TPHsnSac rows join back through their own TPClientId, which EF6 pairs with this key
            /// by convention because the property names match.
            /// </summary>
            public virtual ObservableCollection<TPHsnSac> TPHsnSac
            {
                get { return _tPHsnSac; }
                set
                {
                    if (!Equals(_tPHsnSac, value))
                    {
                        _tPHsnSac = value;
                        OnPropertyChanged("TPHsnSac");
                    }
                }
            }

            /// <summary>
            /// ForeignKey on a collection navigation names the foreign-key property on the
            /// dependent type, here AuthorizedPersonDetails.TPClientId. The other collections reach
            /// the same result by EF6 convention, since each dependent has a property named after
            /// this key. The property is AuthPersonDetails while the field is _authorisedPersons;
            /// the notification text follows the property.
            /// </summary>
            [ForeignKey("TPClientId")]
            public virtual ObservableCollection<AuthorizedPersonDetails> AuthPersonDetails
            {
                get { return _authorisedPersons; }
                set
                {
                    if (!Equals(_authorisedPersons, value))
                    {
                        _authorisedPersons = value;
                        OnPropertyChanged("AuthPersonDetails");
                    }
                }
            }

            /// <summary>
            /// Return-filing rows; the dependent type is RetFileStatus, mapped to the RetFileStatus
            /// table with ID as its key.
            /// </summary>
            public virtual ObservableCollection<RetFileStatus> ReturnFileDetails
            {
                get { return _returnFileDetails; }
                set
                {
                    if (!Equals(_returnFileDetails, value))
                    {
                        _returnFileDetails = value;
                        OnPropertyChanged("ReturnFileDetails");
                    }
                }
            }

            /// <summary>
            /// Bank accounts for this taxpayer; each BankDetails row holds this entity's key in its
            /// TPClientId.
            /// </summary>
            public virtual ObservableCollection<BankDetails> BankDetails
            {
                get { return _bankDetails; }
                set
                {
                    if (!Equals(_bankDetails, value))
                    {
                        _bankDetails = value;
                        OnPropertyChanged("BankDetails");
                    }
                }
            }

            /// <summary>
            /// The property is AddPlaceOfBussDetails, the field _addlPlaceOfBusiness and the type
            /// AddlPlaceOfBuss; only the property name appears in notifications.
            /// </summary>
            public virtual ObservableCollection<AddlPlaceOfBuss> AddPlaceOfBussDetails
            {
                get { return _addlPlaceOfBusiness; }
                set
                {
                    if (!Equals(_addlPlaceOfBusiness, value))
                    {
                        _addlPlaceOfBusiness = value;
                        OnPropertyChanged("AddPlaceOfBussDetails");
                    }
                }
            }

            /// <summary>
            /// The navigation is named DocumentUploadMaster, which matches the table name of
            /// DocumentUpload rather than the class name; renaming either does not affect the
            /// other.
            /// </summary>
            public virtual ObservableCollection<DocumentUpload> DocumentUploadMaster
            {
                get { return _documentUpload; }
                set
                {
                    if (!Equals(_documentUpload, value))
                    {
                        _documentUpload = value;
                        OnPropertyChanged("DocumentUploadMaster");
                    }
                }
            }

            /// <summary>
            /// GSTIN list rows, whose TPClientId is marked Required on the dependent side.
            /// </summary>
            public virtual ObservableCollection<GSTINMasterList> GSTINMasterDetails
            {
                get { return _GSTINMasterList; }
                set
                {
                    if (!Equals(_GSTINMasterList, value))
                    {
                        _GSTINMasterList = value;
                        OnPropertyChanged("GSTINMasterDetails");
                    }
                }
            }
            #endregion

            #region ModelClasssPrivate Fields as backing store for public properties
            /// <summary>
            /// Backing fields for the mapped properties. The strings and bool? flags start null,
            /// the ints 0 and OptComposition false, and every collection null. Nothing here creates
            /// an empty collection, so code calling Add on a freshly constructed instance must
            /// assign a collection first.
            /// </summary>
            private int _tPClientId;
            private int _tPHostId;
            private string _clientName;
            private string _tradeName;
            private string _gstRegDate;
            private string _flat;
            private string _floorNo;
            private string _premises;
            private string _street;
            private string _locality;
            private string _cityDist;
            private string _state;
            private string _pin;
            private string _contactPerson;
            private string _phoneNo;
            private string _mobileNo;
            private string _group;
            private string _subGroup;
            private string _fileNo;
            private string _emailId;
            private string _branchName;
            private string _dateOfComm;
            private string _pan;
            private string _gstin;
            private string _oTP;
            private string _constitution;
            private bool _optComposition;
            private string _gstPortalUserName;
            private string _gstPortalPassword;
            private string _appKey;
            private string _authToken;
            private DateTime? _tokenExp;
            private string _sEK;
            private string _remark;
            private string _natureOfPossessionOfPremises;
            private string _natureOfBusinessActivity;
            private string _wardSectorCircle;
            private string _legalNameByPAN;
            private string _legalNameByTax;
            private string _busDetailsProofDocument;
            private string _busDetailsProofDocumentType;
            private bool? _isGroupAdmin;
            private bool? _isAPIEnabledOnGSTPortal;
            private bool? _isOTPEmailForwarded;
            private bool? _rule86BNotApplicable;
            private string _webAccessPermission;
            private string _returnPeriod;
            private string _returnApplicable;
            private ObservableCollection<OtherRegDetails> _otherRegDetails;
            private ObservableCollection<TPHsnSac> _tPHsnSac;
            private ObservableCollection<AuthorizedPersonDetails> _authorisedPersons;
            private ObservableCollection<RetFileStatus> _returnFileDetails;
            private ObservableCollection<BankDetails> _bankDetails;
            private ObservableCollection<AddlPlaceOfBuss> _addlPlaceOfBusiness;
            private ObservableCollection<DocumentUpload> _documentUpload;
            private ObservableCollection<GSTINMasterList> _GSTINMasterList;
            #endregion

            /// <summary>
            /// EF6 maps public properties, not private fields, so this subscriber list never
            /// reaches the table.
            /// </summary>
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A bank account row dependent on TaxPayerInfo: Id is the key, TPClientId points at the
        /// owning taxpayer, and the remaining properties are free text apart from the UseForRefund
        /// flag.
        /// </summary>
        [Table("BankDetails")]
        public class BankDetails : INotifyPropertyChanged
        {
            #region public properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// An int, so the column is non-nullable and every row must belong to some taxpayer; a
            /// new instance starts at 0. When a row is added through TaxPayerInfo.BankDetails, EF6
            /// fills this value from the parent's key during change detection, so it need not be
            /// set by hand in that case.
            /// </summary>
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string BankName
            {
                get { return _bankName; }
                set
                {
                    if (_bankName != value)
                    {
                        _bankName = value;
                        OnPropertyChanged("BankName");
                    }
                }
            }

            /// <summary>
            /// The getter is written in block form but behaves like the one-line getters: it
            /// returns the field unchanged.
            /// </summary>
            public string BranchAddress
            {
                get
                {
                    return _branchAddress;
                }

                set
                {
                    if (_branchAddress != value)
                    {
                        _branchAddress = value;
                        OnPropertyChanged("BranchAddress");
                    }
                }
            }

            public string BSRCode
            {
                get { return _bSRCode; }
                set
                {
                    if (_bSRCode != value)
                    {
                        _bSRCode = value;
                        OnPropertyChanged("BSRCode");
                    }
                }
            }

            public string AccountType
            {
                get { return _accountType; }
                set
                {
                    if (_accountType != value)
                    {
                        _accountType = value;
                        OnPropertyChanged("AccountType");
                    }
                }
            }

            public string ECS
            {
                get { return _eCS; }
                set
                {
                    if (_eCS != value)
                    {
                        _eCS = value;
                        OnPropertyChanged("ECS");
                    }
                }
            }

            public string MICRCode
            {
                get { return _mICRCode; }
                set
                {
                    if (_mICRCode != value)
                    {
                        _mICRCode = value;
                        OnPropertyChanged("MICRCode");
                    }
                }
            }

            public string AccountNumber
            {
                get { return _accountNumber; }
                set
                {
                    if (_accountNumber != value)
                    {
                        _accountNumber = value;
                        OnPropertyChanged("AccountNumber");
                    }
                }
            }

            /// <summary>
            /// IFSC, MICR, BSR and account numbers are kept as strings, so leading zeros and
            /// letters are preserved; no format is checked.
            /// </summary>
            public string IFSCCode
            {
                get { return _iFSCCode; }
                set
                {
                    if (_iFSCCode != value)
                    {
                        _iFSCCode = value;
                        OnPropertyChanged("IFSCCode");
                    }
                }
            }

            /// <summary>
            /// Nullable: null means the flag was never set, distinct from false, and the lifted
            /// comparison treats either transition as a change.
            /// </summary>
            public bool? UseForRefund
            {
                get { return _useForRefund; }
                set
                {
                    if (_useForRefund != value)
                    {
                        _useForRefund = value;
                        OnPropertyChanged("UseForRefund");
                    }
                }
            }

            public string SuppDocType
            {
                get { return _suppDocType; }
                set
                {
                    if (_suppDocType != value)
                    {
                        _suppDocType = value;
                        OnPropertyChanged("SuppDocType");
                    }
                }
            }

            public string SuppDocFile
            {
                get { return _suppDocFile; }
                set
                {
                    if (_suppDocFile != value)
                    {
                        _suppDocFile = value;
                        OnPropertyChanged("SuppDocFile");
                    }
                }
            }
            #endregion
            #region Private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _bankName;
            private string _branchAddress;
            private string _bSRCode;
            private string _accountType;
            private string _eCS;
            private string _mICRCode;
            private string _accountNumber;
            private string _iFSCCode;
            private bool? _useForRefund;
            private string _suppDocType;
            private string _suppDocFile;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A GSTIN entry owned by a taxpayer, with legal and trade names, category, type and a
        /// verification value. Required on TPClientId changes nothing for storage, since an int
        /// column is already non-nullable, but it makes the requirement explicit to validation.
        /// </summary>
        [Table("GSTINMasterList")]
        public class GSTINMasterList : INotifyPropertyChanged
        {
            #region public properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            [Required]
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            /// <summary>
            /// This GSTIN and TaxPayerInfo.GSTIN are stored separately; nothing here keeps them in
            /// step or prevents the same GSTIN appearing twice for one TPClientId.
            /// </summary>
            public string GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (_gstin != value)
                    {
                        _gstin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            public string LegalName
            {
                get { return _legalName; }
                set
                {
                    if (_legalName != value)
                    {
                        _legalName = value;
                        OnPropertyChanged("LegalName");
                    }
                }
            }

            /// <summary>
            /// The name here is TraderName, while TaxPayerInfo and the master classes use
            /// TradeName; code copying between them must map the names by hand.
            /// </summary>
            public string TraderName
            {
                get { return _traderName; }
                set
                {
                    if (_traderName != value)
                    {
                        _traderName = value;
                        OnPropertyChanged("TraderName");
                    }
                }
            }

            public string Category
            {
                get { return _category; }
                set
                {
                    if (_category != value)
                    {
                        _category = value;
                        OnPropertyChanged("Category");
                    }
                }
            }

            public string GSTINType
            {
                get { return _gstinType; }
                set
                {
                    if (_gstinType != value)
                    {
                        _gstinType = value;
                        OnPropertyChanged("GSTINType");
                    }
                }
            }

            /// <summary>
            /// IsVerified is a string, not a bool, so yes, Yes and Y are three different stored
            /// values and each switch between them raises a change.
            /// </summary>
            public string IsVerified
            {
                get { return _isVerified; }
                set
                {
                    if (_isVerified != value)
                    {
                        _isVerified = value;
                        OnPropertyChanged("IsVerified");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _gstin;
            private string _legalName;
            private string _traderName;
            private string _category;
            private string _gstinType;
            private string _isVerified;
            #endregion

            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A two-column lookup row of code and description, mapped to the SACMaster table. It
        /// carries no TPClientId, so it is shared by all taxpayers rather than owned by one.
        /// </summary>
        [Table("SACMaster")]
        public class SACMaster : INotifyPropertyChanged
        {
            #region public properties
            /// <summary>
            /// Code is compared as text, so codes differing only in leading zeros or case count as
            /// different values.
            /// </summary>
            public string Code
            {
                get { return _code; }
                set
                {
                    if (_code != value)
                    {
                        _code = value;
                        OnPropertyChanged("Code");
                    }
                }
            }

            public string Description
            {
                get { return _description; }
                set
                {
                    if (_description != value)
                    {
                        _description = value;
                        OnPropertyChanged("Description");
                    }
                }
            }
            #endregion
            #region Private fields as backing store for public properties  
            private string _code;
            private string _description;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Same shape as SACMaster but a distinct type and table; a value of one cannot be assigned
        /// where the other is expected, so code that treats HSN and SAC alike must handle each
        /// type.
        /// </summary>
        [Table("HSNMaster")]
        public class HSNMaster : INotifyPropertyChanged
        {
            #region public properties
            /// <summary>
            /// Code is kept as text, so 0101 and 101 are different codes and leading zeros are
            /// preserved.
            /// </summary>
            public string Code
            {
                get { return _code; }
                set
                {
                    if (_code != value)
                    {
                        _code = value;
                        OnPropertyChanged("Code");
                    }
                }
            }

            public string Description
            {
                get { return _description; }
                set
                {
                    if (_description != value)
                    {
                        _description = value;
                        OnPropertyChanged("Description");
                    }
                }
            }
            #endregion
            #region Private fields as backing store for public properties  
            private string _code;
            private string _description;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// An additional business address owned by a taxpayer through TPClientId. Its
        /// NatureOfPossOfPremises has no MaxLength, whereas
        /// TaxPayerInfo.NatureOfPossessionOfPremises is limited to 5, so a value accepted here may
        /// fail validation when copied to the main record.
        /// </summary>
        [Table("AddlPlaceOfBuss")]
        public class AddlPlaceOfBuss : INotifyPropertyChanged
        {
            #region public properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// Non-nullable, starting at 0. EF6 sets it from the parent key when the row is added
            /// through TaxPayerInfo.AddPlaceOfBussDetails.
            /// </summary>
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string BuildingNo
            {
                get { return _buildingNo; }
                set
                {
                    if (_buildingNo != value)
                    {
                        _buildingNo = value;
                        OnPropertyChanged("BuildingNo");
                    }
                }
            }

            public string FloorNo
            {
                get { return _floorNo; }
                set
                {
                    if (_floorNo != value)
                    {
                        _floorNo = value;
                        OnPropertyChanged("FloorNo");
                    }
                }
            }

            public string NameOfPremises
            {
                get { return _nameOfPremises; }
                set
                {
                    if (_nameOfPremises != value)
                    {
                        _nameOfPremises = value;
                        OnPropertyChanged("NameOfPremises");
                    }
                }
            }

            public string RoadStreet
            {
                get { return _roadStreet; }
                set
                {
                    if (_roadStreet != value)
                    {
                        _roadStreet = value;
                        OnPropertyChanged("RoadStreet");
                    }
                }
            }

            public string LocalityVillage
            {
                get { return _localityVillage; }
                set
                {
                    if (_localityVillage != value)
                    {
                        _localityVillage = value;
                        OnPropertyChanged("LocalityVillage");
                    }
                }
            }

            public string State
            {
                get { return _state; }
                set
                {
                    if (_state != value)
                    {
                        _state = value;
                        OnPropertyChanged("State");
                    }
                }
            }

            public string District
            {
                get { return _district; }
                set
                {
                    if (_district != value)
                    {
                        _district = value;
                        OnPropertyChanged("District");
                    }
                }
            }

            /// <summary>
            /// PinCode, MobileNumber and the office numbers are strings; no digits-only or length
            /// check is applied.
            /// </summary>
            public string PinCode
            {
                get { return _pinCode; }
                set
                {
                    if (_pinCode != value)
                    {
                        _pinCode = value;
                        OnPropertyChanged("PinCode");
                    }
                }
            }

            public string OfficeEmail
            {
                get { return _officeEmail; }
                set
                {
                    if (_officeEmail != value)
                    {
                        _officeEmail = value;
                        OnPropertyChanged("OfficeEmail");
                    }
                }
            }

            public string MobileNumber
            {
                get { return _mobileNumber; }
                set
                {
                    if (_mobileNumber != value)
                    {
                        _mobileNumber = value;
                        OnPropertyChanged("MobileNumber");
                    }
                }
            }

            public string OfficeTelephone
            {
                get { return _officeTelephone; }
                set
                {
                    if (_officeTelephone != value)
                    {
                        _officeTelephone = value;
                        OnPropertyChanged("OfficeTelephone");
                    }
                }
            }

            public string OfficeFaxNumber
            {
                get { return _officeFaxNumber; }
                set
                {
                    if (_officeFaxNumber != value)
                    {
                        _officeFaxNumber = value;
                        OnPropertyChanged("OfficeFaxNumber");
                    }
                }
            }

            public string NatureOfPossOfPremises
            {
                get { return _natureOfPossOfPremises; }
                set
                {
                    if (_natureOfPossOfPremises != value)
                    {
                        _natureOfPossOfPremises = value;
                        OnPropertyChanged("NatureOfPossOfPremises");
                    }
                }
            }

            public string NatureOfBusinessActivity
            {
                get { return _natureOfBusinessActivity; }
                set
                {
                    if (_natureOfBusinessActivity != value)
                    {
                        _natureOfBusinessActivity = value;
                        OnPropertyChanged("NatureOfBusinessActivity");
                    }
                }
            }
            #endregion
            #region Private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _buildingNo;
            private string _floorNo;
            private string _nameOfPremises;
            private string _roadStreet;
            private string _localityVillage;
            private string _state;
            private string _district;
            private string _pinCode;
            private string _officeEmail;
            private string _mobileNumber;
            private string _officeTelephone;
            private string _officeFaxNumber;
            private string _natureOfPossOfPremises;
            private string _natureOfBusinessActivity;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// One HSN or SAC code chosen by a taxpayer. Type and TransType are free strings, and Code
        /// and Description are copied values rather than a link to HSNMaster or SACMaster, so later
        /// edits to the masters do not reach these rows.
        /// </summary>
        [Table("TPHsnSac")]
        public class TPHsnSac : INotifyPropertyChanged
        {
            #region public properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string Type
            {
                get { return _type; }
                set
                {
                    if (_type != value)
                    {
                        _type = value;
                        OnPropertyChanged("Type");
                    }
                }
            }

            /// <summary>
            /// Code and Description are set separately; changing the code leaves the old
            /// description in place until the caller writes a new one.
            /// </summary>
            public string Code
            {
                get { return _code; }
                set
                {
                    if (_code != value)
                    {
                        _code = value;
                        OnPropertyChanged("Code");
                    }
                }
            }

            public string Description
            {
                get { return _description; }
                set
                {
                    if (_description != value)
                    {
                        _description = value;
                        OnPropertyChanged("Description");
                    }
                }
            }

            public string TransType
            {
                get { return _transType; }
                set
                {
                    if (_transType != value)
                    {
                        _transType = value;
                        OnPropertyChanged("TransType");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _type;
            private string _code;
            private string _description;
            private string _transType;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A further registration held by a taxpayer: type, number and an optional date.
        /// </summary>
        [Table("OtherRegDetails")]
        public class OtherRegDetails : INotifyPropertyChanged
        {
            #region public properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            /// <summary>
            /// RegType and RegNo are free strings; nothing prevents two rows with the same type and
            /// number for one taxpayer.
            /// </summary>
            public string RegType
            {
                get { return _regType; }
                set
                {
                    if (_regType != value)
                    {
                        _regType = value;
                        OnPropertyChanged("RegType");
                    }
                }
            }

            public string RegNo
            {
                get { return _regNo; }
                set
                {
                    if (_regNo != value)
                    {
                        _regNo = value;
                        OnPropertyChanged("RegNo");
                    }
                }
            }

            /// <summary>
            /// RegDate is the only typed date in this class, and null means none was given; as with
            /// other DateTime values, a difference only in Kind is not a change.
            /// </summary>
            public DateTime? RegDate
            {
                get { return _regDate; }
                set
                {
                    if (_regDate != value)
                    {
                        _regDate = value;
                        OnPropertyChanged("RegDate");
                    }
                }
            }
            #endregion
            #region Private fields as backing store for public properties   
            private int _id;
            private int _tPClientId;
            private string _regType;
            private string _regNo;
            private DateTime? _regDate;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Mapped to the ApiTransactions table. It derives from APITxnLogArgs and adds a display
        /// serial, the taxpayer id and name, and a session id, implementing INotifyPropertyChanged
        /// itself with its own delegate field and event.
        /// </summary>
        [Table("ApiTransactions")]
        public class APITxnItem : APITxnLogArgs, INotifyPropertyChanged
        {
            #region public properties
            /// <summary>
            /// NotMapped keeps SN out of the table: it lives only in memory, is not saved, and
            /// reads back as 0 when a row is loaded, so any numbering shown on screen must be
            /// reassigned after each query.
            /// </summary>
            [NotMapped]
            public int SN
            {
                get { return sn; }
                set
                {
                    if (sn != value)
                    {
                        sn = value;
                        OnPropertyChanged("SN");
                    }
                }
            }

            /// <summary>
            /// No navigation in this code links this class to TaxPayerInfo, and TaxPayerInfo has no
            /// collection of it, so TPClientId here is a plain int column. TPClientName is a
            /// separate copy of the name and does not follow renames of the taxpayer.
            /// </summary>
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string TPClientName
            {
                get { return _tPClientName; }
                set
                {
                    if (_tPClientName != value)
                    {
                        _tPClientName = value;
                        OnPropertyChanged("TPClientName");
                    }
                }
            }

            /// <summary>
            /// TPSessionId is an int starting at 0; nothing here assigns or checks it.
            /// </summary>
            public int TPSessionId
            {
                get { return _tPSessionId; }
                set
                {
                    if (_tPSessionId != value)
                    {
                        _tPSessionId = value;
                        OnPropertyChanged("TPSessionId");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int sn;
            private int _tPClientId;
            private string _tPClientName;
            private int _tPSessionId;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A person authorised for a taxpayer, with name, parentage, contact, identity numbers,
        /// address, flags and uploaded-file references. It is reached through
        /// TaxPayerInfo.AuthPersonDetails, whose ForeignKey attribute names this class's
        /// TPClientId. DOB and every identity number are strings, so no date or format check
        /// happens here.
        /// </summary>
        [Table("AuthorizedPersons")]
        public class AuthorizedPersonDetails : INotifyPropertyChanged
        {
            #region public properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            /// <summary>
            /// The three name parts are separate strings, and no full name is built here; any
            /// joining happens in callers.
            /// </summary>
            public string FirstName
            {
                get { return _firstName; }
                set
                {
                    if (_firstName != value)
                    {
                        _firstName = value;
                        OnPropertyChanged("FirstName");
                    }
                }
            }

            public string MiddleName
            {
                get { return _middleName; }
                set
                {
                    if (_middleName != value)
                    {
                        _middleName = value;
                        OnPropertyChanged("MiddleName");
                    }
                }
            }

            public string LastName
            {
                get { return _lastName; }
                set
                {
                    if (_lastName != value)
                    {
                        _lastName = value;
                        OnPropertyChanged("LastName");
                    }
                }
            }

            public string FatherFirstName
            {
                get { return _fatherFirstName; }
                set
                {
                    if (_fatherFirstName != value)
                    {
                        _fatherFirstName = value;
                        OnPropertyChanged("FatherFirstName");
                    }
                }
            }

            public string FatherMiddleName
            {
                get { return _fatherMiddleName; }
                set
                {
                    if (_fatherMiddleName != value)
                    {
                        _fatherMiddleName = value;
                        OnPropertyChanged("FatherMiddleName");
                    }
                }
            }

            public string FatherLastName
            {
                get { return _fatherLastName; }
                set
                {
                    if (_fatherLastName != value)
                    {
                        _fatherLastName = value;
                        OnPropertyChanged("FatherLastName");
                    }
                }
            }

            /// <summary>
            /// DOB is text, not a DateTime; different spellings of the same date compare as
            /// different values.
            /// </summary>
            public string DOB
            {
                get { return _dOB; }
                set
                {
                    if (_dOB != value)
                    {
                        _dOB = value;
                        OnPropertyChanged("DOB");
                    }
                }
            }

            public string MobileNo
            {
                get { return _mobileNo; }
                set
                {
                    if (_mobileNo != value)
                    {
                        _mobileNo = value;
                        OnPropertyChanged("MobileNo");
                    }
                }
            }

            public string Email
            {
                get { return _email; }
                set
                {
                    if (_email != value)
                    {
                        _email = value;
                        OnPropertyChanged("Email");
                    }
                }
            }

            public string STD
            {
                get { return _sTD; }
                set
                {
                    if (_sTD != value)
                    {
                        _sTD = value;
                        OnPropertyChanged("STD");
                    }
                }
            }

            public string Phone
            {
                get { return _phone; }
                set
                {
                    if (_phone != value)
                    {
                        _phone = value;
                        OnPropertyChanged("Phone");
                    }
                }
            }

            public string Designation
            {
                get { return _designation; }
                set
                {
                    if (_designation != value)
                    {
                        _designation = value;
                        OnPropertyChanged("Designation");
                    }
                }
            }

            /// <summary>
            /// DIN, PAN, PassportNo and AadhaarNo are kept exactly as assigned, with no format or
            /// checksum test.
            /// </summary>
            public string DIN
            {
                get { return _din; }
                set
                {
                    if (_din != value)
                    {
                        _din = value;
                        OnPropertyChanged("DIN");
                    }
                }
            }

            public string PAN
            {
                get { return _pan; }
                set
                {
                    if (_pan != value)
                    {
                        _pan = value;
                        OnPropertyChanged("PAN");
                    }
                }
            }

            public string Gender
            {
                get { return _gender; }
                set
                {
                    if (_gender != value)
                    {
                        _gender = value;
                        OnPropertyChanged("Gender");
                    }
                }
            }

            public string PassportNo
            {
                get { return _passportNo; }
                set
                {
                    if (_passportNo != value)
                    {
                        _passportNo = value;
                        OnPropertyChanged("PassportNo");
                    }
                }
            }

            public string AadhaarNo
            {
                get { return _aadhaarNo; }
                set
                {
                    if (_aadhaarNo != value)
                    {
                        _aadhaarNo = value;
                        OnPropertyChanged("AadhaarNo");
                    }
                }
            }

            public string BuildingNo
            {
                get { return _buildingNo; }
                set
                {
                    if (_buildingNo != value)
                    {
                        _buildingNo = value;
                        OnPropertyChanged("BuildingNo");
                    }
                }
            }

            public string NameOfPremise
            {
                get { return _nameOfPremise; }
                set
                {
                    if (_nameOfPremise != value)
                    {
                        _nameOfPremise = value;
                        OnPropertyChanged("NameOfPremise");
                    }
                }
            }

            public string FloorNo
            {
                get { return _floorNo; }
                set
                {
                    if (_floorNo != value)
                    {
                        _floorNo = value;
                        OnPropertyChanged("FloorNo");
                    }
                }
            }

            public string RoadStreet
            {
                get { return _roadStreet; }
                set
                {
                    if (_roadStreet != value)
                    {
                        _roadStreet = value;
                        OnPropertyChanged("RoadStreet");
                    }
                }
            }

            public string Locality
            {
                get { return _locality; }
                set
                {
                    if (_locality != value)
                    {
                        _locality = value;
                        OnPropertyChanged("Locality");
                    }
                }
            }

            public string State
            {
                get { return _state; }
                set
                {
                    if (_state != value)
                    {
                        _state = value;
                        OnPropertyChanged("State");
                    }
                }
            }

            public string District
            {
                get { return _district; }
                set
                {
                    if (_district != value)
                    {
                        _district = value;
                        OnPropertyChanged("District");
                    }
                }
            }

            /// <summary>
            /// PIN is backed by _pIN; the notification text is the property name PIN.
            /// </summary>
            public string PIN
            {
                get { return _pIN; }
                set
                {
                    if (_pIN != value)
                    {
                        _pIN = value;
                        OnPropertyChanged("PIN");
                    }
                }
            }

            /// <summary>
            /// DefaultValue(0) supplies an int while the property is bool. The attribute assigns
            /// nothing either way, and the backing field starts false, as every bool does.
            /// </summary>
            [DefaultValue(0)]
            public bool SetAsDefault
            {
                get { return _setAsDefault; }
                set
                {
                    if (_setAsDefault != value)
                    {
                        _setAsDefault = value;
                        OnPropertyChanged("SetAsDefault");
                    }
                }
            }

            /// <summary>
            /// SignType is free text stored next to the three flags below; nothing links its value
            /// to them.
            /// </summary>
            public string SignType
            {
                get { return _signType; }
                set
                {
                    if (_signType != value)
                    {
                        _signType = value;
                        OnPropertyChanged("SignType");
                    }
                }
            }

            /// <summary>
            /// Each of these three flags is an independent bool; setting one never changes or
            /// notifies another, so any rule that they exclude each other is left to callers.
            /// </summary>
            [DefaultValue(0)]
            public bool PromoterPartnerFlag
            {
                get { return _promoterPartnerFlag; }
                set
                {
                    if (_promoterPartnerFlag != value)
                    {
                        _promoterPartnerFlag = value;
                        OnPropertyChanged("PromoterPartnerFlag");
                    }
                }
            }

            [DefaultValue(0)]
            public bool AuthSignatoryFlag
            {
                get { return _authSignatoryFlag; }
                set
                {
                    if (_authSignatoryFlag != value)
                    {
                        _authSignatoryFlag = value;
                        OnPropertyChanged("AuthSignatoryFlag");
                    }
                }
            }

            [DefaultValue(0)]
            public bool ResidanceIndFlag
            {
                get { return _residanceIndFlag; }
                set
                {
                    if (_residanceIndFlag != value)
                    {
                        _residanceIndFlag = value;
                        OnPropertyChanged("ResidanceIndFlag");
                    }
                }
            }

            /// <summary>
            /// ProofDocumentFile and PhotoFile hold strings; nothing here reads or checks a file,
            /// so the value is stored exactly as assigned.
            /// </summary>
            public string ProofDocumentFile
            {
                get { return _proofDocumentFile; }
                set
                {
                    if (_proofDocumentFile != value)
                    {
                        _proofDocumentFile = value;
                        OnPropertyChanged("ProofDocumentFile");
                    }
                }
            }

            public string ProofDocumentType
            {
                get { return _proofDocumentType; }
                set
                {
                    if (_proofDocumentType != value)
                    {
                        _proofDocumentType = value;
                        OnPropertyChanged("ProofDocumentType");
                    }
                }
            }

            public string PhotoFile
            {
                get { return _photoFile; }
                set
                {
                    if (_photoFile != value)
                    {
                        _photoFile = value;
                        OnPropertyChanged("PhotoFile");
                    }
                }
            }
            #endregion
            #region Private Field value holding the public properties
            private int _id;
            private int _tPClientId;
            private string _firstName;
            private string _middleName;
            private string _lastName;
            private string _fatherFirstName;
            private string _fatherMiddleName;
            private string _fatherLastName;
            private string _dOB;
            private string _mobileNo;
            private string _email;
            private string _sTD;
            private string _phone;
            private string _designation;
            private string _din;
            private string _pan;
            private string _gender;
            private string _passportNo;
            private string _aadhaarNo;
            private string _buildingNo;
            private string _nameOfPremise;
            private string _floorNo;
            private string _roadStreet;
            private string _locality;
            private string _state;
            private string _district;
            private string _pIN;
            private bool _setAsDefault;
            private string _signType;
            private bool _promoterPartnerFlag;
            private bool _authSignatoryFlag;
            private bool _residanceIndFlag;
            private string _proofDocumentFile;
            private string _proofDocumentType;
            private string _photoFile;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// One return-filing record for a taxpayer: financial year, period and form as text, a
        /// nullable filing date, acknowledgement number, mode, status and an acknowledgement PDF
        /// reference. Its key property is ID in capitals, which the Key attribute makes explicit.
        /// </summary>
        [Table("RetFileStatus")]
        public class RetFileStatus : INotifyPropertyChanged
        {
            #region public Model properties
            [Key]
            public int ID
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("ID");
                    }
                }
            }

            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            /// <summary>
            /// FY and RetPeriod are text; the class does not check that the period lies in the
            /// year.
            /// </summary>
            public string FY
            {
                get { return _fY; }
                set
                {
                    if (_fY != value)
                    {
                        _fY = value;
                        OnPropertyChanged("FY");
                    }
                }
            }

            public string RetPeriod
            {
                get { return _retPeriod; }
                set
                {
                    if (_retPeriod != value)
                    {
                        _retPeriod = value;
                        OnPropertyChanged("RetPeriod");
                    }
                }
            }

            /// <summary>
            /// FormNo is free text, and nothing stops two rows with the same year, period and form
            /// for one taxpayer.
            /// </summary>
            public string FormNo
            {
                get { return _formNo; }
                set
                {
                    if (_formNo != value)
                    {
                        _formNo = value;
                        OnPropertyChanged("FormNo");
                    }
                }
            }

            /// <summary>
            /// RetDate is null until a date is recorded; a change in DateTimeKind alone is not
            /// treated as a change, since DateTime equality compares ticks.
            /// </summary>
            public DateTime? RetDate
            {
                get { return _retDate; }
                set
                {
                    if (_retDate != value)
                    {
                        _retDate = value;
                        OnPropertyChanged("RetDate");
                    }
                }
            }

            public string AckNo
            {
                get { return _ackNo; }
                set
                {
                    if (_ackNo != value)
                    {
                        _ackNo = value;
                        OnPropertyChanged("AckNo");
                    }
                }
            }

            public string FilingMode
            {
                get { return _filingMode; }
                set
                {
                    if (_filingMode != value)
                    {
                        _filingMode = value;
                        OnPropertyChanged("FilingMode");
                    }
                }
            }

            /// <summary>
            /// Status is a free string, so any transition between values is accepted and raises a
            /// change.
            /// </summary>
            public string Status
            {
                get { return _status; }
                set
                {
                    if (_status != value)
                    {
                        _status = value;
                        OnPropertyChanged("Status");
                    }
                }
            }

            public string AckPdf
            {
                get { return _ackPdf; }
                set
                {
                    if (_ackPdf != value)
                    {
                        _ackPdf = value;
                        OnPropertyChanged("AckPdf");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _fY;
            private string _retPeriod;
            private string _formNo;
            private DateTime? _retDate;
            private string _ackNo;
            private string _filingMode;
            private string _status;
            private string _ackPdf;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A customer record owned by a taxpayer through TPClientId. Unlike the dependents above,
        /// TaxPayerInfo has no navigation collection for it, so loading a taxpayer never brings its
        /// customers; they can be reached only by querying on TPClientId.
        /// </summary>
        [Table("CustomerMasterDet")]
        public class CustomerMasterDet : INotifyPropertyChanged
        {
            #region public Model properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            /// <summary>
            /// The customer GSTIN is plain text; no uniqueness within one TPClientId is enforced
            /// here.
            /// </summary>
            public string GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (_gstin != value)
                    {
                        _gstin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            public string Name
            {
                get { return _name; }
                set
                {
                    if (_name != value)
                    {
                        _name = value;
                        OnPropertyChanged("Name");
                    }
                }
            }

            public string ContactPerson
            {
                get { return _contactPerson; }
                set
                {
                    if (_contactPerson != value)
                    {
                        _contactPerson = value;
                        OnPropertyChanged("ContactPerson");
                    }
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (_tradeName != value)
                    {
                        _tradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            public string PhoneNo
            {
                get { return _phoneNo; }
                set
                {
                    if (_phoneNo != value)
                    {
                        _phoneNo = value;
                        OnPropertyChanged("PhoneNo");
                    }
                }
            }

            public string MobileNo
            {
                get { return _mobileNo; }
                set
                {
                    if (_mobileNo != value)
                    {
                        _mobileNo = value;
                        OnPropertyChanged("MobileNo");
                    }
                }
            }

            public string Email
            {
                get { return _email; }
                set
                {
                    if (_email != value)
                    {
                        _email = value;
                        OnPropertyChanged("Email");
                    }
                }
            }

            public string Address
            {
                get { return _address; }
                set
                {
                    if (_address != value)
                    {
                        _address = value;
                        OnPropertyChanged("Address");
                    }
                }
            }

            public string State
            {
                get { return _state; }
                set
                {
                    if (_state != value)
                    {
                        _state = value;
                        OnPropertyChanged("State");
                    }
                }
            }

            /// <summary>
            /// State and POS are separate strings; setting one does not derive or notify the other.
            /// </summary>
            public string POS
            {
                get { return _pos; }
                set
                {
                    if (_pos != value)
                    {
                        _pos = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            public string Category
            {
                get { return _category; }
                set
                {
                    if (_category != value)
                    {
                        _category = value;
                        OnPropertyChanged("Category");
                    }
                }
            }

            public string Status
            {
                get { return _status; }
                set
                {
                    if (_status != value)
                    {
                        _status = value;
                        OnPropertyChanged("Status");
                    }
                }
            }

            /// <summary>
            /// A byte, so values run from 0 to 255 and a new instance starts at 0. Assigning a
            /// larger int needs an explicit cast, and in an unchecked context casting an int
            /// holding 256 gives 0. No meaning is attached to the numbers in this class.
            /// </summary>
            public byte GSTINVerificationStatus
            {
                get { return _gstinVerificationStatus; }
                set
                {
                    if (_gstinVerificationStatus != value)
                    {
                        _gstinVerificationStatus = value;
                        OnPropertyChanged("GSTINVerificationStatus");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _gstin;
            private string _name;
            private string _contactPerson;
            private string _tradeName;
            private string _phoneNo;
            private string _mobileNo;
            private string _email;
            private string _address;
            private string _state;
            private string _pos;
            private string _category;
            private string _status;
            private byte _gstinVerificationStatus;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// A supplier record mirroring CustomerMasterDet, with SupplyType where the customer has
        /// Category. The two are separate types and tables, so a party that is both customer and
        /// supplier is stored twice, and edits to one copy do not reach the other.
        /// </summary>
        [Table("SupplierMasterDet")]
        public class SupplierMasterDet : INotifyPropertyChanged
        {
            #region public Model properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (_gstin != value)
                    {
                        _gstin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            public string Name
            {
                get { return _name; }
                set
                {
                    if (_name != value)
                    {
                        _name = value;
                        OnPropertyChanged("Name");
                    }
                }
            }

            public string ContactPerson
            {
                get { return _contactPerson; }
                set
                {
                    if (_contactPerson != value)
                    {
                        _contactPerson = value;
                        OnPropertyChanged("ContactPerson");
                    }
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (_tradeName != value)
                    {
                        _tradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            public string PhoneNo
            {
                get { return _phoneNo; }
                set
                {
                    if (_phoneNo != value)
                    {
                        _phoneNo = value;
                        OnPropertyChanged("PhoneNo");
                    }
                }
            }

            public string MobileNo
            {
                get { return _mobileNo; }
                set
                {
                    if (_mobileNo != value)
                    {
                        _mobileNo = value;
                        OnPropertyChanged("MobileNo");
                    }
                }
            }

            public string Email
            {
                get { return _email; }
                set
                {
                    if (_email != value)
                    {
                        _email = value;
                        OnPropertyChanged("Email");
                    }
                }
            }

            public string Address
            {
                get { return _address; }
                set
                {
                    if (_address != value)
                    {
                        _address = value;
                        OnPropertyChanged("Address");
                    }
                }
            }

            public string State
            {
                get { return _state; }
                set
                {
                    if (_state != value)
                    {
                        _state = value;
                        OnPropertyChanged("State");
                    }
                }
            }

            public string POS
            {
                get { return _pos; }
                set
                {
                    if (_pos != value)
                    {
                        _pos = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// SupplyType is free text; no list of allowed values is checked.
            /// </summary>
            public string SupplyType
            {
                get { return _supplyType; }
                set
                {
                    if (_supplyType != value)
                    {
                        _supplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }

            public string Status
            {
                get { return _status; }
                set
                {
                    if (_status != value)
                    {
                        _status = value;
                        OnPropertyChanged("Status");
                    }
                }
            }

            /// <summary>
            /// Same byte range and starting value as the customer's verification field; the two are
            /// stored separately even when the GSTIN is the same.
            /// </summary>
            public byte GSTINVerificationStatus
            {
                get { return _gstinVerificationStatus; }
                set
                {
                    if (_gstinVerificationStatus != value)
                    {
                        _gstinVerificationStatus = value;
                        OnPropertyChanged("GSTINVerificationStatus");
                    }
                }
            }
            #endregion
            #region public private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _gstin;
            private string _name;
            private string _contactPerson;
            private string _tradeName;
            private string _phoneNo;
            private string _mobileNo;
            private string _email;
            private string _address;
            private string _state;
            private string _pos;
            private string _supplyType;
            private string _status;
            private byte _gstinVerificationStatus;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// An uploaded-document row for a taxpayer, mapped to DocumentUploadMaster: document type,
        /// name and id, a status, an error message and code, and the uploaded content reference,
        /// all as strings. TPClientId carries Required, as in GSTINMasterList.
        /// </summary>
        [Table("DocumentUploadMaster")]
        public class DocumentUpload : INotifyPropertyChanged
        {
            #region public Model properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            [Required]
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string DocumentType
            {
                get { return _documentType; }
                set
                {
                    if (_documentType != value)
                    {
                        _documentType = value;
                        OnPropertyChanged("DocumentType");
                    }
                }
            }

            public string DocumentName
            {
                get { return _documentName; }
                set
                {
                    if (_documentName != value)
                    {
                        _documentName = value;
                        OnPropertyChanged("DocumentName");
                    }
                }
            }

            /// <summary>
            /// DocumentID is a string separate from the integer key Id; nothing here keeps it
            /// unique.
            /// </summary>
            public string DocumentID
            {
                get { return _documentID; }
                set
                {
                    if (_documentID != value)
                    {
                        _documentID = value;
                        OnPropertyChanged("DocumentID");
                    }
                }
            }

            /// <summary>
            /// DocStatus is free text; any change of value, including case, raises a notification.
            /// </summary>
            public string DocStatus
            {
                get { return _docStatus; }
                set
                {
                    if (_docStatus != value)
                    {
                        _docStatus = value;
                        OnPropertyChanged("DocStatus");
                    }
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are independent strings, and setting one does not clear
            /// the other, so a later successful upload keeps the old error text unless the caller
            /// resets it.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (_errorMessage != value)
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (_errorCode != value)
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// UploadedDocument is stored as a string with no size limit attribute, so EF6 maps it
            /// to its default unbounded string column.
            /// </summary>
            public string UploadedDocument
            {
                get { return _uploadedDocument; }
                set
                {
                    if (_uploadedDocument != value)
                    {
                        _uploadedDocument = value;
                        OnPropertyChanged("UploadedDocument");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _id;
            private int _tPClientId;
            private string _documentType;
            private string _documentName;
            private string _documentID;
            private string _docStatus;
            private string _errorMessage;
            private string _errorCode;
            private string _uploadedDocument;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Auditor details mapped to the AuditorMaster table. It has no TPClientId, so an auditor
        /// is not owned by any taxpayer in this model.
        /// </summary>
        [Table("AuditorMaster")]
        public class AuditorDetails : INotifyPropertyChanged
        {
            #region public Model properties
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            public string AuditorName
            {
                get { return _auditorName; }
                set
                {
                    if (_auditorName != value)
                    {
                        _auditorName = value;
                        OnPropertyChanged("AuditorName");
                    }
                }
            }

            public string MembershipNo
            {
                get { return _membershipNo; }
                set
                {
                    if (_membershipNo != value)
                    {
                        _membershipNo = value;
                        OnPropertyChanged("MembershipNo");
                    }
                }
            }

            /// <summary>
            /// AuditorPAN is text with no format check, kept independent of any taxpayer's PAN.
            /// </summary>
            public string AuditorPAN
            {
                get { return _auditorPAN; }
                set
                {
                    if (_auditorPAN != value)
                    {
                        _auditorPAN = value;
                        OnPropertyChanged("AuditorPAN");
                    }
                }
            }

            public string AuditorBuildingNo
            {
                get { return _auditorBuildingNo; }
                set
                {
                    if (_auditorBuildingNo != value)
                    {
                        _auditorBuildingNo = value;
                        OnPropertyChanged("AuditorBuildingNo");
                    }
                }
            }

            public string AuditorFlatNo
            {
                get { return _auditorFlatNo; }
                set
                {
                    if (_auditorFlatNo != value)
                    {
                        _auditorFlatNo = value;
                        OnPropertyChanged("AuditorFlatNo");
                    }
                }
            }

            public string AuditorBuildingName
            {
                get { return _auditorBuildingName; }
                set
                {
                    if (_auditorBuildingName != value)
                    {
                        _auditorBuildingName = value;
                        OnPropertyChanged("AuditorBuildingName");
                    }
                }
            }

            public string AuditorRoadStreet
            {
                get { return _auditorRoadStreet; }
                set
                {
                    if (_auditorRoadStreet != value)
                    {
                        _auditorRoadStreet = value;
                        OnPropertyChanged("AuditorRoadStreet");
                    }
                }
            }

            public string AuditorCity
            {
                get { return _auditorCity; }
                set
                {
                    if (_auditorCity != value)
                    {
                        _auditorCity = value;
                        OnPropertyChanged("AuditorCity");
                    }
                }
            }

            public string AuditorDistrict
            {
                get { return _auditorDistrict; }
                set
                {
                    if (_auditorDistrict != value)
                    {
                        _auditorDistrict = value;
                        OnPropertyChanged("AuditorDistrict");
                    }
                }
            }

            public string AuditorState
            {
                get { return _auditorState; }
                set
                {
                    if (_auditorState != value)
                    {
                        _auditorState = value;
                        OnPropertyChanged("AuditorState");
                    }
                }
            }

            public string AuditorPincode
            {
                get { return _auditorPincode; }
                set
                {
                    if (_auditorPincode != value)
                    {
                        _auditorPincode = value;
                        OnPropertyChanged("AuditorPincode");
                    }
                }
            }

            /// <summary>
            /// The blank line between FRN and its brace has no effect; this is an ordinary stored
            /// string.
            /// </summary>
            public string FRN

            {
                get { return _FRN; }
                set
                {
                    if (_FRN != value)
                    {
                        _FRN = value;
                        OnPropertyChanged("FRN");
                    }
                }
            }

            /// <summary>
            /// The property name is spelled LoginPasssword, with three s, and the notification
            /// literal and backing field match it. A rename must change the literal too, and EF6
            /// derives the column name from the property, so the table column carries the same
            /// spelling.
            /// </summary>
            public string LoginPasssword
            {
                get { return _loginPasssword; }
                set
                {
                    if (_loginPasssword != value)
                    {
                        _loginPasssword = value;
                        OnPropertyChanged("LoginPasssword");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _id;
            private string _auditorName;
            private string _membershipNo;
            private string _auditorPAN;
            private string _auditorBuildingNo;
            private string _auditorFlatNo;
            private string _auditorBuildingName;
            private string _auditorRoadStreet;
            private string _auditorCity;
            private string _auditorDistrict;
            private string _auditorState;
            private string _auditorPincode;
            private string _FRN;
            private string _loginPasssword;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// A profile-history period for a taxpayer, mapped to TaxPayerProfileHistoryDetails:
        /// financial year, start and end dates and a profile type, all as text. No check keeps the
        /// start before the end or ensures that periods for one TPClientId do not overlap.
        /// </summary>
        [Table("TaxPayerProfileHistoryDetails")]
        public class ProfileHistoryDetail : INotifyPropertyChanged
        {
            #region public modelclass properties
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

            [Required]
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string FY
            {
                get { return _fy; }
                set
                {
                    if (_fy != value)
                    {
                        _fy = value;
                        OnPropertyChanged("FY");
                    }
                }
            }

            public string ProfileHistoryStartDate
            {
                get { return _profileHistoryStartDate; }
                set
                {
                    if (_profileHistoryStartDate != value)
                    {
                        _profileHistoryStartDate = value;
                        OnPropertyChanged("ProfileHistoryStartDate");
                    }
                }
            }

            public string ProfileHistoryEndDate
            {
                get { return _profileHistoryEndDate; }
                set
                {
                    if (_profileHistoryEndDate != value)
                    {
                        _profileHistoryEndDate = value;
                        OnPropertyChanged("ProfileHistoryEndDate");
                    }
                }
            }

            /// <summary>
            /// ProfileReturnProfileType is free text; nothing ties it to TaxPayerInfo.ReturnPeriod
            /// or ReturnApplicable.
            /// </summary>
            public string ProfileReturnProfileType
            {
                get { return _profileReturnProfileType; }
                set
                {
                    if (_profileReturnProfileType != value)
                    {
                        _profileReturnProfileType = value;
                        OnPropertyChanged("ProfileReturnProfileType");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _Id;
            private int _tPClientId;
            private string _fy;
            private string _profileHistoryStartDate;
            private string _profileHistoryEndDate;
            private string _profileReturnProfileType;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A composition-history period for a taxpayer, mapped to TaxPayerHistoryDetails, with the
        /// same shape as ProfileHistoryDetail but composition dates and a taxpayer type. The dates
        /// are strings, so ordering rows by them is textual; for example, 10-04 sorts before 9-04.
        /// </summary>
        [Table("TaxPayerHistoryDetails")]
        public class TaxpayerHistoryDetail : INotifyPropertyChanged
        {
            #region public properties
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

            [Required]
            public int TPClientId
            {
                get { return _tPClientId; }
                set
                {
                    if (_tPClientId != value)
                    {
                        _tPClientId = value;
                        OnPropertyChanged("TPClientId");
                    }
                }
            }

            public string FY
            {
                get { return _fy; }
                set
                {
                    if (_fy != value)
                    {
                        _fy = value;
                        OnPropertyChanged("FY");
                    }
                }
            }

            public string CompositionStartDate
            {
                get { return _compositionStartDate; }
                set
                {
                    if (_compositionStartDate != value)
                    {
                        _compositionStartDate = value;
                        OnPropertyChanged("CompositionStartDate");
                    }
                }
            }

            public string CompositionEndDate
            {
                get { return _compositionEndDate; }
                set
                {
                    if (_compositionEndDate != value)
                    {
                        _compositionEndDate = value;
                        OnPropertyChanged("CompositionEndDate");
                    }
                }
            }

            /// <summary>
            /// TaxpayerType is free text, independent of TaxPayerInfo.OptComposition; changing one
            /// never updates the other.
            /// </summary>
            public string TaxpayerType
            {
                get { return _taxpayerType; }
                set
                {
                    if (_taxpayerType != value)
                    {
                        _taxpayerType = value;
                        OnPropertyChanged("TaxpayerType");
                    }
                }
            }
            #endregion
            #region private fields as backing store for public properties
            private int _Id;
            private int _tPClientId;
            private string _fy;
            private string _compositionStartDate;
            private string _compositionEndDate;
            private string _taxpayerType;
            #endregion
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add { propertyChanged += value; }
                remove { propertyChanged -= value; }
            }

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
