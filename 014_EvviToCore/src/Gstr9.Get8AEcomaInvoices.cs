/*
 * Holds one invoice row with its amounts, dates and note details, shaped so that a mapper reading
 * DataAnnotations attributes can store it in its own table. It also raises change notifications so
 * that bound views can react to edits. Every public property wraps a private field with the same
 * setter: compare the incoming value with the stored one, return if they match, otherwise store it
 * and call OnPropertyChanged with the property's own name. The only shared state is those fields
 * plus the PropertyChanged subscriber list. No property reads or updates another, so values can be
 * assigned in any order. Three properties are marked NotMapped and live only in memory, while the
 * rest map to columns.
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
            /// Nested inside two partial outer classes, so other code names it
            /// Gstr9.Get8ADetails.ECOMAInvoices. The Table attribute fixes the stored table name so
            /// that it does not follow the nested class name. There is no constructor, so a new
            /// instance starts with null strings, null dates and null nullable amounts, and with
            /// zero for Id, Gstr9Sec8ADetailId and CessAmount.
            /// </summary>
            [Table("FormGstr9Get8ADetailsECOMAInvoices")]
            public class ECOMAInvoices : INotifyPropertyChanged
            {
                private int id;
                private int gstr9Sec8ADetailId;
                private string supplierGstin;

                /// <summary>
                /// Backing field for a NotMapped property, so its value is not written with the
                /// row, and a row built from stored data starts with it null.
                /// </summary>
                private string supplierGstinTradeName;

                private string returnPeriod;
                private string originalInvoiceNo;
                private DateTime? originalInvoiceDate;
                private string invoiceNo;
                private DateTime? invoiceDate;
                private double? invoiceValue;
                private string placeOfSupply;
                private string reverseCharge;
                private string invoiceType;
                private double? igstAmount;
                private double? cgstAmount;
                private double? sgstAmount;
                /// <summary>
                /// The only amount field that is not nullable, so it cannot hold the null "no
                /// value" state the other amounts start in; it starts at 0.0 instead.
                /// </summary>
                private double cessAmount;
                private double? taxableValue;
                private string itcEligible;
                private string reasonForNonAccounting;
                private string dateOfFilingGstr1Or5OfSupplier;
                /// <summary>
                /// Backing field for a NotMapped property; it lives only as long as this instance
                /// does.
                /// </summary>
                private string errorMessage;
                private string gstr2bPrd;
                private string fyAsPer2BPeriod;
                private string orgNoteNo;
                private DateTime? orgNoteDate;
                private string orgNoteType;
                private string noteNo;
                private DateTime? noteDate;
                private string noteType;
                private string itcRedReq;
                private double? declIgst;
                private double? declSgst;
                private double? declCgst;
                private double? declCess;
                private double? actualItcIgst;
                private double? actualItcCgst;
                private double? actualItcSgst;
                private double? actualItcCess;
                /// <summary>
                /// Primary key for the table. Assigning 5 when Id is already 5 returns before the
                /// field is written, so no PropertyChanged fires. Assigning 6 stores 6 and fires
                /// exactly once with "Id".
                /// </summary>
                [Key]
                public int Id
                {
                    get { return this.id; }
                    set
                    {
                        if (this.id == value)
                            return;
                        this.id = value;
                        this.OnPropertyChanged(nameof(Id));
                    }
                }
                /// <summary>
                /// Because int can never be null, Required validation accepts any value here,
                /// including the default 0, so a row whose link was never assigned still passes.
                /// This class does not check that the number refers to an existing record.
                /// </summary>
                [Required]
                public int Gstr9Sec8ADetailId
                {
                    get { return this.gstr9Sec8ADetailId; }
                    set
                    {
                        if (this.gstr9Sec8ADetailId == value)
                            return;
                        this.gstr9Sec8ADetailId = value;
                        this.OnPropertyChanged(nameof(Gstr9Sec8ADetailId));
                    }
                }


                public string SupplierGstin
                {
                    get { return this.supplierGstin; }
                    set
                    {
                        // Ordinal comparison is exact and case-sensitive: changing "ab" to "AB"
                        // counts as a change and notifies. Null to null does not notify, and null
                        // to "" does, because string.Equals treats null and empty as different.
                        if (string.Equals(this.supplierGstin, value, StringComparison.Ordinal))
                            return;
                        this.supplierGstin = value;
                        this.OnPropertyChanged(nameof(SupplierGstin));
                    }
                }


                /// <summary>
                /// Excluded from the table, yet its setter still notifies, so a view can show it
                /// beside the GSTIN while nothing about it is persisted.
                /// </summary>
                [NotMapped]
                public string SupplierGstinTradeName
                {
                    get { return this.supplierGstinTradeName; }
                    set
                    {
                        if (string.Equals(this.supplierGstinTradeName, value, StringComparison.Ordinal))
                            return;
                        this.supplierGstinTradeName = value;
                        this.OnPropertyChanged(nameof(SupplierGstinTradeName));
                    }
                }


                /// <summary>
                /// Free text with no format or length check in this class; any string, including
                /// empty, is stored as given.
                /// </summary>
                public string ReturnPeriod
                {
                    get { return this.returnPeriod; }
                    set
                    {
                        if (string.Equals(this.returnPeriod, value, StringComparison.Ordinal))
                            return;
                        this.returnPeriod = value;
                        this.OnPropertyChanged(nameof(ReturnPeriod));
                    }
                }


                public string OriginalInvoiceNo
                {
                    get { return this.originalInvoiceNo; }
                    set
                    {
                        if (string.Equals(this.originalInvoiceNo, value, StringComparison.Ordinal))
                            return;
                        this.originalInvoiceNo = value;
                        this.OnPropertyChanged(nameof(OriginalInvoiceNo));
                    }
                }


                public DateTime? OriginalInvoiceDate
                {
                    get { return this.originalInvoiceDate; }
                    set
                    {
                        // Nullable Equals treats two nulls as equal, and null versus any date as
                        // different. For two dates it compares ticks only. Replacing a Local date
                        // with a Utc date of the same ticks is therefore seen as no change: the
                        // stored Kind stays as it was and no event fires.
                        if (this.originalInvoiceDate.Equals(value))
                            return;
                        this.originalInvoiceDate = value;
                        this.OnPropertyChanged(nameof(OriginalInvoiceDate));
                    }
                }


                /// <summary>
                /// Neither this property nor any attribute on it demands uniqueness, so two rows
                /// may hold the same invoice number.
                /// </summary>
                public string InvoiceNo
                {
                    get { return this.invoiceNo; }
                    set
                    {
                        if (string.Equals(this.invoiceNo, value, StringComparison.Ordinal))
                            return;
                        this.invoiceNo = value;
                        this.OnPropertyChanged(nameof(InvoiceNo));
                    }
                }


                public DateTime? InvoiceDate
                {
                    get { return this.invoiceDate; }
                    set
                    {
                        if (this.invoiceDate.Equals(value))
                            return;
                        this.invoiceDate = value;
                        this.OnPropertyChanged(nameof(InvoiceDate));
                    }
                }

                /// <summary>
                /// DefaultValue is metadata for designers and serializers and does not initialize
                /// the field, so InvoiceValue starts as null, not 0. Assigning 0 to a fresh row
                /// therefore fires an event, because null does not equal 0.
                /// </summary>
                [DefaultValue(0)]
                public double? InvoiceValue
                {
                    get { return this.invoiceValue; }
                    set
                    {
                        // Boxed double Equals treats NaN as equal to NaN, so assigning double.NaN
                        // twice notifies only the first time.
                        if (this.invoiceValue.Equals(value))
                            return;
                        this.invoiceValue = value;
                        this.OnPropertyChanged(nameof(InvoiceValue));
                    }
                }


                public string PlaceOfSupply
                {
                    get { return this.placeOfSupply; }
                    set
                    {
                        if (string.Equals(this.placeOfSupply, value, StringComparison.Ordinal))
                            return;
                        this.placeOfSupply = value;
                        this.OnPropertyChanged(nameof(PlaceOfSupply));
                    }
                }


                public string ReverseCharge
                {
                    get { return this.reverseCharge; }
                    set
                    {
                        if (string.Equals(this.reverseCharge, value, StringComparison.Ordinal))
                            return;
                        this.reverseCharge = value;
                        this.OnPropertyChanged(nameof(ReverseCharge));
                    }
                }


                public string InvoiceType
                {
                    get { return this.invoiceType; }
                    set
                    {
                        if (string.Equals(this.invoiceType, value, StringComparison.Ordinal))
                            return;
                        this.invoiceType = value;
                        this.OnPropertyChanged(nameof(InvoiceType));
                    }
                }

                /// <summary>
                /// Amounts are compared exactly, not rounded. With 0.3 stored, assigning 0.1 + 0.2
                /// (which is 0.30000000000000004) counts as a change and notifies.
                /// </summary>
                [DefaultValue(0)]
                public double? IgstAmount
                {
                    get { return this.igstAmount; }
                    set
                    {
                        if (this.igstAmount.Equals(value))
                            return;
                        this.igstAmount = value;
                        this.OnPropertyChanged(nameof(IgstAmount));
                    }
                }

                [DefaultValue(0)]
                public double? CgstAmount
                {
                    get { return this.cgstAmount; }
                    set
                    {
                        if (this.cgstAmount.Equals(value))
                            return;
                        this.cgstAmount = value;
                        this.OnPropertyChanged(nameof(CgstAmount));
                    }
                }

                [DefaultValue(0)]
                public double? SgstAmount
                {
                    get { return this.sgstAmount; }
                    set
                    {
                        if (this.sgstAmount.Equals(value))
                            return;
                        this.sgstAmount = value;
                        this.OnPropertyChanged(nameof(SgstAmount));
                    }
                }

                [DefaultValue(0)]
                public double CessAmount
                {
                    get { return this.cessAmount; }
                    set
                    {
                        // Uses == on a plain double instead of Equals on a nullable one. 0.0 and
                        // -0.0 compare equal, so switching between them keeps the old sign and
                        // fires nothing. NaN never equals itself under ==, so assigning NaN while
                        // NaN is stored fires the event every time.
                        if (this.cessAmount == value)
                            return;
                        this.cessAmount = value;
                        this.OnPropertyChanged(nameof(CessAmount));
                    }
                }

                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get { return this.taxableValue; }
                    set
                    {
                        if (this.taxableValue.Equals(value))
                            return;
                        this.taxableValue = value;
                        this.OnPropertyChanged(nameof(TaxableValue));
                    }
                }


                /// <summary>
                /// Held as text rather than as a bool, so any string is accepted. Because
                /// comparison is exact, "Y" and "y" are distinct values and switching between them
                /// notifies.
                /// </summary>
                public string ItcEligible
                {
                    get { return this.itcEligible; }
                    set
                    {
                        if (string.Equals(this.itcEligible, value, StringComparison.Ordinal))
                            return;
                        this.itcEligible = value;
                        this.OnPropertyChanged(nameof(ItcEligible));
                    }
                }


                public string ReasonForNonAccounting
                {
                    get { return this.reasonForNonAccounting; }
                    set
                    {
                        if (string.Equals(this.reasonForNonAccounting, value, StringComparison.Ordinal))
                            return;
                        this.reasonForNonAccounting = value;
                        this.OnPropertyChanged(nameof(ReasonForNonAccounting));
                    }
                }


                /// <summary>
                /// A date kept as text with no parsing or format check, so values such as "" or any
                /// other string are stored and compared character by character like the other text
                /// fields.
                /// </summary>
                public string DateOfFilingGstr1Or5OfSupplier
                {
                    get { return this.dateOfFilingGstr1Or5OfSupplier; }
                    set
                    {
                        if (string.Equals(this.dateOfFilingGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                            return;
                        this.dateOfFilingGstr1Or5OfSupplier = value;
                        this.OnPropertyChanged(nameof(DateOfFilingGstr1Or5OfSupplier));
                    }
                }


                /// <summary>
                /// Not stored with the row. Its setter still notifies, so a bound view can show a
                /// per-row message while the persisted columns stay unchanged.
                /// </summary>
                [NotMapped]
                public string ErrorMessage
                {
                    get { return this.errorMessage; }
                    set
                    {
                        if (string.Equals(this.errorMessage, value, StringComparison.Ordinal))
                            return;
                        this.errorMessage = value;
                        this.OnPropertyChanged(nameof(ErrorMessage));
                    }
                }


                public string Gstr2bPrd
                {
                    get { return this.gstr2bPrd; }
                    set
                    {
                        if (string.Equals(this.gstr2bPrd, value, StringComparison.Ordinal))
                            return;
                        this.gstr2bPrd = value;
                        this.OnPropertyChanged(nameof(Gstr2bPrd));
                    }
                }


                /// <summary>
                /// Not stored, and nothing in this class derives it from Gstr2bPrd. The two are set
                /// independently, so keeping them consistent is up to whoever assigns them.
                /// </summary>
                [NotMapped]
                public string FYAsPer2BPeriod
                {
                    get { return this.fyAsPer2BPeriod; }
                    set
                    {
                        if (string.Equals(this.fyAsPer2BPeriod, value, StringComparison.Ordinal))
                            return;
                        this.fyAsPer2BPeriod = value;
                        this.OnPropertyChanged(nameof(FYAsPer2BPeriod));
                    }
                }


                /// <summary>
                /// The original-note fields and the note fields below are separate, unlinked
                /// properties. No setter checks pairings, such as a note number given without a
                /// date or a type.
                /// </summary>
                public string OrgNoteNo
                {
                    get { return this.orgNoteNo; }
                    set
                    {
                        if (string.Equals(this.orgNoteNo, value, StringComparison.Ordinal))
                            return;
                        this.orgNoteNo = value;
                        this.OnPropertyChanged(nameof(OrgNoteNo));
                    }
                }


                /// <summary>
                /// Same nullable date comparison as OriginalInvoiceDate: ticks decide equality, and
                /// Kind is ignored.
                /// </summary>
                public DateTime? OrgNoteDate
                {
                    get { return this.orgNoteDate; }
                    set
                    {
                        if (this.orgNoteDate.Equals(value))
                            return;
                        this.orgNoteDate = value;
                        this.OnPropertyChanged(nameof(OrgNoteDate));
                    }
                }


                public string OrgNoteType
                {
                    get { return this.orgNoteType; }
                    set
                    {
                        if (string.Equals(this.orgNoteType, value, StringComparison.Ordinal))
                            return;
                        this.orgNoteType = value;
                        this.OnPropertyChanged(nameof(OrgNoteType));
                    }
                }


                /// <summary>
                /// Like OrgNoteNo, this is free text with no uniqueness or format rule applied
                /// here.
                /// </summary>
                public string NoteNo
                {
                    get { return this.noteNo; }
                    set
                    {
                        if (string.Equals(this.noteNo, value, StringComparison.Ordinal))
                            return;
                        this.noteNo = value;
                        this.OnPropertyChanged(nameof(NoteNo));
                    }
                }


                public DateTime? NoteDate
                {
                    get { return this.noteDate; }
                    set
                    {
                        if (this.noteDate.Equals(value))
                            return;
                        this.noteDate = value;
                        this.OnPropertyChanged(nameof(NoteDate));
                    }
                }


                public string NoteType
                {
                    get { return this.noteType; }
                    set
                    {
                        if (string.Equals(this.noteType, value, StringComparison.Ordinal))
                            return;
                        this.noteType = value;
                        this.OnPropertyChanged(nameof(NoteType));
                    }
                }


                public string ItcRedReq
                {
                    get { return this.itcRedReq; }
                    set
                    {
                        if (string.Equals(this.itcRedReq, value, StringComparison.Ordinal))
                            return;
                        this.itcRedReq = value;
                        this.OnPropertyChanged(nameof(ItcRedReq));
                    }
                }

                /// <summary>
                /// Declared amounts start null despite DefaultValue(0). Code that sums them meets
                /// C#'s lifted addition: DeclIgst null plus DeclCgst 10 gives null, not 10, unless
                /// each value is defaulted first.
                /// </summary>
                [DefaultValue(0)]
                public double? DeclIgst
                {
                    get { return this.declIgst; }
                    set
                    {
                        if (this.declIgst.Equals(value))
                            return;
                        this.declIgst = value;
                        this.OnPropertyChanged(nameof(DeclIgst));
                    }
                }

                [DefaultValue(0)]
                public double? DeclSgst
                {
                    get { return this.declSgst; }
                    set
                    {
                        if (this.declSgst.Equals(value))
                            return;
                        this.declSgst = value;
                        this.OnPropertyChanged(nameof(DeclSgst));
                    }
                }

                [DefaultValue(0)]
                public double? DeclCgst
                {
                    get { return this.declCgst; }
                    set
                    {
                        if (this.declCgst.Equals(value))
                            return;
                        this.declCgst = value;
                        this.OnPropertyChanged(nameof(DeclCgst));
                    }
                }

                [DefaultValue(0)]
                public double? DeclCess
                {
                    get { return this.declCess; }
                    set
                    {
                        if (this.declCess.Equals(value))
                            return;
                        this.declCess = value;
                        this.OnPropertyChanged(nameof(DeclCess));
                    }
                }

                /// <summary>
                /// Actual amounts are independent of the declared ones. No setter compares them or
                /// caps one by the other, so an actual 120 beside a declared 100 is stored exactly
                /// as given.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCIgst
                {
                    get { return this.actualItcIgst; }
                    set
                    {
                        if (this.actualItcIgst.Equals(value))
                            return;
                        this.actualItcIgst = value;
                        this.OnPropertyChanged(nameof(ActualITCIgst));
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCCgst
                {
                    get { return this.actualItcCgst; }
                    set
                    {
                        if (this.actualItcCgst.Equals(value))
                            return;
                        this.actualItcCgst = value;
                        this.OnPropertyChanged(nameof(ActualITCCgst));
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCSgst
                {
                    get { return this.actualItcSgst; }
                    set
                    {
                        if (this.actualItcSgst.Equals(value))
                            return;
                        this.actualItcSgst = value;
                        this.OnPropertyChanged(nameof(ActualITCSgst));
                    }
                }

                [DefaultValue(0)]
                public double? ActualITCCess
                {
                    get { return this.actualItcCess; }
                    set
                    {
                        if (this.actualItcCess.Equals(value))
                            return;
                        this.actualItcCess = value;
                        this.OnPropertyChanged(nameof(ActualITCCess));
                    }
                }

                


                /// <summary>
                /// The field: target puts NonSerialized on the compiler-generated delegate field
                /// behind this event. Serializers that honour the attribute then skip the
                /// subscriber list instead of trying to serialize every handler object.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                /// <summary>
                /// Called by every setter after the field is stored. Because it is public and
                /// virtual, a subclass can override it and outside code can raise it for any name.
                /// The name is not checked, and by the usual INotifyPropertyChanged convention a
                /// null or empty name means all properties changed.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Copying the delegate to a local first means a handler removed on another
                    // thread between the null check and the call cannot turn the invocation into a
                    // null dereference.
                    var changed = this.PropertyChanged;
                    // With no subscribers the delegate is null and nothing happens. Handlers run
                    // synchronously on the setter's thread after the new value is stored, so a
                    // handler reading the property sees the new value. An exception from a handler
                    // escapes the setter with the field already changed.
                    if (changed != null)
                        changed(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}
