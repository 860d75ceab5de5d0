/*
 * Holds one taxpayer lookup result, mapped through data annotations to the GSTINInfoCache table,
 * with its additional business places stored as child rows in GSTINABPInfoCache and linked through
 * InfoId. Every SearchTaxPayer setter compares the incoming value with the stored one. Only when
 * they differ does it store the value and call OnPropertyChanged with the property's name, so
 * listeners such as bound views hear only real changes. EInvoiceStatus is held in memory but left
 * out of the table mapping, and the child collection is a virtual navigation property that a
 * mapper can fill when loading.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    /// <summary>
    /// Search taxpayer model class, cached in the database
    /// </summary>
    [Table("GSTINInfoCache")]
    public class SearchTaxPayer : INotifyPropertyChanged
    {
        /// <summary>
        /// These are the backing fields for the properties below. Set them only through the
        /// properties, because writing a field directly skips the change notification.
        /// </summary>
        private int infoId;
        private string gSTIN;
        private string businessLegalName;
        private string stateJurisdictionCode;
        private string stateJurisdiction;
        private string centreJurisdiction;
        private string centreJurisdictionCode;
        private string registrationDate;
        private string businessConstitution;
        private string taxPayerType;
        private string businessActivity;
        private string gSTNStatus;
        private string cancellationDate;
        private string lastUpdate;
        private string tradeName;
        private string permanentBussinessAddress;
        private string natureofTrade;
        private string eInvoiceStatus;
        private ObservableCollection<AdditionalBusinessPlace> additionalBusinessPlaces;
        /// <summary>
        /// InfoId is the table key, and each AdditionalBusinessPlace.InfoId must match it for that
        /// place to belong to this record.
        /// </summary>
        [Key]
        public int InfoId
        {
            get { return infoId; }
            set
            {
                // This is an integer comparison, so assigning the current value raises no event,
                // including the default 0 on a new object.
                if (infoId == value)
                {
                    return;
                }

                infoId = value;
                OnPropertyChanged("InfoId");
            }
        }
        public string GSTIN
        {
            get { return gSTIN; }
            set
            {
                // Ordinal comparison is case-sensitive and treats two nulls as equal. Changing the
                // value from abc to ABC raises GSTIN, while setting null on an unset property
                // raises nothing. The string setters below follow the same rule.
                if (string.Equals(gSTIN, value, StringComparison.Ordinal))
                {
                    return;
                }

                gSTIN = value;
                OnPropertyChanged("GSTIN");
            }
        }
        public string BusinessLegalName
        {
            get { return businessLegalName; }
            set
            {
                if (string.Equals(businessLegalName, value, StringComparison.Ordinal))
                {
                    return;
                }

                businessLegalName = value;
                OnPropertyChanged("BusinessLegalName");
            }
        }
        public string StateJurisdictionCode
        {
            get { return stateJurisdictionCode; }
            set
            {
                if (string.Equals(stateJurisdictionCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                stateJurisdictionCode = value;
                OnPropertyChanged("StateJurisdictionCode");
            }
        }
        public string StateJurisdiction
        {
            get { return stateJurisdiction; }
            set
            {
                if (string.Equals(stateJurisdiction, value, StringComparison.Ordinal))
                {
                    return;
                }

                stateJurisdiction = value;
                OnPropertyChanged("StateJurisdiction");
            }
        }
        public string CentreJurisdiction
        {
            get { return centreJurisdiction; }
            set
            {
                if (string.Equals(centreJurisdiction, value, StringComparison.Ordinal))
                {
                    return;
                }

                centreJurisdiction = value;
                OnPropertyChanged("CentreJurisdiction");
            }
        }
        public string CentreJurisdictionCode
        {
            get { return centreJurisdictionCode; }
            set
            {
                if (string.Equals(centreJurisdictionCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                centreJurisdictionCode = value;
                OnPropertyChanged("CentreJurisdictionCode");
            }
        }
        /// <summary>
        /// Dates are stored as text, so they keep whatever format the source supplied. Comparing or
        /// sorting them as strings orders them by character, not by calendar.
        /// </summary>
        public string RegistrationDate
        {
            get { return registrationDate; }
            set
            {
                if (string.Equals(registrationDate, value, StringComparison.Ordinal))
                {
                    return;
                }

                registrationDate = value;
                OnPropertyChanged("RegistrationDate");
            }
        }
        public string BusinessConstitution
        {
            get { return businessConstitution; }
            set
            {
                if (string.Equals(businessConstitution, value, StringComparison.Ordinal))
                {
                    return;
                }

                businessConstitution = value;
                OnPropertyChanged("BusinessConstitution");
            }
        }
        public string TaxPayerType
        {
            get { return taxPayerType; }
            set
            {
                if (string.Equals(taxPayerType, value, StringComparison.Ordinal))
                {
                    return;
                }

                taxPayerType = value;
                OnPropertyChanged("TaxPayerType");
            }
        }
        public string BusinessActivity
        {
            get { return businessActivity; }
            set
            {
                if (string.Equals(businessActivity, value, StringComparison.Ordinal))
                {
                    return;
                }

                businessActivity = value;
                OnPropertyChanged("BusinessActivity");
            }
        }
        public string GSTNStatus
        {
            get { return gSTNStatus; }
            set
            {
                if (string.Equals(gSTNStatus, value, StringComparison.Ordinal))
                {
                    return;
                }

                gSTNStatus = value;
                OnPropertyChanged("GSTNStatus");
            }
        }
        public string CancellationDate
        {
            get { return cancellationDate; }
            set
            {
                if (string.Equals(cancellationDate, value, StringComparison.Ordinal))
                {
                    return;
                }

                cancellationDate = value;
                OnPropertyChanged("CancellationDate");
            }
        }
        public string LastUpdate
        {
            get { return lastUpdate; }
            set
            {
                if (string.Equals(lastUpdate, value, StringComparison.Ordinal))
                {
                    return;
                }

                lastUpdate = value;
                OnPropertyChanged("LastUpdate");
            }
        }
        public string TradeName
        {
            get { return tradeName; }
            set
            {
                if (string.Equals(tradeName, value, StringComparison.Ordinal))
                {
                    return;
                }

                tradeName = value;
                OnPropertyChanged("TradeName");
            }
        }
        public string PermanentBussinessAddress
        {
            get { return permanentBussinessAddress; }
            set
            {
                if (string.Equals(permanentBussinessAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                permanentBussinessAddress = value;
                OnPropertyChanged("PermanentBussinessAddress");
            }
        }
        public string NatureofTrade
        {
            get { return natureofTrade; }
            set
            {
                if (string.Equals(natureofTrade, value, StringComparison.Ordinal))
                {
                    return;
                }

                natureofTrade = value;
                OnPropertyChanged("NatureofTrade");
            }
        }
        /// <summary>
        /// NotMapped keeps this property out of the GSTINInfoCache table, so a record read back
        /// from the cache has EInvoiceStatus null until code sets it again.
        /// </summary>
        [NotMapped]
        public string EInvoiceStatus
        {
            get { return eInvoiceStatus; }
            set
            {
                if (string.Equals(eInvoiceStatus, value, StringComparison.Ordinal))
                {
                    return;
                }

                eInvoiceStatus = value;
                OnPropertyChanged("EInvoiceStatus");
            }
        }
        /// <summary>
        /// ForeignKey on this collection names InfoId on AdditionalBusinessPlace as the link, so
        /// each place belongs to the record whose InfoId it carries. Being virtual lets a mapper
        /// override the property for lazy loading. The property name differs from its backing
        /// field, and the string passed to OnPropertyChanged must stay equal to the property name,
        /// not the field's, for listeners to match it.
        /// </summary>
        [ForeignKey("InfoId")]
        public virtual ObservableCollection<AdditionalBusinessPlace> additinalbusinessplace
        {
            get { return additionalBusinessPlaces; }
            set
            {
                // This is a reference comparison, so passing in the same collection raises
                // nothing. Adding or removing places inside the collection does not raise this
                // property's event either; only the collection's own CollectionChanged reports
                // that.
                if (object.Equals(additionalBusinessPlaces, value))
                {
                    return;
                }

                additionalBusinessPlaces = value;
                OnPropertyChanged("additinalbusinessplace");
            }
        }
        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of binary
        /// serialization. A serialized copy therefore carries data only and starts with no
        /// handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the delegate to a local before the null check means a handler removed on another
        /// thread between the check and the call cannot cause a null dereference. The method is
        /// public and virtual, so it can be called or overridden from outside, even with names that
        /// are not property names.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Child row type for GSTINABPInfoCache; each instance is one extra business address of a
        /// taxpayer. It has no change notification, so edits to its properties are not announced to
        /// listeners.
        /// </summary>
        [Table("GSTINABPInfoCache")]
        public class AdditionalBusinessPlace
        {
            [Key]
            public int AddressId { get; set; }
            /// <summary>
            /// Required on an int adds little at runtime, because an int can never be null. An
            /// unset InfoId stays 0 and so links to no record unless one has key 0.
            /// </summary>
            [Required]
            public int InfoId { get; set; }
            public string BusinessName { get; set; }
            public string Street { get; set; }
            public string Locality { get; set; }
            public string BlockNo { get; set; }
            public string District { get; set; }
            public string StateCode { get; set; }
            public string City { get; set; }
            public string FlatNo { get; set; }
            /// <summary>
            /// PinCode is text, so any leading zeros or spacing from the source are kept as given.
            /// </summary>
            public string PinCode { get; set; }
            public string NatureofTrade { get; set; }
        }
    }
}
