/*
 * Defines two nested row classes inside the Gstr1 partial class. Each row holds nullable supply
 * and tax amounts, a byte mismatch flag and an int validation flag beside most fields, and error
 * text. Every setter works the same way: it compares the new value with its backing field, returns
 * early if they are equal, and otherwise stores the value and calls OnPropertyChanged with the
 * property name, so PropertyChanged fires once per real change. Properties marked NotMapped are
 * left out by Entity Framework. The Table attribute names the table that Entity Framework maps the
 * Section 52 class to.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#pragma warning disable 1591

namespace EvviTo.Core
{

public partial class Gstr1 : INotifyPropertyChanged
{
    /// <summary>
    /// ECommerceSeller as per Section 9(5) - Detail 
    /// </summary>
    public partial class DBSupEcoASec9Of5Detail : INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// The constructor is public, takes no arguments and has an empty body. Code that has to
        /// create rows without arguments, such as an Entity Framework materializer or a binding
        /// framework, can call it.
        /// </summary>
        public DBSupEcoASec9Of5Detail()
        {
        }

        #endregion
        #region "Public Properties"

        /// <summary>
        /// NotMapped means Entity Framework neither reads nor writes this value, so it lives only
        /// on the in-memory object. The ordinal comparison is case-sensitive: changing "abc" to
        /// "ABC" counts as a change and raises the event.
        /// </summary>
        [NotMapped]
        public string ETINTradeName
        {
            get { return this._eTINTradeName; }
            set
            {
                if (string.Equals(this._eTINTradeName, value, System.StringComparison.Ordinal))
                    return;
                this._eTINTradeName = value;
                OnPropertyChanged("ETINTradeName");
            }
        }

        /// <summary>
        /// ActionFlag carries no NotMapped attribute, unlike the flag properties around it, so it
        /// belongs to the mapped shape. Assigning null while it is already null returns early,
        /// because string.Equals treats two nulls as equal.
        /// </summary>
        public string ActionFlag
        {
            get { return this.qre; }
            set
            {
                if (string.Equals(this.qre, value, System.StringComparison.Ordinal))
                    return;
                this.qre = value;
                OnPropertyChanged("ActionFlag");
            }
        }

        /// <summary>
        /// Null and 0 are different values here, so going from null to 0.0 raises PropertyChanged.
        /// System.Nullable.Equals checks HasValue first and then compares with double.Equals. So
        /// NaN assigned over NaN, or 0.0 over -0.0, counts as unchanged and raises nothing.
        /// </summary>
        public double? SupplierVal
        {
            get { return this.qrf; }
            set
            {
                if (System.Nullable.Equals(this.qrf, value))
                    return;
                this.qrf = value;
                OnPropertyChanged("SupplierVal");
            }
        }

        /// <summary>
        /// Being a non-nullable byte, this flag always lies between 0 and 255. The setter compares
        /// with ==, so only a different value notifies listeners.
        /// </summary>
        [NotMapped]
        public byte SupplierValMismatchFlag
        {
            get { return this.qrg; }
            set
            {
                if (this.qrg == value)
                    return;
                this.qrg = value;
                OnPropertyChanged("SupplierValMismatchFlag");
            }
        }

        /// <summary>
        /// The validation flag is an int kept apart from the byte mismatch flag. Setting one never
        /// touches the other, so a caller that needs both must set each.
        /// </summary>
        [NotMapped]
        public int SupplierValValidationFlag
        {
            get { return this.qrh; }
            set
            {
                if (this.qrh == value)
                    return;
                this.qrh = value;
                OnPropertyChanged("SupplierValValidationFlag");
            }
        }

        /// <summary>
        /// DefaultValueAttribute is metadata for designers and serializers and assigns nothing. The
        /// getter still returns whatever the backing field holds, and that can be null.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? IGSTAmt
        {
            get { return this._iGSTAmt; }
            set
            {
                if (System.Nullable.Equals(this._iGSTAmt, value))
                    return;
                this._iGSTAmt = value;
                OnPropertyChanged("IGSTAmt");
            }
        }

        /// <summary>
        /// Changing IGSTAmt does not reset or recompute this flag. The code that compares amounts
        /// has to update it itself.
        /// </summary>
        [NotMapped]
        public byte IGSTAmtMismatchFlag
        {
            get { return this._iGSTAmtMismatchFlag; }
            set
            {
                if (this._iGSTAmtMismatchFlag == value)
                    return;
                this._iGSTAmtMismatchFlag = value;
                OnPropertyChanged("IGSTAmtMismatchFlag");
            }
        }

        /// <summary>
        /// Because it is NotMapped, a row loaded from the database has this flag at the language
        /// default of 0, whatever it held before it was saved.
        /// </summary>
        [NotMapped]
        public int IGSTAmtValidationFlag
        {
            get { return this._iGSTAmtValidationFlag; }
            set
            {
                if (this._iGSTAmtValidationFlag == value)
                    return;
                this._iGSTAmtValidationFlag = value;
                OnPropertyChanged("IGSTAmtValidationFlag");
            }
        }

        /// <summary>
        /// The tax amounts are stored independently of one another. Nothing in this class adds
        /// IGSTAmt, CGSTAmt, SGSTAmt and InvCessAmt into TotalAmount, so callers keep them
        /// consistent.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? CGSTAmt
        {
            get { return this._cGSTAmt; }
            set
            {
                if (System.Nullable.Equals(this._cGSTAmt, value))
                    return;
                this._cGSTAmt = value;
                OnPropertyChanged("CGSTAmt");
            }
        }

        /// <summary>
        /// Each flag is set directly, with no link to the amount it sits beside, so assigning a new
        /// CGSTAmt leaves this flag as it was.
        /// </summary>
        [NotMapped]
        public byte CGSTAmtMismatchFlag
        {
            get { return this._cGSTAmtMismatchFlag; }
            set
            {
                if (this._cGSTAmtMismatchFlag == value)
                    return;
                this._cGSTAmtMismatchFlag = value;
                OnPropertyChanged("CGSTAmtMismatchFlag");
            }
        }

        [NotMapped]
        public int CGSTAmtValidationFlag
        {
            get { return this._cGSTAmtValidationFlag; }
            set
            {
                if (this._cGSTAmtValidationFlag == value)
                    return;
                this._cGSTAmtValidationFlag = value;
                OnPropertyChanged("CGSTAmtValidationFlag");
            }
        }

        /// <summary>
        /// Assigning the value already held, for example 18.0 over 18.0, returns before
        /// OnPropertyChanged. Repeated commits of an unchanged grid cell therefore raise no extra
        /// events.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? SGSTAmt
        {
            get { return this._sGSTAmt; }
            set
            {
                if (System.Nullable.Equals(this._sGSTAmt, value))
                    return;
                this._sGSTAmt = value;
                OnPropertyChanged("SGSTAmt");
            }
        }

        /// <summary>
        /// A byte flag; the setter stores it exactly as given and does no range checking beyond
        /// what the byte type itself enforces.
        /// </summary>
        [NotMapped]
        public byte SGSTAmtMismatchFlag
        {
            get { return this._sGSTAmtMismatchFlag; }
            set
            {
                if (this._sGSTAmtMismatchFlag == value)
                    return;
                this._sGSTAmtMismatchFlag = value;
                OnPropertyChanged("SGSTAmtMismatchFlag");
            }
        }

        [NotMapped]
        public int SGSTAmtValidationFlag
        {
            get { return this._sGSTAmtValidationFlag; }
            set
            {
                if (this._sGSTAmtValidationFlag == value)
                    return;
                this._sGSTAmtValidationFlag = value;
                OnPropertyChanged("SGSTAmtValidationFlag");
            }
        }

        /// <summary>
        /// The cess amount follows the same nullable notify-on-change rule as the other amounts,
        /// and DefaultValue(0) does not stop it from being null.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? InvCessAmt
        {
            get { return this.qrr; }
            set
            {
                if (System.Nullable.Equals(this.qrr, value))
                    return;
                this.qrr = value;
                OnPropertyChanged("InvCessAmt");
            }
        }

        /// <summary>
        /// A byte mismatch flag for InvCessAmt, held only in memory because of NotMapped.
        /// </summary>
        [NotMapped]
        public byte InvCessAmtMismatchFlag
        {
            get { return this.qrs; }
            set
            {
                if (this.qrs == value)
                    return;
                this.qrs = value;
                OnPropertyChanged("InvCessAmtMismatchFlag");
            }
        }

        /// <summary>
        /// The int validation flag for InvCessAmt; it starts at 0 on a freshly loaded row because
        /// it is not mapped.
        /// </summary>
        [NotMapped]
        public int InvCessAmtValidationFlag
        {
            get { return this.qrt; }
            set
            {
                if (this.qrt == value)
                    return;
                this.qrt = value;
                OnPropertyChanged("InvCessAmtValidationFlag");
            }
        }

        /// <summary>
        /// The total is stored as given. If the parts are 50, 25 and 25 and someone assigns 120,
        /// only the TotalAmount event fires, and neither the parts nor TotalAmountMismatchFlag
        /// change.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? TotalAmount
        {
            get { return this.qru; }
            set
            {
                if (System.Nullable.Equals(this.qru, value))
                    return;
                this.qru = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        [NotMapped]
        public byte TotalAmountMismatchFlag
        {
            get { return this.qrv; }
            set
            {
                if (this.qrv == value)
                    return;
                this.qrv = value;
                OnPropertyChanged("TotalAmountMismatchFlag");
            }
        }

        /// <summary>
        /// ErrorMessage and ErrorCode are mapped strings that are set on their own. Clearing one to
        /// null does not clear the other.
        /// </summary>
        public string ErrorMessage
        {
            get { return this.qrw; }
            set
            {
                if (string.Equals(this.qrw, value, System.StringComparison.Ordinal))
                    return;
                this.qrw = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public string ErrorCode
        {
            get { return this.qrx; }
            set
            {
                if (string.Equals(this.qrx, value, System.StringComparison.Ordinal))
                    return;
                this.qrx = value;
                OnPropertyChanged("ErrorCode");
            }
        }

        /// <summary>
        /// An int flag held only in memory; because it is not mapped, the value is gone once the
        /// object is discarded.
        /// </summary>
        [NotMapped]
        public int PayLoadGeneratedFlag
        {
            get { return this.qry; }
            set
            {
                if (this.qry == value)
                    return;
                this.qry = value;
                OnPropertyChanged("PayLoadGeneratedFlag");
            }
        }

        /// <summary>
        /// A byte flag, not mapped, so a reloaded row shows 0 until it is set again.
        /// </summary>
        [NotMapped]
        public byte ReconcilationFlag
        {
            get { return this.qrz; }
            set
            {
                if (this.qrz == value)
                    return;
                this.qrz = value;
                OnPropertyChanged("ReconcilationFlag");
            }
        }

        /// <summary>
        /// Flag and ViewMode are in-memory strings with case-sensitive change detection, so "Edit"
        /// and "edit" count as different values.
        /// </summary>
        [NotMapped]
        public string Flag
        {
            get { return this.qsa; }
            set
            {
                if (string.Equals(this.qsa, value, System.StringComparison.Ordinal))
                    return;
                this.qsa = value;
                OnPropertyChanged("Flag");
            }
        }

        [NotMapped]
        public string ViewMode
        {
            get { return this.qsb; }
            set
            {
                if (string.Equals(this.qsb, value, System.StringComparison.Ordinal))
                    return;
                this.qsb = value;
                OnPropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// OrginalMonth is mapped and stored as a plain string. The setter does no format or range
        /// check, so any text, including an empty string, is accepted.
        /// </summary>
        public string OrginalMonth
        {
            get { return this._orginalMonth; }
            set
            {
                if (string.Equals(this._orginalMonth, value, System.StringComparison.Ordinal))
                    return;
                this._orginalMonth = value;
                OnPropertyChanged("OrginalMonth");
            }
        }

        /// <summary>
        /// Holds the validation result for OrginalMonth; it is not mapped, and assigning
        /// OrginalMonth does not update it.
        /// </summary>
        [NotMapped]
        public int OrginalMonthValidationFlag
        {
            get { return this._orginalMonthValidationFlag; }
            set
            {
                if (this._orginalMonthValidationFlag == value)
                    return;
                this._orginalMonthValidationFlag = value;
                OnPropertyChanged("OrginalMonthValidationFlag");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// These custom add and remove accessors update the _propertyChanged delegate field without
        /// taking a lock.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                System.ComponentModel.PropertyChangedEventHandler newHandler = this._propertyChanged;
                // The retry loop reads the current delegate, builds the combined one, and swaps it
                // in only if the field still holds what was read. If another thread subscribed in
                // the meantime, CompareExchange returns that newer delegate, which differs from
                // prevHandler. The loop then repeats with it, so no subscriber is lost.
                do
                {
                    prevHandler = newHandler;
                    // Delegate.Combine returns a new delegate and leaves prevHandler as it was.
                    // When prevHandler is null the result is just value. Adding the same handler
                    // twice puts it in the list twice, so it runs twice per change.
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, combinedHandler, prevHandler);
                } while (newHandler != prevHandler);
            }
            // Removal uses the same compare-and-swap retry, so a subscribe running at the same
            // time on another thread is not overwritten.
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler prevHandler;
                System.ComponentModel.PropertyChangedEventHandler newHandler = this._propertyChanged;
                do
                {
                    prevHandler = newHandler;
                    // Delegate.Remove drops the last matching entry. If value was never
                    // subscribed, the same delegate comes back and the exchange stores it
                    // unchanged. Removing the only handler yields null.
                    System.ComponentModel.PropertyChangedEventHandler removedHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, removedHandler, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <param name="propertyName"></param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied into a local first, so a remove on another thread that sets
            // the field to null between the check and the call cannot cause a
            // NullReferenceException. Handlers run synchronously on the setter's thread after the
            // field is stored, so they read the new value. The method is virtual, so a subclass
            // may override it.
            var handler = this._propertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

    /// <summary>
    /// ECommerceSupplier as per Section 52 - Detail
    /// </summary>
    [Table("FormGSTR1SupEcoASec52Detail")]
    public partial class DBSupEcoASec52Detail : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the Section 52 properties. Each property reads and writes only its
        /// own field. Strings and the nullable doubles default to null, and ints and bytes to 0.
        /// </summary>
        private int _id;
        private int _gstr1Id;
        private string _ctlUploadFlag;
        private string _orginalEtin;
        private byte orginalEtinMismatchFlag;
        private int orginalEtinValidationFlag;
        private string _orginalEtinTradeName;
        private string _eTin;
        private byte _eTinMismatchFlag;
        private int _eTinValidationFlag;
        private string _eTinTradeName;
        private string _actionFlag;
        private double? _supplierVal;
        private byte _supplierValMismatchFlag;
        private int _supplierValValidationFlag;
        private double? _igstAmt;
        private byte _igstAmtMismatchFlag;
        private int _igstAmtValidationFlag;
        private double? _cgstAmt;
        private byte _cgstAmtMismatchFlag;
        private int _cgstAmtValidationFlag;
        private double? _sgstAmt;
        private byte _sgstAmtMismatchFlag;
        private int _sgstAmtValidationFlag;
        private double? _invCessAmt;
        private byte _invCessAmtMismatchFlag;
        private int _invCessAmtValidationFlag;
        private double? _totalAmount;
        private byte _totalAmountMismatchFlag;

        /// <summary>
        /// Error details and in-memory status fields that back the later properties.
        /// </summary>
        private string _errorMessage;
        private string _errorCode;
        private int _payLoadGeneratedFlag;
        private byte _reconcilationFlag;
        private string _flag;
        private string _viewMode;
        /// <summary>
        /// NonSerialized keeps subscriber delegates out of field-based serialization, so a
        /// deserialized copy starts with no listeners.
        /// </summary>
        [System.NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// The Key attribute makes Id the primary key. As an int it is 0 until it is assigned.
        /// </summary>
        [Key]
        public int Id
        {
            get { return this._id; }
            set
            {
                if (this._id == value)
                    return;
                this._id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Required adds no null check to a non-nullable int, and an unset value of 0 passes it.
        /// The caller must assign a real Gstr1Id before saving.
        /// </summary>
        [Required]
        public int Gstr1Id
        {
            get { return this._gstr1Id; }
            set
            {
                if (this._gstr1Id == value)
                    return;
                this._gstr1Id = value;
                OnPropertyChanged("Gstr1Id");
            }
        }

        /// <summary>
        /// The string passed to OnPropertyChanged matches the lowercase property name exactly.
        /// Listeners match names ordinally, so renaming the property without changing this string
        /// breaks bindings.
        /// </summary>
        public string ctlUploadFlag
        {
            get { return this._ctlUploadFlag; }
            set
            {
                if (string.Equals(this._ctlUploadFlag, value, System.StringComparison.Ordinal))
                    return;
                this._ctlUploadFlag = value;
                OnPropertyChanged("ctlUploadFlag");
            }
        }

        /// <summary>
        /// OrginalEtin is mapped. Its trade name and flags below are NotMapped, so only the
        /// identifier itself persists.
        /// </summary>
        public string OrginalEtin
        {
            get { return this._orginalEtin; }
            set
            {
                if (string.Equals(this._orginalEtin, value, System.StringComparison.Ordinal))
                    return;
                this._orginalEtin = value;
                OnPropertyChanged("OrginalEtin");
            }
        }

        /// <summary>
        /// This backing field has no leading underscore, unlike its neighbours, but the pattern is
        /// the same: compare with ==, return if equal, store, notify.
        /// </summary>
        [NotMapped]
        public byte OrginalEtinMismatchFlag
        {
            get { return this.orginalEtinMismatchFlag; }
            set
            {
                if (this.orginalEtinMismatchFlag == value)
                    return;
                this.orginalEtinMismatchFlag = value;
                OnPropertyChanged("OrginalEtinMismatchFlag");
            }
        }

        [NotMapped]
        public int OrginalEtinValidationFlag
        {
            get { return this.orginalEtinValidationFlag; }
            set
            {
                if (this.orginalEtinValidationFlag == value)
                    return;
                this.orginalEtinValidationFlag = value;
                OnPropertyChanged("OrginalEtinValidationFlag");
            }
        }

        /// <summary>
        /// An in-memory companion of OrginalEtin; changing OrginalEtin does not clear it.
        /// </summary>
        [NotMapped]
        public string OrginalEtinTradeName
        {
            get { return this._orginalEtinTradeName; }
            set
            {
                if (string.Equals(this._orginalEtinTradeName, value, System.StringComparison.Ordinal))
                    return;
                this._orginalEtinTradeName = value;
                OnPropertyChanged("OrginalEtinTradeName");
            }
        }

        /// <summary>
        /// ETIN is backed by _eTin, and the event names the property, "ETIN", not the field.
        /// </summary>
        public string ETIN
        {
            get { return this._eTin; }
            set
            {
                if (string.Equals(this._eTin, value, System.StringComparison.Ordinal))
                    return;
                this._eTin = value;
                OnPropertyChanged("ETIN");
            }
        }

        /// <summary>
        /// The mismatch flag for ETIN, with a value range of 0 to 255.
        /// </summary>
        [NotMapped]
        public byte ETINMismatchFlag
        {
            get { return this._eTinMismatchFlag; }
            set
            {
                if (this._eTinMismatchFlag == value)
                    return;
                this._eTinMismatchFlag = value;
                OnPropertyChanged("ETINMismatchFlag");
            }
        }

        [NotMapped]
        public int ETINValidationFlag
        {
            get { return this._eTinValidationFlag; }
            set
            {
                if (this._eTinValidationFlag == value)
                    return;
                this._eTinValidationFlag = value;
                OnPropertyChanged("ETINValidationFlag");
            }
        }

        /// <summary>
        /// The trade name is held only in memory and is not refreshed when ETIN changes.
        /// </summary>
        [NotMapped]
        public string ETINTradeName
        {
            get { return this._eTinTradeName; }
            set
            {
                if (string.Equals(this._eTinTradeName, value, System.StringComparison.Ordinal))
                    return;
                this._eTinTradeName = value;
                OnPropertyChanged("ETINTradeName");
            }
        }

        public string ActionFlag
        {
            get { return this._actionFlag; }
            set
            {
                if (string.Equals(this._actionFlag, value, System.StringComparison.Ordinal))
                    return;
                this._actionFlag = value;
                OnPropertyChanged("ActionFlag");
            }
        }

        /// <summary>
        /// The same null-aware comparison as the other amounts applies: null to 0.0 is a change,
        /// and NaN over NaN is not.
        /// </summary>
        public double? SupplierVal
        {
            get { return this._supplierVal; }
            set
            {
                if (System.Nullable.Equals(this._supplierVal, value))
                    return;
                this._supplierVal = value;
                OnPropertyChanged("SupplierVal");
            }
        }

        [NotMapped]
        public byte SupplierValMismatchFlag
        {
            get { return this._supplierValMismatchFlag; }
            set
            {
                if (this._supplierValMismatchFlag == value)
                    return;
                this._supplierValMismatchFlag = value;
                OnPropertyChanged("SupplierValMismatchFlag");
            }
        }

        [NotMapped]
        public int SupplierValValidationFlag
        {
            get { return this._supplierValValidationFlag; }
            set
            {
                if (this._supplierValValidationFlag == value)
                    return;
                this._supplierValValidationFlag = value;
                OnPropertyChanged("SupplierValValidationFlag");
            }
        }

        /// <summary>
        /// DefaultValue(0) is metadata only, so a new row reports null here until a value is
        /// assigned.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? IGSTAmt
        {
            get { return this._igstAmt; }
            set
            {
                if (System.Nullable.Equals(this._igstAmt, value))
                    return;
                this._igstAmt = value;
                OnPropertyChanged("IGSTAmt");
            }
        }

        [NotMapped]
        public byte IGSTAmtMismatchFlag
        {
            get { return this._igstAmtMismatchFlag; }
            set
            {
                if (this._igstAmtMismatchFlag == value)
                    return;
                this._igstAmtMismatchFlag = value;
                OnPropertyChanged("IGSTAmtMismatchFlag");
            }
        }

        [NotMapped]
        public int IGSTAmtValidationFlag
        {
            get { return this._igstAmtValidationFlag; }
            set
            {
                if (this._igstAmtValidationFlag == value)
                    return;
                this._igstAmtValidationFlag = value;
                OnPropertyChanged("IGSTAmtValidationFlag");
            }
        }

        /// <summary>
        /// CGSTAmt is stored on its own. TotalAmount is not recalculated when it changes.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? CGSTAmt
        {
            get { return this._cgstAmt; }
            set
            {
                if (System.Nullable.Equals(this._cgstAmt, value))
                    return;
                this._cgstAmt = value;
                OnPropertyChanged("CGSTAmt");
            }
        }

        [NotMapped]
        public byte CGSTAmtMismatchFlag
        {
            get { return this._cgstAmtMismatchFlag; }
            set
            {
                if (this._cgstAmtMismatchFlag == value)
                    return;
                this._cgstAmtMismatchFlag = value;
                OnPropertyChanged("CGSTAmtMismatchFlag");
            }
        }

        [NotMapped]
        public int CGSTAmtValidationFlag
        {
            get { return this._cgstAmtValidationFlag; }
            set
            {
                if (this._cgstAmtValidationFlag == value)
                    return;
                this._cgstAmtValidationFlag = value;
                OnPropertyChanged("CGSTAmtValidationFlag");
            }
        }

        /// <summary>
        /// Assigning the current SGSTAmt again raises no event.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? SGSTAmt
        {
            get { return this._sgstAmt; }
            set
            {
                if (System.Nullable.Equals(this._sgstAmt, value))
                    return;
                this._sgstAmt = value;
                OnPropertyChanged("SGSTAmt");
            }
        }

        [NotMapped]
        public byte SGSTAmtMismatchFlag
        {
            get { return this._sgstAmtMismatchFlag; }
            set
            {
                if (this._sgstAmtMismatchFlag == value)
                    return;
                this._sgstAmtMismatchFlag = value;
                OnPropertyChanged("SGSTAmtMismatchFlag");
            }
        }

        [NotMapped]
        public int SGSTAmtValidationFlag
        {
            get { return this._sgstAmtValidationFlag; }
            set
            {
                if (this._sgstAmtValidationFlag == value)
                    return;
                this._sgstAmtValidationFlag = value;
                OnPropertyChanged("SGSTAmtValidationFlag");
            }
        }

        /// <summary>
        /// The cess amount is stored independently of the tax amounts.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? InvCessAmt
        {
            get { return this._invCessAmt; }
            set
            {
                if (System.Nullable.Equals(this._invCessAmt, value))
                    return;
                this._invCessAmt = value;
                OnPropertyChanged("InvCessAmt");
            }
        }

        [NotMapped]
        public byte InvCessAmtMismatchFlag
        {
            get { return this._invCessAmtMismatchFlag; }
            set
            {
                if (this._invCessAmtMismatchFlag == value)
                    return;
                this._invCessAmtMismatchFlag = value;
                OnPropertyChanged("InvCessAmtMismatchFlag");
            }
        }

        [NotMapped]
        public int InvCessAmtValidationFlag
        {
            get { return this._invCessAmtValidationFlag; }
            set
            {
                if (this._invCessAmtValidationFlag == value)
                    return;
                this._invCessAmtValidationFlag = value;
                OnPropertyChanged("InvCessAmtValidationFlag");
            }
        }

        /// <summary>
        /// The total is taken as given and not checked against the parts.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public double? TotalAmount
        {
            get { return this._totalAmount; }
            set
            {
                if (System.Nullable.Equals(this._totalAmount, value))
                    return;
                this._totalAmount = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        [NotMapped]
        public byte TotalAmountMismatchFlag
        {
            get { return this._totalAmountMismatchFlag; }
            set
            {
                if (this._totalAmountMismatchFlag == value)
                    return;
                this._totalAmountMismatchFlag = value;
                OnPropertyChanged("TotalAmountMismatchFlag");
            }
        }

        /// <summary>
        /// Assigning an error message leaves ErrorCode unchanged, and the reverse holds as well.
        /// </summary>
        public string ErrorMessage
        {
            get { return this._errorMessage; }
            set
            {
                if (string.Equals(this._errorMessage, value, System.StringComparison.Ordinal))
                    return;
                this._errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public string ErrorCode
        {
            get { return this._errorCode; }
            set
            {
                if (string.Equals(this._errorCode, value, System.StringComparison.Ordinal))
                    return;
                this._errorCode = value;
                OnPropertyChanged("ErrorCode");
            }
        }

        /// <summary>
        /// An int flag that is not mapped, so it resets to 0 on reload.
        /// </summary>
        [NotMapped]
        public int PayLoadGeneratedFlag
        {
            get { return this._payLoadGeneratedFlag; }
            set
            {
                if (this._payLoadGeneratedFlag == value)
                    return;
                this._payLoadGeneratedFlag = value;
                OnPropertyChanged("PayLoadGeneratedFlag");
            }
        }

        /// <summary>
        /// A byte flag that is not mapped, so it resets to 0 on reload.
        /// </summary>
        [NotMapped]
        public byte ReconcilationFlag
        {
            get { return this._reconcilationFlag; }
            set
            {
                if (this._reconcilationFlag == value)
                    return;
                this._reconcilationFlag = value;
                OnPropertyChanged("ReconcilationFlag");
            }
        }

        /// <summary>
        /// Case-sensitive change detection means "Y" over "y" counts as a change.
        /// </summary>
        [NotMapped]
        public string Flag
        {
            get { return this._flag; }
            set
            {
                if (string.Equals(this._flag, value, System.StringComparison.Ordinal))
                    return;
                this._flag = value;
                OnPropertyChanged("Flag");
            }
        }

        /// <summary>
        /// ViewMode is the last in-memory string property and follows the same notify-on-change
        /// rule.
        /// </summary>
        [NotMapped]
        public string ViewMode
        {
            get { return this._viewMode; }
            set
            {
                if (string.Equals(this._viewMode, value, System.StringComparison.Ordinal))
                    return;
                this._viewMode = value;
                OnPropertyChanged("ViewMode");
            }
        }

    }
}
}
