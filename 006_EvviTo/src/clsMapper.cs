/*
 * Entity classes that map rows of database tables, each table named by a Table attribute and each
 * class with one property marked as the Key. Most classes keep each value in a private field
 * behind a property. The setter stores the value and raises PropertyChanged only when the new
 * value differs, so bound views refresh only on real changes. DataBaseVersion uses plain
 * auto-properties and raises nothing. UserManagement also turns a typed password into a salted
 * PBKDF2-SHA256 string with HashPassword and checks a typed password with PasswordMatches; both
 * use IsPasswordHash to tell that form from a plain stored value. A UserPassword assigned without
 * passing through HashPassword stays plain, and PasswordMatches then compares it directly.
 */
using System;
using System.ComponentModel;

namespace EvviTo
{
    /// <summary>
    /// Maps rows of the LicenseRegistrationDetails table, keyed by Id. Every setter here follows
    /// one sequence: compare, store, then notify with the property's name as a literal string. If a
    /// property is renamed, its string must change with it, or listeners will hear the old name.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("LicenseRegistrationDetails")]
    public class LicenseRegistrationDetails : INotifyPropertyChanged
    {
        private int _Id;
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Ints are compared by value, so assigning the Id it already holds raises no
                // event.
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        private string _UserID;
        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                // The static string.Equals compares ordinally and accepts nulls. Setting null over
                // null raises nothing, but null to "" counts as a change and notifies. A change of
                // letter case alone also notifies. The same holds for every string setter in this
                // document.
                if ((string.Equals(this._UserID, value) != true))
                {
                    // The field is assigned before OnPropertyChanged, so a handler that reads the
                    // property back already sees the new value.
                    this._UserID = value;
                    this.OnPropertyChanged("UserID");
                }
            }
        }

        private string _Location;
        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                if ((string.Equals(this._Location, value) != true))
                {
                    this._Location = value;
                    this.OnPropertyChanged("Location");
                }
            }
        }

        private string _TPCRN;
        public string TPCRN
        {
            get
            {
                return _TPCRN;
            }
            set
            {
                if ((string.Equals(this._TPCRN, value) != true))
                {
                    this._TPCRN = value;
                    this.OnPropertyChanged("TPCRN");
                }
            }
        }
        private string _Password;
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                if ((string.Equals(this._Password, value) != true))
                {
                    this._Password = value;
                    this.OnPropertyChanged("Password");
                }
            }
        }

        private string _LicenseComputerName;
        public string LicenseComputerName
        {
            get
            {
                return _LicenseComputerName;
            }
            set
            {
                if ((string.Equals(this._LicenseComputerName, value) != true))
                {
                    this._LicenseComputerName = value;
                    this.OnPropertyChanged("LicenseComputerName");
                }
            }
        }

        private string _SiteKeyComputerName;
        public string SiteKeyComputerName
        {
            get
            {
                return _SiteKeyComputerName;
            }
            set
            {
                if ((string.Equals(this._SiteKeyComputerName, value) != true))
                {
                    this._SiteKeyComputerName = value;
                    this.OnPropertyChanged("SiteKeyComputerName");
                }
            }
        }
        private string _SiteKey;
        public string SiteKey
        {
            get
            {
                return _SiteKey;
            }
            set
            {
                if ((string.Equals(this._SiteKey, value) != true))
                {
                    this._SiteKey = value;
                    this.OnPropertyChanged("SiteKey");
                }
            }
        }
        private string _LicenseKey;
        public string LicenseKey
        {
            get
            {
                return _LicenseKey;
            }
            set
            {
                if ((string.Equals(this._LicenseKey, value) != true))
                {
                    this._LicenseKey = value;
                    this.OnPropertyChanged("LicenseKey");
                }
            }
        }

        /// <summary>
        /// Booleans notify only when the value actually flips; setting true over true is silent.
        /// </summary>
        private Boolean _BlockLicense;
        public Boolean BlockLicense
        {
            get
            {
                return _BlockLicense;
            }
            set
            {
                if ((this._BlockLicense != value))
                {
                    this._BlockLicense = value;
                    this.OnPropertyChanged("BlockLicense");
                }
            }
        }

        private Boolean _IsMultiuser;
        public Boolean IsMultiuser
        {
            get
            {
                return _IsMultiuser;
            }
            set
            {
                if ((this._IsMultiuser != value))
                {
                    this._IsMultiuser = value;
                    this.OnPropertyChanged("IsMultiuser");
                }
            }
        }
        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field: target puts the attribute on the delegate field behind the event. Serializers
        /// that honour NonSerializedAttribute therefore leave the subscriber list out and do not
        /// try to serialize the listening objects.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so derived classes can override it and outside code can raise a
        /// notification for any name, including one that is not a property of this class.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first. If the last subscriber is removed on
            // another thread between the null check and the call, the copy still holds a delegate,
            // so the call cannot throw NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Keyed by the string DBVersion rather than a number. Its auto-properties raise no change
    /// notifications, so anything bound to an instance will not refresh when a value is set.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("DataBaseVersion")]
    public class DataBaseVersion
    {
        [System.ComponentModel.DataAnnotations.Key()]
        public string DBVersion { get; set; }
        /// <summary>
        /// A single char, not a bool; the class itself does not limit which characters it may hold.
        /// </summary>
        public char UpdateInProgress { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no timestamp at all.
        /// </summary>
        public DateTime? LogDateTime { get; set; }
    }

    /// <summary>
    /// Maps the taxpayerdeletionlog table, keyed by ID, using the same compare-store-notify setters
    /// as the other notifying classes.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("taxpayerdeletionlog")]
    public class taxpayerdeletionlog : INotifyPropertyChanged
    {
        private int _ID;
        [System.ComponentModel.DataAnnotations.Key()]
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this._ID = value;
                    this.OnPropertyChanged("ID");
                }
            }
        }
        private Nullable<System.DateTime> _TransDate;
        public Nullable<System.DateTime> TransDate
        {
            get
            {
                return _TransDate;
            }
            set
            {
                // This is the lifted != on Nullable<DateTime>. Two nulls are equal and raise
                // nothing, and null against any date counts as a change. Two dates are compared by
                // their ticks, so values that differ only in DateTime.Kind count as equal and
                // raise nothing.
                if ((this._TransDate != value))
                {
                    this._TransDate = value;
                    this.OnPropertyChanged("TransDate");
                }
            }
        }

        private string _UserName;
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                if ((string.Equals(this._UserName, value) != true))
                {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }

        private string _ComputerName;
        public string ComputerName
        {
            get
            {
                return _ComputerName;
            }
            set
            {
                if ((string.Equals(this._ComputerName, value) != true))
                {
                    this._ComputerName = value;
                    this.OnPropertyChanged("ComputerName");
                }
            }
        }
        /// <summary>
        /// A plain string like the others; the setter checks neither its length nor its format.
        /// </summary>
        private string _GSTIN;
        public string GSTIN
        {
            get
            {
                return _GSTIN;
            }
            set
            {
                if ((string.Equals(this._GSTIN, value) != true))
                {
                    this._GSTIN = value;
                    this.OnPropertyChanged("GSTIN");
                }
            }
        }
        private string _LegalName;
        public string LegalName
        {
            get
            {
                return _LegalName;
            }
            set
            {
                if ((string.Equals(this._LegalName, value) != true))
                {
                    this._LegalName = value;
                    this.OnPropertyChanged("LegalName");
                }
            }
        }
        private string _TradeName;
        public string TradeName
        {
            get
            {
                return _TradeName;
            }
            set
            {
                if ((string.Equals(this._TradeName, value) != true))
                {
                    this._TradeName = value;
                    this.OnPropertyChanged("TradeName");
                }
            }
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Maps the UserManagement table, keyed by UID. Besides the notifying properties, it holds the
    /// password hashing and checking helpers.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("UserManagement")]
    public class UserManagement : INotifyPropertyChanged
    {
        private int _UID;
        [System.ComponentModel.DataAnnotations.Key()]
        public int UID
        {
            get
            {
                return _UID;
            }
            set
            {
                if ((this._UID != value))
                {
                    this._UID = value;
                    this.OnPropertyChanged("UID");
                }
            }
        }

        private string _UserName;
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                if ((string.Equals(this._UserName, value) != true))
                {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }

        private string _UserPassword;
        public string UserPassword
        {
            get
            {
                return _UserPassword;
            }
            set
            {
                // The setter stores whatever it is given and does not hash. Only a value passed
                // through HashPassword first ends up in the form that PasswordMatches checks with
                // PBKDF2.
                if ((string.Equals(this._UserPassword, value) != true))
                {
                    this._UserPassword = value;
                    this.OnPropertyChanged("UserPassword");
                }
            }
        }

        private string _UserLevel;
        public string UserLevel
        {
            get
            {
                return _UserLevel;
            }
            set
            {
                if ((string.Equals(this._UserLevel, value) != true))
                {
                    this._UserLevel = value;
                    this.OnPropertyChanged("UserLevel");
                }
            }
        }

        /// <summary>
        /// A byte rather than a bool, compared numerically. Any change between 0 and 255 notifies.
        /// </summary>
        private byte _AllowDeletion;
        public byte AllowDeletion
        {
            get
            {
                return _AllowDeletion;
            }
            set
            {
                if ((this._AllowDeletion != value))
                {
                    this._AllowDeletion = value;
                    this.OnPropertyChanged("AllowDeletion");
                }
            }
        }

        private string _DeletionPassword;
        public string DeletionPassword
        {
            get
            {
                return _DeletionPassword;
            }
            set
            {
                if ((string.Equals(this._DeletionPassword, value) != true))
                {
                    this._DeletionPassword = value;
                    this.OnPropertyChanged("DeletionPassword");
                }
            }
        }
        /// <summary>
        /// A string here, while UserGroup's GroupPermission is a byte, so values are not copied
        /// directly between the two.
        /// </summary>
        private string _GroupPermission;
        public string GroupPermission
        {
            get
            {
                return _GroupPermission;
            }
            set
            {
                if ((string.Equals(this._GroupPermission, value) != true))
                {
                    this._GroupPermission = value;
                    this.OnPropertyChanged("GroupPermission");
                }
            }
        }

        /// <summary>
        /// The form UserPassword is stored in: "PBKDF2$" iterations "$" salt "$" PBKDF2-SHA256 hash (salt
        /// and hash Base64). An empty password, or a value already in this form, is returned as it is,
        /// so saving a row again does not hash its hash.
        /// </summary>
        public static string HashPassword(string password)
        {
            // Null comes back as null and "" as "". Because an already hashed value is returned
            // unchanged, HashPassword(HashPassword(p)) equals HashPassword(p).
            if (string.IsNullOrEmpty(password) || IsPasswordHash(password))
                return password;
            // This overload draws a fresh random 16-byte salt on every call. Hashing the same
            // password twice gives two different strings, so a check must re-derive the hash with
            // the stored salt instead of comparing strings.
            using (var pbkdf2 = new System.Security.Cryptography.Rfc2898DeriveBytes(password, 16, 100000, System.Security.Cryptography.HashAlgorithmName.SHA256))
            {
                // With a 16-byte salt, Base64 gives 24 characters (22 plus "=="). With 32 output
                // bytes it gives 44 characters (43 plus "="). These are exactly the lengths
                // IsPasswordHash demands. The total is 14 + 24 + 1 + 44 = 83 characters. The
                // literal 100000 must stay equal to the count passed above, because
                // PasswordMatches reads the count back from this text.
                return "PBKDF2$100000$" + Convert.ToBase64String(pbkdf2.Salt) + "$" + Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }

        /// <summary>
        /// Whether the password typed matches UserPassword. A stored value not in the hashed form
        /// (saved before passwords were hashed) is compared as it is.
        /// </summary>
        public bool PasswordMatches(string password)
        {
            // Covers a null stored value as well. A null UserPassword matches only a null typed
            // password, and any plain value must match exactly, letter case included.
            if (!IsPasswordHash(UserPassword))
                return string.Equals(UserPassword, password);
            // The regex already checked the shape, and the Base64 alphabet has no '$'. The split
            // therefore yields exactly four parts: "PBKDF2", the iteration count, the salt and the
            // hash.
            string[] parts = UserPassword.Split('$');
            // The expected length comes from the stored hash: 32 bytes for anything HashPassword
            // produced.
            byte[] expected = Convert.FromBase64String(parts[3]);
            // The salt and iteration count are read from the stored string, so a value written
            // with a different count still verifies. int.Parse cannot fail: the regex allows one
            // to nine digits with no leading zero, so at most 999,999,999, which is below
            // int.MaxValue. A null typed password is derived as the empty string.
            using (var pbkdf2 = new System.Security.Cryptography.Rfc2898DeriveBytes(password ?? "", Convert.FromBase64String(parts[2]), int.Parse(parts[1]), System.Security.Cryptography.HashAlgorithmName.SHA256))
            {
                // The same length is derived as expected, so the loop below indexes both arrays
                // within bounds.
                byte[] actual = pbkdf2.GetBytes(expected.Length);
                // Each byte pair is XORed, and the results are ORed into diff. For example, 0x5A
                // against 0x5B gives 0x01, which leaves diff nonzero and the result false. The
                // loop always runs the full length instead of stopping at the first mismatch, so
                // its running time does not depend on where the bytes differ.
                int diff = 0;
                for (int i = 0; i < expected.Length; i++)
                    diff |= expected[i] ^ actual[i];
                return diff == 0;
            }
        }

        /// <summary>
        /// Null gives false. The pattern is anchored and demands exact Base64 lengths of 22
        /// characters plus "==" and 43 plus "=". A hash made with another salt or output size would
        /// not match. It would then be compared as plain text by PasswordMatches and hashed again
        /// by HashPassword.
        /// </summary>
        private static bool IsPasswordHash(string value)
        {
            return value != null && System.Text.RegularExpressions.Regex.IsMatch(value, @"^PBKDF2\$[1-9][0-9]{0,8}\$[A-Za-z0-9+/]{22}==\$[A-Za-z0-9+/]{43}=$");
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
    /// <summary>
    /// Unlike the other notifying classes, this one carries no Table attribute. It is keyed by Id
    /// and holds level, module and permission names as strings.
    /// </summary>
    public class UserLevelModel : INotifyPropertyChanged
    {
        private int _Id;
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        private string _LevelName;
        public string LevelName
        {
            get
            {
                return _LevelName;
            }
            set
            {
                if ((string.Equals(this._LevelName, value) != true))
                {
                    this._LevelName = value;
                    this.OnPropertyChanged("LevelName");
                }
            }
        }

        private string _ModuleName;
        public string ModuleName
        {
            get
            {
                return _ModuleName;
            }
            set
            {
                if ((string.Equals(this._ModuleName, value) != true))
                {
                    this._ModuleName = value;
                    this.OnPropertyChanged("ModuleName");
                }
            }
        }

        private string _ModulePermission;
        public string ModulePermission
        {
            get
            {
                return _ModulePermission;
            }
            set
            {
                if ((string.Equals(this._ModulePermission, value) != true))
                {
                    this._ModulePermission = value;
                    this.OnPropertyChanged("ModulePermission");
                }
            }
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Maps the UserGroup table, keyed by Id. Its GroupPermission and IsReadOnly are bytes, so any
    /// numeric change notifies.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("UserGroup")]
    public class UserGroup : INotifyPropertyChanged
    {
        private int _Id;
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        private string _UserName;
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                if ((string.Equals(this._UserName, value) != true))
                {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// A byte, compared numerically; UserManagement holds a string under the same name.
        /// </summary>
        private byte _GroupPermission;
        public byte GroupPermission
        {
            get
            {
                return _GroupPermission;
            }
            set
            {
                if ((this._GroupPermission != value))
                {
                    this._GroupPermission = value;
                    this.OnPropertyChanged("GroupPermission");
                }
            }
        }
        private string _GroupName;
        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                if ((string.Equals(this._GroupName, value) != true))
                {
                    this._GroupName = value;
                    this.OnPropertyChanged("GroupName");
                }
            }
        }

        /// <summary>
        /// Stored as a byte, not a bool, so values other than 0 and 1 are possible.
        /// </summary>
        private byte _IsReadOnly;
        public byte IsReadOnly
        {
            get
            {
                return _IsReadOnly;
            }
            set
            {
                if ((this._IsReadOnly != value))
                {
                    this._IsReadOnly = value;
                    this.OnPropertyChanged("IsReadOnly");
                }
            }
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Maps the LicenseUserLogin table, keyed by Id, with a user name and a computer name per row.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("LicenseUserLogin")]
    public class LicenseUserLogin : INotifyPropertyChanged
    {
        private int _Id;
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        private string _UserName;
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                if ((string.Equals(this._UserName, value) != true))
                {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }

        private string _ComputerName;
        public string ComputerName
        {
            get
            {
                return _ComputerName;
            }
            set
            {
                if ((string.Equals(this._ComputerName, value) != true))
                {
                    this._ComputerName = value;
                    this.OnPropertyChanged("ComputerName");
                }
            }
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
    /// <summary>
    /// The class name differs from its table, so this attribute alone ties SACCodeDesc to the
    /// ServicesClassification rows. It is keyed by Id and carries Heading, SACCode and ServiceDesc
    /// strings.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("ServicesClassification")]
    public class SACCodeDesc : INotifyPropertyChanged
    {
        private int _Id;
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        private string _Heading;
        public string Heading
        {
            get
            {
                return _Heading;
            }
            set
            {
                if ((string.Equals(this._Heading, value) != true))
                {
                    this._Heading = value;
                    this.OnPropertyChanged("Heading");
                }
            }
        }

        private string _SACCode;
        public string SACCode
        {
            get
            {
                return _SACCode;
            }
            set
            {
                // SACCode is kept as a string rather than a number, so leading zeros survive.
                // Comparison is ordinal, so codes that differ only in letter case or spacing count
                // as a change.
                if ((string.Equals(this._SACCode, value) != true))
                {
                    this._SACCode = value;
                    this.OnPropertyChanged("SACCode");
                }
            }
        }
        private string _ServiceDesc;
        public string ServiceDesc
        {
            get
            {
                return _ServiceDesc;
            }
            set
            {
                if ((string.Equals(this._ServiceDesc, value) != true))
                {
                    this._ServiceDesc = value;
                    this.OnPropertyChanged("ServiceDesc");
                }
            }
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
