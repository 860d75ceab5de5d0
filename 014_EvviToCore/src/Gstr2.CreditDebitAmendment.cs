/*
 * Holds change-notifying data for Gstr2 credit and debit notes: extra amendment, invoice-source
 * and IRN fields for the nested CreditDebit class, and the CreditDebitAmendment entity that Entity
 * Framework maps to the FormGstr2CDNA table. Every property here follows one pattern: the getter
 * returns a private backing field, and the setter compares the new value with the field, returns
 * early on a match, and otherwise stores it and calls OnPropertyChanged with the property's own
 * name. Properties marked NotMapped, such as the per-field mismatch flags, trade name, total, view
 * mode and filing period, are kept in memory and are not persisted by Entity Framework.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Xml.Serialization;
using EvviTo.Core;

namespace EvviTo.Core
{
    public partial class Gstr2
     {
        public partial class CreditDebit : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the CreditDebit properties in this part of the class; writing
            /// them directly skips the equality check and the change notification that the property
            /// setters provide.
            /// </summary>
            private string _amendmentType;
            private string _invoiceSourceType;
            private string _iRN;
            private DateTime? _irnGenDate;
            /// <summary>
            /// NonSerialized keeps the subscriber list out of formatter-based serialization, so
            /// serializing a note does not try to serialize every object listening to it.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            private string _filingPeriodOfGstr1Or5OfSupplier;
            private string _returnPeriodInWhichOriginalInvoiceIsVisible;

            /// <summary>
            /// Subscriptions are stored in the _propertyChangedHandlers delegate field, so OnPropertyChanged raises
            /// exactly the handlers added through this event. Adding the same handler twice makes
            /// it run twice per change. Removing a handler that was never added does nothing.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    _propertyChangedHandlers += value;
                }
                remove
                {
                    _propertyChangedHandlers -= value;
                }
            }

            /// <summary>
            /// Raises PropertyChanged with the given name. Because it is virtual, a derived class
            /// can override it to intercept every notification the setters below send. It does
            /// nothing when no handler is subscribed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Delegates are immutable, so copying the field into a local gives a fixed
                // snapshot; if another thread removes the last handler between the null check and
                // the call, the local still holds the old list and no NullReferenceException
                // occurs.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                if (handler != null)
                {
                    // Handlers run synchronously on the calling thread in subscription order, with
                    // this instance as the sender; if one handler throws, the later ones are not
                    // called and the exception reaches the property setter that triggered it.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            public string FilingPeriodOfGstr1Or5OfSupplier
            {
                get
                {
                    return _filingPeriodOfGstr1Or5OfSupplier;
                }
                set
                {
                    // Ordinal comparison is case-sensitive and culture-independent. For example,
                    // with the field holding "B", setting "b" stores it and raises the event,
                    // setting "B" does nothing, setting null when the field is already null does
                    // nothing, and setting "" when it is null raises.
                    if (string.Equals(_filingPeriodOfGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                        return;
                    _filingPeriodOfGstr1Or5OfSupplier = value;
                    // The string passed must match the property name exactly, because binding code
                    // looks the property up by this name; renaming the property without updating
                    // the literal silently stops updates from reaching listeners.
                    OnPropertyChanged("FilingPeriodOfGstr1Or5OfSupplier");
                }
            }


            /// <summary>
            /// Whenever we read original invoice from GSTN, which year's GSTR1 has original invoice.
            /// </summary>

            public string ReturnPeriodInWhichOriginalInvoiceIsVisible

            {
                get
                {
                    return _returnPeriodInWhichOriginalInvoiceIsVisible;
                }
                set
                {
                    // The early return stops a redundant notification when the same period string
                    // is assigned again, for example when the same data is loaded twice.
                    if (string.Equals(_returnPeriodInWhichOriginalInvoiceIsVisible, value, StringComparison.Ordinal))
                        return;
                    _returnPeriodInWhichOriginalInvoiceIsVisible = value;
                    OnPropertyChanged("ReturnPeriodInWhichOriginalInvoiceIsVisible");
                }
            }



            /// <summary>
            /// Type of amendment ie, whether original note amended vs IMS
            /// </summary>
            public string AmendmentType

            {
                get
                {
                    return _amendmentType;
                }
                set
                {
                    // Same ordinal guard as the other string properties: only a value that differs
                    // character for character is stored and announced.
                    if (string.Equals(_amendmentType, value, StringComparison.Ordinal))
                        return;
                    _amendmentType = value;
                    OnPropertyChanged("AmendmentType");
                }
            }

                      

            /// <summary>
            /// Source type of the invoice. This will be useful for invoice upload using API.
            /// </summary>

            public string InvoiceSourceType

            {
                get
                {
                    return _invoiceSourceType;
                }
                set
                {
                    // A value differing only in letter case is treated as a change here, so it is
                    // stored and raises InvoiceSourceType.
                    if (string.Equals(_invoiceSourceType, value, StringComparison.Ordinal))
                        return;
                    _invoiceSourceType = value;
                    OnPropertyChanged("InvoiceSourceType");
                }
            }

            /// <summary>
            /// Invoice Reference Number of the invoice. This will be useful for invoice upload using API.
            /// </summary>

            public string IRN

            {
                get
                {
                    return _iRN;
                }
                set
                {
                    // IRN is compared ordinally, so an IRN differing only in letter case counts as
                    // a new value and triggers a notification.
                    if (string.Equals(_iRN, value, StringComparison.Ordinal))
                        return;
                    _iRN = value;
                    OnPropertyChanged("IRN");
                }
            }

            /// <summary>
            /// IRN Generation date of the invoice. This will be useful for invoice upload using API.
            /// </summary>

            public DateTime? IrnGenDate

            {
                get
                {
                    return _irnGenDate;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and otherwise compares the
                    // DateTime values, which compare by ticks and ignore Kind. A Utc and a Local
                    // value with the same tick count are therefore treated as unchanged, and the
                    // new Kind is not stored.
                    if (Nullable.Equals(_irnGenDate,value))
                        return;
                    _irnGenDate = value;
                    OnPropertyChanged("IrnGenDate");
                }
            }


        }

        [Table("FormGstr2CDNA")]
        public partial class CreditDebitAmendment : INotifyPropertyChanged
        {

            /// <summary>
            /// Backing fields for the amendment entity. Each data field such as ctin or nodate is
            /// paired with a byte field ending in chk that backs the matching MismatchFlag
            /// property.
            /// </summary>
            private int id;
            private int gstr2id;
            private string ctlupfl;
            private string ctin;
            private string ctintrdnm;
            private byte ctinchk;
            private string actnfl;
            private string chksum;
            private string cpflst;
            private string notype;
            private byte notypchk;
            private string nonum;
            private byte nonumchk;
            private DateTime? nodate;
            private byte nodatechk;
            private string origno;
            private byte orignochk;
            private DateTime? origdate;
            private byte origdatechk;
            private string reason;
            private byte reasonchk;
            private string preGst;
            private string invno;
            private byte invnochk;
            private DateTime? invdat;
            private byte invdatchk;
            private double? noVl;
            private byte noVlchk;
            private int lnnum;
            private double? _rate;
            private byte rtchk;
            private double? _taxableValue;
            private byte txbvchk;
            private double? igstamt;
            private byte igstamtchk;
            private double? cgstamt;
            private byte cgstamtchk;
            private double? sgstamt;
            private byte sgstamtchk;
            private double? cssamt;
            private byte cssamtchk;
            private byte itcelgtychk;
            private string uploadedBy;
            private string counterPartyFlag;
            private string originalPeriod;
            private byte reconcilationFlag;
            private string cdnappto;
            private double? totalamt;
            private string errMsg;
            private string errCode;
            private string mvmde;
            private string filingPeriod;
            private string _flag;
            private double? _differentialPercentage;
            private string _placeOfSupply;
            private string _reverseCharge;
            private string _delinkFlag;
            private string _invoiceType;
            private string _gstr3BFilingStatus;
            private string _dateOfCancellationOfSupplier;
            private string _dateOfFilingGstr1Or5OfSupplier;
            private string _filingPeriodOfGstr1Or5OfSupplier;
            private string _returnPeriodInWhichOriginalInvoiceIsVisible;
            private string _amendmentType;
            /// <summary>
            /// Excluded from formatter-based serialization so that subscribers are not carried
            /// along when an amendment row is serialized.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key marks Id as the primary key of FormGstr2CDNA for Entity Framework; the int field
            /// starts at 0 until a value is assigned.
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
                    // Integer equality guard: assigning the current Id again, for example after a
                    // save writes back the same key, raises no event.
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Stored as a mapped column; it holds an int that relates the row to a Gstr2 record,
            /// and defaults to 0 when not set.
            /// </summary>
            public int Gstr2Id
            {
                get
                {
                    return gstr2id;
                }
                set
                {
                    if (gstr2id == value)
                        return;
                    gstr2id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return ctlupfl;
                }
                set
                {
                    // Ordinal guard, as in the other string setters: null to null is no change,
                    // but null to "" is a change and raises ctlUploadFlag.
                    if (string.Equals(ctlupfl, value, StringComparison.Ordinal))
                        return;
                    ctlupfl = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string CTIN
            {
                get
                {
                    return ctin;
                }
                set
                {
                    // CTIN is compared ordinally, so "ab" and "AB" count as different values and
                    // switching between them raises CTIN.
                    if (string.Equals(ctin, value, StringComparison.Ordinal))
                        return;
                    ctin = value;
                    OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// NotMapped keeps the trade name out of the table, so it is empty after the entity is
            /// loaded from the database until code fills it again.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get
                {
                    return ctintrdnm;
                }
                set
                {
                    if (string.Equals(ctintrdnm, value, StringComparison.Ordinal))
                        return;
                    ctintrdnm = value;
                    OnPropertyChanged("CTINTradeName");
                }
            }

            /// <summary>
            /// The mismatch flags are plain bytes that start at 0 and are NotMapped, so they reset
            /// to 0 whenever the entity is loaded from the database. The byte comparison means
            /// assigning the same flag again raises no event.
            /// </summary>
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get
                {
                    return ctinchk;
                }
                set
                {
                    if (ctinchk == value)
                        return;
                    ctinchk = value;
                    OnPropertyChanged("CTINMismatchFlag");
                }
            }

            public string ActionFlag
            {
                get
                {
                    return actnfl;
                }
                set
                {
                    // The action flag is persisted, unlike the mismatch flags, and uses the same
                    // ordinal change check.
                    if (string.Equals(actnfl, value, StringComparison.Ordinal))
                        return;
                    actnfl = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            public string CheckSum
            {
                get
                {
                    return chksum;
                }
                set
                {
                    // The checksum is stored as an opaque string; any change in case or content
                    // counts as a new value and raises CheckSum.
                    if (string.Equals(chksum, value, StringComparison.Ordinal))
                        return;
                    chksum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            public string CounterPartyFilingStatus
            {
                get
                {
                    return cpflst;
                }
                set
                {
                    if (string.Equals(cpflst, value, StringComparison.Ordinal))
                        return;
                    cpflst = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            public string NoteType
            {
                get
                {
                    return notype;
                }
                set
                {
                    // Same pattern as CTIN: the note type string is persisted and announced only
                    // when it differs ordinally from the current value.
                    if (string.Equals(notype, value, StringComparison.Ordinal))
                        return;
                    notype = value;
                    OnPropertyChanged("NoteType");
                }

            }

            /// <summary>
            /// Paired with NoteType through the notypchk field; it is kept only in memory and is
            /// never written to the table.
            /// </summary>
            [NotMapped]
            public byte NoteTypeMismatchFlag
            {
                get
                {
                    return notypchk;
                }
                set
                {
                    if (notypchk == value)
                        return;
                    notypchk = value;
                    OnPropertyChanged("NoteTypeMismatchFlag");
                }
            }


            public string NoteNum
            {
                get
                {
                    return nonum;
                }
                set
                {
                    // NoteNum is persisted and announced only when its text changes; the matching
                    // NoteNumMismatchFlag below is in-memory only.
                    if (string.Equals(nonum, value, StringComparison.Ordinal))
                        return;
                    nonum = value;
                    OnPropertyChanged("NoteNum");
                }
            }

            [NotMapped]
            public byte NoteNumMismatchFlag
            {
                get
                {
                    return nonumchk;
                }
                set
                {
                    if (nonumchk == value)
                        return;
                    nonumchk = value;
                    OnPropertyChanged("NoteNumMismatchFlag");
                }
            }

            public DateTime? NoteDate
            {
                get
                {
                    return nodate;
                }
                set
                {
                    // Nullable DateTime guard: null to null is no change, null to a date is a
                    // change, and two dates with equal ticks are equal even if their Kind differs.
                    if (Nullable.Equals(nodate, value))
                        return;
                    nodate = value;
                    OnPropertyChanged("NoteDate");
                }

            }

            [NotMapped]
            public byte NoteDateMismatchFlag
            {
                get
                {
                    return nodatechk;
                }
                set
                {
                    if (nodatechk == value)
                        return;
                    nodatechk = value;
                    OnPropertyChanged("NoteDateMismatchFlag");
                }
            }

            public string OriginalNoteNum
            {
                get
                {
                    return origno;
                }
                set
                {
                    // The original note number is stored separately from NoteNum, so amending
                    // NoteNum leaves this value untouched.
                    if (string.Equals(origno, value, StringComparison.Ordinal))
                        return;
                    origno = value;
                    OnPropertyChanged("OriginalNoteNum");
                }
            }

            [NotMapped]
            public byte OriginalNoteNumMismatchFlag
            {
                get
                {
                    return orignochk;
                }
                set
                {
                    if (orignochk == value)
                        return;
                    orignochk = value;
                    OnPropertyChanged("OriginalNoteNumMismatchFlag");
                }
            }


            public DateTime? OriginalNoteDate
            {
                get
                {
                    return origdate;
                }
                set
                {
                    // Same nullable date comparison as NoteDate, applied to the original note's
                    // date.
                    if (Nullable.Equals(origdate, value))
                        return;
                    origdate = value;
                    OnPropertyChanged("OriginalNoteDate");
                }
            }

            [NotMapped]
            public byte OriginalNoteDateMismatchFlag
            {
                get
                {
                    return origdatechk;
                }
                set
                {
                    if (origdatechk == value)
                        return;
                    origdatechk = value;
                    OnPropertyChanged("OriginalNoteDateMismatchFlag");
                }
            }

            public string Reason
            {
                get
                {
                    return reason;
                }
                set
                {
                    // The reason text is persisted and compared ordinally; setting it to the same
                    // text again raises no event.
                    if (string.Equals(reason, value, StringComparison.Ordinal))
                        return;
                    reason = value;
                    OnPropertyChanged("Reason");
                }
            }

            [NotMapped]
            public byte ReasonMismatchFlag
            {
                get
                {
                    return reasonchk;
                }
                set
                {
                    if (reasonchk == value)
                        return;
                    reasonchk = value;
                    OnPropertyChanged("ReasonMismatchFlag");
                }
            }

            /// <summary>
            /// Stored as a string rather than a bool, so any text, including null, is accepted
            /// without validation.
            /// </summary>
            public string PreGSTRegime
            {
                get
                {
                    return preGst;
                }
                set
                {
                    if (string.Equals(preGst, value, StringComparison.Ordinal))
                        return;
                    preGst = value;
                    OnPropertyChanged("PreGSTRegime");
                }
            }

            public string InvoiceNum
            {
                get
                {
                    return invno;
                }
                set
                {
                    // InvoiceNum has its own backing field and is set independently of NoteNum and
                    // OriginalNoteNum.
                    if (string.Equals(invno, value, StringComparison.Ordinal))
                        return;
                    invno = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                get
                {
                    return invnochk;
                }
                set
                {
                    if (invnochk == value)
                        return;
                    invnochk = value;
                    OnPropertyChanged("InvoiceNumMismatchFlag");
                }
            }

            public DateTime? InvoiceDate
            {
                get
                {
                    return invdat;
                }
                set
                {
                    // Nullable date guard as for NoteDate: a null invoice date stays null until
                    // assigned, and resetting it to null raises an event only if it held a date.
                    if (Nullable.Equals(invdat, value))
                        return;
                    invdat = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get
                {
                    return invdatchk;
                }
                set
                {
                    if (invdatchk == value)
                        return;
                    invdatchk = value;
                    OnPropertyChanged("InvoiceDateMismatchFlag");
                }
            }

            /// <summary>
            /// DefaultValue is only metadata for designers and serializers; it assigns nothing, so
            /// NoteValue stays null until it is set.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get
                {
                    return noVl;
                }
                set
                {
                    // Nullable.Equals on double? uses double.Equals, under which NaN equals NaN
                    // and 0.0 equals -0.0. For example, with 100.0 stored, setting 100.0 does
                    // nothing, setting null raises, and setting -0.0 after 0.0 does not raise.
                    if (Nullable.Equals(noVl, value))
                        return;
                    noVl = value;
                    OnPropertyChanged("NoteValue");
                }
            }

            [NotMapped]
            public byte NoteValueMismatchFlag
            {
                get
                {
                    return noVlchk;
                }
                set
                {
                    if (noVlchk == value)
                        return;
                    noVlchk = value;
                    OnPropertyChanged("NoteValueMismatchFlag");
                }
            }

            /// <summary>
            /// LineNo is a non-nullable int, so it already defaults to 0 and the attribute only
            /// documents that value.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get
                {
                    return lnnum;
                }
                set
                {
                    // Integer guard: assigning the same line number again, for example when lines
                    // are renumbered in order, raises no event.
                    if (lnnum == value)
                        return;
                    lnnum = value;
                    OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// The rate is nullable, so a rate that was never set is null rather than 0 despite the
            /// DefaultValue attribute.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    if (Nullable.Equals(_rate, value))
                        return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public byte RateMismatchFlag
            {
                get
                {
                    return rtchk;
                }
                set
                {
                    if (rtchk == value)
                        return;
                    rtchk = value;
                    OnPropertyChanged("RateMismatchFlag");
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    // Exact floating-point comparison: 100.0 and 100.00000001 count as different,
                    // so a tiny rounding difference raises TaxableValue and is stored.
                    if (Nullable.Equals(_taxableValue, value))
                        return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get
                {
                    return txbvchk;
                }
                set
                {
                    if (txbvchk == value)
                        return;
                    txbvchk = value;
                    OnPropertyChanged("TaxableValueMismatchFlag");
                }
            }

            /// <summary>
            /// The IGST, CGST, SGST and cess amounts each keep their own nullable field, and none
            /// is derived from TaxableValue or Rate in this class.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return igstamt;
                }
                set
                {
                    if (Nullable.Equals(igstamt, value))
                        return;
                    igstamt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get
                {
                    return igstamtchk;
                }
                set
                {
                    if (igstamtchk == value)
                        return;
                    igstamtchk = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return cgstamt;
                }
                set
                {
                    // Same double? equality as the other amounts: null and 0 are different values,
                    // so replacing null with 0 raises CGSTAmt.
                    if (Nullable.Equals(cgstamt, value))
                        return;
                    cgstamt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get
                {
                    return cgstamtchk;
                }
                set
                {
                    if (cgstamtchk == value)
                        return;
                    cgstamtchk = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return sgstamt;
                }
                set
                {
                    // SGSTAmt follows the same pattern: nothing is raised when the stored value
                    // equals the new one under double.Equals.
                    if (Nullable.Equals(sgstamt, value))
                        return;
                    sgstamt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get
                {
                    return sgstamtchk;
                }
                set
                {
                    if (sgstamtchk == value)
                        return;
                    sgstamtchk = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }

            /// <summary>
            /// The cess amount is persisted like the other tax amounts, while its mismatch flag
            /// below is in-memory only.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return cssamt;
                }
                set
                {
                    if (Nullable.Equals(cssamt, value))
                        return;
                    cssamt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get
                {
                    return cssamtchk;
                }
                set
                {
                    if (cssamtchk == value)
                        return;
                    cssamtchk = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }

            /// <summary>
            /// This flag has its own backing byte, itcelgtychk, and like the other mismatch flags
            /// is NotMapped, so it resets to 0 on reload.
            /// </summary>
            [NotMapped]
            public byte ITCEligibilityTypeMismatchFlag
            {
                get
                {
                    return itcelgtychk;
                }
                set
                {
                    if (itcelgtychk == value)
                        return;
                    itcelgtychk = value;
                    OnPropertyChanged("ITCEligibilityTypeMismatchFlag");
                }
            }

            public string UploadedBy
            {
                get
                {
                    return uploadedBy;
                }
                set
                {
                    // UploadedBy is persisted and compared ordinally like the other string
                    // columns.
                    if (string.Equals(uploadedBy, value, StringComparison.Ordinal))
                        return;
                    uploadedBy = value;
                    OnPropertyChanged("UploadedBy");
                }
            }

            public string CounterPartyFlag
            {
                get
                {
                    return counterPartyFlag;
                }
                set
                {
                    // The this. prefix refers to the same backing field as the assignment below;
                    // it does not change the comparison.
                    if (string.Equals(this.counterPartyFlag, value, StringComparison.Ordinal))
                        return;
                    counterPartyFlag = value;
                    OnPropertyChanged("CounterPartyFlag");
                }
            }

            public string OriginalPeriod
            {
                get
                {
                    return originalPeriod;
                }
                set
                {
                    // OriginalPeriod is a free-form persisted string; the class performs no format
                    // check, so any text is accepted.
                    if (string.Equals(this.originalPeriod, value, StringComparison.Ordinal))
                        return;
                    originalPeriod = value;
                    OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// Unlike the MismatchFlag properties, ReconcilationFlag is mapped, so its byte value
            /// survives a save and reload; it starts at 0.
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return reconcilationFlag;
                }
                set
                {
                    if (reconcilationFlag == value)
                        return;
                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            public string CDNApplicableTo
            {
                get
                {
                    return cdnappto;
                }
                set
                {
                    // CDNApplicableTo is persisted and uses the same ordinal change check as the
                    // other string columns.
                    if (string.Equals(cdnappto, value, StringComparison.Ordinal))
                        return;
                    cdnappto = value;
                    OnPropertyChanged("CDNApplicableTo");
                }
            }

            /// <summary>
            /// TotalAmount is NotMapped, so it is not written to the table and is null again after
            /// a reload; DefaultValue does not change that.
            /// </summary>
            [NotMapped]
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return totalamt;
                }
                set
                {
                    if (Nullable.Equals(totalamt, value))
                        return;
                    totalamt = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return errMsg;
                }
                set
                {
                    // The error message is persisted; setting the same text again raises no event,
                    // so listeners see each distinct message once.
                    if (string.Equals(errMsg, value, StringComparison.Ordinal))
                        return;
                    errMsg = value;
                    OnPropertyChanged("ErrorMessage");
                }

            }

            public string ErrorCode
            {
                get
                {
                    return errCode;
                }
                set
                {
                    // ErrorCode is kept in its own field and is set independently of ErrorMessage,
                    // so one can change without the other.
                    if (string.Equals(errCode, value, StringComparison.Ordinal))
                        return;
                    errCode = value;
                    OnPropertyChanged("ErrorCode");
                }

            }

            /// <summary>
            /// ViewMode is NotMapped and holds in-memory display state only, so it is null after
            /// loading from the database.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return mvmde;
                }
                set
                {
                    if (string.Equals(mvmde, value, StringComparison.Ordinal))
                        return;
                    mvmde = value;
                    OnPropertyChanged("ViewMode");
                }
            }

            /// <summary>
            /// This FilingPeriod is NotMapped and separate from the CreditDebit filing-period
            /// fields; it is kept in memory only and is null after a reload.
            /// </summary>
            [NotMapped]
            public string FilingPeriod
            {
                get
                {
                    return filingPeriod;
                }
                set
                {
                    if (string.Equals(filingPeriod, value, StringComparison.Ordinal))
                        return;
                    filingPeriod = value;
                    OnPropertyChanged("FilingPeriod");
                }
            }
        }
     }
}
