/*
 * Defines two change-notifying entity shapes nested in Gstr2B, each holding one rejected credit or
 * debit note row, with DocCdnraRejData also carrying the original note's type, number and date.
 * Every property follows one path: its setter compares the incoming value with its backing field
 * and returns if they are equal; otherwise it stores the value and then raises PropertyChanged
 * with the property's own name. Entity Framework attributes decide what is persisted: Key marks
 * Id, Required marks Gstr2BId, and NotMapped keeps TotalAmount and Flag in memory only. All state
 * is per instance: the backing fields and the delegate that holds the PropertyChanged subscribers.
 * Because each value is stored before the notification fires, a handler that reads the property
 * back always sees the new value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq.Expressions;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class DocCdnrRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// tbl is the backing store for ReverseCharge. Its getter, its comparison and its
            /// assignment all use this name, so a rename must change all three together.
            /// </summary>
            private string tbl;
            /// <summary>
            /// This is a multicast delegate. Adding the same handler twice makes it run twice per
            /// change, and removing it once leaves one copy behind. It starts as null, which
            /// OnPropertyChanged treats as having no subscribers.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// Id is the key Entity Framework uses to track the row. Changing it on an attached
            /// entity changes which row the context believes it holds.
            /// </summary>
            [Key]
            public int Id
            {
                // Reading a property never raises PropertyChanged in either class. Only a setter
                // that actually changes the stored value does.
                get { return _id; }
                set
                {
                    // Each setter returns early on an equal value. This avoids redundant
                    // notifications and stops change-tracking loops when a bound screen writes
                    // back the value it just read.
                    if (_id == value)
                    {
                        return;
                    }
                    // The field is written before the notification, so a handler that reads Id
                    // inside its callback sees the new key. Swapping these two lines would hand
                    // subscribers the old value.
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
            /// <summary>
            /// Required marks the link to the owning Gstr2B statement. Zero is a legal int, so a
            /// record that was never linked still passes as non-null. Set this before saving.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value)
                    {
                        return;
                    }
                    _gstr2BId = value;
                    // nameof keeps the announced name in step with the property if it is renamed.
                    // A hand-typed string would silently stop matching the binding paths that
                    // listen for it.
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            /// <summary>
            /// Ctin is stored exactly as given, with no trimming, case folding or format check. The
            /// static string.Equals compares ordinally and case-sensitively, so replacing "ab" with
            /// "AB" is a change: the new value is stored and one notification is raised.
            /// </summary>
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // string.Equals accepts nulls on both sides. Null to null raises nothing, but
                    // null to empty counts as a change and notifies.
                    if (string.Equals(_ctin, value))
                    {
                        return;
                    }

                    _ctin = value;
                    OnPropertyChanged(nameof(Ctin));

                }
            }
            /// <summary>
            /// TradeName follows the same ordinal rule, so "abc" and "abc " are different values.
            /// Stray whitespace from input is stored and announced rather than ignored.
            /// </summary>
            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value))
                    {
                        return;
                    }
                    _tradeName = value;
                    OnPropertyChanged(nameof(TradeName));

                }
            }
            /// <summary>
            /// DateTime equality compares ticks only and ignores Kind. Replacing a local time with
            /// a UTC value that has the same ticks counts as no change, so the stored Kind stays as
            /// it was and nothing is raised.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    // Nullable DateTime equality treats two nulls as equal and null against any
                    // date as different. Clearing a date raises one notification.
                    if (_supplierFilingDate == value)
                    {
                        return;
                    }
                    _supplierFilingDate = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }
            /// <summary>
            /// Nothing in this class ties SupplierFilingPeriod to SupplierFilingDate. Either can
            /// change without the other, and neither setter raises a notification for the other
            /// property.
            /// </summary>
            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (string.Equals(_supplierFilingPeriod, value))
                    {
                        return;
                    }
                    _supplierFilingPeriod = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));

                }
            }

            /// <summary>
            /// Each setter announces only its own name. A display derived from NoteNumber and
            /// NoteDate together must therefore listen for both, because changing one never
            /// notifies the other.
            /// </summary>
            public string NoteNumber
            {
                get { return _noteNumber; }
                set
                {
                    if (string.Equals(_noteNumber, value))
                    {
                        return;
                    }
                    _noteNumber = value;
                    OnPropertyChanged(nameof(NoteNumber));

                }
            }
            /// <summary>
            /// No set of allowed values is checked here. Whatever string is assigned, including
            /// null or empty, is stored and announced.
            /// </summary>
            public string NoteType
            {
                get { return _noteType; }
                set
                {
                    if (string.Equals(_noteType, value))
                    {
                        return;
                    }
                    _noteType = value;
                    OnPropertyChanged(nameof(NoteType));

                }
            }

            /// <summary>
            /// NoteSupplyType is held verbatim next to PlaceOfSupply and ReverseCharge. None of the
            /// three is derived from or checked against the others.
            /// </summary>
            public string NoteSupplyType
            {
                get { return _noteSupplyType; }
                set
                {
                    if (string.Equals(_noteSupplyType, value))
                    {
                        return;
                    }
                    _noteSupplyType = value;
                    OnPropertyChanged(nameof(NoteSupplyType));

                }
            }
            /// <summary>
            /// NoteDate and SupplierFilingDate are independent. Nothing orders them, so a note
            /// dated after the supplier filed is stored as given.
            /// </summary>
            public DateTime? NoteDate
            {
                get { return _noteDate; }
                set
                {
                    if (_noteDate == value)
                    {
                        return;
                    }
                    _noteDate = value;
                    OnPropertyChanged(nameof(NoteDate));

                }
            }
            /// <summary>
            /// DefaultValue(0) is metadata only. The field still starts as null, so readers of
            /// NoteValue must handle null as well as zero.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get { return _noteValue; }
                set
                {
                    // Lifted double? equality is false whenever either side is NaN, so assigning
                    // NaN notifies every time.
                    if (_noteValue == value)
                    {
                        // This return is also reached when 0 is replaced by -0, because the two
                        // compare equal. The stored sign stays as it was and no notification is
                        // raised.
                        return;
                    }
                    _noteValue = value;

                    OnPropertyChanged(nameof(NoteValue));

                }
            }
            /// <summary>
            /// PlaceOfSupply is stored as any string, with no lookup or normalisation. A leading
            /// zero or a surrounding space therefore makes a value distinct from one without it.
            /// </summary>
            public string PlaceOfSupply
            {
                get { return _placeOfSupply; }
                set
                {
                    if (string.Equals(_placeOfSupply, value))
                    {
                        return;
                    }
                    _placeOfSupply = value;
                    OnPropertyChanged(nameof(PlaceOfSupply));  //PlaceOfSupply
                }
            }

            /// <summary>
            /// ReverseCharge reads and writes tbl rather than a field named after the property.
            /// Code that inspects the backing field must use that name.
            /// </summary>
            public string ReverseCharge
            {
                get { return tbl; }
                set
                {
                    if (string.Equals(tbl, value))
                    {
                        return;
                    }
                    tbl = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }
            /// <summary>
            /// ITCAvailability and ReasonItcUnavailability are set separately. Changing
            /// availability never clears or checks the reason, so an old reason stays on the record
            /// until it is set explicitly.
            /// </summary>
            public string ITCAvailability
            {
                get { return _itcAvailability; }
                set
                {
                    if (string.Equals(_itcAvailability, value))
                    {
                        return;
                    }
                    _itcAvailability = value;
                    OnPropertyChanged(nameof(ITCAvailability));
                }
            }
            public string ReasonItcUnavailability
            {
                get { return _reasonItcUnavailability; }
                set
                {
                    if (string.Equals(_reasonItcUnavailability, value))
                    {
                        return;
                    }
                    _reasonItcUnavailability = value;
                    OnPropertyChanged(nameof(ReasonItcUnavailability));
                }
            }

            /// <summary>
            /// DifferentialPercentage is stored as a plain number and is not applied to Rate or to
            /// any tax amount here. Both 65 and 0.65 would be kept as given, with no scaling.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }
                set
                {
                    if (_differentialPercentage == value)
                    {
                        return;
                    }
                    _differentialPercentage = value;
                    OnPropertyChanged(nameof(DifferentialPercentage));
                }
            }
            /// <summary>
            /// ItemNumber is a plain int, so an unset record reads 0 rather than null, unlike the
            /// nullable amounts.
            /// </summary>
            public int ItemNumber
            {
                get { return _itemNumber; }
                set
                {
                    if (_itemNumber == value)
                    {
                        return;
                    }
                    _itemNumber = value;
                    OnPropertyChanged(nameof(ItemNumber));
                }
            }
            /// <summary>
            /// Rate is stored as given. This class does not derive Igst, Cgst, Sgst or Cess from
            /// it, so the amounts stay as they were when the rate changes.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    // Lifted comparison makes null and 0 different. Moving Rate from null to 0 is
                    // therefore a change that stores 0 and notifies, even though DefaultValue(0)
                    // suggests the two are alike.
                    if (_rate == value)
                    {
                        return;
                    }
                    _rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }
            /// <summary>
            /// These amounts are binary doubles, so a computed 0.1 + 0.2 does not equal a typed
            /// 0.3. Assigning one after the other is treated as a change and notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    if (_taxableValue == value)
                    {
                        return;
                    }
                    _taxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }
            /// <summary>
            /// The tax heads are stored independently, and nothing here checks them against
            /// TaxableValue or each other. For example, a taxable value of 1000 at rate 18 with
            /// Igst 180 is accepted just as it would be with a mismatched Igst.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get { return _igst; }
                set
                {
                    if (_igst == value)
                    {
                        return;
                    }
                    _igst = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }
            /// <summary>
            /// Cgst and Sgst have separate fields and setters. Nothing here keeps them equal, or
            /// sets Igst to zero when they are filled, so any combination is accepted.
            /// </summary>
            [DefaultValue(0)]
            public double? Cgst
            {
                get { return _cgst; }
                set
                {
                    if (_cgst == value)
                    {
                        return;
                    }
                    _cgst = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }
            /// <summary>
            /// Setting Sgst raises only the Sgst notification. A bound total that depends on the
            /// tax heads must listen to each of them.
            /// </summary>
            [DefaultValue(0)]
            public double? Sgst
            {
                get { return _sgst; }
                set
                {
                    if (_sgst == value)
                    {
                        return;
                    }
                    _sgst = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }
            /// <summary>
            /// Cess follows the same nullable rules as the other tax heads, so null, 0 and -0 are
            /// handled exactly as described for NoteValue and Rate.
            /// </summary>
            [DefaultValue(0)]
            public double? Cess
            {
                get { return _cess; }
                set
                {
                    if (_cess == value)
                    {
                        return;
                    }
                    _cess = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }
            /// <summary>
            /// ReconcilationFlag is a byte, so its range is 0 to 255. Assigning a larger int needs
            /// an explicit cast, which wraps the value, for example 256 becomes 0.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value)
                    {
                        return;
                    }
                    _reconcilationFlag = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }
            /// <summary>
            /// NotMapped keeps TotalAmount out of the table. It is neither loaded nor computed from
            /// the tax columns here, so after a query it is null until someone sets it.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (_totalAmount == value)
                    {
                        return;
                    }
                    // Setting TotalAmount notifies like a mapped property, so bound views update
                    // even though the value is never written to the table.
                    _totalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }
            /// <summary>
            /// Flag is NotMapped too, so screen-side markers set here are lost on reload.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    if (string.Equals(_flag, value))
                    {
                        return;
                    }
                    _flag = value;
                    OnPropertyChanged(nameof(Flag));

                }
            }
            /// <summary>
            /// InvoiceSourceType is free text, compared ordinally. Only an exact
            /// character-for-character match skips the notification.
            /// </summary>
            public string InvoiceSourceType
            {
                get { return _invoiceSourceType; }
                set
                {
                    if (string.Equals(_invoiceSourceType, value))
                    {
                        return;
                    }
                    _invoiceSourceType = value;
                    OnPropertyChanged(nameof(InvoiceSourceType));

                }
            }
            /// <summary>
            /// IRN and IrnGenDate are independent. A record can hold an IRN with no generation
            /// date, or a date with no IRN, and nothing here flags either case.
            /// </summary>
            public string IRN
            {
                get
                {
                    return _irn;
                }
                set
                {
                    if (string.Equals(_irn, value))
                    {
                        return;
                    }
                    _irn = value;
                    OnPropertyChanged(nameof(IRN));

                }
            }
            /// <summary>
            /// IrnGenDate uses the same tick-only DateTime comparison as the other dates, so
            /// changing only its Kind is not announced.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get { return _irnGenDate; }
                set
                {
                    if (_irnGenDate == value)
                    {
                        return;
                    }
                    _irnGenDate = value;
                    OnPropertyChanged(nameof(IrnGenDate));
                }
            }
            /// <summary>
            /// ImsStatus is stored as any string, with no check against a list of known statuses,
            /// and it changes only through this setter.
            /// </summary>
            public string ImsStatus
            {
                get
                {
                    return _imsStatus;
                }
                set
                {
                    if (string.Equals(_imsStatus, value))
                    {
                        return;
                    }
                    _imsStatus = value;
                    OnPropertyChanged(nameof(ImsStatus));

                }
            }
            /// <summary>
            /// ItcRedReq follows the same ordinal, null-aware comparison as the other string
            /// properties, so a change in letter case alone is a real change.
            /// </summary>
            public string ItcRedReq
            {
                get
                {
                    return _itcRedReq;
                }
                set
                {
                    if (string.Equals(_itcRedReq, value))
                    {
                        return;
                    }
                    _itcRedReq = value;
                    OnPropertyChanged(nameof(ItcRedReq));
                }
            }
            /// <summary>
            /// The declared amounts sit beside the Igst, Cgst, Sgst and Cess values as separate
            /// fields. Nothing here reconciles the two sets.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclIgst
            {
                get { return _declIgst; }
                set
                {
                    if (_declIgst == value)
                    {
                        return;
                    }
                    _declIgst = value;
                    OnPropertyChanged(nameof(DeclIgst));
                }
            }

            /// <summary>
            /// DeclSgst and DeclCgst each have their own backing field. Nothing here keeps them
            /// equal to each other or relates them to DeclIgst.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclSgst
            {
                get { return _declSgst; }
                set
                {
                    if (_declSgst == value)
                    {
                        return;
                    }
                    _declSgst = value;
                    OnPropertyChanged(nameof(DeclSgst));
                }
            }
            /// <summary>
            /// Like every nullable amount here, DeclCgst starts at null. Setting it to 0 is the
            /// first change and raises one notification.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclCgst
            {
                get { return _declCgst; }
                set
                {
                    if (_declCgst == value)
                    {
                        return;
                    }
                    _declCgst = value;
                    OnPropertyChanged(nameof(DeclCgst));
                }
            }

            /// <summary>
            /// DeclCess, unlike the other declared amounts, has no DefaultValue(0) attribute. Null
            /// is its only initial value in either case.
            /// </summary>
            public double? DeclCess
            {
                get { return _declCess; }
                set
                {
                    if (_declCess == value)
                    {
                        return;
                    }
                    _declCess = value;
                    OnPropertyChanged(nameof(DeclCess));
                }
            }
            /// <summary>
            /// Remarks carries no length attribute, so nothing in this class limits its size. Any
            /// string, including null or empty, is stored as given.
            /// </summary>
            public string Remarks
            {
                get { return _remarks; }
                set
                {
                    if (string.Equals(_remarks, value))
                    {
                        return;
                    }
                    _remarks = value;
                    OnPropertyChanged(nameof(Remarks));
                }
            }

            /// <summary>
            /// The explicit add and remove route subscribers to the private delegate that
            /// OnPropertyChanged invokes. Binding that bypasses the event sees no changes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Removing a handler that was never added leaves the delegate unchanged. Removing
                // the last remaining handler sets the field back to null, and later notifications
                // then do nothing.
                add { _propertyChangedHandlers += value; }
                remove { _propertyChangedHandlers -= value; }
            }

            /// <summary>
            /// This is virtual so a derived type can intercept notifications. An override that does
            /// not call the base stops all binding updates.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The null-conditional call makes setting a property with no subscribers a no-op.
                // It reads the delegate once, so a handler removed concurrently cannot cause a
                // null call.
                _propertyChangedHandlers?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGSTR2BDocCdnraRejectedData")]
        public partial class DocCdnraRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// Entity shape of one rejected amendment to a credit or debit note. It carries the
            /// same supplier, note and tax columns as DocCdnrRejData, plus the original note's
            /// type, number and date. It maps to the table named in the Table attribute.
            /// </summary>
            private int _id;
            /// <summary>
            /// The key and notification behaviour match DocCdnrRejData. Keep the two classes in
            /// step when adding columns.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                    {
                        return;
                    }
                    // As in DocCdnrRejData, the key is stored before the notification, so handlers
                    // that read Id see the new value.
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// _gstr2BId starts at 0 on every new instance. Assigning 0 again returns early and
            /// raises nothing.
            /// </summary>
            private int _gstr2BId;
            /// <summary>
            /// Required sits on the property rather than the field, so validators and the mapper
            /// read it from Gstr2BId.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value)
                    {
                        return;
                    }
                    _gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            /// <summary>
            /// The backing fields in this class sit next to their properties. The runtime sets each
            /// one to null or 0, which is exactly what a freshly constructed record reports.
            /// </summary>
            private string _ctin;
            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    if (string.Equals(_ctin, value))
                    {
                        return;
                    }

                    _ctin = value;
                    OnPropertyChanged(nameof(Ctin));

                }
            }
            private string _tradeName;
            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value))
                    {
                        return;
                    }
                    _tradeName = value;
                    OnPropertyChanged(nameof(TradeName));

                }
            }
            /// <summary>
            /// _supplierFilingDate is compared with lifted DateTime? equality, so two nulls match
            /// and null against any date counts as a change.
            /// </summary>
            private DateTime? _supplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    if (_supplierFilingDate == value)
                    {
                        return;
                    }
                    _supplierFilingDate = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }
            /// <summary>
            /// _supplierFilingPeriod is a plain string with no link to _supplierFilingDate. Each
            /// changes only through its own setter.
            /// </summary>
            private string _supplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (string.Equals(_supplierFilingPeriod, value))
                    {
                        return;
                    }
                    _supplierFilingPeriod = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));

                }
            }
            /// <summary>
            /// The Original fields identify the note being amended, while NoteNumber, NoteType and
            /// NoteDate hold the amended note.
            /// </summary>
            private string _originalNoteType;
            /// <summary>
            /// Changing an Original field never touches the amended note fields. A record can hold
            /// identical values in both sets, and nothing here checks for that.
            /// </summary>
            public string OriginalNoteType
            {
                get { return _originalNoteType; }
                set
                {
                    if (string.Equals(_originalNoteType, value))
                    {
                        return;
                    }
                    _originalNoteType = value;
                    OnPropertyChanged(nameof(OriginalNoteType));
                }
            }
            /// <summary>
            /// _originalNoteNumber is compared ordinally, so "cn-1" and "CN-1" count as different
            /// original notes.
            /// </summary>
            private string _originalNoteNumber;
            public string OriginalNoteNumber
            {
                get { return _originalNoteNumber; }
                set
                {
                    if (string.Equals(_originalNoteNumber, value))
                    {
                        return;
                    }
                    _originalNoteNumber = value;
                    OnPropertyChanged(nameof(OriginalNoteNumber));

                }
            }

            /// <summary>
            /// tcs backs OriginalNoteDate. The getter, the comparison and the assignment all use
            /// it, so a rename must touch all three.
            /// </summary>
            private DateTime? tcs;
            /// <summary>
            /// No order is checked between OriginalNoteDate and NoteDate. An amended note dated
            /// before its original is stored as given.
            /// </summary>
            public DateTime? OriginalNoteDate
            {
                get { return tcs; }
                set
                {
                    if (tcs == value)
                    {
                        return;
                    }
                    tcs = value;
                    OnPropertyChanged(nameof(OriginalNoteDate));

                }
            }
            /// <summary>
            /// _noteNumber holds the amended note's number, separate from _originalNoteNumber.
            /// </summary>
            private string _noteNumber;
            public string NoteNumber
            {
                get { return _noteNumber; }
                set
                {
                    if (string.Equals(_noteNumber, value))
                    {
                        return;
                    }
                    _noteNumber = value;
                    OnPropertyChanged(nameof(NoteNumber));

                }
            }
            private string _noteType;
            public string NoteType
            {
                get { return _noteType; }
                set
                {
                    if (string.Equals(_noteType, value))
                    {
                        return;
                    }
                    _noteType = value;
                    OnPropertyChanged(nameof(NoteType));

                }
            }

            /// <summary>
            /// _noteSupplyType is stored verbatim, like the other string fields, and is announced
            /// under the NoteSupplyType name.
            /// </summary>
            private string _noteSupplyType;
            public string NoteSupplyType
            {
                get { return _noteSupplyType; }
                set
                {
                    if (string.Equals(_noteSupplyType, value))
                    {
                        return;
                    }
                    _noteSupplyType = value;
                    OnPropertyChanged(nameof(NoteSupplyType));

                }
            }
            /// <summary>
            /// _noteDate holds the amended note's date. It starts as null and is set only through
            /// NoteDate.
            /// </summary>
            private DateTime? _noteDate;
            public DateTime? NoteDate
            {
                get { return _noteDate; }
                set
                {
                    if (_noteDate == value)
                    {
                        return;
                    }
                    _noteDate = value;
                    OnPropertyChanged(nameof(NoteDate));

                }
            }
            /// <summary>
            /// tcx backs NoteValue. It starts as null, so NoteValue reads null until a value is
            /// assigned, whatever DefaultValue says.
            /// </summary>
            private double? tcx;
            /// <summary>
            /// DefaultValue(0) changes neither the field's start value nor the setter's comparison.
            /// It is attribute metadata only.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get { return tcx; }
                set
                {
                    if (tcx == value)
                    {
                        return;
                    }
                    tcx = value;

                    OnPropertyChanged(nameof(NoteValue));

                }
            }
            private string _placeOfSupply;
            public string PlaceOfSupply
            {
                get { return _placeOfSupply; }
                set
                {
                    if (string.Equals(_placeOfSupply, value))
                    {
                        return;
                    }
                    _placeOfSupply = value;
                    OnPropertyChanged(nameof(PlaceOfSupply));  //PlaceOfSupply
                }
            }

            /// <summary>
            /// In this class ReverseCharge has a field named after it, while DocCdnrRejData uses
            /// tbl. The compare-then-notify behaviour is the same in both.
            /// </summary>
            private string _reverseCharge;
            public string ReverseCharge
            {
                get { return _reverseCharge; }
                set
                {
                    if (string.Equals(_reverseCharge, value))
                    {
                        return;
                    }
                    _reverseCharge = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }
            /// <summary>
            /// _iTCAvailability differs in letter case from the field of the same role in
            /// DocCdnrRejData. Only the private name differs, not the behaviour.
            /// </summary>
            private string _iTCAvailability;
            public string ITCAvailability
            {
                get { return _iTCAvailability; }
                set
                {
                    if (string.Equals(_iTCAvailability, value))
                    {
                        return;
                    }
                    _iTCAvailability = value;
                    OnPropertyChanged(nameof(ITCAvailability));
                }
            }
            /// <summary>
            /// _reasonItcUnavailability is independent of _iTCAvailability. Setting one never
            /// resets the other.
            /// </summary>
            private string _reasonItcUnavailability;
            public string ReasonItcUnavailability
            {
                get { return _reasonItcUnavailability; }
                set
                {
                    if (string.Equals(_reasonItcUnavailability, value))
                    {
                        return;
                    }
                    _reasonItcUnavailability = value;
                    OnPropertyChanged(nameof(ReasonItcUnavailability));
                }
            }

            /// <summary>
            /// _differentialPercentage starts as null. Setting it to 0 is therefore a change, and
            /// one notification is raised.
            /// </summary>
            private double? _differentialPercentage;
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }
                set
                {
                    if (_differentialPercentage == value)
                    {
                        return;
                    }
                    _differentialPercentage = value;
                    OnPropertyChanged(nameof(DifferentialPercentage));
                }
            }
            /// <summary>
            /// _itemNumber is a plain int that starts at 0, so an unset item cannot be told apart
            /// from item 0.
            /// </summary>
            private int _itemNumber;
            public int ItemNumber
            {
                get { return _itemNumber; }
                set
                {
                    if (_itemNumber == value)
                    {
                        return;
                    }
                    _itemNumber = value;
                    OnPropertyChanged(nameof(ItemNumber));
                }
            }
            /// <summary>
            /// _rate is held as given. None of the tax fields below is computed from it.
            /// </summary>
            private double? _rate;
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    if (_rate == value)
                    {
                        return;
                    }
                    _rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }
            /// <summary>
            /// _taxableValue starts as null and is compared with lifted double? equality, so NaN
            /// never matches and always notifies.
            /// </summary>
            private double? _taxableValue;
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    if (_taxableValue == value)
                    {
                        return;
                    }
                    _taxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }
            /// <summary>
            /// _igst, _cgst, _sgst and _cess are separate nullable fields. Nothing here sums them
            /// or checks them against _taxableValue.
            /// </summary>
            private double? _igst;
            [DefaultValue(0)]
            public double? Igst
            {
                get { return _igst; }
                set
                {
                    if (_igst == value)
                    {
                        return;
                    }
                    _igst = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }
            private double? _cgst;
            [DefaultValue(0)]
            public double? Cgst
            {
                get { return _cgst; }
                set
                {
                    if (_cgst == value)
                    {
                        return;
                    }
                    _cgst = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }
            private double? _sgst;
            [DefaultValue(0)]
            public double? Sgst
            {
                get { return _sgst; }
                set
                {
                    if (_sgst == value)
                    {
                        return;
                    }
                    _sgst = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }
            private double? _cess;
            [DefaultValue(0)]
            public double? Cess
            {
                get { return _cess; }
                set
                {
                    if (_cess == value)
                    {
                        return;
                    }
                    _cess = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }
            /// <summary>
            /// _reconcilationFlag starts at 0, and its byte type limits it to values 0 through 255.
            /// </summary>
            private byte _reconcilationFlag;
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value)
                    {
                        return;
                    }
                    _reconcilationFlag = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }
            /// <summary>
            /// _totalAmount starts as null. Because TotalAmount is NotMapped, it is also null on
            /// every record loaded by a query until it is set.
            /// </summary>
            private double? _totalAmount;
            [NotMapped]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (_totalAmount == value)
                    {
                        return;
                    }
                    _totalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }
            /// <summary>
            /// tdm backs Flag. Like the property, it lives only in memory and is not written to the
            /// table.
            /// </summary>
            private string tdm;
            /// <summary>
            /// NotMapped keeps Flag out of the table, so a value set here is lost when the record
            /// is reloaded.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return tdm; }
                set
                {
                    if (string.Equals(tdm, value))
                    {
                        return;
                    }
                    tdm = value;
                    OnPropertyChanged(nameof(Flag));

                }
            }

            /// <summary>
            /// These fields back no property shown in this class. A property added over them should
            /// follow the same compare-then-notify pattern as the others.
            /// </summary>
            private string _imsStatus;
            private string _itcRedReq;
            /// <summary>
            /// _declIgst through _declCess are nullable, so any property built on them would start
            /// at null rather than 0.
            /// </summary>
            private double? _declIgst;
            private double? _declSgst;
            private double? _declCgst;
            private double? _declCess;
            private string _remarks;
            /// <summary>
            /// NonSerialized keeps subscribers out of any serialized copy, so a copy never drags
            /// its screen bindings along with it.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
        }
    }
}
