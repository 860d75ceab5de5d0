/*
 * Holds one license record mapped to the LicenseDetails table, with every field except Id kept as
 * a string. Each setter compares the incoming value with its backing field and, only when they
 * differ, stores it and calls OnPropertyChanged with the property's name, so listeners hear only
 * of real changes. No setter depends on another, so properties may be assigned in any order.
 */
namespace EvviTo
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;


    /// <summary>
    /// The Table attribute fixes the mapped table name, so renaming the class does not move the
    /// data to another table.
    /// </summary>
    [Table("LicenseDetails")]
    public class LicenseDetails : INotifyPropertyChanged
    {
        private int id;
        private string tpcrn;
        private string location;
        private string siteKey;
        private string surrenderDate;
        private string activationCycleNo;
        private string pcName;
        private string unlimitedClientFlag;
        private string licenseTaxPayerCount;
        private string productName;

        /// <summary>
        /// The field target puts NonSerialized on the delegate field behind the event, so binary
        /// serialization of a record skips its subscribers.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate into a local first means the check and the call see the same
        /// subscriber list even if another thread unsubscribes in between; with no subscribers
        /// nothing is raised. Being virtual, a subclass can hook or replace notification.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Key marks Id as the primary key; assigning the current value, including 0 on a fresh
        /// record, raises no event.
        /// </summary>
        [Key]
        public int Id
        {
            get
            {
                return this.id;
            }

            set
            {
                if (id == value)
                {
                    return;
                }

                this.id = value;
                this.OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// The name passed to OnPropertyChanged is a literal, so renaming this property without
        /// changing the string leaves listeners waiting on the old name.
        /// </summary>
        public string TPCRN
        {
            get
            {
                return this.tpcrn;
            }

            set
            {
                // Ordinal comparison is case-sensitive: replacing "ab" with "AB" raises a change,
                // while assigning null over null, or an identical string, returns early.
                if (string.Equals(tpcrn, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.tpcrn = value;
                this.OnPropertyChanged("TPCRN");
            }
        }

        public string Location
        {
            get
            {
                return this.location;
            }

            set
            {
                if (string.Equals(location, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.location = value;
                this.OnPropertyChanged("Location");
            }
        }

        public string SiteKey
        {
            get
            {
                return this.siteKey;
            }

            set
            {
                if (string.Equals(siteKey, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.siteKey = value;
                this.OnPropertyChanged("SiteKey");
            }
        }

        /// <summary>
        /// Kept as text, not a date, so the setter compares characters: two spellings of the same
        /// day count as a change.
        /// </summary>
        public string SurrenderDate
        {
            get
            {
                return this.surrenderDate;
            }

            set
            {
                if (string.Equals(surrenderDate, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.surrenderDate = value;
                this.OnPropertyChanged("SurrenderDate");
            }
        }

        /// <summary>
        /// Stored as a string, so "01" and "1" are different values and switching between them
        /// raises a notification.
        /// </summary>
        public string ActivationCycleNo
        {
            get
            {
                return this.activationCycleNo;
            }

            set
            {
                if (string.Equals(activationCycleNo, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.activationCycleNo = value;
                this.OnPropertyChanged("ActivationCycleNo");
            }
        }

        public string PCName
        {
            get
            {
                return this.pcName;
            }

            set
            {
                if (string.Equals(pcName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.pcName = value;
                this.OnPropertyChanged("PCName");
            }
        }

        public string UnlimitedClientFlag
        {
            get
            {
                return this.unlimitedClientFlag;
            }

            set
            {
                if (string.Equals(unlimitedClientFlag, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.unlimitedClientFlag = value;
                this.OnPropertyChanged("UnlimitedClientFlag");
            }
        }

        public string LicenseTaxPayerCount
        {
            get
            {
                return this.licenseTaxPayerCount;
            }

            set
            {
                if (string.Equals(licenseTaxPayerCount, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.licenseTaxPayerCount = value;
                this.OnPropertyChanged("LicenseTaxPayerCount");
            }
        }

        /// <summary>
        /// As with every string property here, an empty string and null are distinct: moving from
        /// null to empty raises ProductName.
        /// </summary>
        public string ProductName
        {
            get
            {
                return this.productName;
            }

            set
            {
                if (string.Equals(productName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.productName = value;
                this.OnPropertyChanged("ProductName");
            }
        }
    }
}
