/*
 * Defines two change-notifying record types for credit and debit notes, mapped to database tables
 * and nested inside the partial classes Gstr9 and Get8ADetails. Each property pairs a private
 * field with a setter that compares the incoming value with the stored one. The setter returns
 * early when they match; otherwise it stores the value and calls OnPropertyChanged with the
 * property's own name. Data annotations set the table name, the primary key, a required column and
 * the in-memory-only properties for whatever mapper reads them. No setter validates, trims or
 * converts a value beyond that equality test, so every assignment is stored exactly as given.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        public partial class Get8ADetails : INotifyPropertyChanged
        {
            /// <summary>
            /// The Table attribute fixes the stored table name apart from the class name. Renaming
            /// the class leaves the mapping alone, but editing this string points the class at a
            /// different table.
            /// </summary>
            [Table("FormGstr9Get8ADetailsCreditDebitNotes")]
            public class CreditDebitNotes : INotifyPropertyChanged
            {
                // Basic Fields
                private int id;
                /// <summary>
                /// Key marks Id as the primary key. Setting it to the value it already holds does
                /// nothing: if Id is 5, assigning 5 again stores nothing and raises nothing, while
                /// assigning 6 stores 6 and raises one notification named "Id".
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        // This early return is what keeps repeated writes of an unchanged value
                        // silent. Without it, every assignment would notify listeners, even when
                        // nothing changed.
                        if (id == value)
                            return;
                        id = value;
                        // nameof keeps the reported name tied to the property, so a rename updates
                        // both. Listeners that filter by name receive exactly "Id", not the field
                        // name "id".
                        OnPropertyChanged(nameof(Id));
                    }
                }
                private int gstr9Sec8ADetailId;
                /// <summary>
                /// Required on a non-nullable int can never see a null. Any int passes, including
                /// 0, which is also the value the field holds before anything is assigned.
                /// </summary>
                [Required]
                public int Gstr9Sec8ADetailId
                {
                    get { return gstr9Sec8ADetailId; }
                    set
                    {
                        if (gstr9Sec8ADetailId == value)
                            return;
                        gstr9Sec8ADetailId = value;
                        OnPropertyChanged(nameof(Gstr9Sec8ADetailId));
                    }
                }
                private string supplierGstin;
                public string SupplierGstin
                {
                    get { return supplierGstin; }
                    set
                    {
                        // The ordinal comparison is case-sensitive and ignores culture. Null
                        // equals null, but null and "" differ, so assigning "" to a new object
                        // raises a notification. Changing "abc" to "ABC" also counts as a change.
                        if (string.Equals(supplierGstin, value, StringComparison.Ordinal))
                            return;
                        supplierGstin = value;
                        OnPropertyChanged(nameof(SupplierGstin));
                    }
                }
                private string supplierGstinTradeName;
                /// <summary>
                /// NotMapped keeps this property out of the table, so its value lives only in
                /// memory. On a freshly created or loaded object it is null until code sets it.
                /// Changes still raise notifications like the stored properties do.
                /// </summary>
                [NotMapped]
                public string SupplierGstinTradeName
                {
                    get { return supplierGstinTradeName; }
                    set
                    {
                        if (string.Equals(supplierGstinTradeName, value, StringComparison.Ordinal))
                            return;
                        supplierGstinTradeName = value;
                        OnPropertyChanged(nameof(SupplierGstinTradeName));
                    }
                }
                private string returnPeriod;
                public string ReturnPeriod
                {
                    get { return returnPeriod; }
                    set
                    {
                        if (string.Equals(returnPeriod, value, StringComparison.Ordinal))
                            return;
                        returnPeriod = value;
                        OnPropertyChanged(nameof(ReturnPeriod));
                    }
                }
                private string noteNumber;
                public string NoteNumber
                {
                    get { return noteNumber; }
                    set
                    {
                        if (string.Equals(noteNumber, value, StringComparison.Ordinal))
                            return;
                        noteNumber = value;
                        OnPropertyChanged(nameof(NoteNumber));
                    }
                }
                /// <summary>
                /// NoteDate is nullable, so a note may have no date. A fresh object starts with
                /// null here rather than DateTime.MinValue.
                /// </summary>
                private DateTime? noteDate;
                public DateTime? NoteDate
                {
                    get { return noteDate; }
                    set
                    {
                        // The lifted == on DateTime? treats two nulls as equal and null versus a
                        // date as different. Two dates are compared by ticks only, ignoring Kind.
                        // Assigning the same instant with Utc instead of Local Kind therefore
                        // counts as unchanged, and the old Kind stays stored.
                        if (noteDate == value)
                            return;
                        noteDate = value;
                        OnPropertyChanged(nameof(NoteDate));
                    }
                }
                private string invoiceNumber;
                public string InvoiceNumber
                {
                    get { return invoiceNumber; }
                    set
                    {
                        if (string.Equals(invoiceNumber, value, StringComparison.Ordinal))
                            return;
                        invoiceNumber = value;
                        OnPropertyChanged(nameof(InvoiceNumber));
                    }
                }
                /// <summary>
                /// InvoiceDate is held separately from NoteDate, and the setters never compare the
                /// two. A note dated before its invoice is stored as given.
                /// </summary>
                private DateTime? invoiceDate;
                public DateTime? InvoiceDate
                {
                    get { return invoiceDate; }
                    set
                    {
                        if (invoiceDate == value)
                            return;
                        invoiceDate = value;
                        OnPropertyChanged(nameof(InvoiceDate));
                    }
                }
                private double? invoiceValue;
                /// <summary>
                /// DefaultValue(0) is descriptive metadata only and does not initialise the field.
                /// invoiceValue starts as null, and a lifted sum that includes it, such as
                /// InvoiceValue + NoteValue, yields null until both are set.
                /// </summary>
                [DefaultValue(0)]
                public double? InvoiceValue
                {
                    get { return invoiceValue; }
                    set
                    {
                        // For double? values, null equals null but null does not equal 0.
                        // Assigning 0 over null is a change and raises a notification. NaN never
                        // equals itself, so assigning NaN raises a notification every time, even
                        // when NaN is already stored.
                        if (invoiceValue == value)
                            return;
                        invoiceValue = value;
                        OnPropertyChanged(nameof(InvoiceValue));
                    }
                }
                private double? noteValue;
                [DefaultValue(0)]
                public double? NoteValue
                {
                    get { return noteValue; }
                    set
                    {
                        // The equality test is exact, not tolerance-based. Storing 0.1 + 0.2 and
                        // then assigning 0.3 counts as a change, because the two doubles differ in
                        // their last bits.
                        if (noteValue == value)
                            return;
                        noteValue = value;
                        OnPropertyChanged(nameof(NoteValue));
                    }
                }
                /// <summary>
                /// NoteType is free text. The setter accepts any string, and because the comparison
                /// is ordinal, "C" and "c" are stored and reported as different values.
                /// </summary>
                private string noteType;
                public string NoteType
                {
                    get { return noteType; }
                    set
                    {
                        if (string.Equals(noteType, value, StringComparison.Ordinal))
                            return;
                        noteType = value;
                        OnPropertyChanged(nameof(NoteType));
                    }
                }
                /// <summary>
                /// The four tax amounts are independent fields. None is computed from TaxableValue
                /// or from the others, so setting TaxableValue to 1000 leaves IgstAmount exactly as
                /// it was.
                /// </summary>
                private double? igstAmount;
                [DefaultValue(0)]
                public double? IgstAmount
                {
                    get { return igstAmount; }
                    set
                    {
                        if (igstAmount == value)
                            return;
                        igstAmount = value;
                        OnPropertyChanged(nameof(IgstAmount));
                    }
                }
                private double? cgstAmount;
                [DefaultValue(0)]
                public double? CgstAmount
                {
                    get { return cgstAmount; }
                    set
                    {
                        // Each amount has its own notification, so changing CgstAmount and
                        // SgstAmount one after the other raises two separate events, each with its
                        // own name. The class raises no combined event.
                        if (cgstAmount == value)
                            return;
                        cgstAmount = value;
                        OnPropertyChanged(nameof(CgstAmount));
                    }
                }
                private double? sgstAmount;
                [DefaultValue(0)]
                public double? SgstAmount
                {
                    get { return sgstAmount; }
                    set
                    {
                        if (sgstAmount == value)
                            return;
                        sgstAmount = value;
                        OnPropertyChanged(nameof(SgstAmount));
                    }
                }
                private double? cessAmount;
                [DefaultValue(0)]
                public double? CessAmount
                {
                    get { return cessAmount; }
                    set
                    {
                        if (cessAmount == value)
                            return;
                        cessAmount = value;
                        OnPropertyChanged(nameof(CessAmount));
                    }
                }
                /// <summary>
                /// TaxableValue has the same null-start behaviour as the tax amounts:
                /// DefaultValue(0) does not make it zero. A newly created record reports null here
                /// until a value is assigned.
                /// </summary>
                private double? taxableValue;
                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        if (taxableValue == value)
                            return;
                        taxableValue = value;
                        OnPropertyChanged(nameof(TaxableValue));
                    }
                }
                /// <summary>
                /// ItcEligible is kept as a string rather than a bool. Any text is stored, and "Y",
                /// "y" and "Yes" all count as distinct values.
                /// </summary>
                private string itcEligible;
                public string ItcEligible
                {
                    get { return itcEligible; }
                    set
                    {
                        if (string.Equals(itcEligible, value, StringComparison.Ordinal))
                            return;
                        itcEligible = value;
                        OnPropertyChanged(nameof(ItcEligible));
                    }
                }
                private string reasonForNonAccounting;
                public string ReasonForNonAccounting
                {
                    get { return reasonForNonAccounting; }
                    set
                    {
                        if (string.Equals(reasonForNonAccounting, value, StringComparison.Ordinal))
                            return;
                        reasonForNonAccounting = value;
                        OnPropertyChanged(nameof(ReasonForNonAccounting));
                    }
                }
                /// <summary>
                /// The filing date is a string, not a DateTime?, so nothing parses or checks its
                /// format. Two spellings of the same day compare as different and each raises a
                /// notification.
                /// </summary>
                private string dateOfFilingGstr1Or5OfSupplier;
                public string DateOfFilingGstr1Or5OfSupplier
                {
                    get { return dateOfFilingGstr1Or5OfSupplier; }
                    set
                    {
                        if (string.Equals(dateOfFilingGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                            return;
                        dateOfFilingGstr1Or5OfSupplier = value;
                        OnPropertyChanged(nameof(DateOfFilingGstr1Or5OfSupplier));
                    }
                }
                private string errorMessage;
                /// <summary>
                /// NotMapped keeps ErrorMessage out of storage. The class itself never assigns it,
                /// so it changes only when outside code sets it, and a binding can show that text
                /// through the notification.
                /// </summary>
                [NotMapped]
                public string ErrorMessage
                {
                    get { return errorMessage; }
                    set
                    {
                        if (string.Equals(errorMessage, value, StringComparison.Ordinal))
                            return;
                        errorMessage = value;
                        OnPropertyChanged(nameof(ErrorMessage));
                    }
                }
                private string noteSupplyType;
                public string NoteSupplyType
                {
                    get { return noteSupplyType; }
                    set
                    {
                        if (string.Equals(noteSupplyType, value, StringComparison.Ordinal))
                            return;
                        noteSupplyType = value;
                        OnPropertyChanged(nameof(NoteSupplyType));
                    }
                }
                private string placeOfSupply;
                public string PlaceOfSupply
                {
                    get { return placeOfSupply; }
                    set
                    {
                        // Like the other text fields, PlaceOfSupply is stored verbatim. Leading or
                        // trailing spaces make a value different from the same text without them.
                        if (string.Equals(placeOfSupply, value, StringComparison.Ordinal))
                            return;
                        placeOfSupply = value;
                        OnPropertyChanged(nameof(PlaceOfSupply));
                    }
                }
                private string reverseCharge;
                public string ReverseCharge
                {
                    get { return reverseCharge; }
                    set
                    {
                        if (string.Equals(reverseCharge, value, StringComparison.Ordinal))
                            return;
                        reverseCharge = value;
                        OnPropertyChanged(nameof(ReverseCharge));
                    }
                }

                private string gstr2bPrd;
                public string Gstr2bPrd // 2B Return Period
                {
                    get { return gstr2bPrd; }
                    set
                    {
                        // Gstr2bPrd is stored and compared ordinally like the other text fields.
                        // Changing it does not update FYAsPer2BPeriod.
                        if (string.Equals(gstr2bPrd, value, StringComparison.Ordinal))
                            return;
                        gstr2bPrd = value;
                        OnPropertyChanged(nameof(Gstr2bPrd));
                    }
                }
                private string fyAsPer2BPeriod;
                /// <summary>
                /// FYAsPer2BPeriod is not stored and is not derived from Gstr2bPrd by this class.
                /// After a load it is null, and until code sets it, it can disagree with Gstr2bPrd.
                /// </summary>
                [NotMapped]
                public string FYAsPer2BPeriod
                {
                    get { return fyAsPer2BPeriod; }
                    set
                    {
                        if (string.Equals(fyAsPer2BPeriod, value, StringComparison.Ordinal))
                            return;
                        fyAsPer2BPeriod = value;
                        OnPropertyChanged(nameof(FYAsPer2BPeriod));
                    }
                }
                private string itcRedReq;
                /// <summary>
                /// ItcRedReq is plain text with the same ordinal change test, so null and "" are
                /// distinct, and moving between them raises a notification.
                /// </summary>
                public string ItcRedReq
                {
                    get { return itcRedReq; }
                    set
                    {
                        if (string.Equals(itcRedReq, value, StringComparison.Ordinal))
                            return;
                        itcRedReq = value;
                        OnPropertyChanged(nameof(ItcRedReq));
                    }
                }
                /// <summary>
                /// The Decl amounts are separate from IgstAmount and its siblings, and from the
                /// ActualITC amounts. Each setter affects only its own field and raises only its
                /// own name.
                /// </summary>
                private double? declIgst;
                [DefaultValue(0)]
                public double? DeclIgst
                {
                    get { return declIgst; }
                    set
                    {
                        if (declIgst == value)
                            return;
                        declIgst = value;
                        OnPropertyChanged(nameof(DeclIgst));
                    }
                }
                private double? declSgst;
                [DefaultValue(0)]
                public double? DeclSgst
                {
                    get { return declSgst; }
                    set
                    {
                        if (declSgst == value)
                            return;
                        declSgst = value;
                        OnPropertyChanged(nameof(DeclSgst));
                    }
                }
                private double? declCgst;
                [DefaultValue(0)]
                public double? DeclCgst
                {
                    get { return declCgst; }
                    set
                    {
                        if (declCgst == value)
                            return;
                        declCgst = value;
                        OnPropertyChanged(nameof(DeclCgst));
                    }
                }
                private double? declCess;
                [DefaultValue(0)]
                public double? DeclCess
                {
                    get { return declCess; }
                    set
                    {
                        if (declCess == value)
                            return;
                        declCess = value;
                        OnPropertyChanged(nameof(DeclCess));
                    }
                }
                /// <summary>
                /// The ActualITC amounts sit beside the Decl amounts without any computed link.
                /// With DeclIgst at 100 and ActualITCIgst at 80, nothing in the class stores or
                /// reports the difference of 20.
                /// </summary>
                private double? actualItcIgst;
                [DefaultValue(0)]
                public double? ActualITCIgst
                {
                    get { return actualItcIgst; }
                    set
                    {
                        if (actualItcIgst == value)
                            return;
                        actualItcIgst = value;
                        OnPropertyChanged(nameof(ActualITCIgst));
                    }
                }
                private double? actualItcCgst;
                [DefaultValue(0)]
                public double? ActualITCCgst
                {
                    get { return actualItcCgst; }
                    set
                    {
                        if (actualItcCgst == value)
                            return;
                        actualItcCgst = value;
                        OnPropertyChanged(nameof(ActualITCCgst));
                    }
                }
                private double? actualItcSgst;
                [DefaultValue(0)]
                public double? ActualITCSgst
                {
                    get { return actualItcSgst; }
                    set
                    {
                        if (actualItcSgst == value)
                            return;
                        actualItcSgst = value;
                        OnPropertyChanged(nameof(ActualITCSgst));
                    }
                }
                /// <summary>
                /// ActualITCCess follows the same nullable rules as the other amounts: null until
                /// assigned, with null-to-0 counting as a change.
                /// </summary>
                private double? actualItcCess;
                [DefaultValue(0)]
                public double? ActualITCCess
                {
                    get { return actualItcCess; }
                    set
                    {
                        if (actualItcCess == value)
                            return;
                        actualItcCess = value;
                        OnPropertyChanged(nameof(ActualITCCess));
                    }
                }


                /// <summary>
                /// The field target applies NonSerialized to the delegate field the compiler
                /// creates behind the event. Serializers that honour the attribute skip the
                /// subscriber list, so subscribers do not travel with a serialized copy.
                /// </summary>
                [field: NonSerialized()]
                public event PropertyChangedEventHandler PropertyChanged;
                /// <summary>
                /// OnPropertyChanged is public and virtual, so outside code can raise a
                /// notification for any name and a derived class can override how events are
                /// raised. Every setter above calls it only after storing the new value.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // With no subscribers the event is null and the call does nothing. The
                    // setters' assignments still take effect, so the stored value changes even
                    // when nobody is listening.
                    if (PropertyChanged != null)
                    {
                        // Handlers run synchronously on the calling thread, in the order they
                        // subscribed. If a handler throws, the exception comes back out of the
                        // setter, but the field has already been updated by then.
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            [Table("FormGstr9Get8ADetailsCreditDebitNotesAmended")]
            public partial class CreditDebitNotesAmended : INotifyPropertyChanged
            {
                // Basic Fields
                private int id;
                /// <summary>
                /// This Id is the key for the amended-notes table. Because each class maps to its
                /// own table, Id values here are independent of CreditDebitNotes.Id.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value)
                            return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }
                private int gstr9Sec8ADetailId;
                /// <summary>
                /// Required on a non-nullable int always passes validation. A record whose
                /// Gstr9Sec8ADetailId was never set holds 0.
                /// </summary>
                [Required]
                public int Gstr9Sec8ADetailId
                {
                    get { return gstr9Sec8ADetailId; }
                    set
                    {
                        if (gstr9Sec8ADetailId == value)
                            return;
                        gstr9Sec8ADetailId = value;
                        OnPropertyChanged(nameof(Gstr9Sec8ADetailId));
                    }
                }
                private string supplierGstin;
                public string SupplierGstin
                {
                    get { return supplierGstin; }
                    set
                    {
                        if (string.Equals(supplierGstin, value, StringComparison.Ordinal))
                            return;
                        supplierGstin = value;
                        OnPropertyChanged(nameof(SupplierGstin));
                    }
                }
                private string supplierGstinTradeName;
                /// <summary>
                /// NotMapped here too, so the trade name is held only in memory. It is null after a
                /// load until code sets it.
                /// </summary>
                [NotMapped]
                public string SupplierGstinTradeName
                {
                    get { return supplierGstinTradeName; }
                    set
                    {
                        if (string.Equals(supplierGstinTradeName, value, StringComparison.Ordinal))
                            return;
                        supplierGstinTradeName = value;
                        OnPropertyChanged(nameof(SupplierGstinTradeName));
                    }
                }
                private string returnPeriod;
                public string ReturnPeriod
                {
                    get { return returnPeriod; }
                    set
                    {
                        if (string.Equals(returnPeriod, value, StringComparison.Ordinal))
                            return;
                        returnPeriod = value;
                        OnPropertyChanged(nameof(ReturnPeriod));
                    }
                }
                /// <summary>
                /// OriginalNoteNumber and NoteNumber are separate stored strings. Setting one never
                /// copies into or clears the other, so both must be assigned to describe a note and
                /// its replacement.
                /// </summary>
                private string originalNoteNumber;
                public string OriginalNoteNumber
                {
                    get { return originalNoteNumber; }
                    set
                    {
                        if (string.Equals(originalNoteNumber, value, StringComparison.Ordinal))
                            return;
                        originalNoteNumber = value;
                        OnPropertyChanged(nameof(OriginalNoteNumber));
                    }
                }
                private DateTime? originalNoteDate;
                public DateTime? OriginalNoteDate
                {
                    get { return originalNoteDate; }
                    set
                    {
                        // As with NoteDate, the comparison uses ticks and ignores Kind. Assigning
                        // the same instant with a different Kind is treated as no change.
                        if (originalNoteDate == value)
                            return;
                        originalNoteDate = value;
                        OnPropertyChanged(nameof(OriginalNoteDate));
                    }
                }
                /// <summary>
                /// OriginalNoteType and NoteType are independent text fields compared ordinally.
                /// Nothing checks that they match or differ.
                /// </summary>
                private string originalNoteType;
                public string OriginalNoteType
                {
                    get { return originalNoteType; }
                    set
                    {
                        if (string.Equals(originalNoteType, value, StringComparison.Ordinal))
                            return;
                        originalNoteType = value;
                        OnPropertyChanged(nameof(OriginalNoteType));
                    }
                }
                private string noteNumber;
                public string NoteNumber
                {
                    get { return noteNumber; }
                    set
                    {
                        if (string.Equals(noteNumber, value, StringComparison.Ordinal))
                            return;
                        noteNumber = value;
                        OnPropertyChanged(nameof(NoteNumber));
                    }
                }
                private DateTime? noteDate;
                public DateTime? NoteDate
                {
                    get { return noteDate; }
                    set
                    {
                        // NoteDate starts as null and is compared the same way as
                        // OriginalNoteDate. Setting either one leaves the other unchanged.
                        if (noteDate == value)
                            return;
                        noteDate = value;
                        OnPropertyChanged(nameof(NoteDate));
                    }
                }
                private string invoiceNumber;
                public string InvoiceNumber
                {
                    get { return invoiceNumber; }
                    set
                    {
                        if (string.Equals(invoiceNumber, value, StringComparison.Ordinal))
                            return;
                        invoiceNumber = value;
                        OnPropertyChanged(nameof(InvoiceNumber));
                    }
                }
                private DateTime? invoiceDate;
                public DateTime? InvoiceDate
                {
                    get { return invoiceDate; }
                    set
                    {
                        if (invoiceDate == value)
                            return;
                        invoiceDate = value;
                        OnPropertyChanged(nameof(InvoiceDate));
                    }
                }
                private double? invoiceValue;
                /// <summary>
                /// DefaultValue(0) only describes a default and does not apply it. InvoiceValue
                /// stays null on a new amended record until it is assigned.
                /// </summary>
                [DefaultValue(0)]
                public double? InvoiceValue
                {
                    get { return invoiceValue; }
                    set
                    {
                        if (invoiceValue == value)
                            return;
                        invoiceValue = value;
                        OnPropertyChanged(nameof(InvoiceValue));
                    }
                }
                private double? noteValue;
                [DefaultValue(0)]
                public double? NoteValue
                {
                    get { return noteValue; }
                    set
                    {
                        // The exact comparison means a recalculated NoteValue that differs only in
                        // its last bits still raises a notification.
                        if (noteValue == value)
                            return;
                        noteValue = value;
                        OnPropertyChanged(nameof(NoteValue));
                    }
                }
                private string noteType;
                public string NoteType
                {
                    get { return noteType; }
                    set
                    {
                        if (string.Equals(noteType, value, StringComparison.Ordinal))
                            return;
                        noteType = value;
                        OnPropertyChanged(nameof(NoteType));
                    }
                }
                private double? igstAmount;
                [DefaultValue(0)]
                public double? IgstAmount
                {
                    get { return igstAmount; }
                    set
                    {
                        // Null-to-0 counts as a change here as in every nullable amount, while
                        // assigning the same non-NaN number twice raises only once.
                        if (igstAmount == value)
                            return;
                        igstAmount = value;
                        OnPropertyChanged(nameof(IgstAmount));
                    }
                }
                private double? cgstAmount;
                [DefaultValue(0)]
                public double? CgstAmount
                {
                    get { return cgstAmount; }
                    set
                    {
                        // CgstAmount follows the same store-then-notify order: the field holds the
                        // new value before any listener runs.
                        if (cgstAmount == value)
                            return;
                        cgstAmount = value;
                        OnPropertyChanged(nameof(CgstAmount));
                    }
                }
            }
        }
    }
}
