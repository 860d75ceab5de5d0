/*
 * Defines two data classes, nested in Gstr9.Get8ADetails, that hold row values of credit or debit
 * notes and e-commerce invoices: tax amounts, declared and actual ITC amounts, supply details and
 * status text. Each property setter compares the incoming value with the stored one, returns early
 * when they are equal, and otherwise stores it and raises PropertyChanged through
 * OnPropertyChanged. Subscribers are kept in a private delegate field that the custom event
 * accessors update with a compare-and-swap retry loop, so no lock is taken. ECOMInvoices carries
 * table, key, required and not-mapped attributes for an attribute-driven persistence mapper, and
 * CreditDebitNotesAmended uses NotMapped on some of its properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        public partial class Get8ADetails : INotifyPropertyChanged
        {
            public partial class CreditDebitNotesAmended : INotifyPropertyChanged
            {
                /// <summary>
                /// Backing list of PropertyChanged subscribers. The event accessors below replace
                /// it as a whole, and OnPropertyChanged reads it. NonSerialized tells serializers
                /// that honor the attribute to skip it, so listeners are not written out with the
                /// row data.
                /// </summary>
                [NonSerialized] private PropertyChangedEventHandler propertyChanged;
                private string reasonForNonAccounting;
                private string dateOfFilingGstr1or5ofSupplier;
                private string errorMessage;
                private string noteSupplyType;
                private string placeOfSupply;
                private string reverseCharge;
                private string gstr2bPrd;
                private string fYAsPer2BPeriod;
                private string itcRedReq;
                /// <summary>
                /// Nullable amounts start as null, not zero. A consumer that sums them has to treat
                /// null on its own, because null and 0 are distinct values to the setters below.
                /// </summary>
                private double? sgstAmount;
                private double? declIgst;
                private double? declSgst;
                private double? declCgst;
                private double? declCess;
                private double? actualITCIgst;
                private double? actualITCCgst;
                private double? actualITCSgst;
                private double? actualITCCess;
                private double? cessAmount;
                private double? taxableValue;
                /// <summary>
                /// Status and reason fields are plain strings. Nothing in this class parses or
                /// restricts them, so any text, empty or null, is stored as given.
                /// </summary>
                private string itcEligible;
                #region Properties
                /// <summary>
                /// DefaultValue is only metadata for designers, serializers or mappers that read
                /// it. It does not initialize sgstAmount, which stays null until a value is
                /// assigned.
                /// </summary>
                [DefaultValue(0)]
                public double? SgstAmount
                {
                    get
                    {
                        return sgstAmount;
                    }
                    set
                    {
                        // Static Equals on two double? values is true when both are null or when
                        // the doubles are equal, so reassigning the same amount raises nothing.
                        // Assigning 0 over null does notify, because null and 0 differ.
                        // Double.Equals also treats NaN as equal to NaN, so setting NaN twice in a
                        // row raises only once.
                        if (Equals(sgstAmount, value)) return;
                        sgstAmount = value;
                        // The field is written before the notification, so handlers that read
                        // SgstAmount back see the new value.
                        OnPropertyChanged("SgstAmount");
                    }
                }

                [DefaultValue(0)]
                public double? CessAmount
                {
                    get
                    {
                        return cessAmount;
                    }
                    set
                    {
                        if (Equals(cessAmount, value)) return;
                        cessAmount = value;
                        OnPropertyChanged("CessAmount");
                    }
                }

                /// <summary>
                /// Taxable value is stored independently. This class does not derive it from, or
                /// check it against, the tax amounts.
                /// </summary>
                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get
                    {
                        return taxableValue;
                    }
                    set
                    {
                        if (Equals(taxableValue, value)) return;
                        taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }

                /// <summary>
                /// ItcEligible is free text. The equality check at its setter is ordinal and
                /// case-sensitive, so changing "Y" to "y" counts as a change and raises a
                /// notification.
                /// </summary>
                public string ItcEligible
                {
                    get
                    {
                        return itcEligible;
                    }
                    set
                    {
                        if (Equals(itcEligible, value)) return;
                        itcEligible = value;
                        OnPropertyChanged("ItcEligible");
                    }
                }

                public string ReasonForNonAccounting
                {
                    get
                    {
                        return reasonForNonAccounting;
                    }
                    set
                    {
                        if (Equals(reasonForNonAccounting, value)) return;
                        reasonForNonAccounting = value;
                        OnPropertyChanged("ReasonForNonAccounting");
                    }
                }

                /// <summary>
                /// Holds the supplier filing date as text, not as a DateTime. No parsing or format
                /// check happens here, so the caller decides the format.
                /// </summary>
                public string DateOfFilingGstr1Or5OfSupplier
                {
                    get
                    {
                        return dateOfFilingGstr1or5ofSupplier;
                    }
                    set
                    {
                        if (Equals(dateOfFilingGstr1or5ofSupplier, value)) return;
                        dateOfFilingGstr1or5ofSupplier = value;
                        // The name passed to OnPropertyChanged has to match the property name
                        // exactly, not the differently cased field name. Listeners that bind by
                        // name miss the update if the two drift apart after a rename.
                        OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }

                /// <summary>
                /// NotMapped keeps ErrorMessage out of the persisted columns, so it lives only in
                /// memory. Setting it still raises PropertyChanged, which lets a bound view show
                /// the message.
                /// </summary>
                [NotMapped]
                public string ErrorMessage
                {
                    get
                    {
                        return errorMessage;
                    }
                    set
                    {
                        // Null and an empty string are not equal here, so switching from null to
                        // "" stores the value and notifies.
                        if (Equals(errorMessage, value)) return;
                        errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }

                public string NoteSupplyType
                {
                    get
                    {
                        return noteSupplyType;
                    }
                    set
                    {
                        if (Equals(noteSupplyType, value)) return;
                        noteSupplyType = value;
                        OnPropertyChanged("NoteSupplyType");
                    }
                }

                public string PlaceOfSupply
                {
                    get
                    {
                        return placeOfSupply;
                    }
                    set
                    {
                        if (Equals(placeOfSupply, value)) return;
                        placeOfSupply = value;
                        OnPropertyChanged("PlaceOfSupply");
                    }
                }

                public string ReverseCharge
                {
                    get
                    {
                        return reverseCharge;
                    }
                    set
                    {
                        if (Equals(reverseCharge, value)) return;
                        reverseCharge = value;
                        OnPropertyChanged("ReverseCharge");
                    }
                }

                /// <summary>
                /// The period is kept as an opaque string. This class computes nothing from it.
                /// </summary>
                public string Gstr2bPrd
                {
                    get
                    {
                        return gstr2bPrd;
                    }
                    set
                    {
                        if (Equals(gstr2bPrd, value)) return;
                        gstr2bPrd = value;
                        OnPropertyChanged("Gstr2bPrd");
                    }
                }

                /// <summary>
                /// FYAsPer2BPeriod is not persisted and is not derived from Gstr2bPrd in this
                /// class. It changes only when some caller assigns it.
                /// </summary>
                [NotMapped]
                public string FYAsPer2BPeriod
                {
                    get
                    {
                        return fYAsPer2BPeriod;
                    }
                    set
                    {
                        if (Equals(fYAsPer2BPeriod, value)) return;
                        fYAsPer2BPeriod = value;
                        OnPropertyChanged("FYAsPer2BPeriod");
                    }
                }

                public string ItcRedReq
                {
                    get
                    {
                        return itcRedReq;
                    }
                    set
                    {
                        if (Equals(itcRedReq, value)) return;
                        itcRedReq = value;
                        OnPropertyChanged("ItcRedReq");
                    }
                }

                /// <summary>
                /// The Decl* amounts are stored one by one. Nothing here ties them to the
                /// ActualITC* amounts or to the tax amounts, so any consistency between them is up
                /// to the code that fills the row.
                /// </summary>
                [DefaultValue(0)]
                public double? DeclIgst
                {
                    get
                    {
                        return declIgst;
                    }
                    set
                    {
                        if (Equals(declIgst, value)) return;
                        declIgst = value;
                        OnPropertyChanged("DeclIgst");
                    }
                }

                [DefaultValue(0)]
                public double? DeclSgst
                {
                    get
                    {
                        return declSgst;
                    }
                    set
                    {
                        if (Equals(declSgst, value)) return;
                        declSgst = value;
                        OnPropertyChanged("DeclSgst");
                    }
                }

                /// <summary>
                /// DeclCgst sits after DeclSgst in declaration order only. Each setter raises its
                /// own notification, so setting several amounts raises one event per amount that
                /// actually changed.
                /// </summary>
                [DefaultValue(0)]
                public double? DeclCgst
                {
                    get
                    {
                        return declCgst;
                    }
                    set
                    {
                        if (Equals(declCgst, value)) return;
                        declCgst = value;
                        OnPropertyChanged("DeclCgst");
                    }
                }

                [DefaultValue(0)]
                public double? DeclCess
                {
                    get
                    {
                        return declCess;
                    }
                    set
                    {
                        if (Equals(declCess, value)) return;
                        declCess = value;
                        OnPropertyChanged("DeclCess");
                    }
                }

                /// <summary>
                /// Same compare, store and notify pattern as the declared amounts. Null means no
                /// value was given, which differs from an explicit 0.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCIgst
                {
                    get
                    {
                        return actualITCIgst;
                    }
                    set
                    {
                        if (Equals(actualITCIgst, value)) return;
                        actualITCIgst = value;
                        OnPropertyChanged("ActualITCIgst");
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCCgst
                {
                    get
                    {
                        return actualITCCgst;
                    }
                    set
                    {
                        if (Equals(actualITCCgst, value)) return;
                        actualITCCgst = value;
                        OnPropertyChanged("ActualITCCgst");
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCSgst
                {
                    get
                    {
                        return actualITCSgst;
                    }
                    set
                    {
                        if (Equals(actualITCSgst, value)) return;
                        actualITCSgst = value;
                        OnPropertyChanged("ActualITCSgst");
                    }
                }

                /// <summary>
                /// The last amount property. As with the others, a listener receives only the
                /// property name, not the old or new value, and must read the property to see what
                /// changed.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCCess
                {
                    get
                    {
                        return actualITCCess;
                    }
                    set
                    {
                        if (Equals(actualITCCess, value)) return;
                        actualITCCess = value;
                        OnPropertyChanged("ActualITCCess");
                    }
                }

                #endregion

                #region INotifyPropertyChanged

                /// <summary>
                /// Custom accessors replace the compiler-generated event so that subscribe and
                /// unsubscribe work on the propertyChanged field directly, with a lock-free retry
                /// loop.
                /// </summary>
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        // Takes a snapshot of the current list. If another thread swaps the field
                        // before the compare-and-swap below, the loop retries with the newer list.
                        PropertyChangedEventHandler handler = this.propertyChanged;
                        PropertyChangedEventHandler assumed;
                        do
                        {
                            assumed = handler;
                            // Delegates are immutable, so Combine builds a new list and leaves the
                            // old one as it was. Combining with a null value returns the current
                            // list unchanged.
                            PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                            // CompareExchange writes newValue only if the field still holds the
                            // assumed list, and it returns the list it found. When that differs
                            // from assumed, another thread got in first and the loop runs again.
                            // Example: threads adding A and B at the same moment. One swap
                            // succeeds, the other sees a changed field and recombines, so both end
                            // up subscribed.
                            handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newValue, assumed);
                        }
                        while (handler != assumed);
                    }
                    // Removal uses the same retry loop, so a remove that races with an add loses
                    // neither change.
                    remove
                    {
                        PropertyChangedEventHandler handler = this.propertyChanged;
                        PropertyChangedEventHandler assumed;
                        do
                        {
                            assumed = handler;
                            // Delegate.Remove drops the last matching occurrence. If A was added
                            // twice, one remove leaves a single A. Removing a handler that is not
                            // in the list returns the same list, and removing the only subscriber
                            // yields null.
                            PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                            handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newValue, assumed);
                        }
                        while (assumed != handler);
                    }
                }

                /// <summary>
                /// Virtual, so a derived class can intercept notifications. An override that does
                /// not call this method stops PropertyChanged from being raised for every setter
                /// that routes through it.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Copying the field to a local first means a concurrent remove that sets the
                    // field to null after the check cannot cause a null call.
                    PropertyChangedEventHandler handler = this.propertyChanged;
                    // Handlers run synchronously on the setter's thread, in subscription order. An
                    // exception from a handler reaches the setter's caller after the field has
                    // already been changed.
                    if (handler != null)
                        handler(this, new PropertyChangedEventArgs(propertyName));
                }
                #endregion
            }

            /// <summary>
            /// Table maps ECOMInvoices to the named table for an attribute-driven mapper. Unlike
            /// CreditDebitNotesAmended, this class is not partial, so all of its members are here.
            /// </summary>
            [Table("FormGstr9Get8ADetailsECOMInvoices")]
            public class ECOMInvoices : INotifyPropertyChanged
            {
                #region Fields
                /// <summary>
                /// Backing fields for the properties below. Each one is changed only through its
                /// setter, which keeps every change visible to PropertyChanged listeners.
                /// </summary>
                private int id;
                private int gstr9Sec8ADetailId;
                private string supplierGstin;
                private string supplierGstinTradeName;
                private string returnPeriod;
                private string invoiceNo;
                /// <summary>
                /// Invoice and note dates are nullable, so a row can exist without them. The stored
                /// value is whatever the caller assigns, with no normalization here.
                /// </summary>
                private DateTime? invoiceDate;
                private double? invoiceValue;
                private string placeOfSupply;
                private string reverseCharge;
                private string invoiceType;
                private double? igstAmount;
                private double? cgstAmount;
                private double? sgstAmount;
                private double? cessAmount;
                private double? taxableValue;
                private string itcEligible;
                private string reasonForNonAccounting;
                private string dateOfFilingGstr1or5ofSupplier;
                private string errorMessage;
                private string gstr2bPrd;
                private string fYAsPer2BPeriod;
                private string noteNo;
                private DateTime? noteDate;
                private string noteType;
                private string itcRedReq;
                private double? declIgst;
                private double? declSgst;
                private double? declCgst;
                private double? declCess;
                private double? actualITCIgst;
                private double? actualITCCgst;
                private double? actualITCSgst;
                private double? actualITCCess;
                #endregion

                #region Event Delegate
                /// <summary>
                /// Kept separate from the data fields and marked NonSerialized for the same reason
                /// as in CreditDebitNotesAmended: the subscriber list is runtime state, not row
                /// data.
                /// </summary>
                [NonSerialized]
                private PropertyChangedEventHandler propertyChanged;
                #endregion

                #region Properties
                /// <summary>
                /// Key marks Id as the primary key. Being a non-nullable int, it starts at 0 until
                /// a value is assigned.
                /// </summary>
                [Key]
                public int Id
                {
                    get
                    {
                        return id;
                    }
                    set
                    {
                        // Plain int equality is enough here because the value cannot be null.
                        if (this.id == value) return;
                        this.id = value;
                        OnPropertyChanged("Id");
                    }
                }

                /// <summary>
                /// Required has little effect on a non-nullable int. RequiredAttribute fails only
                /// on null or empty strings, so 0 still passes validation.
                /// </summary>
                [Required]
                public int Gstr9Sec8ADetailId
                {
                    get
                    {
                        return this.gstr9Sec8ADetailId;
                    }
                    set
                    {
                        if (this.gstr9Sec8ADetailId == value) return;
                        this.gstr9Sec8ADetailId = value;
                        OnPropertyChanged("Gstr9Sec8ADetailId");
                    }
                }

                public string SupplierGstin
                {
                    get
                    {
                        return supplierGstin;
                    }
                    set
                    {
                        if (Equals(supplierGstin, value)) return;
                        supplierGstin = value;
                        OnPropertyChanged("SupplierGstin");
                    }
                }

                /// <summary>
                /// The trade name is not persisted. It is only held in memory alongside
                /// SupplierGstin and raises notifications like the mapped properties.
                /// </summary>
                [NotMapped]
                public string SupplierGstinTradeName
                {
                    get
                    {
                        return supplierGstinTradeName;
                    }
                    set
                    {
                        if (Equals(supplierGstinTradeName, value)) return;
                        supplierGstinTradeName = value;
                        OnPropertyChanged("SupplierGstinTradeName");
                    }
                }

                public string ReturnPeriod
                {
                    get
                    {
                        return returnPeriod;
                    }
                    set
                    {
                        if (Equals(returnPeriod, value)) return;
                        returnPeriod = value;
                        OnPropertyChanged("ReturnPeriod");
                    }
                }

                /// <summary>
                /// Invoice number is stored as text, so leading zeros and letters are kept as
                /// given.
                /// </summary>
                public string InvoiceNo
                {
                    get
                    {
                        return invoiceNo;
                    }
                    set
                    {
                        if (Equals(invoiceNo, value)) return;
                        invoiceNo = value;
                        OnPropertyChanged("InvoiceNo");
                    }
                }

                /// <summary>
                /// DateTime equality compares ticks only, not Kind. Assigning a value with the same
                /// ticks but a different Kind is treated as no change, and the stored Kind stays as
                /// before.
                /// </summary>
                public DateTime? InvoiceDate
                {
                    get
                    {
                        return invoiceDate;
                    }
                    set
                    {
                        if (Equals(invoiceDate, value)) return;
                        invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }

                /// <summary>
                /// InvoiceValue is not computed from TaxableValue plus the tax amounts here. Each
                /// is set on its own, and totals are not checked.
                /// </summary>
                [DefaultValue(0)]
                public double? InvoiceValue
                {
                    get
                    {
                        return invoiceValue;
                    }
                    set
                    {
                        if (Equals(invoiceValue, value)) return;
                        invoiceValue = value;
                        OnPropertyChanged("InvoiceValue");
                    }
                }

                public string PlaceOfSupply
                {
                    get
                    {
                        return placeOfSupply;
                    }
                    set
                    {
                        if (Equals(placeOfSupply, value)) return;
                        placeOfSupply = value;
                        OnPropertyChanged("PlaceOfSupply");
                    }
                }

                public string ReverseCharge
                {
                    get
                    {
                        return reverseCharge;
                    }
                    set
                    {
                        if (Equals(reverseCharge, value)) return;
                        reverseCharge = value;
                        OnPropertyChanged("ReverseCharge");
                    }
                }

                public string InvoiceType
                {
                    get
                    {
                        return invoiceType;
                    }
                    set
                    {
                        if (Equals(invoiceType, value)) return;
                        invoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }

                /// <summary>
                /// IGST, CGST, SGST and cess amounts follow the same null-aware equality as the
                /// other nullable doubles, so going from null to 0 notifies but going from 0 to 0
                /// does not.
                /// </summary>
                [DefaultValue(0)]
                public double? IgstAmount
                {
                    get
                    {
                        return igstAmount;
                    }
                    set
                    {
                        if (Equals(igstAmount, value)) return;
                        igstAmount = value;
                        OnPropertyChanged("IgstAmount");
                    }
                }

                [DefaultValue(0)]
                public double? CgstAmount
                {
                    get
                    {
                        return cgstAmount;
                    }
                    set
                    {
                        if (Equals(cgstAmount, value)) return;
                        cgstAmount = value;
                        OnPropertyChanged("CgstAmount");
                    }
                }

                [DefaultValue(0)]
                public double? SgstAmount
                {
                    get
                    {
                        return sgstAmount;
                    }
                    set
                    {
                        if (Equals(sgstAmount, value)) return;
                        sgstAmount = value;
                        OnPropertyChanged("SgstAmount");
                    }
                }

                [DefaultValue(0)]
                public double? CessAmount
                {
                    get
                    {
                        return cessAmount;
                    }
                    set
                    {
                        if (Equals(cessAmount, value)) return;
                        cessAmount = value;
                        OnPropertyChanged("CessAmount");
                    }
                }

                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get
                    {
                        return taxableValue;
                    }
                    set
                    {
                        if (Equals(taxableValue, value)) return;
                        taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }

                public string ItcEligible
                {
                    get
                    {
                        return itcEligible;
                    }
                    set
                    {
                        if (Equals(itcEligible, value)) return;
                        itcEligible = value;
                        OnPropertyChanged("ItcEligible");
                    }
                }

                public string ReasonForNonAccounting
                {
                    get
                    {
                        return reasonForNonAccounting;
                    }
                    set
                    {
                        if (Equals(reasonForNonAccounting, value)) return;
                        reasonForNonAccounting = value;
                        OnPropertyChanged("ReasonForNonAccounting");
                    }
                }

                public string DateOfFilingGstr1Or5OfSupplier
                {
                    get
                    {
                        return dateOfFilingGstr1or5ofSupplier;
                    }
                    set
                    {
                        if (Equals(dateOfFilingGstr1or5ofSupplier, value)) return;
                        dateOfFilingGstr1or5ofSupplier = value;
                        OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }

                /// <summary>
                /// Not persisted. It can be set to report a row-level problem to a bound view
                /// without touching the stored data.
                /// </summary>
                [NotMapped]
                public string ErrorMessage
                {
                    get
                    {
                        return errorMessage;
                    }
                    set
                    {
                        if (Equals(errorMessage, value)) return;
                        errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }

                public string Gstr2bPrd
                {
                    get
                    {
                        return gstr2bPrd;
                    }
                    set
                    {
                        if (Equals(gstr2bPrd, value)) return;
                        gstr2bPrd = value;
                        OnPropertyChanged("Gstr2bPrd");
                    }
                }

                [NotMapped]
                public string FYAsPer2BPeriod
                {
                    get
                    {
                        return fYAsPer2BPeriod;
                    }
                    set
                    {
                        if (Equals(fYAsPer2BPeriod, value)) return;
                        fYAsPer2BPeriod = value;
                        OnPropertyChanged("FYAsPer2BPeriod");
                    }
                }

                /// <summary>
                /// Note number, date and type sit on the same row as the invoice fields. This class
                /// sets no rule that they must be filled together.
                /// </summary>
                public string NoteNo
                {
                    get
                    {
                        return noteNo;
                    }
                    set
                    {
                        if (Equals(noteNo, value)) return;
                        noteNo = value;
                        OnPropertyChanged("NoteNo");
                    }
                }

                /// <summary>
                /// Same tick-only DateTime comparison as InvoiceDate, so a change of Kind alone
                /// raises nothing.
                /// </summary>
                public DateTime? NoteDate
                {
                    get
                    {
                        return noteDate;
                    }
                    set
                    {
                        if (Equals(noteDate, value)) return;
                        noteDate = value;
                        OnPropertyChanged("NoteDate");
                    }
                }

                public string NoteType
                {
                    get
                    {
                        return noteType;
                    }
                    set
                    {
                        if (Equals(noteType, value)) return;
                        noteType = value;
                        OnPropertyChanged("NoteType");
                    }
                }

                /// <summary>
                /// ItcRedReq is free text stored as assigned. Equality is ordinal, so case changes
                /// count as changes.
                /// </summary>
                public string ItcRedReq
                {
                    get
                    {
                        return itcRedReq;
                    }
                    set
                    {
                        if (Equals(itcRedReq, value)) return;
                        itcRedReq = value;
                        OnPropertyChanged("ItcRedReq");
                    }
                }

                [DefaultValue(0)]
                public double? DeclIgst
                {
                    get
                    {
                        return declIgst;
                    }
                    set
                    {
                        if (Equals(declIgst, value)) return;
                        declIgst = value;
                        OnPropertyChanged("DeclIgst");
                    }
                }

                [DefaultValue(0)]
                public double? DeclSgst
                {
                    get
                    {
                        return declSgst;
                    }
                    set
                    {
                        if (Equals(declSgst, value)) return;
                        declSgst = value;
                        OnPropertyChanged("DeclSgst");
                    }
                }

                [DefaultValue(0)]
                public double? DeclCgst
                {
                    get
                    {
                        return declCgst;
                    }
                    set
                    {
                        if (Equals(declCgst, value)) return;
                        declCgst = value;
                        OnPropertyChanged("DeclCgst");
                    }
                }

                [DefaultValue(0)]
                public double? DeclCess
                {
                    get
                    {
                        return declCess;
                    }
                    set
                    {
                        if (Equals(declCess, value)) return;
                        declCess = value;
                        OnPropertyChanged("DeclCess");
                    }
                }

                /// <summary>
                /// The actual ITC amounts are independent of the Decl* amounts. No difference or
                /// limit between them is enforced here.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCIgst
                {
                    get
                    {
                        return actualITCIgst;
                    }
                    set
                    {
                        if (Equals(actualITCIgst, value)) return;
                        actualITCIgst = value;
                        OnPropertyChanged("ActualITCIgst");
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCCgst
                {
                    get
                    {
                        return actualITCCgst;
                    }
                    set
                    {
                        if (Equals(actualITCCgst, value)) return;
                        actualITCCgst = value;
                        OnPropertyChanged("ActualITCCgst");
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCSgst
                {
                    get
                    {
                        return actualITCSgst;
                    }
                    set
                    {
                        if (Equals(actualITCSgst, value)) return;
                        actualITCSgst = value;
                        OnPropertyChanged("ActualITCSgst");
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCCess
                {
                    get
                    {
                        return actualITCCess;
                    }
                    set
                    {
                        if (Equals(actualITCCess, value)) return;
                        actualITCCess = value;
                        OnPropertyChanged("ActualITCCess");
                    }
                }

                #endregion

                #region INotifyPropertyChanged

                /// <summary>
                /// Same lock-free subscribe and unsubscribe logic as in CreditDebitNotesAmended,
                /// applied to this class's own field.
                /// </summary>
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        PropertyChangedEventHandler handler = this.propertyChanged;
                        PropertyChangedEventHandler assumed;
                        do
                        {
                            assumed = handler;
                            PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                            // Retries until no other thread has swapped the list between the read
                            // and the write, so concurrent adds are not lost.
                            handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newValue, assumed);
                        }
                        while (handler != assumed);
                    }
                    remove
                    {
                        PropertyChangedEventHandler handler = this.propertyChanged;
                        PropertyChangedEventHandler assumed;
                        do
                        {
                            assumed = handler;
                            // Removing an absent handler leaves the list unchanged, and removing
                            // the last handler stores null.
                            PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                            handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newValue, assumed);
                        }
                        while (assumed != handler);
                    }
                }

                /// <summary>
                /// Every setter in this class calls this after storing its field. An override must
                /// call it or raise the event itself to keep bindings updated.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // The local copy guards against a concurrent unsubscribe nulling the field
                    // between the check and the call.
                    PropertyChangedEventHandler handler = this.propertyChanged;
                    if (handler != null)
                        handler(this, new PropertyChangedEventArgs(propertyName));
                }
                #endregion
            }
        }
    }
}
