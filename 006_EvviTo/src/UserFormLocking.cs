/*
 * Holds one row of the UserFormLocking table, tying a client id, FY and form name to a user name,
 * computer name and optional expiry time. Each setter stores a value only when it differs from the
 * backing field and then raises PropertyChanged with the property name. The class itself checks
 * neither expiry nor uniqueness; it only records and announces values.
 */
namespace EvviTo
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;


    /// <summary>
    /// The Table attribute pins the mapped table name independently of the class name.
    /// </summary>
    [Table("UserFormLocking")]
    public class UserFormLocking : INotifyPropertyChanged
    {
        private int id;
        private int tpClientId;
        private string fy;
        private string formName;
        private string userName;
        private string computerName;
        /// <summary>
        /// Nullable, so a row may carry no expiry time at all; null is its default.
        /// </summary>
        private DateTime? expiryTime;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy of the delegate keeps the check and the call on one subscriber list;
        /// nothing fires with no subscribers.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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
        /// Int compare: a new row has 0 here, so assigning 0 raises nothing, while any other id is
        /// stored and raises TPClientID.
        /// </summary>
        public int TPClientID
        {
            get
            {
                return this.tpClientId;
            }

            set
            {
                if (tpClientId == value)
                {
                    return;
                }

                this.tpClientId = value;
                this.OnPropertyChanged("TPClientID");
            }
        }

        public string FY
        {
            get
            {
                return this.fy;
            }

            set
            {
                if (string.Equals(fy, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.fy = value;
                this.OnPropertyChanged("FY");
            }
        }

        /// <summary>
        /// Ordinal compare, so form names differing only in case count as a change.
        /// </summary>
        public string FormName
        {
            get
            {
                return this.formName;
            }

            set
            {
                if (string.Equals(formName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.formName = value;
                this.OnPropertyChanged("FormName");
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }

            set
            {
                if (string.Equals(userName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.userName = value;
                this.OnPropertyChanged("UserName");
            }
        }

        public string ComputerName
        {
            get
            {
                return this.computerName;
            }

            set
            {
                if (string.Equals(computerName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.computerName = value;
                this.OnPropertyChanged("ComputerName");
            }
        }

        public DateTime? ExpiryTime
        {
            get
            {
                return this.expiryTime;
            }

            set
            {
                // Nullable.Equals treats two nulls as equal and null against a value as unequal;
                // two values compare by ticks, so equal instants with different DateTimeKind count
                // as the same and raise nothing.
                if (System.Nullable.Equals(expiryTime, value))
                {
                    return;
                }

                this.expiryTime = value;
                this.OnPropertyChanged("ExpiryTime");
            }
        }
    }
}
