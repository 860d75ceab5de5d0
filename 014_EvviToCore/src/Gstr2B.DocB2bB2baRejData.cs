/*
 * Defines change-notifying records for rejected document rows inside Gstr2B: a B2B row, a B2BA row
 * mapped to its own table, and a CDNR row whose backing fields are laid out here. Each property
 * setter compares the incoming value with its backing field and returns early when they match.
 * Otherwise it stores the value and then calls OnPropertyChanged with the property's name, which
 * passes a PropertyChangedEventArgs to every subscribed handler. Table, Key, Required and
 * NotMapped attributes tell Entity Framework how rows map to columns, while TotalAmount and Flag
 * never reach a column. In every type the delegate field holding subscribers is marked
 * NonSerialized, so serializing a record leaves its handlers behind.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.Core;
using System.Windows;

namespace EvviTo.Core
{
    #region 2B model, context class,table model, table column and other entity type declaration

    public partial class Gstr2B : INotifyPropertyChanged
    {
        #region Model class for rejected record


        public partial class DocB2bRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the tax amounts start as null, because the DefaultValue
            /// attributes on their properties are metadata only and never assign 0.
            /// </summary>
            private double? _taxableValue;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            private string _invoiceSourceType;
            private string _iRN;
            private string _imsStatus;
            private string _remarks;
            /// <summary>
            /// Subscribers live in an explicit field rather than a field-like event so that
            /// NonSerialized, which only applies to fields, can be placed on it directly.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private string _reverseCharge;
            private string _iTCAvailability;
            private string _reasonItcUnavailability;
            public string PlaceOfSupply
            {
                get { return placeOfSupply; }

                set
                {
                    // Ordinal comparison is case-sensitive and treats null and empty as different:
                    // setting "ka" over "KA" raises PropertyChanged, as does setting "" over null,
                    // while assigning an equal string again raises nothing.
                    if (string.Equals(placeOfSupply, value, StringComparison.Ordinal)) return;

                    // The field is written before the event fires, so a handler that reads
                    // PlaceOfSupply sees the new value.
                    placeOfSupply = value;

                    // The literal must match the property name exactly; after a rename, bindings
                    // keyed on the old name stop refreshing without any error.
                    OnPropertyChanged("PlaceOfSupply");
                }
            }
            public string ReverseCharge
            {
                get { return _reverseCharge; }

                set
                {
                    if (string.Equals(_reverseCharge, value, StringComparison.Ordinal)) return;

                    _reverseCharge = value;

                    OnPropertyChanged("ReverseCharge");
                }
            }
            public string ITCAvailability
            {
                get { return _iTCAvailability; }

                set
                {
                    if (string.Equals(_iTCAvailability, value, StringComparison.Ordinal)) return;

                    _iTCAvailability = value;

                    OnPropertyChanged("ITCAvailability");
                }
            }
            public string ReasonItcUnavailability
            {
                get { return _reasonItcUnavailability; }

                set
                {
                    if (string.Equals(_reasonItcUnavailability, value, StringComparison.Ordinal)) return;

                    _reasonItcUnavailability = value;

                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }
            /// <summary>
            /// DefaultValue here only tells designers and serializers that 0 is the default; the
            /// property itself still reads null until something is assigned.
            /// </summary>
            [DefaultValue(0D)]
            public double? DifferentialPercentage
            {
                get { return differentialPercentage; }

                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                    // changing null to 0 raises PropertyChanged; two NaN values compare equal, so
                    // re-assigning NaN raises nothing.
                    if (System.Nullable.Equals(differentialPercentage, value)) return;

                    differentialPercentage = value;

                    OnPropertyChanged("DifferentialPercentage");
                }
            }
            public int ItemNumber
            {
                get { return itemNumber; }

                set
                {
                    // Plain value comparison for a non-nullable int; a new record starts at 0, so
                    // assigning 0 first raises no event.
                    if (itemNumber == value) return;

                    itemNumber = value;

                    OnPropertyChanged("ItemNumber");
                }
            }
            [DefaultValue(0D)]
            public double? Rate
            {
                get { return rate; }

                set
                {
                    if (System.Nullable.Equals(rate, value)) return;

                    rate = value;

                    OnPropertyChanged("Rate");
                }
            }
            [DefaultValue(0D)]
            public double? TaxableValue
            {
                get { return _taxableValue; }

                set
                {
                    // No range check is made: negative amounts and NaN are stored exactly as
                    // given.
                    if (System.Nullable.Equals(_taxableValue, value)) return;

                    _taxableValue = value;

                    OnPropertyChanged("TaxableValue");
                }
            }
            [DefaultValue(0D)]
            public double? Igst
            {
                get { return _igst; }

                set
                {
                    if (System.Nullable.Equals(_igst, value)) return;

                    _igst = value;

                    OnPropertyChanged("Igst");
                }
            }
            [DefaultValue(0D)]
            public double? Cgst
            {
                get { return _cgst; }

                set
                {
                    if (System.Nullable.Equals(_cgst, value)) return;

                    _cgst = value;

                    OnPropertyChanged("Cgst");
                }
            }
            [DefaultValue(0D)]
            public double? Sgst
            {
                get { return _sgst; }

                set
                {
                    if (System.Nullable.Equals(_sgst, value)) return;

                    _sgst = value;

                    OnPropertyChanged("Sgst");
                }
            }
            [DefaultValue(0D)]
            public double? Cess
            {
                get { return _cess; }

                set
                {
                    if (System.Nullable.Equals(_cess, value)) return;

                    _cess = value;

                    OnPropertyChanged("Cess");
                }
            }
            /// <summary>
            /// Stored as a byte, so only 0 to 255 fit; a wider value must be cast first, and in an
            /// unchecked context (byte)256 becomes 0.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return reconcilationFlag; }

                set
                {
                    if (reconcilationFlag == value) return;

                    reconcilationFlag = value;

                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// NotMapped keeps this out of Entity Framework's column mapping, so it is neither
            /// saved nor filled when rows are queried.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public double? TotalAmount
            {
                get { return totalAmount; }

                set
                {
                    // Nothing here derives the total from the amounts: with TaxableValue 100 and
                    // Igst 18, TotalAmount stays null until a caller assigns 118 or another value.
                    if (System.Nullable.Equals(totalAmount, value)) return;

                    totalAmount = value;

                    OnPropertyChanged("TotalAmount");
                }
            }
            /// <summary>
            /// Also NotMapped, so any marker stored here lives only in memory for the lifetime of
            /// this instance.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public string Flag
            {
                get { return flag; }

                set
                {
                    if (string.Equals(flag, value, StringComparison.Ordinal)) return;

                    flag = value;

                    OnPropertyChanged("Flag");
                }
            }
            public string InvoiceSourceType
            {
                get { return _invoiceSourceType; }

                set
                {
                    if (string.Equals(_invoiceSourceType, value, StringComparison.Ordinal)) return;

                    _invoiceSourceType = value;

                    OnPropertyChanged("InvoiceSourceType");
                }
            }
            public string IRN
            {
                get { return _iRN; }

                set
                {
                    if (string.Equals(_iRN, value, StringComparison.Ordinal)) return;

                    _iRN = value;

                    OnPropertyChanged("IRN");
                }
            }
            public DateTime? IrnGenDate
            {
                get { return irnGenDate; }

                set
                {
                    // DateTime equality compares ticks and ignores Kind, so assigning the same
                    // instant with a different Kind raises no event and keeps the old Kind.
                    if (System.Nullable.Equals(irnGenDate, value)) return;

                    irnGenDate = value;

                    OnPropertyChanged("IrnGenDate");
                }
            }
            public string ImsStatus
            {
                get { return _imsStatus; }

                set
                {
                    if (string.Equals(_imsStatus, value, StringComparison.Ordinal)) return;

                    _imsStatus = value;

                    OnPropertyChanged("ImsStatus");
                }
            }
            public string Remarks
            {
                get { return _remarks; }

                set
                {
                    if (string.Equals(_remarks, value, StringComparison.Ordinal)) return;

                    _remarks = value;

                    OnPropertyChanged("Remarks");
                }
            }

            #region INotifyPropertyChanged Members

            /// <summary>
            /// Explicit accessors route subscriptions into the NonSerialized field instead of an
            /// event-generated one.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Combine appends, so subscribing the same handler twice makes it run twice per
                // change; combining with a null field simply yields the new handler.
                add { _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value); }
                // Remove drops the last matching occurrence; removing a handler that was never
                // added leaves the list unchanged.
                remove { _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value); }
            }

            /// <summary>
            /// Public and virtual, so derived types can extend notification and outside code can
            /// raise it for any name, including names of properties whose setters do not call it.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying to a local first means an unsubscribe on another thread between the null
                // check and the call cannot leave a null delegate to invoke.
                var handler = _propertyChanged;

                if (handler != null)
                {
                    // Handlers run synchronously before the setter returns; if one throws, the
                    // exception leaves the setter with the field already updated.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

        }


        /// <summary>
        /// Maps B2BA rejected rows to the named table instead of a name Entity Framework would
        /// derive from the class.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR2BDocB2baRejectedData")]
        public class DocB2baRejData : INotifyPropertyChanged
        {
            private int _id;
            /// <summary>
            /// Key marks Id as the primary key; under Entity Framework's convention a single int
            /// key is database-generated, so a new row with Id 0 receives its value on save.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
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
            private int _gstr2BId;
            /// <summary>
            /// Required on a non-nullable int keeps the column NOT NULL but rejects nothing in
            /// validation: an unset 0 passes.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value) return;

                    _gstr2BId = value;

                    OnPropertyChanged("Gstr2BId");
                }
            }
            private string _ctin;
            public string Ctin
            {
                get { return _ctin; }

                set
                {
                    // Ctin is compared ordinally like every other string here, so a case-only
                    // difference counts as a change.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) return;

                    _ctin = value;

                    OnPropertyChanged("Ctin");
                }
            }
            private string _tradeName;
            public string TradeName
            {
                get { return _tradeName; }

                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal)) return;

                    _tradeName = value;

                    OnPropertyChanged("TradeName");
                }
            }
            private DateTime? _supplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }

                set
                {
                    if (System.Nullable.Equals(_supplierFilingDate, value)) return;

                    _supplierFilingDate = value;

                    OnPropertyChanged("SupplierFilingDate");
                }
            }
            /// <summary>
            /// Held as text, not a date; no format is enforced on what is assigned.
            /// </summary>
            private string _supplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }

                set
                {
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal)) return;

                    _supplierFilingPeriod = value;

                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }
            private string _originalInvoiceNumber;
            public string OriginalInvoiceNumber
            {
                get { return _originalInvoiceNumber; }

                set
                {
                    if (string.Equals(_originalInvoiceNumber, value, StringComparison.Ordinal)) return;

                    _originalInvoiceNumber = value;

                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }
            /// <summary>
            /// Nullable date: null means no original date is held, and null versus any date counts
            /// as a change.
            /// </summary>
            private DateTime? _originalInvoiceDate;
            public DateTime? OriginalInvoiceDate
            {
                get { return _originalInvoiceDate; }

                set
                {
                    if (System.Nullable.Equals(_originalInvoiceDate, value)) return;

                    _originalInvoiceDate = value;

                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }
            private string _invoiceNumber;
            public string InvoiceNumber
            {
                get { return _invoiceNumber; }

                set
                {
                    if (string.Equals(_invoiceNumber, value, StringComparison.Ordinal)) return;

                    _invoiceNumber = value;

                    OnPropertyChanged("InvoiceNumber");
                }
            }
            private string _invoiceType;
            public string InvoiceType
            {
                get { return _invoiceType; }

                set
                {
                    if (string.Equals(_invoiceType, value, StringComparison.Ordinal)) return;

                    _invoiceType = value;

                    OnPropertyChanged("InvoiceType");
                }
            }
            private DateTime? _invoiceDate;
            public DateTime? InvoiceDate
            {
                get { return _invoiceDate; }

                set
                {
                    if (System.Nullable.Equals(_invoiceDate, value)) return;

                    _invoiceDate = value;

                    OnPropertyChanged("InvoiceDate");
                }
            }
            /// <summary>
            /// As with the other amounts, DefaultValue(0D) does not initialise the field;
            /// InvoiceValue reads null on a new record.
            /// </summary>
            private double? _invoiceValue;
            [DefaultValue(0D)]
            public double? InvoiceValue
            {
                get { return _invoiceValue; }

                set
                {
                    if (System.Nullable.Equals(_invoiceValue, value)) return;

                    _invoiceValue = value;

                    OnPropertyChanged("InvoiceValue");
                }
            }
            private string _placeOfSupply;
            public string PlaceOfSupply
            {
                get { return _placeOfSupply; }

                set
                {
                    if (string.Equals(_placeOfSupply, value, StringComparison.Ordinal)) return;

                    _placeOfSupply = value;

                    OnPropertyChanged("PlaceOfSupply");
                }
            }
            private string _reverseCharge;
            public string ReverseCharge
            {
                get { return _reverseCharge; }

                set
                {
                    if (string.Equals(_reverseCharge, value, StringComparison.Ordinal)) return;

                    _reverseCharge = value;

                    OnPropertyChanged("ReverseCharge");
                }
            }
            private string _itcAvailability;
            public string ITCAvailability
            {
                get { return _itcAvailability; }

                set
                {
                    if (string.Equals(_itcAvailability, value, StringComparison.Ordinal)) return;

                    _itcAvailability = value;

                    OnPropertyChanged("ITCAvailability");
                }
            }
            private string _reasonItcUnavailability;
            public string ReasonItcUnavailability
            {
                get { return _reasonItcUnavailability; }

                set
                {
                    if (string.Equals(_reasonItcUnavailability, value, StringComparison.Ordinal)) return;

                    _reasonItcUnavailability = value;

                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }
            private double? _differentialPercentage;
            [DefaultValue(0D)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }

                set
                {
                    if (System.Nullable.Equals(_differentialPercentage, value)) return;

                    _differentialPercentage = value;

                    OnPropertyChanged("DifferentialPercentage");
                }
            }
            /// <summary>
            /// Non-nullable, so the mapped column cannot hold null and a new record carries 0.
            /// </summary>
            private int _itemNumber;
            public int ItemNumber
            {
                get { return _itemNumber; }

                set
                {
                    if (_itemNumber == value) return;

                    _itemNumber = value;

                    OnPropertyChanged("ItemNumber");
                }
            }
            private double? _rate;
            [DefaultValue(0D)]
            public double? Rate
            {
                get { return _rate; }

                set
                {
                    if (System.Nullable.Equals(_rate, value)) return;

                    _rate = value;

                    OnPropertyChanged("Rate");
                }
            }
            private double? _taxableValue;
            [DefaultValue(0D)]
            public double? TaxableValue
            {
                get { return _taxableValue; }

                set
                {
                    if (System.Nullable.Equals(_taxableValue, value)) return;

                    _taxableValue = value;

                    OnPropertyChanged("TaxableValue");
                }
            }
            private double? _igst;
            [DefaultValue(0D)]
            public double? Igst
            {
                get { return _igst; }

                set
                {
                    if (System.Nullable.Equals(_igst, value)) return;

                    _igst = value;

                    OnPropertyChanged("Igst");
                }
            }
            private double? _cgst;
            [DefaultValue(0D)]
            public double? Cgst
            {
                get { return _cgst; }

                set
                {
                    if (System.Nullable.Equals(_cgst, value)) return;

                    _cgst = value;

                    OnPropertyChanged("Cgst");
                }
            }
            private double? _sgst;
            [DefaultValue(0D)]
            public double? Sgst
            {
                get { return _sgst; }

                set
                {
                    if (System.Nullable.Equals(_sgst, value)) return;

                    _sgst = value;

                    OnPropertyChanged("Sgst");
                }
            }
            private double? _cess;
            [DefaultValue(0D)]
            public double? Cess
            {
                get { return _cess; }

                set
                {
                    if (System.Nullable.Equals(_cess, value)) return;

                    _cess = value;

                    OnPropertyChanged("Cess");
                }
            }
            /// <summary>
            /// Byte-sized like its B2B counterpart, limiting stored flag values to 0 through 255.
            /// </summary>
            private byte _reconcilationFlag;
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }

                set
                {
                    if (_reconcilationFlag == value) return;

                    _reconcilationFlag = value;

                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// TotalAmount and Flag below are NotMapped, so the table has no columns for them and
            /// reloaded rows show null for both.
            /// </summary>
            private double? _totalAmount;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public double? TotalAmount
            {
                get { return _totalAmount; }

                set
                {
                    if (System.Nullable.Equals(_totalAmount, value)) return;

                    _totalAmount = value;

                    OnPropertyChanged("TotalAmount");
                }
            }
            private string _flag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public string Flag
            {
                get { return _flag; }

                set
                {
                    if (string.Equals(_flag, value, StringComparison.Ordinal)) return;

                    _flag = value;

                    OnPropertyChanged("Flag");
                }
            }
            private string _imsStatus;
            public string ImsStatus
            {
                get { return _imsStatus; }

                set
                {
                    if (string.Equals(_imsStatus, value, StringComparison.Ordinal)) return;

                    _imsStatus = value;

                    OnPropertyChanged("ImsStatus");
                }
            }
            /// <summary>
            /// Stored and compared as an ordinal string; no set of allowed values is checked here.
            /// </summary>
            private string _itcRedReq;
            public string ItcRedReq
            {
                get { return _itcRedReq; }

                set
                {
                    if (string.Equals(_itcRedReq, value, StringComparison.Ordinal)) return;

                    _itcRedReq = value;

                    OnPropertyChanged("ItcRedReq");
                }
            }
            /// <summary>
            /// The Decl amounts are separate fields from Igst, Sgst, Cgst and Cess, and nothing in
            /// this type copies or compares one set against the other.
            /// </summary>
            private double? _declIgst;
            [DefaultValue(0D)]
            public double? DeclIgst
            {
                get { return _declIgst; }

                set
                {
                    if (System.Nullable.Equals(_declIgst, value)) return;

                    _declIgst = value;

                    OnPropertyChanged("DeclIgst");
                }
            }
            private double? _declSgst;
            [DefaultValue(0D)]
            public double? DeclSgst
            {
                get { return _declSgst; }

                set
                {
                    if (System.Nullable.Equals(_declSgst, value)) return;

                    _declSgst = value;

                    OnPropertyChanged("DeclSgst");
                }
            }
            private double? _declCgst;
            [DefaultValue(0D)]
            public double? DeclCgst
            {
                get { return _declCgst; }

                set
                {
                    if (System.Nullable.Equals(_declCgst, value)) return;

                    _declCgst = value;

                    OnPropertyChanged("DeclCgst");
                }
            }
            private double? _declCess;
            public double? DeclCess
            {
                get { return _declCess; }

                set
                {
                    if (System.Nullable.Equals(_declCess, value)) return;

                    _declCess = value;

                    OnPropertyChanged("DeclCess");
                }
            }
            private string _remarks;
            public string Remarks
            {
                get { return _remarks; }

                set
                {
                    if (string.Equals(_remarks, value, StringComparison.Ordinal)) return;

                    _remarks = value;

                    OnPropertyChanged("Remarks");
                }
            }

            #region INotifyPropertyChanged Members

            /// <summary>
            /// The field: target puts NonSerialized on the delegate field behind this event, giving
            /// the same serialization behaviour as the explicit field in DocB2bRejData.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // Same local copy as in DocB2bRejData, so a concurrent unsubscribe between check
                // and call cannot cause a null invocation.
                var handler = PropertyChanged;

                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
        }


        /// <summary>
        /// Creating Data Model for Cdnr rejected data for itc reconcilation process
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR2BDocCdnrRejectedData")]
        public partial class DocCdnrRejData : INotifyPropertyChanged
        {
            #region property backup fields decalaretion

            /// <summary>
            /// These fields mirror the B2BA record but carry note type, supply type, number, date
            /// and value where that record has invoice fields, and add InvoiceSourceType, IRN and
            /// IRN date.
            /// </summary>
            private int _id;

            private int _gstr2BId;

            private string _ctin;

            private string _tradeName;

            private DateTime? _supplierFilingDate;

            private string _supplierFilingPeriod;

            private string _noteType;

            private string _noteSupplyType;

            private string _noteNumber;

            private DateTime? _noteDate;

            /// <summary>
            /// Like the other nullable amounts, the note value starts as null rather than 0.
            /// </summary>
            private double? _noteValue;

            private string _placeOfSupply;

            private string _reverseCharge;

            private string _itcAvailability;

            private string _reasonItcUnavailability;

            private double? _differentialPercentage;

            /// <summary>
            /// Int fields start at 0 and byte fields below start at 0 as well, unlike the nullable
            /// fields, which start as null.
            /// </summary>
            private int _itemNumber;

            private double? _rate;

            private double? _taxableValue;

            private double? _igst;

            private double? _cgst;

            private double? _sgst;

            private double? _cess;

            private byte _reconcilationFlag;

            /// <summary>
            /// Total and flag fields carry no mapping attributes of their own; any NotMapped choice
            /// rests on the properties that use them.
            /// </summary>
            private double? _totalAmount;

            private string _flag;

            private string _invoiceSourceType;

            private string _irn;

            private DateTime? _irnGenDate;

            private string _imsStatus;

            private string _itcRedReq;

            private double? _declIgst;

            private double? _declSgst;

            private double? _declCgst;

            private double? _declCess;

            private string _remarks;

            /// <summary>
            /// Same NonSerialized handler field as DocB2bRejData, so serializing a CDNR record
            /// leaves its subscribers out.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
            #endregion backup property fields decalaretion
        }
        #endregion Model class for rejected record
    }
    #endregion 2B model, context class,table model, table column and other entity type declaration
}
