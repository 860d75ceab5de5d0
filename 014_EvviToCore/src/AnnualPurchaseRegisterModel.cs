/*
 * Defines a purchase-register header and a nested detail-row type, each mapped to its own database
 * table through data-annotation attributes, with detail rows pointing back to the header through
 * PurchaseRegisterId. Every property follows one pattern: a private backing field, and a setter
 * that returns early when the new value equals the old one or else stores it and raises
 * PropertyChanged with the property's name. Bindings therefore refresh only on real changes.
 * Properties marked NotMapped, including every mismatch flag, live only in memory and are not
 * written to the table. Each class keeps its own subscriber list, so a change inside a detail row
 * is not reported through the header.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
namespace EvviTo.Core
{
    /// <summary>
    /// Names the table explicitly instead of letting the mapping derive it from the class name.
    /// </summary>
    [Table("AnnualPurchaseRegister")]
    public class AnnualPurchaseRegisterModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Setters are the only place change events are raised, so code that writes a backing field
        /// directly changes the value without notifying any listener.
        /// </summary>
        int purchaseRegisterId;
        /// <summary>
        /// Primary key of the header, and the value that every detail row stores in its own
        /// PurchaseRegisterId to link back here.
        /// </summary>
        [Key]
        public int PurchaseRegisterId
        {
            get
            {
                return purchaseRegisterId;
            }
            set
            {
                // With 5 stored, assigning 5 again returns at once and raises nothing, while
                // assigning 6 stores it and raises exactly one event.
                if (purchaseRegisterId == value) { return; }
                purchaseRegisterId = value;
                // The literal must match the property name exactly, because listeners filter on
                // it. A rename that misses this string leaves them waiting for a name that is
                // never raised.
                OnPropertyChanged("PurchaseRegisterId");
            }
        }
        int clientId;
        /// <summary>
        /// A plain int with no key or foreign-key attribute here; an unset value reads as 0.
        /// </summary>
        public int ClientId
        {
            get
            {
                return clientId;
            }
            set
            {
                if (clientId == value) { return; }
                clientId = value;
                OnPropertyChanged("ClientId");
            }
        }
        /// <summary>
        /// Nothing here checks the format or length of the value; any string, including null or
        /// empty, is accepted.
        /// </summary>
        string gstin;
        public string GSTIN
        {
            get
            {
                return gstin;
            }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "ab" to "AB" counts as a
                // change and raises. Null to null is equal and stays silent, while null to an
                // empty string is a change.
                if (String.Equals(gstin, value, StringComparison.Ordinal)) { return; }
                gstin = value;
                OnPropertyChanged("GSTIN");
            }
        }
        /// <summary>
        /// Stored as free text; no year format is enforced by this setter.
        /// </summary>
        string fY;
        public string FY
        {
            get
            {
                return fY;
            }
            set
            {
                if (String.Equals(fY, value, StringComparison.Ordinal)) { return; }
                fY = value;
                OnPropertyChanged("FY");
            }
        }
        /// <summary>
        /// Starts null and nothing in this class creates it, so a collection must be assigned
        /// before rows can be added through this property.
        /// </summary>
        ObservableCollection<AnnualPurchaseRegisterInfo> annualPurchaseRegisterDetails;
        /// <summary>
        /// ForeignKey on a collection navigation names the property on the dependent type, here
        /// AnnualPurchaseRegisterInfo.PurchaseRegisterId. Virtual lets a derived proxy type
        /// override the getter.
        /// </summary>
        [ForeignKey("PurchaseRegisterId")]
        public virtual ObservableCollection<AnnualPurchaseRegisterInfo> AnnualPurchaseRegisterDetails
        {
            get
            {
                return annualPurchaseRegisterDetails;
            }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference
                // comparison. Assigning a different collection with the same items still raises.
                // Adding or removing items in the current collection raises nothing here and is
                // reported only through the collection's own CollectionChanged event.
                if (Object.Equals(annualPurchaseRegisterDetails, value)) { return; }
                annualPurchaseRegisterDetails = value;
                OnPropertyChanged("AnnualPurchaseRegisterDetails");
            }
        }
        /// <summary>
        /// Keeps the subscriber list out of binary serialization, so listeners are not carried
        /// along with a serialized entity.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged = null;
        /// <summary>
        /// Explicit accessors over the private delegate field. Combine appends a handler, so
        /// subscribing the same handler twice makes it run twice per change. Remove drops the last
        /// matching occurrence and leaves the list as it was if the handler was never added.
        /// Removing the only handler sets the field back to null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(this.propertyChanged, value); }
            remove { this.propertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(this.propertyChanged, value); }
        }
        /// <summary>
        /// Every setter calls this only after the backing field is updated, so a handler that reads
        /// the property sees the new value. The method is public and virtual: any caller can raise
        /// a notification for any name, and a derived type can override it.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means the null check and the call use the same delegate, even if
            // a handler is removed in between.
            var handler = this.propertyChanged;
            // With no subscribers the field is null and the call does nothing.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Nested in the header class but mapped to its own table. Each instance is one register
        /// line, holding persisted document and amount fields beside NotMapped fields that exist
        /// only in memory.
        /// </summary>
        [Table("AnnualPurchaseRegisterDetails")]
        public class AnnualPurchaseRegisterInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// The detail row's own primary key, separate from the PurchaseRegisterId that links it
            /// to a header.
            /// </summary>
            int id;
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    if (id == value) { return; }
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
            int purchaseRegisterId;
            /// <summary>
            /// On a non-nullable int, Required cannot fail: an unset value is 0, which still counts
            /// as present to validation.
            /// </summary>
            [Required]
            public int PurchaseRegisterId
            {
                get
                {
                    return purchaseRegisterId;
                }
                set
                {
                    if (purchaseRegisterId == value) { return; }
                    purchaseRegisterId = value;
                    OnPropertyChanged("PurchaseRegisterId");
                }
            }
            string supplierGstin;
            /// <summary>
            /// Persisted, unlike its mismatch flag below. Compared ordinally, so a change of letter
            /// case alone raises an event.
            /// </summary>
            public string SupplierGstin
            {
                get
                {
                    return supplierGstin;
                }
                set
                {
                    if (String.Equals(supplierGstin, value, StringComparison.Ordinal)) { return; }
                    supplierGstin = value;
                    OnPropertyChanged("SupplierGstin");
                }
            }

            /// <summary>
            /// Each mismatch flag sits beside the field it refers to, starts at 0, and is
            /// NotMapped. Its value is lost whenever the row is reloaded and has to be set again by
            /// whatever code assigns it.
            /// </summary>
            byte supplierGstinMismatchFlag;
            [NotMapped]
            public byte SupplierGstinMismatchFlag
            {
                get
                {
                    return supplierGstinMismatchFlag;
                }
                set
                {
                    if (supplierGstinMismatchFlag == value) { return; }
                    supplierGstinMismatchFlag = value;
                    OnPropertyChanged("SupplierGstinMismatchFlag");
                }
            }
            string tradeName;
            /// <summary>
            /// Held only in memory; it is not read from or written to the detail table.
            /// </summary>
            [NotMapped]
            public string TradeName
            {
                get
                {
                    return tradeName;
                }
                set
                {
                    if (String.Equals(tradeName, value, StringComparison.Ordinal)) { return; }
                    tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }
            string filingPeriod;
            /// <summary>
            /// Stored as free text with no format enforced here, and independent of
            /// FilingPeriodInAnx2 and SupplierFilingPeriod.
            /// </summary>
            public string FilingPeriod
            {
                get
                {
                    return filingPeriod;
                }
                set
                {
                    if (String.Equals(filingPeriod, value, StringComparison.Ordinal)) { return; }
                    filingPeriod = value;
                    OnPropertyChanged("FilingPeriod");
                }
            }
            string typeOfInwardSupply;
            public string TypeOfInwardSupply
            {
                get
                {
                    return typeOfInwardSupply;
                }
                set
                {
                    if (String.Equals(typeOfInwardSupply, value, StringComparison.Ordinal)) { return; }
                    typeOfInwardSupply = value;
                    OnPropertyChanged("TypeOfInwardSupply");
                }
            }
            byte typeOfInwardSupplyMismatchFlag;
            [NotMapped]
            public byte TypeOfInwardSupplyMismatchFlag
            {
                get
                {
                    return typeOfInwardSupplyMismatchFlag;
                }
                set
                {
                    if (typeOfInwardSupplyMismatchFlag == value) { return; }
                    typeOfInwardSupplyMismatchFlag = value;
                    OnPropertyChanged("TypeOfInwardSupplyMismatchFlag");
                }
            }
            string documentType;
            public string DocumentType
            {
                get
                {
                    return documentType;
                }
                set
                {
                    if (String.Equals(documentType, value, StringComparison.Ordinal)) { return; }
                    documentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }
            byte documentTypeMismatchFlag;
            [NotMapped]
            public byte DocumentTypeMismatchFlag
            {
                get
                {
                    return documentTypeMismatchFlag;
                }
                set
                {
                    if (documentTypeMismatchFlag == value) { return; }
                    documentTypeMismatchFlag = value;
                    OnPropertyChanged("DocumentTypeMismatchFlag");
                }
            }
            string documentNumber;
            public string DocumentNumber
            {
                get
                {
                    return documentNumber;
                }
                set
                {
                    if (String.Equals(documentNumber, value, StringComparison.Ordinal)) { return; }
                    documentNumber = value;
                    OnPropertyChanged("DocumentNumber");
                }
            }
            byte documentNumberMismatchFlag;
            [NotMapped]
            public byte DocumentNumberMismatchFlag
            {
                get
                {
                    return documentNumberMismatchFlag;
                }
                set
                {
                    if (documentNumberMismatchFlag == value) { return; }
                    documentNumberMismatchFlag = value;
                    OnPropertyChanged("DocumentNumberMismatchFlag");
                }
            }
            DateTime? documentDate;
            /// <summary>
            /// Affects only how the date is formatted for display, as two-digit day, two-digit
            /// month and four-digit year separated by dashes. The stored value keeps any time part
            /// it was given.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? DocumentDate
            {
                get
                {
                    return documentDate;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null against a value as
                    // different. Two dates compare including their time of day, so the same day
                    // with a different time counts as a change.
                    if (Nullable.Equals(documentDate, value)) { return; }
                    documentDate = value;
                    OnPropertyChanged("DocumentDate");
                }
            }
            byte documentDateMismatchFlag;
            [NotMapped]
            public byte DocumentDateMismatchFlag
            {
                get
                {
                    return documentDateMismatchFlag;
                }
                set
                {
                    if (documentDateMismatchFlag == value) { return; }
                    documentDateMismatchFlag = value;
                    OnPropertyChanged("DocumentDateMismatchFlag");
                }
            }
            private double? taxableValue;
            /// <summary>
            /// DefaultValue only describes a default for designers and serializers and does not set
            /// the field. A new row reads null here, not 0, so readers must handle null separately.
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
                    // Null and 0 differ, so assigning 0 to an unset amount raises an event.
                    // Doubles compare exactly, so a recomputed value that differs only in its last
                    // bit also counts as a change.
                    if (Nullable.Equals(taxableValue, value)) { return; }
                    taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
            byte taxableValueMismatchFlag;
            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get
                {
                    return taxableValueMismatchFlag;
                }
                set
                {
                    if (taxableValueMismatchFlag == value) { return; }
                    taxableValueMismatchFlag = value;
                    OnPropertyChanged("TaxableValueMismatchFlag");
                }
            }
            private double? totalTax;
            [DefaultValue(0)]
            public double? TotalTax
            {
                get
                {
                    return totalTax;
                }
                set
                {
                    if (Nullable.Equals(totalTax, value)) { return; }
                    totalTax = value;
                    OnPropertyChanged("TotalTax");
                }
            }
            byte totalTaxMismatchFlag;
            [NotMapped]
            public byte TotalTaxMismatchFlag
            {
                get
                {
                    return totalTaxMismatchFlag;
                }
                set
                {
                    if (totalTaxMismatchFlag == value) { return; }
                    totalTaxMismatchFlag = value;
                    OnPropertyChanged("TotalTaxMismatchFlag");
                }
            }
            private double? igst;
            /// <summary>
            /// Igst, Cgst, Sgst and Cess follow the same pattern as the other amounts. Nothing in
            /// this class checks that they add up to TotalTax.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get
                {
                    return igst;
                }
                set
                {
                    if (Nullable.Equals(igst, value)) { return; }
                    igst = value;
                    OnPropertyChanged("Igst");
                }
            }
            byte igstMismatchFlag;
            [NotMapped]
            public byte IgstMismatchFlag
            {
                get
                {
                    return igstMismatchFlag;
                }
                set
                {
                    if (igstMismatchFlag == value) { return; }
                    igstMismatchFlag = value;
                    OnPropertyChanged("IgstMismatchFlag");
                }
            }
            private double? cgst;
            [DefaultValue(0)]
            public double? Cgst
            {
                get
                {
                    return cgst;
                }
                set
                {
                    if (Nullable.Equals(cgst, value)) { return; }
                    cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }
            byte cgstMismatchFlag;
            [NotMapped]
            public byte CgstMismatchFlag
            {
                get
                {
                    return cgstMismatchFlag;
                }
                set
                {
                    if (cgstMismatchFlag == value) { return; }
                    cgstMismatchFlag = value;
                    OnPropertyChanged("CgstMismatchFlag");
                }
            }
            private double? sgst;
            [DefaultValue(0)]
            public double? Sgst
            {
                get
                {
                    return sgst;
                }
                set
                {
                    if (Nullable.Equals(sgst, value)) { return; }
                    sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }
            byte sgstMismatchFlag;
            [NotMapped]
            public byte SgstMismatchFlag
            {
                get
                {
                    return sgstMismatchFlag;
                }
                set
                {
                    if (sgstMismatchFlag == value) { return; }
                    sgstMismatchFlag = value;
                    OnPropertyChanged("SgstMismatchFlag");
                }
            }
            private double? cess;
            [DefaultValue(0)]
            public double? Cess
            {
                get
                {
                    return cess;
                }
                set
                {
                    if (Nullable.Equals(cess, value)) { return; }
                    cess = value;
                    OnPropertyChanged("Cess");
                }
            }
            byte cessMismatchFlag;
            [NotMapped]
            public byte CessMismatchFlag
            {
                get
                {
                    return cessMismatchFlag;
                }
                set
                {
                    if (cessMismatchFlag == value) { return; }
                    cessMismatchFlag = value;
                    OnPropertyChanged("CessMismatchFlag");
                }
            }
            /// <summary>
            /// Unlike the other amounts this one is NotMapped, so it is never stored. The setter
            /// keeps whatever it is given; nothing here derives it from TaxableValue and TotalTax.
            /// </summary>
            private double? totalAmount;
            [DefaultValue(0)]
            [NotMapped]
            public double? TotalAmount
            {
                get
                {
                    return totalAmount;
                }
                set
                {
                    if (Nullable.Equals(totalAmount, value)) { return; }
                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            byte totalAmountMismatchFlag;
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get
                {
                    return totalAmountMismatchFlag;
                }
                set
                {
                    if (totalAmountMismatchFlag == value) { return; }
                    totalAmountMismatchFlag = value;
                    OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }
            /// <summary>
            /// Persisted alongside FilingPeriod; nothing in this class compares the two.
            /// </summary>
            string filingPeriodInAnx2;
            public string FilingPeriodInAnx2
            {
                get
                {
                    return filingPeriodInAnx2;
                }
                set
                {
                    if (String.Equals(filingPeriodInAnx2, value, StringComparison.Ordinal)) { return; }
                    filingPeriodInAnx2 = value;
                    OnPropertyChanged("FilingPeriodInAnx2");
                }
            }
            byte reconcilationFlag;
            /// <summary>
            /// Persisted, unlike the per-field mismatch flags, so its value survives a reload of
            /// the row.
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return reconcilationFlag;
                }
                set
                {
                    if (reconcilationFlag == value) { return; }
                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            string actionFlag;
            /// <summary>
            /// Persisted free text; no set of allowed values is enforced by this setter.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return actionFlag;
                }
                set
                {
                    if (String.Equals(actionFlag, value, StringComparison.Ordinal)) { return; }
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            string itcEntitlement;
            /// <summary>
            /// This and the NotMapped strings that follow keep values only for the lifetime of the
            /// object, and none of them is saved with the row.
            /// </summary>
            [NotMapped]
            public string ITCEntitlement
            {
                get
                {
                    return itcEntitlement;
                }
                set
                {
                    if (String.Equals(itcEntitlement, value, StringComparison.Ordinal)) { return; }
                    itcEntitlement = value;
                    OnPropertyChanged("ITCEntitlement");
                }
            }
            string counterPartyFilingStatus;
            [NotMapped]
            public string CounterPartyFilingStatus
            {
                get
                {
                    return counterPartyFilingStatus;
                }
                set
                {
                    if (String.Equals(counterPartyFilingStatus, value, StringComparison.Ordinal)) { return; }
                    counterPartyFilingStatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }
            string viewMode;
            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return viewMode;
                }
                set
                {
                    if (String.Equals(viewMode, value, StringComparison.Ordinal)) { return; }
                    viewMode = value;
                    OnPropertyChanged("ViewMode");
                }
            }
            string flag;
            [NotMapped]
            public string Flag
            {
                get
                {
                    return flag;
                }
                set
                {
                    if (String.Equals(flag, value, StringComparison.Ordinal)) { return; }
                    flag = value;
                    OnPropertyChanged("Flag");
                }
            }
            DateTime? supplierFilingDate;
            /// <summary>
            /// Held only in memory and, unlike DocumentDate, carries no display format.
            /// </summary>
            [NotMapped]
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return supplierFilingDate;
                }
                set
                {
                    if (Nullable.Equals(supplierFilingDate, value)) { return; }
                    supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }
            string supplierFilingPeriod;
            [NotMapped]
            public string SupplierFilingPeriod
            {
                get
                {
                    return supplierFilingPeriod;
                }
                set
                {
                    if (String.Equals(supplierFilingPeriod, value, StringComparison.Ordinal)) { return; }
                    supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }
            string itcAvailability;
            [NotMapped]
            public string ITCAvailability
            {
                get
                {
                    return itcAvailability;
                }
                set
                {
                    if (String.Equals(itcAvailability, value, StringComparison.Ordinal)) { return; }
                    itcAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }
            string reasonItcUnavailability;
            [NotMapped]
            public string ReasonItcUnavailability
            {
                get
                {
                    return reasonItcUnavailability;
                }
                set
                {
                    if (String.Equals(reasonItcUnavailability, value, StringComparison.Ordinal)) { return; }
                    reasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }
            string fyAsPerDocumentDate;
            /// <summary>
            /// Set independently of DocumentDate; nothing here derives one from the other, so the
            /// two can disagree until a caller updates this value.
            /// </summary>
            [NotMapped]
            public string FYAsPerDocumentDate
            {
                get
                {
                    return fyAsPerDocumentDate;
                }
                set
                {
                    if (String.Equals(fyAsPerDocumentDate, value, StringComparison.Ordinal)) { return; }
                    fyAsPerDocumentDate = value;
                    OnPropertyChanged("FYAsPerDocumentDate");
                }
            }
            string errorMessage;
            /// <summary>
            /// Held only in memory, so any message set on a row is gone after the row is reloaded.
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
                    if (String.Equals(errorMessage, value, StringComparison.Ordinal)) { return; }
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            string duplicateInvFlag;
            /// <summary>
            /// A string rather than a byte like the mismatch flags, and NotMapped, so it is not
            /// saved with the row.
            /// </summary>
            [NotMapped]
            public string DuplicateInvFlag
            {
                get
                {
                    return duplicateInvFlag;
                }
                set
                {
                    if (String.Equals(duplicateInvFlag, value, StringComparison.Ordinal)) { return; }
                    duplicateInvFlag = value;
                    OnPropertyChanged("DuplicateInvFlag");
                }
            }
            string remark;
            /// <summary>
            /// Persisted free text, compared ordinally like the other strings.
            /// </summary>
            public string Remark
            {
                get
                {
                    return remark;
                }
                set
                {
                    if (String.Equals(remark, value, StringComparison.Ordinal)) { return; }
                    remark = value;
                    OnPropertyChanged("Remark");
                }
            }
            /// <summary>
            /// Backing field for the NotMapped DeemedExp value, compared ordinally like the other
            /// strings.
            /// </summary>
            string deemedExp;
            /// <summary>
            /// "D" marks a deemed-export row, summed apart in the register's summary. No column holds it.
            /// </summary>
            [NotMapped]
            public string DeemedExp
            {
                get
                {
                    return deemedExp;
                }
                set
                {
                    if (String.Equals(deemedExp, value, StringComparison.Ordinal)) { return; }
                    deemedExp = value;
                    OnPropertyChanged("DeemedExp");
                }
            }
            byte isDeleted;
            /// <summary>
            /// Soft delete: rows with a value other than 0 stay in the table but are left out of
            /// the reconciliation.
            /// </summary>
            public byte IsDeleted
            {
                get
                {
                    return isDeleted;
                }
                set
                {
                    // Any change raises an event, including a change between two non-zero values
                    // such as 1 to 2, which this setter does not treat as equal.
                    if (isDeleted == value) { return; }
                    isDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }
            /// <summary>
            /// Each detail row keeps its own subscriber list, separate from the header's. The
            /// header does not subscribe to its rows.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged = null;

            /// <summary>
            /// Same accessor behaviour as the header's event: duplicate subscriptions run twice,
            /// and removing the last handler leaves the field null.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { this.propertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(this.propertyChanged, value); }
                remove { this.propertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(this.propertyChanged, value); }
            }

            /// <summary>
            /// Same raise logic as the header's method, and likewise public and virtual; the null
            /// check makes a row with no listeners notify nobody.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = this.propertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
