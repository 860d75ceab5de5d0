/*
 * Holds one summary record keyed by Gstr2XSummaryId, with four text values and four child
 * collections, each of a nested row type that the Table attribute maps to its own table. Every
 * property on the outer class and on TdsCreditReceivedSummary writes a private field and, only
 * when the new value differs from the stored one, raises PropertyChanged through
 * OnPropertyChanged, so bound views are not refreshed for no-op assignments. The Tdsa, Tcs and
 * Tcsa row types are plain auto-properties and raise no notifications. Child rows link back to
 * their parent by carrying its key in their own Gstr2XSummaryId. The collections start null and
 * are replaced as whole objects; rows added to or removed from a collection are reported by that
 * collection, not by the parent.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    [Table("FormGSTR2XSummary")]
    public class GSTR2XSummary: INotifyPropertyChanged
    {

        #region Public Properties

        /// <summary>
        /// Primary key of the summary; each child row stores this same value in its own
        /// Gstr2XSummaryId to point back here.
        /// </summary>
        [Key]
        public int Gstr2XSummaryId
        {
            get { return _gstr2XSummaryId; }
            set
            {
                if (_gstr2XSummaryId == value)
                    return;
                _gstr2XSummaryId = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Being a non-nullable int, an unassigned value reads as 0 and still satisfies Required,
        /// which only rejects null.
        /// </summary>
        [Required]
        public int Gstr2xId
        {
            get { return _gstr2XId; }
            set
            {
                if (_gstr2XId == value)
                    return;
                _gstr2XId = value;
                OnPropertyChanged();
            }
        }

        public string GSTIN
        {
            get { return _gstin; }
            set
            {
                // The static string.Equals compares ordinally and case-sensitively and treats two
                // nulls as equal, so changing "abc" to "ABC" raises PropertyChanged while
                // assigning null over null does not.
                if (string.Equals(_gstin, value))
                    return;
                _gstin = value;
                OnPropertyChanged();
            }
        }

        public string Checksum
        {
            get { return _checksum; }
            set
            {
                if (string.Equals(_checksum, value))
                    return;
                _checksum = value;
                OnPropertyChanged();
            }
        }

        public string ReturnPeriod
        {
            get { return _returnPeriod; }
            set
            {
                if (string.Equals(_returnPeriod, value))
                    return;
                _returnPeriod = value;
                OnPropertyChanged();
            }
        }

        public string FromTime
        {
            get { return _fromTime; }
            set
            {
                if (string.Equals(_fromTime, value))
                    return;
                _fromTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ForeignKey names Gstr2XSummaryId on TdsCreditReceivedSummary as the property linking
        /// each row to this summary; the other three collections carry no such attribute, though
        /// their row types declare a property of the same name.
        /// </summary>
        [ForeignKey("Gstr2XSummaryId")]
        public virtual ObservableCollection<TdsCreditReceivedSummary> TdsSummary
        {
            get { return _tdsSummary; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning a different collection holding identical rows still raises
                // PropertyChanged, while adding or removing rows in the current collection raises
                // nothing on this object.
                if (Equals(_tdsSummary, value)) return;
                _tdsSummary = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// virtual lets a derived type, such as a proxy, override how the collection is fetched and
        /// stored.
        /// </summary>
        public virtual ObservableCollection<TdsaCreditReceivedSummary> TdsaSummary
        {
            get { return _tdsaSummary; }
            set
            {
                if (Equals(_tdsaSummary, value)) return;
                _tdsaSummary = value;
                OnPropertyChanged();
            }
        }

        public virtual ObservableCollection<TcsCreditReceivedSummary> TcsSummary
        {
            get { return _tcsSummary; }
            set
            {
                if (Equals(_tcsSummary, value)) return;
                _tcsSummary = value;
                OnPropertyChanged();
            }
        }

        public virtual ObservableCollection<TcsaCreditReceivedSummary> TcsaSummary
        {
            get { return _tcsaSummary; }
            set
            {
                if (Equals(_tcsaSummary, value)) return;
                _tcsaSummary = value;
                OnPropertyChanged();
            }
        }

        #endregion
        #region Tds


        /// <summary>
        /// The only nested row type that reports changes; the other three share its column set but
        /// use auto-properties. Being nested, it is named GSTR2XSummary.TdsCreditReceivedSummary
        /// from outside this class.
        /// </summary>
        [Table("FormGSTR2XSummaryTds")]
        public class TdsCreditReceivedSummary: INotifyPropertyChanged
        {
            #region Public Properties

            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Holds the owning summary's key; the ForeignKey attribute on the parent's TdsSummary
            /// points at this property.
            /// </summary>
            [Required]
            public int Gstr2XSummaryId
            {
                get { return _gstr2XSummaryId; }
                set
                {
                    if (_gstr2XSummaryId == value)
                        return;
                    _gstr2XSummaryId = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// DefaultValue(0) is metadata for designers and serializers and does not set the
            /// field, so a new instance reads null here, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmountAccepted
            {
                get { return _totalAmountAccepted; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null as unequal to any value,
                    // so setting 0 over the initial null raises PropertyChanged once and setting 0
                    // again raises nothing.
                    if (Nullable.Equals(_totalAmountAccepted, value))
                        return;
                    _totalAmountAccepted = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalIgstAccepted
            {
                get { return _totalIgstAccepted; }
                set
                {
                    if (Nullable.Equals(_totalIgstAccepted, value))
                        return;
                    _totalIgstAccepted = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalCgstAccepted
            {
                get { return _totalCgstAccepted; }
                set
                {
                    if (Nullable.Equals(_totalCgstAccepted, value))
                        return;
                    _totalCgstAccepted = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalSgstAccepted
            {
                get { return _totalSgstAccepted; }
                set
                {
                    if (Nullable.Equals(_totalSgstAccepted, value))
                        return;
                    _totalSgstAccepted = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalRecordsAccepted
            {
                get { return _totalRecordsAccepted; }
                set
                {
                    if (Nullable.Equals(_totalRecordsAccepted, value))
                        return;
                    _totalRecordsAccepted = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalAmountRejected
            {
                get { return _totalAmountRejected; }
                set
                {
                    if (Nullable.Equals(_totalAmountRejected, value))
                        return;
                    _totalAmountRejected = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalIgstRejected
            {
                get { return _totalIgstRejected; }
                set
                {
                    if (Nullable.Equals(_totalIgstRejected, value))
                        return;
                    _totalIgstRejected = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalCgstRejected
            {
                get { return _totalCgstRejected; }
                set
                {
                    if (Nullable.Equals(_totalCgstRejected, value))
                        return;
                    _totalCgstRejected = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalSgstRejected
            {
                get { return _totalSgstRejected; }
                set
                {
                    if (Nullable.Equals(_totalSgstRejected, value))
                        return;
                    _totalSgstRejected = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? TotalRecordsRejected
            {
                get { return _totalRecordsRejected; }
                set
                {
                    if (Nullable.Equals(_totalRecordsRejected, value))
                        return;
                    _totalRecordsRejected = value;
                    OnPropertyChanged();
                }
            }

            #endregion

            #region Public Event

            /// <summary>
            /// The field: target puts NonSerialized on the compiler-generated delegate field behind
            /// the event, so attached handlers are left out when the object's fields are
            /// serialized.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion
            #region Public Methods
            /// <summary>
            /// CallerMemberName fills propertyName with the calling member's name, so each setter
            /// passes its own property name without a string literal; a call from any other method
            /// passes that method's name instead. The handler is copied to a local before the null
            /// check so an unsubscribe on another thread between check and call cannot cause a null
            /// invocation.
            /// </summary>
            public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion
            #region Private Members
            /// <summary>
            /// Backing fields for the properties above; the double? fields start null regardless of
            /// the DefaultValue attributes.
            /// </summary>
            private int _id;
            private int _gstr2XSummaryId;
            private double? _totalAmountAccepted;
            private double? _totalIgstAccepted;
            private double? _totalCgstAccepted;
            private double? _totalSgstAccepted;
            private double? _totalRecordsAccepted;
            private double? _totalAmountRejected;
            private double? _totalIgstRejected;
            private double? _totalCgstRejected;
            private double? _totalSgstRejected;
            private double? _totalRecordsRejected;
            #endregion
        }
        #endregion
        #region Tdsa



        /// <summary>
        /// Plain data row: assigning any of these values raises no event, so a view bound to them
        /// is not told of changes.
        /// </summary>
        [Table("FormGSTR2XSummaryTdsa")]
        public class TdsaCreditReceivedSummary
        {
            #region Public Properties

            [Key]
            public int Id { get; set; }

            [Required]
            public int Gstr2XSummaryId { get; set; }

            /// <summary>
            /// As on the Tds row, DefaultValue(0) does not initialise this, so an unset amount
            /// reads null.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmountAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalIgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalCgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalSgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalRecordsAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalAmountRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalIgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalCgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalSgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalRecordsRejected { get; set; }

            #endregion
        }
        #endregion
        #region Tcs



        /// <summary>
        /// Same columns as the Tds row, mapped to its own table and without change notification.
        /// </summary>
        [Table("FormGSTR2XSummaryTcs")]
        public class TcsCreditReceivedSummary
        {
            #region Public Properties

            [Key]
            public int Id { get; set; }

            [Required]
            public int Gstr2XSummaryId { get; set; }

            [DefaultValue(0)]
            public double? TotalAmountAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalIgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalCgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalSgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalRecordsAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalAmountRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalIgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalCgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalSgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalRecordsRejected { get; set; }
            #endregion
            }
        #endregion
        #region Tcsa



        /// <summary>
        /// Same columns again, in a separate table, also without change notification.
        /// </summary>
        [Table("FormGSTR2XSummaryTcsa")]
        public class TcsaCreditReceivedSummary
        {
            #region Public Properties

            [Key]
            public int Id { get; set; }

            [Required]
            public int Gstr2XSummaryId { get; set; }

            [DefaultValue(0)]
            public double? TotalAmountAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalIgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalCgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalSgstAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalRecordsAccepted { get; set; }

            [DefaultValue(0)]
            public double? TotalAmountRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalIgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalCgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalSgstRejected { get; set; }

            [DefaultValue(0)]
            public double? TotalRecordsRejected { get; set; }

            #endregion
        }

        #endregion

        #region Public Event

        /// <summary>
        /// Raised by the outer summary's setters only; changes on child rows are raised on those
        /// rows, and only for the Tds type.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Public Methods
        /// <summary>
        /// Same copy-then-invoke pattern as the Tds row's method; being virtual, a derived type can
        /// override it to run extra work around raising the event.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #region Private Members
        /// <summary>
        /// The four collection fields are never initialised here, so TdsSummary, TdsaSummary,
        /// TcsSummary and TcsaSummary read null until assigned, and callers iterating them must
        /// handle that.
        /// </summary>
        private int _gstr2XSummaryId;
        private int _gstr2XId;
        private string _gstin;
        private string _checksum;
        private string _returnPeriod;
        private string _fromTime;
        private ObservableCollection<TdsCreditReceivedSummary> _tdsSummary;
        private ObservableCollection<TdsaCreditReceivedSummary> _tdsaSummary;
        private ObservableCollection<TcsCreditReceivedSummary> _tcsSummary;
        private ObservableCollection<TcsaCreditReceivedSummary> _tcsaSummary;
        #endregion

    }

}
