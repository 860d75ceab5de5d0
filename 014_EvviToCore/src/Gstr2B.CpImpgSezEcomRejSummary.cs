/*
 * Rejected-summary row types nested inside Gstr2B, each holding identifiers, counterparty details,
 * a document count and tax totals that change-tracking consumers can observe. Every property
 * setter follows one pattern: compare the incoming value with its backing field, return with no
 * side effect when they match, otherwise store the value and then raise PropertyChanged with the
 * property's name. Table, Key and Required attributes map CpImpgSezRejSummy, CpEcomRejSummy,
 * CpEcomaRejSummy and CpItcReversalB2bRejSummy to named tables for attribute-driven persistence.
 * Instances share no state; each object keeps its own subscriber list, so handlers must be
 * attached before a change for it to be reported.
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
        public partial class CpIsdaRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the delegate chain behind the hand-written PropertyChanged accessors below;
            /// NonSerialized keeps subscribers out of field-based serialization so a serialized row
            /// does not drag its listeners along.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler sql;
            /// <summary>
            /// DefaultValue is metadata only and does not initialise anything: the backing value of
            /// a nullable double starts as null, so a fresh instance reads null here, not 0, until
            /// a value is assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _TotalSgst; }
                set
                {
                    // The static object.Equals boxes both nullables, so null against null counts
                    // as equal and no event fires; double.Equals also treats NaN as equal to NaN,
                    // so assigning NaN twice raises only once.
                    if (Equals(_TotalSgst, value)) { return; }
                    _TotalSgst = value;
                    // Raised after the store so any handler that reads TotalSgst back sees the new
                    // value rather than the old one.
                    OnPropertyChanged(nameof(TotalSgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _TotalCess; }
                set
                {
                    // Same early-return rule as TotalSgst: for example, going from 12.5 to 12.5 is
                    // silent, while 12.5 to null is a change and notifies.
                    if (Equals(_TotalCess, value)) { return; }
                    _TotalCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            /// <summary>
            /// Explicit accessors route subscriptions into the sql field instead of a
            /// compiler-generated one; OnPropertyChanged must therefore invoke sql, because the
            /// event name itself cannot be invoked when accessors are written out.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { sql += value; }
                remove { sql -= value; }
            }

            /// <summary>
            /// Virtual so a derived type can intercept or extend every notification; each setter in
            /// this class funnels through here with a nameof-based name.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The null-conditional reads the delegate once, so with no subscribers the call is
                // a no-op instead of a NullReferenceException.
                sql?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Maps rows of this class to the named rejected-summary table; unlike the e-commerce
        /// classes it keeps only an IGST and cess split alongside a port code.
        /// </summary>
        [Table("FormGSTR2BCpImpgSezRejectedSummary")]
        public class CpImpgSezRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Each private field backs exactly one public property below; the properties, not the
            /// fields, are what raise change notifications, so code inside the class that writes a
            /// field directly will not notify anyone.
            /// </summary>
            private int _recid;
            private int _rec2Bid;
            private string _ctin;
            private string _tradeNm;
            private string _portCode;
            private int _totDocs;
            private double? _totTxVal;
            private double? _totIgst;
            private double? _totCess;

            /// <summary>
            /// id in FormGSTR2BCpImpgSezRejectedSummary table.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _recid; }
                set
                {
                    // Integer comparison is plain value equality; setting the same Id again, such
                    // as 7 to 7, produces no notification.
                    if (_recid == value) { return; }
                    _recid = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr2BId in FormGSTR2BCpImpgSezRejectedSummary table.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _rec2Bid; }
                set
                {
                    // Gstr2BId is an int, so it can never be null; an unset row carries 0 here.
                    if (_rec2Bid == value) { return; }
                    _rec2Bid = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }

            /// <summary>
            /// ctin in FormGSTR2BCpImpgSezRejectedSummary table.
            /// </summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal comparison is case-sensitive and culture-free, so "abc" to "ABC"
                    // counts as a change, and null to "" also counts because the two are not
                    // equal.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) { return; }
                    _ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }

            public string TradeName
            {
                get { return _tradeNm; }
                set
                {
                    // Same ordinal rule as Ctin; trailing spaces or letter case differences are
                    // treated as new values and notify.
                    if (string.Equals(_tradeNm, value, StringComparison.Ordinal)) { return; }
                    _tradeNm = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }

            /// <summary>
            /// portcode in FormGSTR2BCpImpgSezRejectedSummary table.
            /// </summary>
            public string PortCode
            {
                get { return _portCode; }
                set
                {
                    // PortCode follows the ordinal string rule as well; assigning an identical
                    // string instance or equal contents is silent.
                    if (string.Equals(_portCode, value, StringComparison.Ordinal)) { return; }
                    _portCode = value;
                    OnPropertyChanged(nameof(PortCode));
                }
            }

            public int TotalDocuments
            {
                get { return _totDocs; }
                set
                {
                    // TotalDocuments is a non-nullable int, so it starts at 0 rather than null,
                    // unlike the double totals below it.
                    if (_totDocs == value) { return; }
                    _totDocs = value;
                    OnPropertyChanged(nameof(TotalDocuments));
                }
            }


            /// <summary>
            /// The nullable totals start null despite DefaultValue(0); readers that add them up
            /// must treat null separately, since null plus a number gives null in C# lifted
            /// arithmetic.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totTxVal; }
                set
                {
                    // Boxed Equals compares exact double values, so 100.0 against 100.00000001
                    // counts as a change and raises an event.
                    if (Equals(_totTxVal, value)) { return; }
                    _totTxVal = value;
                    OnPropertyChanged(nameof(TotalTaxableValue));
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totIgst; }
                set
                {
                    if (Equals(_totIgst, value)) { return; }
                    _totIgst = value;
                    OnPropertyChanged(nameof(TotalIgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totCess; }
                set
                {
                    if (Equals(_totCess, value)) { return; }
                    _totCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            /// <summary>
            /// The field: target applies NonSerialized to the compiler-generated delegate field
            /// behind this field-like event, since the attribute cannot sit on an event declaration
            /// itself.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // Passes this instance as sender so one handler subscribed to many rows can tell
                // which row changed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Maps to the e-commerce rejected-summary table; this row adds supplier filing details and
        /// the full IGST, CGST, SGST and cess split.
        /// </summary>
        [Table("FormGSTR2BCpEcomRejectedSummary")]
        public class CpEcomRejSummy : INotifyPropertyChanged
        {
            private int _recid;
            private int _rec2Bid;
            private string _ctin;
            private string _tradeNm;
            /// <summary>
            /// The string SupplierFilingPeriod is stored in _supfildt and the DateTime?
            /// SupplierFilingDate in _supfilprd; any edit to these members must keep that exact
            /// pairing.
            /// </summary>
            private string _supfildt;
            private DateTime? _supfilprd;
            private int _totDocs;
            private double? _totTxVal;
            private double? _totIgst;
            private double? _totCgst;
            private double? _totSgst;
            /// <summary>
            /// Five nullable tax totals; each one stays null until assigned, independently of the
            /// others.
            /// </summary>
            private double? _totCess;

            /// <summary>
            /// id in FormGSTR2BCpEcomRejectedSummary table.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _recid; }
                set
                {
                    if (_recid == value) { return; }
                    _recid = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr2BId in FormGSTR2BCpEcomRejectedSummary table.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _rec2Bid; }
                set
                {
                    if (_rec2Bid == value) { return; }
                    _rec2Bid = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }

            /// <summary>
            /// ctin in FormGSTR2BCpEcomRejectedSummary table.
            /// </summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal, case-sensitive comparison; null and empty string are distinct
                    // values here.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) { return; }
                    _ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }

            public string TradeName
            {
                get { return _tradeNm; }
                set
                {
                    if (string.Equals(_tradeNm, value, StringComparison.Ordinal)) { return; }
                    _tradeNm = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supfildt; }
                set
                {
                    // Compared ordinally as text, so two strings that look like the same period
                    // but differ in padding or separators count as different and notify.
                    if (string.Equals(_supfildt, value, StringComparison.Ordinal)) { return; }
                    _supfildt = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supfilprd; }
                set
                {
                    // DateTime equality compares ticks and ignores Kind, so replacing a local time
                    // with a UTC value of the same ticks is treated as no change and raises
                    // nothing.
                    if (Equals(_supfilprd, value)) { return; }
                    _supfilprd = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }

            public int TotalDocuments
            {
                get { return _totDocs; }
                set
                {
                    // Non-nullable count; assigning 0 to a fresh instance is silent because the
                    // field already holds 0.
                    if (_totDocs == value) { return; }
                    _totDocs = value;
                    OnPropertyChanged(nameof(TotalDocuments));
                }
            }


            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totTxVal; }
                set
                {
                    // Boxed comparison: null to 0.0 is a change and notifies, because a null box
                    // and a boxed zero are not equal.
                    if (Equals(_totTxVal, value)) { return; }
                    _totTxVal = value;
                    OnPropertyChanged(nameof(TotalTaxableValue));
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totIgst; }
                set
                {
                    if (Equals(_totIgst, value)) { return; }
                    _totIgst = value;
                    OnPropertyChanged(nameof(TotalIgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totCgst; }
                set
                {
                    // Each tax component notifies under its own name, so a handler sees separate
                    // events when CGST and SGST are both updated.
                    if (Equals(_totCgst, value)) { return; }
                    _totCgst = value;
                    OnPropertyChanged(nameof(TotalCgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totSgst; }
                set
                {
                    if (Equals(_totSgst, value)) { return; }
                    _totSgst = value;
                    OnPropertyChanged(nameof(TotalSgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totCess; }
                set
                {
                    if (Equals(_totCess, value)) { return; }
                    _totCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            /// <summary>
            /// Field-like event; the compiler generates add and remove accessors and a
            /// NonSerialized backing field, which OnPropertyChanged invokes directly.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // No subscribers means the null-conditional skips the call, so setters work on
                // rows that nobody observes.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Same fields, setter rules and notification flow as CpEcomRejSummy, mapped to a separate
        /// table so the two kinds of rejected rows are stored apart.
        /// </summary>
        [Table("FormGSTR2BCpEcomaRejectedSummary")]
        public class CpEcomaRejSummy : INotifyPropertyChanged
        {
            private int _recid;
            private int _rec2Bid;
            private string _ctin;
            private string _tradeNm;
            private string _supfildt;
            /// <summary>
            /// Holds the DateTime? behind SupplierFilingDate; the string period lives in _supfildt.
            /// </summary>
            private DateTime? _supfilprd;
            private int _totDocs;
            private double? _totTxVal;
            private double? _totIgst;
            private double? _totCgst;
            private double? _totSgst;
            private double? _totCess;

            /// <summary>
            /// id in FormGSTR2BCpEcomaRejectedSummary table.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _recid; }
                set
                {
                    if (_recid == value) { return; }
                    _recid = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr2BId in FormGSTR2BCpEcomaRejectedSummary table.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _rec2Bid; }
                set
                {
                    if (_rec2Bid == value) { return; }
                    _rec2Bid = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }

            /// <summary>
            /// ctin in FormGSTR2BCpEcomaRejectedSummary table.
            /// </summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal string comparison, matching the other classes, so case-only edits
                    // are reported as changes.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) { return; }
                    _ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }

            public string TradeName
            {
                get { return _tradeNm; }
                set
                {
                    if (string.Equals(_tradeNm, value, StringComparison.Ordinal)) { return; }
                    _tradeNm = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supfildt; }
                set
                {
                    if (string.Equals(_supfildt, value, StringComparison.Ordinal)) { return; }
                    _supfildt = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supfilprd; }
                set
                {
                    // Ticks-only DateTime comparison: a value differing only in Kind does not
                    // replace the stored one, so the stored Kind is kept.
                    if (Equals(_supfilprd, value)) { return; }
                    _supfilprd = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }

            public int TotalDocuments
            {
                get { return _totDocs; }
                set
                {
                    if (_totDocs == value) { return; }
                    _totDocs = value;
                    OnPropertyChanged(nameof(TotalDocuments));
                }
            }


            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totTxVal; }
                set
                {
                    // Exact double comparison; rounding a total to two decimals and assigning it
                    // back notifies only when the rounded value actually differs.
                    if (Equals(_totTxVal, value)) { return; }
                    _totTxVal = value;
                    OnPropertyChanged(nameof(TotalTaxableValue));
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totIgst; }
                set
                {
                    if (Equals(_totIgst, value)) { return; }
                    _totIgst = value;
                    OnPropertyChanged(nameof(TotalIgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totCgst; }
                set
                {
                    if (Equals(_totCgst, value)) { return; }
                    _totCgst = value;
                    OnPropertyChanged(nameof(TotalCgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totSgst; }
                set
                {
                    if (Equals(_totSgst, value)) { return; }
                    _totSgst = value;
                    OnPropertyChanged(nameof(TotalSgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totCess; }
                set
                {
                    if (Equals(_totCess, value)) { return; }
                    _totCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            /// <summary>
            /// Each instance keeps its own subscriber list in this generated field; nothing is
            /// shared between rows.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGSTR2BCpItcReversalB2bRejectedSummary")]
        public partial class CpItcReversalB2bRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the ITC reversal rejected row, laid out the same way as the
            /// e-commerce classes; because the class is partial, its members may be spread across
            /// several declarations.
            /// </summary>
            private int _recid;
            private int _rec2Bid;
            private string _ctin;
            private string _tradeNm;
            private string _supfildt;
            private DateTime? _supfilprd;
            private int _totDocs;
            private double? _totTxVal;
            private double? _totIgst;
            private double? _totCgst;
            private double? _totSgst;
            private double? _totCess;

            /// <summary>
            /// id in FormGSTR2BCpItcReversalB2bRejectedSummary table.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _recid; }
                set
                {
                    // Equal Ids return before the call, so re-assigning a key loaded from storage
                    // does not mark the row as changed.
                    if (_recid == value) { return; }
                    _recid = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr2BId in FormGSTR2BCpItcReversalB2bRejectedSummary table.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _rec2Bid; }
                set
                {
                    if (_rec2Bid == value) { return; }
                    _rec2Bid = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }

            /// <summary>
            /// ctin in FormGSTR2BCpItcReversalB2bRejectedSummary table.
            /// </summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal comparison, case-sensitive; null to "" is reported as a change.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) { return; }
                    _ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }

            public string TradeName
            {
                get { return _tradeNm; }
                set
                {
                    if (string.Equals(_tradeNm, value, StringComparison.Ordinal)) { return; }
                    _tradeNm = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supfildt; }
                set
                {
                    // SupplierFilingPeriod is text stored in _supfildt; it is not parsed or
                    // checked against SupplierFilingDate.
                    if (string.Equals(_supfildt, value, StringComparison.Ordinal)) { return; }
                    _supfildt = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supfilprd; }
                set
                {
                    // Ticks-only comparison as in the other filing-date setters; a Kind-only
                    // difference is ignored.
                    if (Equals(_supfilprd, value)) { return; }
                    _supfilprd = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }

            public int TotalDocuments
            {
                get { return _totDocs; }
                set
                {
                    if (_totDocs == value) { return; }
                    _totDocs = value;
                    OnPropertyChanged(nameof(TotalDocuments));
                }
            }


            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totTxVal; }
                set
                {
                    // Null and boxed numbers compare unequal, so clearing a total back to null
                    // raises an event.
                    if (Equals(_totTxVal, value)) { return; }
                    _totTxVal = value;
                    OnPropertyChanged(nameof(TotalTaxableValue));
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totIgst; }
                set
                {
                    if (Equals(_totIgst, value)) { return; }
                    _totIgst = value;
                    OnPropertyChanged(nameof(TotalIgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totCgst; }
                set
                {
                    // CGST, SGST and IGST are stored independently; nothing here checks that they
                    // add up to any overall tax.
                    if (Equals(_totCgst, value)) { return; }
                    _totCgst = value;
                    OnPropertyChanged(nameof(TotalCgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totSgst; }
                set
                {
                    if (Equals(_totSgst, value)) { return; }
                    _totSgst = value;
                    OnPropertyChanged(nameof(TotalSgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totCess; }
                set
                {
                    // Cess follows the same boxed-equality early return as the other totals.
                    if (Equals(_totCess, value)) { return; }
                    _totCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            /// <summary>
            /// The field: target marks the generated delegate field NonSerialized, so serializing
            /// this row does not carry its PropertyChanged subscribers along.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
