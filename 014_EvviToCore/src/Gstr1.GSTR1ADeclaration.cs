/*
 * Defines change-notifying data objects for a GSTR1A declaration and the Entity Framework table
 * mapping that stores them. A header row keyed by Gstr1ADeclId owns two collections, one of
 * liability rows and one of balance rows, and each child row points back to the header through its
 * own Gstr1ADeclId. Every property setter follows one pattern: compare the new value with the
 * backing field, return early when they are equal, otherwise store it and call OnPropertyChanged
 * with the property's name so bound listeners are told. Each class owns its own event and raiser,
 * and no state is shared between instances. The DBEcomUrpToCaDetail part adds only that same event
 * plumbing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#region Namespaces

namespace EvviTo.Core
{
    #region GSTR1

    public partial class Gstr1 : INotifyPropertyChanged
    {
        #region Table B2C ECOM-URP

        /// <summary>
        /// To save object of B2C ECOMM URP CA table into the database
        /// </summary>
        public partial class DBEcomUrpToCaDetail : INotifyPropertyChanged
        {
            #region Events
            /// <summary>
            /// The field: target puts NonSerialized on the event's backing delegate field. Binary
            /// serialization then skips the subscriber list, so a listener such as a view is not
            /// pulled into the serialized graph.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion

            #region OnPropertyChanged
            /// <param name="propertyName">Property Name</param> 
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means a handler that unsubscribes on
                // another thread between the null check and the call cannot turn the call into a
                // null dereference.
                PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                // The delegate is null while nobody has subscribed, and raising is then skipped.
                if (!ReferenceEquals(propertyChanged, null))
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
        }
        #endregion       

        /// <summary>
        /// Maps the declaration header to the FormGSTR1ADeclarationDetails table. Its nested
        /// liability and balance classes are reached from outside as
        /// Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationLiability and
        /// Gstr1.GSTR1ADeclarationDetails.Gstr1ADeclarationBalance.
        /// </summary>
        [Table("FormGSTR1ADeclarationDetails")]
        public class GSTR1ADeclarationDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// No constructor assigns these fields, so both collections stay null until a caller
            /// sets them or the data layer fills them. Consumers must handle a null
            /// LiabilityDetails or BalanceDetails.
            /// </summary>
            private int _Gstr1ADeclId;
            private int _Gstr1Id;
            private string _GSTIN;
            private string _ReturnPeriod;
            private string _Gstr2BStaleStatus;
            private string _DeclTimeStamp;
            private string _Checksum;
            private ObservableCollection<Gstr1ADeclarationLiability> _Gstr1ADeclarationLiabilityDetails;
            private ObservableCollection<Gstr1ADeclarationBalance> _Gstr1ADeclarationBalanceDetails;

            /// <summary>
            /// Primary key of the header table. Child rows store this value in their own
            /// Gstr1ADeclId.
            /// </summary>
            [Key]
            public int Gstr1ADeclId
            {
                get { return _Gstr1ADeclId; }
                set
                {
                    // Setting the value it already holds raises nothing. For example, assigning 5
                    // twice notifies only once, which avoids redundant refreshes and ping-pong
                    // updates with two-way bindings.
                    if (_Gstr1ADeclId == value) return;

                    _Gstr1ADeclId = value;
                    OnPropertyChanged("Gstr1ADeclId");
                }
            }

            /// <summary>
            /// Required can never fail on a non-nullable int, because the value is never null. An
            /// unset Gstr1Id of 0 therefore passes validation.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return _Gstr1Id; }
                set
                {
                    if (_Gstr1Id == value) return;

                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            public string GSTIN
            {
                get { return _GSTIN; }
                set
                {
                    // The static string.Equals is null-safe and ordinal. Null replaced by null is
                    // silent, while "ab" replaced by "AB" counts as a change and raises the event.
                    if (string.Equals(_GSTIN, value)) return;

                    _GSTIN = value;
                    // The literal must match the property name exactly, or bindings listening for
                    // "GSTIN" will not refresh. Keep it in step if the property is renamed.
                    OnPropertyChanged("GSTIN");
                }
            }
            public string ReturnPeriod
            {
                get { return _ReturnPeriod; }
                set
                {
                    if (string.Equals(_ReturnPeriod, value)) return;

                    _ReturnPeriod = value;
                    OnPropertyChanged("ReturnPeriod");
                }
            }
            public string Gstr2BStaleStatus
            {
                get { return _Gstr2BStaleStatus; }
                set
                {
                    if (string.Equals(_Gstr2BStaleStatus, value)) return;

                    _Gstr2BStaleStatus = value;
                    OnPropertyChanged("Gstr2BStaleStatus");
                }
            }
            public string DeclTimeStamp
            {
                get { return _DeclTimeStamp; }
                set
                {
                    if (string.Equals(_DeclTimeStamp, value)) return;

                    _DeclTimeStamp = value;
                    OnPropertyChanged("DeclTimeStamp");
                }
            }
            public string Checksum
            {
                get { return _Checksum; }
                set
                {
                    if (string.Equals(_Checksum, value)) return;

                    _Checksum = value;
                    OnPropertyChanged("Checksum");
                }
            }

            /// <summary>
            /// ForeignKey on a collection navigation names the property on the dependent type, here
            /// Gstr1ADeclarationLiability.Gstr1ADeclId, that holds the header's key.
            /// </summary>
            [ForeignKey("Gstr1ADeclId")]
            public virtual ObservableCollection<Gstr1ADeclarationLiability> LiabilityDetails
            {
                get { return _Gstr1ADeclarationLiabilityDetails; }
                set
                {
                    // ObservableCollection does not override Equals, so this compares references.
                    // Assigning a different collection with identical items still raises the
                    // event, while mutating the current collection in place raises only the
                    // collection's own events, not this one.
                    if (Equals(_Gstr1ADeclarationLiabilityDetails, value)) return;

                    _Gstr1ADeclarationLiabilityDetails = value;
                    OnPropertyChanged("LiabilityDetails");
                }
            }

            /// <summary>
            /// BalanceDetails has no ForeignKey attribute, so its link to the header rests on
            /// mapping conventions or configuration outside this class. Virtual lets Entity
            /// Framework substitute proxies when lazy loading or change-tracking proxies are
            /// enabled.
            /// </summary>
            public virtual ObservableCollection<Gstr1ADeclarationBalance> BalanceDetails
            {
                get { return _Gstr1ADeclarationBalanceDetails; }
                set
                {
                    if (Equals(_Gstr1ADeclarationBalanceDetails, value)) return;

                    _Gstr1ADeclarationBalanceDetails = value;
                    OnPropertyChanged("BalanceDetails");
                }
            }

            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Virtual so a subclass can intercept or add to notifications. Every setter in this
            /// class routes through here.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if (!ReferenceEquals(propertyChanged, null))
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// One row per liability entry of a declaration, stored in
            /// FormGSTR1ADeclarationLiabilityDetails.
            /// </summary>
            [Table("FormGSTR1ADeclarationLiabilityDetails")]
            public class Gstr1ADeclarationLiability : INotifyPropertyChanged
            {
                private int _Id;
                private int _Gstr1ADeclId;
                private string _LiabilityType;
                private string _ReturnPeriod;
                private string _SecName;
                private string _Checksum;
                /// <summary>
                /// The amounts are nullable, so an absent figure (null) stays distinct from a
                /// reported zero.
                /// </summary>
                private Double? _TotalTaxableIncome;
                private Double? _TotalIgst;
                private Double? _TotalCgst;
                private Double? _TotalSgst;
                private Double? _TotalCess;
                private Double? _TotalValue;

                /// <summary>
                /// The row's own key, independent of the header key it references.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return _Id; }
                    set
                    {
                        if (_Id == value) return;

                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }

                /// <summary>
                /// Holds the owning header's Gstr1ADeclId. This is the column the parent's
                /// ForeignKey attribute points to, so it must equal an existing header key when
                /// saved.
                /// </summary>
                [Required]
                public int Gstr1ADeclId
                {
                    get { return _Gstr1ADeclId; }
                    set
                    {
                        if (_Gstr1ADeclId == value) return;

                        _Gstr1ADeclId = value;
                        OnPropertyChanged("Gstr1ADeclId");
                    }
                }
                public string LiabilityType
                {
                    get { return _LiabilityType; }
                    set
                    {
                        if (string.Equals(_LiabilityType, value)) return;

                        _LiabilityType = value;
                        OnPropertyChanged("LiabilityType");
                    }
                }
                public string ReturnPeriod
                {
                    get { return _ReturnPeriod; }
                    set
                    {
                        if (string.Equals(_ReturnPeriod, value)) return;

                        _ReturnPeriod = value;
                        OnPropertyChanged("ReturnPeriod");
                    }
                }
                public string SecName
                {
                    get { return _SecName; }
                    set
                    {
                        if (string.Equals(_SecName, value)) return;

                        _SecName = value;
                        OnPropertyChanged("SecName");
                    }
                }
                public string Checksum
                {
                    get { return _Checksum; }
                    set
                    {
                        if (string.Equals(_Checksum, value)) return;

                        _Checksum = value;
                        OnPropertyChanged("Checksum");
                    }
                }
                public Double? TotalTaxableIncome
                {
                    get { return _TotalTaxableIncome; }
                    set
                    {
                        // Equals(object, object) compares the boxed nullables. Null against null
                        // is equal and stays silent, 0.0 against null differs and raises, and NaN
                        // against NaN counts as equal under Double.Equals, so a repeated NaN is
                        // silent.
                        if (Equals(_TotalTaxableIncome, value)) return;

                        _TotalTaxableIncome = value;
                        OnPropertyChanged("TotalTaxableIncome");
                    }
                }
                public Double? TotalIgst
                {
                    get { return _TotalIgst; }
                    set
                    {
                        if (Equals(_TotalIgst, value)) return;

                        _TotalIgst = value;
                        OnPropertyChanged("TotalIgst");
                    }
                }
                public Double? TotalCgst
                {
                    get { return _TotalCgst; }
                    set
                    {
                        if (Equals(_TotalCgst, value)) return;

                        _TotalCgst = value;
                        OnPropertyChanged("TotalCgst");
                    }
                }
                public Double? TotalSgst
                {
                    get { return _TotalSgst; }
                    set
                    {
                        if (Equals(_TotalSgst, value)) return;

                        _TotalSgst = value;
                        OnPropertyChanged("TotalSgst");
                    }
                }
                public Double? TotalCess
                {
                    get { return _TotalCess; }
                    set
                    {
                        if (Equals(_TotalCess, value)) return;

                        _TotalCess = value;
                        OnPropertyChanged("TotalCess");
                    }
                }
                /// <summary>
                /// TotalValue is stored as given, not computed from the other totals. Changing
                /// TotalIgst neither updates it nor raises a change for it.
                /// </summary>
                public Double? TotalValue
                {
                    get { return _TotalValue; }
                    set
                    {
                        if (Equals(_TotalValue, value)) return;

                        _TotalValue = value;
                        OnPropertyChanged("TotalValue");
                    }
                }

                [field: NonSerialized()]
                public event PropertyChangedEventHandler PropertyChanged;

                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                    if (!ReferenceEquals(propertyChanged, null))
                    {
                        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// One row per balance entry of a declaration, stored in
            /// FormGSTR1ADeclarationBalanceDetails and linked back through Gstr1ADeclId.
            /// </summary>
            [Table("FormGSTR1ADeclarationBalanceDetails")]
            public class Gstr1ADeclarationBalance : INotifyPropertyChanged
            {
                private int _Id;
                /// <summary>
                /// Must hold the owning header's key, the same way the liability row does.
                /// </summary>
                private int _Gstr1ADeclId;
                private string _BalanceType;
                private string _Checksum;
                /// <summary>
                /// Null here means no figure was supplied, which is distinct from a zero balance.
                /// </summary>
                private Double? _IgstBalance;
                private Double? _CgstBalance;
                private Double? _SgstBalance;
                private Double? _CessBalance;
                private Double? _TotalBalance;

                [Key]
                public int Id
                {
                    get { return _Id; }
                    set
                    {
                        if (_Id == value) return;

                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }

                [Required]
                public int Gstr1ADeclId
                {
                    get { return _Gstr1ADeclId; }
                    set
                    {
                        if (_Gstr1ADeclId == value) return;

                        _Gstr1ADeclId = value;
                        OnPropertyChanged("Gstr1ADeclId");
                    }
                }
                public string BalanceType
                {
                    get { return _BalanceType; }
                    set
                    {
                        if (string.Equals(_BalanceType, value)) return;

                        _BalanceType = value;
                        OnPropertyChanged("BalanceType");
                    }
                }
                public string Checksum
                {
                    get { return _Checksum; }
                    set
                    {
                        if (string.Equals(_Checksum, value)) return;

                        _Checksum = value;
                        OnPropertyChanged("Checksum");
                    }
                }
                public Double? IgstBalance
                {
                    get { return _IgstBalance; }
                    set
                    {
                        // Same boxed nullable comparison as the liability totals: null to null is
                        // silent, and a change between null and 0.0 raises.
                        if (Equals(_IgstBalance, value)) return;

                        _IgstBalance = value;
                        OnPropertyChanged("IgstBalance");
                    }
                }
                public Double? CgstBalance
                {
                    get { return _CgstBalance; }
                    set
                    {
                        if (Equals(_CgstBalance, value)) return;

                        _CgstBalance = value;
                        OnPropertyChanged("CgstBalance");
                    }
                }
                public Double? SgstBalance
                {
                    get { return _SgstBalance; }
                    set
                    {
                        if (Equals(_SgstBalance, value)) return;

                        _SgstBalance = value;
                        OnPropertyChanged("SgstBalance");
                    }
                }
                public Double? CessBalance
                {
                    get { return _CessBalance; }
                    set
                    {
                        if (Equals(_CessBalance, value)) return;

                        _CessBalance = value;
                        OnPropertyChanged("CessBalance");
                    }
                }
                /// <summary>
                /// Like TotalValue, TotalBalance is independent storage. Editing IgstBalance,
                /// CgstBalance, SgstBalance or CessBalance neither recalculates it nor notifies
                /// listeners about it.
                /// </summary>
                public Double? TotalBalance
                {
                    get { return _TotalBalance; }
                    set
                    {
                        if (Equals(_TotalBalance, value)) return;

                        _TotalBalance = value;
                        OnPropertyChanged("TotalBalance");
                    }
                }

                /// <summary>
                /// Same NonSerialized treatment as the header's event, so serialized balance rows
                /// carry no subscribers.
                /// </summary>
                [field: NonSerialized()]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Same raising pattern as the other classes. Each row instance has its own
                /// subscriber list, so listening to the header does not report changes made inside
                /// its child rows.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                    if (!ReferenceEquals(propertyChanged, null))
                    {
                        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
    }

    #endregion GSTR1
}
#endregion Namespaces
