/*
 * Defines nested Gstr2B data classes that hold tax amounts, labels and supplier totals, and that
 * announce each change through INotifyPropertyChanged. Every property setter follows one pattern.
 * It compares the incoming value with its backing field and returns early when they are equal.
 * Otherwise it stores the value and calls OnPropertyChanged with the property name. The
 * OnPropertyChanged methods below copy the handler delegate and invoke it only if a subscriber
 * exists. Four classes carry Table, Key and Required attributes that map them to named tables with
 * an int key and a required Gstr2BId, while DocEcomaData keeps its handlers in an explicit
 * delegate field behind custom add and remove accessors.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        #region Child Class

        public partial class DocEcomaData : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds every handler subscribed through PropertyChanged as one combined delegate. It
            /// is null until the first subscription and returns to null once the last handler is
            /// removed. NonSerialized tells serializers that honour that attribute to leave the
            /// subscribers out of the written data.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// These amount fields start as null, not 0.00, because a nullable double defaults to
            /// null whatever the property attributes say, so code reading them must handle null.
            /// </summary>
            private double? _declIgst;
            private double? _declSgst;
            private double? _declCgst;
            private double? _declCess;
            private string _remarks;
            #region Properties
            /// <summary>
            /// DefaultValue is metadata only: it does not assign 0.00 to _declIgst, so a new
            /// instance reports null here until something sets a value.
            /// </summary>
            [DefaultValue(0.00)]
            public double? DeclIgst
            {
                get => _declIgst;
                set
                {
                    // Lifted equality on double? treats two nulls as equal and null as unequal to
                    // any number, so setting null over null is silent while null to 0.0 raises the
                    // event. Because 0.0 == -0.0 is true, assigning -0.0 over a stored 0.0 returns
                    // here and keeps the old value.
                    if (_declIgst == value)
                        return;
                    // The field is written before the notification, so a handler that reads
                    // DeclIgst inside the event sees the new value; swapping these two lines would
                    // hand subscribers the old one.
                    _declIgst = value;
                    OnPropertyChanged(nameof(DeclIgst));
                }
            }
            [DefaultValue(0.00)]
            public double? DeclSgst
            {
                get => _declSgst;
                set
                {
                    if (_declSgst == value)
                        return;
                    _declSgst = value;
                    OnPropertyChanged(nameof(DeclSgst));
                }
            }
            [DefaultValue(0.00)]
            public double? DeclCgst
            {
                get => _declCgst;
                set
                {
                    if (_declCgst == value)
                        return;
                    _declCgst = value;
                    OnPropertyChanged(nameof(DeclCgst));
                }
            }
            public double? DeclCess
            {
                get => _declCess;
                set
                {
                    // NaN compares unequal even to itself, so each assignment of double.NaN passes
                    // this check and raises PropertyChanged again, even when NaN is already
                    // stored.
                    if (_declCess == value)
                        return;
                    _declCess = value;
                    OnPropertyChanged(nameof(DeclCess));
                }
            }
            public string Remarks
            {
                get => _remarks;
                set
                {
                    // String == compares contents ordinally and case-sensitively, so a different
                    // instance with the same text is ignored, while 'abc' assigned over 'ABC' is
                    // stored and raised.
                    if (_remarks == value)
                        return;
                    _remarks = value;
                    OnPropertyChanged(nameof(Remarks));
                }
            }
            #endregion Properties

            #region Events
            /// <summary>
            /// Subscriptions are routed to the delegate field _propertyChanged rather than a compiler-generated
            /// field. OnPropertyChanged must read that same field, or handlers added here would
            /// never be called.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegate combination appends, so adding the same handler twice makes it run
                // twice per change, and adding null leaves the list unchanged.
                add { _propertyChanged += value; }
                // Removal drops the last matching occurrence of the handler; removing one that was
                // never added leaves the list as it is and throws nothing.
                remove { _propertyChanged -= value; }
            }
            #endregion Events

            #region PropertyChangedEventHandler
            /// <summary>
            /// This method is used to raise PropertyChanged event of INotifyPropertyChanged
            /// </summary>
            /// <param name="propertyName">Name of the property</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Reading the field into a local first means a handler removed on another thread
                // between the null test and the call cannot turn the invocation into a null
                // dereference. The method is public and virtual and does not check the name, so
                // any caller can raise a notification for any string, including one that matches
                // no property.
                var handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        /// <summary>
        /// Table maps this class to the named database table for mappers that read
        /// System.ComponentModel.DataAnnotations.Schema attributes.
        /// </summary>
        [Table("FormGSTR2BItcReverseSummary")]
        public class ItcReverseSumry : INotifyPropertyChanged
        {
            #region Data Members
            /// <summary>
            /// Fields declared together share their type; the ints start at 0 and the strings and
            /// nullable amounts at null until a setter runs.
            /// </summary>
            int id, gstr2BId;
            string srNo;
            string heading, gstr3BTable;
            double? igst, cgst, sgst, cess;
            string advisory;
            #endregion Data Members

            #region Properties
            /// <summary>
            /// Key marks Id as the primary key for mappers that read data annotations. Its setter
            /// raises PropertyChanged like any other, so a key assigned after the object is created
            /// is announced to subscribers.
            /// </summary>
            [Key]
            public int Id
            {
                get => id;
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
            /// <summary>
            /// Required never fails on an int, since the validator only rejects null or, for
            /// strings, empty or whitespace text; a Gstr2BId left at 0 passes validation.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get => gstr2BId;
                set
                {
                    if (gstr2BId == value)
                        return;
                    gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            /// <summary>
            /// SrNo is text rather than a number, so any ordering done on it follows string rules,
            /// and '10' sorts before '2'.
            /// </summary>
            public string SrNo
            {
                get => srNo;
                set
                {
                    if (srNo == value)
                        return;
                    srNo = value;
                    OnPropertyChanged(nameof(SrNo));
                }
            }
            public string Heading
            {
                get => heading;
                set
                {
                    if (heading == value)
                        return;
                    heading = value;
                    OnPropertyChanged(nameof(Heading));
                }
            }

            public string Gstr3BTable
            {
                get => gstr3BTable;
                set
                {
                    if (gstr3BTable == value)
                        return;
                    gstr3BTable = value;
                    OnPropertyChanged(nameof(Gstr3BTable));
                }
            }
            /// <summary>
            /// As with the Decl amounts, DefaultValue(0.00) does not initialise igst, so a freshly
            /// created summary row holds null for all four tax amounts.
            /// </summary>
            [DefaultValue(0.00)]
            public double? Igst
            {
                get => igst;
                set
                {
                    // Example: with igst at 12.5, assigning 12.5 returns here with no event, while
                    // assigning 12.50000001 is a different double, so it is stored and raised. No
                    // rounding is applied before comparing.
                    if (igst == value)
                        return;
                    igst = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }
            [DefaultValue(0.00)]
            public double? Cgst
            {
                get => cgst;
                set
                {
                    if (cgst == value)
                        return;
                    cgst = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }
            [DefaultValue(0.00)]
            public double? Sgst
            {
                get => sgst;
                set
                {
                    if (sgst == value)
                        return;
                    sgst = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }
            [DefaultValue(0.00)]
            public double? Cess
            {
                get => cess;
                set
                {
                    if (cess == value)
                        return;
                    cess = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }
            public string Advisory
            {
                get => advisory;
                set
                {
                    if (advisory == value)
                        return;
                    advisory = value;
                    OnPropertyChanged(nameof(Advisory));
                }
            }
            #endregion Properties

            #region Events
            /// <summary>
            /// The field: target applies NonSerialized to the hidden delegate field that a
            /// field-like event declares, because that attribute can only be placed on fields and
            /// not on the event itself.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion Events

            #region PropertyChangedEventHandler
            /// <summary>
            /// This method is used to raise PropertyChanged event of INotifyPropertyChanged
            /// </summary>
            /// <param name="propertyName">Name of the property</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the event to a local before the null test keeps a concurrent unsubscribe
                // from leaving the call with a null delegate; with no subscribers, nothing is
                // created or invoked.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        /// <summary>
        /// Has the same members and change logic as ItcReverseSumry but is mapped to its own table,
        /// so the two sets of rows are stored and keyed separately.
        /// </summary>
        [Table("FormGSTR2BItcRejectedSummary")]
        public class ItcRejectedSumry : INotifyPropertyChanged
        {
            #region Data Members
            int id, gstr2BId;
            string srNo;
            string heading, gstr3BTable;
            double? igst, cgst, sgst, cess;
            string advisory;
            #endregion Data Members

            #region Properties
            [Key]
            public int Id
            {
                get => id;
                set
                {
                    // Id follows the same early-return rule, so setting Id to its current value,
                    // such as 0 on a new object, raises nothing.
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
            [Required]
            public int Gstr2BId
            {
                get => gstr2BId;
                set
                {
                    if (gstr2BId == value)
                        return;
                    gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            public string SrNo
            {
                get => srNo;
                set
                {
                    if (srNo == value)
                        return;
                    srNo = value;
                    OnPropertyChanged(nameof(SrNo));
                }
            }
            public string Heading
            {
                get => heading;
                set
                {
                    if (heading == value)
                        return;
                    heading = value;
                    OnPropertyChanged(nameof(Heading));
                }
            }

            public string Gstr3BTable
            {
                get => gstr3BTable;
                set
                {
                    if (gstr3BTable == value)
                        return;
                    gstr3BTable = value;
                    OnPropertyChanged(nameof(Gstr3BTable));
                }
            }
            /// <summary>
            /// Nullable amounts let a row tell an amount never supplied (null) apart from an
            /// explicit 0.00; the DefaultValue attribute does not remove that difference.
            /// </summary>
            [DefaultValue(0.00)]
            public double? Igst
            {
                get => igst;
                set
                {
                    if (igst == value)
                        return;
                    igst = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }
            [DefaultValue(0.00)]
            public double? Cgst
            {
                get => cgst;
                set
                {
                    if (cgst == value)
                        return;
                    cgst = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }
            [DefaultValue(0.00)]
            public double? Sgst
            {
                get => sgst;
                set
                {
                    if (sgst == value)
                        return;
                    sgst = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }
            [DefaultValue(0.00)]
            public double? Cess
            {
                get => cess;
                set
                {
                    if (cess == value)
                        return;
                    cess = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }
            public string Advisory
            {
                get => advisory;
                set
                {
                    // Assigning null to an Advisory that already holds text compares unequal, so
                    // the field is cleared and the change is raised; assigning null again is then
                    // silent.
                    if (advisory == value)
                        return;
                    advisory = value;
                    OnPropertyChanged(nameof(Advisory));
                }
            }
            #endregion Properties

            #region Events
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion Events

            #region PropertyChangedEventHandler
            /// <summary>
            /// This method is used to raise PropertyChanged event of INotifyPropertyChanged
            /// </summary>
            /// <param name="propertyName">Name of the property</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Each notification carries a new PropertyChangedEventArgs whose PropertyName is
                // the string passed in. The setters pass nameof results, so renaming a property
                // keeps the reported names in step.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        /// <summary>
        /// Each row carries supplier details, a document count and summed taxable value and taxes.
        /// The class computes none of these totals: they are whatever callers assign.
        /// </summary>
        [Table("FormGSTR2BCpItcReversalB2bSummary")]
        public class CpItcReversalB2bSummy : INotifyPropertyChanged
        {
            #region Data Members
            /// <summary>
            /// totalDocuments is a plain int, so an unset count reads as 0, while the money totals
            /// are nullable and read as null until assigned.
            /// </summary>
            int id, gstr2BId,totalDocuments;
            string ctin, tradeName, supplierFilingPeriod;
            DateTime? supplierFilingDate;
            double? totalTaxableValue, totalIgst, totalCgst, totalSgst, totalCess;
            #endregion Data Members

            #region Properties
            [Key]
            public int Id
            {
                get => id;
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
            [Required]
            public int Gstr2BId
            {
                get => gstr2BId;
                set
                {
                    if (gstr2BId == value)
                        return;
                    gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            public string Ctin
            {
                get => ctin;
                set
                {
                    if (ctin == value)
                        return;
                    ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }
            public string TradeName
            {
                get => tradeName;
                set
                {
                    if (tradeName == value)
                        return;
                    tradeName = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }
            /// <summary>
            /// SupplierFilingPeriod is free text held apart from SupplierFilingDate, and nothing in
            /// this class keeps the two consistent.
            /// </summary>
            public string SupplierFilingPeriod
            {
                get => supplierFilingPeriod;
                set
                {
                    if (supplierFilingPeriod == value)
                        return;
                    supplierFilingPeriod = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }
            public DateTime? SupplierFilingDate
            {
                get => supplierFilingDate;
                set
                {
                    // DateTime equality compares only ticks and ignores Kind. Assigning a Utc
                    // value over a stored Local value with equal ticks returns here, and the
                    // stored Kind stays as it was. Null to a date, or a date to null, is always a
                    // change.
                    if (supplierFilingDate == value)
                        return;
                    supplierFilingDate = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }
            public int TotalDocuments
            {
                get => totalDocuments;
                set
                {
                    // No range check applies, so a negative count is stored and raised like any
                    // other value.
                    if (totalDocuments == value)
                        return;
                    totalDocuments = value;
                    OnPropertyChanged(nameof(TotalDocuments));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalTaxableValue
            {
                get => totalTaxableValue;
                set
                {
                    // Example: with totalTaxableValue holding null, a caller assigning 0.0
                    // compares unequal, so 0.0 is stored and TotalTaxableValue is raised once; a
                    // second 0.0 then returns here.
                    if (totalTaxableValue == value)
                        return;
                    totalTaxableValue = value;
                    OnPropertyChanged(nameof(TotalTaxableValue));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalIgst
            {
                get => totalIgst;
                set
                {
                    if (totalIgst == value)
                        return;
                    totalIgst = value;
                    OnPropertyChanged(nameof(TotalIgst));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalCgst
            {
                get => totalCgst;
                set
                {
                    if (totalCgst == value)
                        return;
                    totalCgst = value;
                    OnPropertyChanged(nameof(TotalCgst));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalSgst
            {
                get => totalSgst;
                set
                {
                    if (totalSgst == value)
                        return;
                    totalSgst = value;
                    OnPropertyChanged(nameof(TotalSgst));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalCess
            {
                get => totalCess;
                set
                {
                    if (totalCess == value)
                        return;
                    totalCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            #endregion Properties

            #region Events
            /// <summary>
            /// This is a field-like event whose hidden delegate field is excluded from
            /// serialization by the field-targeted attribute; the compiler-generated add and remove
            /// accessors update that field.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion Events

            #region PropertyChangedEventHandler
            /// <summary>
            /// This method is used to raise PropertyChanged event of INotifyPropertyChanged
            /// </summary>
            /// <param name="propertyName">Name of the property</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Handlers run synchronously on the thread that called the setter, in subscription
                // order. An exception thrown by one stops the rest and propagates out of the
                // setter after the new value has already been stored.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        [Table("FormGSTR2BCpItcReversalB2baSummary")]
        public partial class CpItcReversalB2baSummy : INotifyPropertyChanged
        {
            #region Data Members
            /// <summary>
            /// Holds the same fields as CpItcReversalB2bSummy but is stored in a separate table, so
            /// the same Ctin can appear in both tables as independent rows.
            /// </summary>
            int id, gstr2BId, totalDocuments;
            string ctin, tradeName, supplierFilingPeriod;
            DateTime? supplierFilingDate;
            double? totalTaxableValue, totalIgst, totalCgst, totalSgst, totalCess;
            #endregion Data Members

            #region Properties
            [Key]
            public int Id
            {
                get => id;
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
            [Required]
            public int Gstr2BId
            {
                get => gstr2BId;
                set
                {
                    if (gstr2BId == value)
                        return;
                    gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            public string Ctin
            {
                get => ctin;
                set
                {
                    if (ctin == value)
                        return;
                    ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }
            public string TradeName
            {
                get => tradeName;
                set
                {
                    if (tradeName == value)
                        return;
                    tradeName = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }
            public string SupplierFilingPeriod
            {
                get => supplierFilingPeriod;
                set
                {
                    if (supplierFilingPeriod == value)
                        return;
                    supplierFilingPeriod = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }
            public DateTime? SupplierFilingDate
            {
                get => supplierFilingDate;
                set
                {
                    // This uses the same Kind-blind DateTime comparison as the B2b class: equal
                    // ticks mean no update and no event.
                    if (supplierFilingDate == value)
                        return;
                    supplierFilingDate = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }
            public int TotalDocuments
            {
                get => totalDocuments;
                set
                {
                    if (totalDocuments == value)
                        return;
                    totalDocuments = value;
                    OnPropertyChanged(nameof(TotalDocuments));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalTaxableValue
            {
                get => totalTaxableValue;
                set
                {
                    if (totalTaxableValue == value)
                        return;
                    totalTaxableValue = value;
                    OnPropertyChanged(nameof(TotalTaxableValue));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalIgst
            {
                get => totalIgst;
                set
                {
                    if (totalIgst == value)
                        return;
                    totalIgst = value;
                    OnPropertyChanged(nameof(TotalIgst));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalCgst
            {
                get => totalCgst;
                set
                {
                    if (totalCgst == value)
                        return;
                    totalCgst = value;
                    OnPropertyChanged(nameof(TotalCgst));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalSgst
            {
                get => totalSgst;
                set
                {
                    if (totalSgst == value)
                        return;
                    totalSgst = value;
                    OnPropertyChanged(nameof(TotalSgst));
                }
            }
            [DefaultValue(0.00)]
            public double? TotalCess
            {
                get => totalCess;
                set
                {
                    // Comparison follows double precision. A total computed as 0.1 + 0.2 arrives
                    // as 0.30000000000000004, which compares unequal to 0.3, so it replaces a
                    // stored 0.3 and raises TotalCess.
                    if (totalCess == value)
                        return;
                    totalCess = value;
                    OnPropertyChanged(nameof(TotalCess));
                }
            }

            #endregion Properties
        }

        #endregion Child Class
    }
}
