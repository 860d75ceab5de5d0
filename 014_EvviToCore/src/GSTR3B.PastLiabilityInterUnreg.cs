/*
 * Defines change-notifying data records nested inside the partial GSTR3B class, three of them
 * mapped by Data Annotations to named tables. Each property setter compares the new value with its
 * backing field and calls OnPropertyChanged only when they differ. Each listener subscribes
 * through event accessors that swap the handler delegate with a compare-and-swap loop, so
 * concurrent subscribers need no lock. OnPropertyChanged reads that shared handler field once and
 * invokes it synchronously with the property name. Form3BOffsetLiabilityPanelModel follows the
 * same setter pattern over a larger set of per-tax amounts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;

namespace EvviTo.Core
{
    public partial class GSTR3B : System.ComponentModel.INotifyPropertyChanged
    {
            public partial class EcomaRejInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined handler list for EcomaRejInv, or null when nobody listens; the
            /// event accessors replace it and OnPropertyChanged reads it. NonSerialized keeps
            /// subscribers out of binary serialization of the record.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private int _id;
            private int _gstr3BId;
            /// <summary>
            /// These amounts start as null, not zero; the DefaultValue(0) attributes below are
            /// metadata only and never assign the field.
            /// </summary>
            private double? _taxableValue;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            private string _remarks;
            private string _supplyPeriod;
            private string _formType;
            private string _rtin;
            private string _rtinName;
            private string _stin;
            private string _stinName;
            private string _invoiceNo;
            /// <summary>
            /// DateTime? equality compares ticks and ignores Kind, so setting the same instant with
            /// a different Kind raises no notification and keeps the old value.
            /// </summary>
            private DateTime? _invoiceDate;
            private string _orgInvoiceNo;
            private DateTime? _orgInvoiceDate;
            #region Properties
            /// <summary>
            /// Key marks Id as the primary key for the data model.
            /// </summary>
            [Key]
            public int Id { get => _id; set { if (_id == value) return; _id = value; OnPropertyChanged(nameof(Id)); } }
            /// <summary>
            /// Required on a non-nullable int always passes validation, including for 0, because
            /// the value can never be null.
            /// </summary>
            [Required]
            public int Gstr3BId { get => _gstr3BId; set { if (_gstr3BId == value) return; _gstr3BId = value; OnPropertyChanged(nameof(Gstr3BId)); } }
            /// <summary>
            /// Nullable.Equals treats two nulls as equal and null as different from 0, so moving
            /// from null to 0 still raises TaxableValue; a NaN replaced by NaN counts as equal and
            /// raises nothing.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue { get => _taxableValue; set { if (Nullable.Equals(_taxableValue, value)) return; _taxableValue = value; OnPropertyChanged(nameof(TaxableValue)); } }
            [DefaultValue(0)]
            public double? Igst { get => _igst; set { if (Nullable.Equals(_igst, value)) return; _igst = value; OnPropertyChanged(nameof(Igst)); } }
            [DefaultValue(0)]
            public double? Cgst { get => _cgst; set { if (Nullable.Equals(_cgst, value)) return; _cgst = value; OnPropertyChanged(nameof(Cgst)); } }
            [DefaultValue(0)]
            public double? Sgst { get => _sgst; set { if (Nullable.Equals(_sgst, value)) return; _sgst = value; OnPropertyChanged(nameof(Sgst)); } }
            [DefaultValue(0)]
            public double? Cess { get => _cess; set { if (Nullable.Equals(_cess, value)) return; _cess = value; OnPropertyChanged(nameof(Cess)); } }
            /// <summary>
            /// String equality here is ordinal and case-sensitive, and null differs from an empty
            /// string, so changing null to "" raises Remarks.
            /// </summary>
            public string Remarks { get => _remarks; set { if (_remarks == value) return; _remarks = value; OnPropertyChanged(nameof(Remarks)); } }
            public string SupplyPeriod { get => _supplyPeriod; set { if (_supplyPeriod == value) return; _supplyPeriod = value; OnPropertyChanged(nameof(SupplyPeriod)); } }
            public string FormType { get => _formType; set { if (_formType == value) return; _formType = value; OnPropertyChanged(nameof(FormType)); } }
            public string Rtin { get => _rtin; set { if (_rtin == value) return; _rtin = value; OnPropertyChanged(nameof(Rtin)); } }
            public string RtinName { get => _rtinName; set { if (_rtinName == value) return; _rtinName = value; OnPropertyChanged(nameof(RtinName)); } }
            public string Stin { get => _stin; set { if (_stin == value) return; _stin = value; OnPropertyChanged(nameof(Stin)); } }
            public string StinName { get => _stinName; set { if (_stinName == value) return; _stinName = value; OnPropertyChanged(nameof(StinName)); } }
            public string InvoiceNo { get => _invoiceNo; set { if (_invoiceNo == value) return; _invoiceNo = value; OnPropertyChanged(nameof(InvoiceNo)); } }
            /// <summary>
            /// Formats the date as a two-digit day, two-digit month and four-digit year joined by
            /// hyphens when shown through display formatting; it does not affect storage or
            /// parsing.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate { get => _invoiceDate; set { if (_invoiceDate == value) return; _invoiceDate = value; OnPropertyChanged(nameof(InvoiceDate)); } }
            public string OrgInvoiceNo { get => _orgInvoiceNo; set { if (_orgInvoiceNo == value) return; _orgInvoiceNo = value; OnPropertyChanged(nameof(OrgInvoiceNo)); } }
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? OrgInvoiceDate { get => _orgInvoiceDate; set { if (_orgInvoiceDate == value) return; _orgInvoiceDate = value; OnPropertyChanged(nameof(OrgInvoiceDate)); } }
            #endregion
            /// <summary>
            /// Custom accessors replace the compiler-generated ones with a lock-free loop: read the
            /// current delegate, build the new combination, and publish it only if the field still
            /// holds what was read.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Snapshot of the field; each retry reuses the value CompareExchange last
                    // returned rather than rereading.
                    PropertyChangedEventHandler p = _propertyChanged;
                    PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        // Combining with a null field yields just the new handler, and adding the
                        // same handler twice puts it in the list twice.
                        PropertyChangedEventHandler t = (PropertyChangedEventHandler)Delegate.Combine(s, value);
                        // CompareExchange returns the value it found; if another thread swapped
                        // first, that value differs from s and the loop retries. For example, if
                        // this thread reads null while another thread installs handler A, the
                        // returned A differs from null, so the next pass combines onto A instead
                        // of discarding it.
                        p = Interlocked.CompareExchange(ref _propertyChanged, t, s);
                    }
                    while (p != s);
                }
                remove
                {
                    PropertyChangedEventHandler p = _propertyChanged;
                    PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        // Remove drops the last occurrence of the handler; removing one that is
                        // not subscribed yields the same delegate, so the exchange succeeds at
                        // once and nothing changes.
                        PropertyChangedEventHandler t = (PropertyChangedEventHandler)Delegate.Remove(s, value);
                        p = Interlocked.CompareExchange(ref _propertyChanged, t, s);
                    }
                    while (p != s);
                }
            }
            /// <summary>
            /// Virtual so a subclass can hook every setter. The handler field is copied to a local
            /// first so that a concurrent removal setting it to null between the check and the call
            /// cannot cause a null dereference.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler p = _propertyChanged;
                if (!(p == null))
                {
                    // Handlers run synchronously on the setter's thread after the field has
                    // already been assigned, so an exception from a handler propagates out of the
                    // setter with the new value kept.
                    p(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps this breakup record to the named table; it uses the same notify pattern as the
        /// record above with lower-case field names.
        /// </summary>
        [Table("FormGstr3bPastLiabilityBreakupDetail")]
            public class Gstr3BPastLiabilityBreakup : INotifyPropertyChanged
        {
            private int id;
            private int gstr3BId;
            private string returnPeriod;
            /// <summary>
            /// Per-tax amounts start null until assigned; the DefaultValue attributes on their
            /// properties do not change that.
            /// </summary>
            private double? igstAmt;
            private double? cgstAmt;
            private double? sgstAmt;
            private double? cessAmt;
            /// <summary>
            /// Excluded from binary serialization so that listeners are not saved along with the
            /// data.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;
            #region Properties
            [Key]
            public int Id { get => id; set { if (id == value) return; id = value; OnPropertyChanged(nameof(Id)); } }
            /// <summary>
            /// Gstr3BId is a plain int, so a record left unassigned carries 0 and still satisfies
            /// Required.
            /// </summary>
            [Required]
            public int Gstr3BId { get => gstr3BId; set { if (gstr3BId == value) return; gstr3BId = value; OnPropertyChanged(nameof(Gstr3BId)); } }
            /// <summary>
            /// Stored as free text; the setter applies no format check.
            /// </summary>
            public string ReturnPeriod { get => returnPeriod; set { if (returnPeriod == value) return; returnPeriod = value; OnPropertyChanged(nameof(ReturnPeriod)); } }
            /// <summary>
            /// Setting IGSTAmt from 12.5 to 12.5 returns early without notifying, while from 12.5
            /// to null notifies because null and a value are unequal.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt { get => igstAmt; set { if (Nullable.Equals(igstAmt, value)) return; igstAmt = value; OnPropertyChanged(nameof(IGSTAmt)); } }
            [DefaultValue(0)]
            public double? CGSTAmt { get => cgstAmt; set { if (Nullable.Equals(cgstAmt, value)) return; cgstAmt = value; OnPropertyChanged(nameof(CGSTAmt)); } }
            [DefaultValue(0)]
            public double? SGSTAmt { get => sgstAmt; set { if (Nullable.Equals(sgstAmt, value)) return; sgstAmt = value; OnPropertyChanged(nameof(SGSTAmt)); } }
            [DefaultValue(0)]
            public double? CessAmt { get => cessAmt; set { if (Nullable.Equals(cessAmt, value)) return; cessAmt = value; OnPropertyChanged(nameof(CessAmt)); } }
            #endregion
            /// <summary>
            /// Same compare-and-swap subscription as above, operating on this class's own
            /// propertyChanged field.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler p = propertyChanged;
                    PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        PropertyChangedEventHandler t = (PropertyChangedEventHandler)Delegate.Combine(s, value);
                        // The loop repeats only while another thread changed the field between the
                        // read and the exchange.
                        p = Interlocked.CompareExchange(ref propertyChanged, t, s);
                    }
                    while (p != s);
                }
                remove
                {
                    PropertyChangedEventHandler p = propertyChanged;
                    PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        PropertyChangedEventHandler t = (PropertyChangedEventHandler)Delegate.Remove(s, value);
                        // Unsubscribing a handler that was never added leaves the list unchanged
                        // and ends after one pass.
                        p = Interlocked.CompareExchange(ref propertyChanged, t, s);
                    }
                    while (p != s);
                }
            }
            /// <summary>
            /// Reads propertyChanged once into a local so a concurrent unsubscribe cannot null it
            /// out mid-call.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler p = propertyChanged;
                if (!(p == null))
                {
                    p(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps the inter-state unregistered detail record to its named table; its shape mirrors
        /// the breakup class with Type and POS as text fields.
        /// </summary>
        [Table("FormGstr3bInterUnRegisteredDetail")]
            public class InterUnregisteredDetail : INotifyPropertyChanged
        {
            private int id;
            private int gstr3BId;
            private string type;
            /// <summary>
            /// Place-of-supply value is kept as an unvalidated string; any text, including null, is
            /// accepted.
            /// </summary>
            private string pos;
            private double? taxableValue;
            private double? igstAmt;
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;
            #region Properties
            [Key]
            public int Id { get => id; set { if (id == value) return; id = value; OnPropertyChanged(nameof(Id)); } }
            [Required]
            public int Gstr3BId { get => gstr3BId; set { if (gstr3BId == value) return; gstr3BId = value; OnPropertyChanged(nameof(Gstr3BId)); } }
            public string Type { get => type; set { if (type == value) return; type = value; OnPropertyChanged(nameof(Type)); } }
            public string POS { get => pos; set { if (pos == value) return; pos = value; OnPropertyChanged(nameof(POS)); } }
            /// <summary>
            /// TaxableValue and IGSTAmt are independent: setting one never recomputes or notifies
            /// for the other.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue { get => taxableValue; set { if (Nullable.Equals(taxableValue, value)) return; taxableValue = value; OnPropertyChanged(nameof(TaxableValue)); } }
            [DefaultValue(0)]
            public double? IGSTAmt { get => igstAmt; set { if (Nullable.Equals(igstAmt, value)) return; igstAmt = value; OnPropertyChanged(nameof(IGSTAmt)); } }
            #endregion
            /// <summary>
            /// Thread-safe subscription matching the two classes above.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler p = propertyChanged;
                    PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        PropertyChangedEventHandler t = (PropertyChangedEventHandler)Delegate.Combine(s, value);
                        p = Interlocked.CompareExchange(ref propertyChanged, t, s);
                    }
                    while (p != s);
                }
                remove
                {
                    PropertyChangedEventHandler p = propertyChanged;
                    PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        PropertyChangedEventHandler t = (PropertyChangedEventHandler)Delegate.Remove(s, value);
                        p = Interlocked.CompareExchange(ref propertyChanged, t, s);
                    }
                    while (p != s);
                }
            }
            /// <summary>
            /// Raised from every setter in this class with the property's name from nameof, so
            /// renaming a property keeps the notification in step.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler p = propertyChanged;
                if (!(p == null))
                {
                    p(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGstr3BOffsetLiability")]
        public partial class Form3BOffsetLiabilityPanelModel : INotifyPropertyChanged
        {
            /// <summary>
            /// Backs an offset-liability row keyed by Id and linked to a return through Gstr3BId;
            /// its setters notify through OnPropertyChanged like the other records.
            /// </summary>
            private int id;
            private int gstr3BId;
            private string liabilityPeriod;
            /// <summary>
            /// LiabilityId and TransactionType are ints, so they default to 0 and take part in the
            /// same equality check before notifying.
            /// </summary>
            private int liabilityId;
            private string description;
            private int transactionType;
            /// <summary>
            /// The nullable amounts are grouped per tax head (IGST, CGST, SGST, cess): payable,
            /// adjustment, net payable, then cash and ITC utilization columns, followed by
            /// interest, fee and total figures.
            /// </summary>
            private double? igstPayable;
            private double? igstAdjNegativeLiabilityOfPrevPeriod;
            private double? igstNetPayable;
            private double? igstUtilizeCashIgst;
            private double? igstUtilizeItcIgst;
            private double? igstUtilizeItcCgst;
            private double? igstUtilizeItcSgst;
            private double? cgstPayable;
            /// <summary>
            /// Field names from here use a leading underscore, unlike the earlier ones in this
            /// class; it is only a naming difference.
            /// </summary>
            private double? _cgstAdjNegativeLiabilityOfPrevPeriod;
            private double? _cgstNetPayable;
            private double? _cgstUtilizeCashCgst;
            private double? _cgstUtilizeItcIgst;
            private double? _cgstUtilizeItcCgst;
            private double? _sgstPayable;
            private double? _sgstAdjNegativeLiabilityOfPrevPeriod;
            private double? _sgstNetPayable;
            private double? _sgstUtilizeCashSgst;
            private double? _sgstUtilizeItcIgst;
            private double? _sgstUtilizeItcSgst;
            private double? _cessPayable;
            private double? _cessAdjNegativeLiabilityOfPrevPeriod;
            private double? _cessNetPayable;
            private double? _cessUtilizeCashCess;
            private double? _cessUtilizeItcCess;
            private double? _igstPayableInterest;
            private double? _igstUtilizeCashInterest;
            private double? _igstPayableFee;
            private double? _igstUtilizeCashFee;
            private double? _cgstPayableInterest;
            private double? _cgstUtilizeCashInterest;
            private double? _cgstPayableFee;
            private double? _cgstUtilizeCashFee;
            private double? _sgstPayableInterest;
            private double? _sgstUtilizeCashInterest;
            private double? _sgstPayableFee;
            private double? _sgstUtilizeCashFee;
            private double? _cessPayableInterest;
            private double? _cessUtilizeCashInterest;
            private double? _cessPayableFee;
            private double? _cessUtilizeCashFee;
            private double? _totalIGST;
            private double? _totalCGST;
            private double? _totalSGST;
            private double? _totalCess;
            private double? _totalInterest;
            private double? _totalLateFees;
            private double? _totalRevIGST;
            private double? _totalRevCGST;
            private double? _totalRevSGST;
            private double? _totalRevCess;
            private double? _totalRevInterest;
            private double? _totalRevLateFees;
            private double? _totalBalIGSTPayable;
            private double? _totalBalCGSTPayable;
            private double? _totalBalSGSTPayable;
            private double? _totalBalCessPayable;
            private double? _totalBalInterestPayable;
            private double? _totalBalLateFeesPayable;
            /// <summary>
            /// Excluded from binary serialization like the handler fields of the other records.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
            #region Properties
            [Key]
            public int Id { get => id; set { if (id == value) return; id = value; OnPropertyChanged(nameof(Id)); } }

            [Required]
            public int Gstr3BId { get => gstr3BId; set { if (gstr3BId == value) return; gstr3BId = value; OnPropertyChanged(nameof(Gstr3BId)); } }

            /// <summary>
            /// Period text is stored as given with no format check.
            /// </summary>
            public string LiabilityPeriod { get => liabilityPeriod; set { if (liabilityPeriod == value) return; liabilityPeriod = value; OnPropertyChanged(nameof(LiabilityPeriod)); } }

            public int LiabilityId { get => liabilityId; set { if (liabilityId == value) return; liabilityId = value; OnPropertyChanged(nameof(LiabilityId)); } }

            public string Description { get => description; set { if (description == value) return; description = value; OnPropertyChanged(nameof(Description)); } }
            /// <summary>
            /// Integer comparison here means reassigning the current code raises nothing.
            /// </summary>
            public int TransactionType { get => transactionType; set { if (transactionType == value) return; transactionType = value; OnPropertyChanged(nameof(TransactionType)); } }

            /// <summary>
            /// Each amount setter uses Nullable.Equals, so clearing a value to null notifies, while
            /// reassigning an equal amount does not.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPayable { get => igstPayable; set { if (Nullable.Equals(igstPayable, value)) return; igstPayable = value; OnPropertyChanged(nameof(IgstPayable)); } }

            [DefaultValue(0)]
            public double? IgstAdjNegativeLiabilityOfPrevPeriod { get => igstAdjNegativeLiabilityOfPrevPeriod; set { if (Nullable.Equals(igstAdjNegativeLiabilityOfPrevPeriod, value)) return; igstAdjNegativeLiabilityOfPrevPeriod = value; OnPropertyChanged(nameof(IgstAdjNegativeLiabilityOfPrevPeriod)); } }

            /// <summary>
            /// IgstNetPayable is stored as given; nothing here derives it from IgstPayable or the
            /// adjustment, so callers must keep them consistent.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstNetPayable { get => igstNetPayable; set { if (Nullable.Equals(igstNetPayable, value)) return; igstNetPayable = value; OnPropertyChanged(nameof(IgstNetPayable)); } }

            [DefaultValue(0)]
            public double? IgstUtilizeCashIgst { get => igstUtilizeCashIgst; set { if (Nullable.Equals(igstUtilizeCashIgst, value)) return; igstUtilizeCashIgst = value; OnPropertyChanged(nameof(IgstUtilizeCashIgst)); } }

            /// <summary>
            /// The ITC utilization columns for IGST are set separately per credit head, and no
            /// setter checks their sum against the net payable.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstUtilizeItcIgst { get => igstUtilizeItcIgst; set { if (Nullable.Equals(igstUtilizeItcIgst, value)) return; igstUtilizeItcIgst = value; OnPropertyChanged(nameof(IgstUtilizeItcIgst)); } }

            [DefaultValue(0)]
            public double? IgstUtilizeItcCgst { get => igstUtilizeItcCgst; set { if (Nullable.Equals(igstUtilizeItcCgst, value)) return; igstUtilizeItcCgst = value; OnPropertyChanged(nameof(IgstUtilizeItcCgst)); } }

            [DefaultValue(0)]
            public double? IgstUtilizeItcSgst { get => igstUtilizeItcSgst; set { if (Nullable.Equals(igstUtilizeItcSgst, value)) return; igstUtilizeItcSgst = value; OnPropertyChanged(nameof(IgstUtilizeItcSgst)); } }

            /// <summary>
            /// Same early-return and notify pattern as the IGST amounts, for the CGST payable.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPayable { get => cgstPayable; set { if (Nullable.Equals(cgstPayable, value)) return; cgstPayable = value; OnPropertyChanged(nameof(CgstPayable)); } }
            #endregion
        }
    }
}
