/*
 * Holds the rows of GSTR-9C tables 11 to 14 as change-notifying classes nested inside Gstr9C. Each
 * property setter compares the incoming value with the stored one and returns early when they
 * match. Otherwise it stores the value and calls OnPropertyChanged with the property's name, which
 * raises PropertyChanged to every subscribed handler. Tables 12, 13 and 14 carry a Table
 * attribute, a Key Id and a Required Gstr9CId, which data-annotation-aware mapping and validation
 * code read. Amounts are nullable doubles that start out null, and text values are compared
 * ordinally.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;


    public partial class Gstr9C : global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Tables

        public partial class Table11AdditionalAmtPayableButNotPaid : global::System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValue(0) only tells designers and serializers what a default would be; it
            /// assigns nothing. The property therefore reads null until it is set, and assigning 0
            /// over that null counts as a change and raises the event.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PenaltyCgst
            {
                get {
                    // Returns the stored value unchanged, null included, so callers summing these
                    // amounts must treat null themselves.
                    return this._penaltyCgst;
                }
                set {
                    // No two-argument double.Equals exists, so this resolves to the static
                    // object.Equals(object, object) with both double? values boxed. Traced: null
                    // and null give true; null and 0 give false; 0.0 and -0.0 give true because
                    // boxed doubles compare with ==; NaN and NaN also give true.
                    if ((double.Equals(this._penaltyCgst, value) == true)) {
                        // An early return skips both the store and the event, so handlers run only
                        // for real changes. Assigning -0.0 over a stored 0.0 leaves 0.0 in place.
                        return;
                    }
                    // The value is stored before the event is raised, so a handler that reads
                    // PenaltyCgst back sees the new amount.
                    this._penaltyCgst = value;
                    // The literal must match the property name exactly. If the property is renamed
                    // and this string is not, listeners receive a name that matches no property.
                    this.OnPropertyChanged("PenaltyCgst");
                }
            }

            /// <summary>
            /// Same rules as PenaltyCgst. It starts null, and a null-to-value or value-to-null
            /// assignment always raises the event.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PenaltySgst
            {
                get {
                    return this._penaltySgst;
                }
                set {
                    // Equal values, including two nulls or two NaNs, return here without
                    // notifying.
                    if ((double.Equals(this._penaltySgst, value) == true)) {
                        return;
                    }
                    this._penaltySgst = value;
                    this.OnPropertyChanged("PenaltySgst");
                }
            }

            /// <summary>
            /// IGST penalty amount, following the same compare, store and notify order.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PenaltyIgst
            {
                get {
                    return this._penaltyIgst;
                }
                set {
                    if ((double.Equals(this._penaltyIgst, value) == true)) {
                        return;
                    }
                    this._penaltyIgst = value;
                    this.OnPropertyChanged("PenaltyIgst");
                }
            }

            /// <summary>
            /// Cess penalty amount. A nonzero value here is kept separately from the CGST, SGST and
            /// IGST penalty amounts and is never added to them in this class.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PenaltyCess
            {
                get {
                    return this._penaltyCess;
                }
                set {
                    if ((double.Equals(this._penaltyCess, value) == true)) {
                        return;
                    }
                    this._penaltyCess = value;
                    this.OnPropertyChanged("PenaltyCess");
                }
            }

            /// <summary>
            /// The Others group repeats the penalty group's CGST, SGST, IGST and cess layout with
            /// identical setter rules.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? OthersCgst
            {
                get {
                    return this._othersCgst;
                }
                set {
                    if ((double.Equals(this._othersCgst, value) == true)) {
                        return;
                    }
                    this._othersCgst = value;
                    // The event name passed here is the only link between this setter and its
                    // listeners, so it must stay in step with the property name.
                    this.OnPropertyChanged("OthersCgst");
                }
            }

            /// <summary>
            /// SGST amount of the Others group. It starts null and changes only through this
            /// setter.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? OthersSgst
            {
                get {
                    return this._othersSgst;
                }
                set {
                    if ((double.Equals(this._othersSgst, value) == true)) {
                        return;
                    }
                    this._othersSgst = value;
                    this.OnPropertyChanged("OthersSgst");
                }
            }

            /// <summary>
            /// IGST amount of the Others group, with the same null and equality handling as the
            /// other amounts.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? OthersIgst
            {
                get {
                    return this._othersIgst;
                }
                set {
                    if ((double.Equals(this._othersIgst, value) == true)) {
                        return;
                    }
                    this._othersIgst = value;
                    this.OnPropertyChanged("OthersIgst");
                }
            }

            /// <summary>
            /// Cess amount of the Others group.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? OthersCess
            {
                get {
                    return this._othersCess;
                }
                set {
                    if ((double.Equals(this._othersCess, value) == true)) {
                        return;
                    }
                    this._othersCess = value;
                    this.OnPropertyChanged("OthersCess");
                }
            }

            /// <summary>
            /// The Oth_Ecom group mirrors the two groups above. Its name keeps the underscore, and
            /// the literal passed to OnPropertyChanged must keep it too.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? Oth_EcomCgst
            {
                get {
                    return this._oth_EcomCgst;
                }
                set {
                    if ((double.Equals(this._oth_EcomCgst, value) == true)) {
                        return;
                    }
                    this._oth_EcomCgst = value;
                    // Raises "Oth_EcomCgst", matching the declared property name character for
                    // character.
                    this.OnPropertyChanged("Oth_EcomCgst");
                }
            }

            /// <summary>
            /// SGST amount of the Oth_Ecom group.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? Oth_EcomSgst
            {
                get {
                    return this._oth_EcomSgst;
                }
                set {
                    if ((double.Equals(this._oth_EcomSgst, value) == true)) {
                        return;
                    }
                    this._oth_EcomSgst = value;
                    this.OnPropertyChanged("Oth_EcomSgst");
                }
            }

            /// <summary>
            /// IGST amount of the Oth_Ecom group.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? Oth_EcomIgst
            {
                get {
                    return this._oth_EcomIgst;
                }
                set {
                    if ((double.Equals(this._oth_EcomIgst, value) == true)) {
                        return;
                    }
                    this._oth_EcomIgst = value;
                    this.OnPropertyChanged("Oth_EcomIgst");
                }
            }

            /// <summary>
            /// Cess amount of the Oth_Ecom group, the last numeric column of this row.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? Oth_EcomCess
            {
                get {
                    return this._oth_EcomCess;
                }
                set {
                    if ((double.Equals(this._oth_EcomCess, value) == true)) {
                        return;
                    }
                    this._oth_EcomCess = value;
                    this.OnPropertyChanged("Oth_EcomCess");
                }
            }

            /// <summary>
            /// Carries no DefaultValue attribute and starts null. Nothing in this class sets it, so
            /// any value comes from outside callers.
            /// </summary>
            public string ErrorMessage
            {
                get {
                    return this._errorMessage;
                }
                set {
                    // Ordinal comparison is case- and culture-sensitive, so "Error" replacing
                    // "error" is a change. Null and "" also differ: replacing null with "" raises
                    // the event.
                    if ((string.Equals(this._errorMessage, value, StringComparison.Ordinal) == true)) {
                        return;
                    }
                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Has the same lifecycle as ErrorMessage, but the two are stored and notified
            /// independently. Setting one leaves the other unchanged.
            /// </summary>
            public string ErrorCode
            {
                get {
                    return this._errorCode;
                }
                set {
                    if ((string.Equals(this._errorCode, value, StringComparison.Ordinal) == true)) {
                        return;
                    }
                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>This event is raised when the value of properties is changed.</summary>
            public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Handlers are kept in the delegate field _propertyChanged. Adding combines them into a
                // multicast delegate, and OnPropertyChanged invokes every handler in the order
                // they were added.
                add {
                    this._propertyChanged += value;
                }
                remove {
                    // Removing a handler that was never added leaves _propertyChanged unchanged and does not
                    // throw.
                    this._propertyChanged -= value;
                }
            }

            /// <summary>This method raises the event <c>global::System.ComponentModel.PropertyChangedEventHandler.PropertyChanged</c>.</summary>
            /// <param name="propertyName">The name of the property that was changed.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Handlers run synchronously on the thread that called the setter. If a handler
                // throws, the exception leaves the setter after the new value has already been
                // stored.
                global::System.ComponentModel.PropertyChangedEventHandler handler;
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot cause an invocation on null.
                handler = this._propertyChanged;
                // With no subscribers the field is null, and nothing is raised.
                if ((handler != null)) {
                    // A new PropertyChangedEventArgs is created on every call, and this row is
                    // passed as the sender.
                    handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region Tables

        /// <summary>
        /// Maps the class to the named table. Renaming the class does not change the table name,
        /// and changing this string points the mapping at a different table.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable12ReconciliationOfNetItc")]
        public class Table12ReconciliationOfNetItc : global::System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields start at 0 for the ints and null for the amounts and strings, until
            /// their setters run.
            /// </summary>
            private int m_Id;

            private int m_Gstr9CId;

            private double? m_ItcAvailAsPerAnnualFinStatement;

            private double? m_ItcBookedInEarlierFYsClaimedInCurrFY;

            private double? m_ItcBookedInCurrFY;

            private double? m_ItcAvailAsPerAuditedFinStatement;

            private double? m_ItcClaimInGstr9;

            private double? m_UnReconciledItc;

            private string m_ErrorMessage;

            private string m_ErrorCode;

            /// <summary>
            /// Key marks Id as the primary key for mapping code that reads data annotations.
            /// </summary>
            [global::System.ComponentModel.DataAnnotations.Key()]
            public int Id
            {
                get {
                    return this.m_Id;
                }
                set {
                    // Ints compare with ==, so assigning the current Id again raises nothing.
                    if ((this.m_Id == value)) {
                        return;
                    }
                    this.m_Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required on a non-nullable int always passes validation, because the default 0 is
            /// not null.
            /// </summary>
            [global::System.ComponentModel.DataAnnotations.Required()]
            public int Gstr9CId
            {
                get {
                    return this.m_Gstr9CId;
                }
                set {
                    // An unchanged parent id returns here without an event.
                    if ((this.m_Gstr9CId == value)) {
                        return;
                    }
                    this.m_Gstr9CId = value;
                    this.OnPropertyChanged("Gstr9CId");
                }
            }

            /// <summary>
            /// Amounts in this row start null rather than 0, despite the DefaultValue attribute.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ItcAvailAsPerAnnualFinStatement
            {
                get {
                    return this.m_ItcAvailAsPerAnnualFinStatement;
                }
                set {
                    if ((double.Equals(this.m_ItcAvailAsPerAnnualFinStatement, value) == true)) {
                        return;
                    }
                    this.m_ItcAvailAsPerAnnualFinStatement = value;
                    this.OnPropertyChanged("ItcAvailAsPerAnnualFinStatement");
                }
            }

            /// <summary>
            /// Stored separately from ItcBookedInCurrFY; this class never combines the two.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ItcBookedInEarlierFYsClaimedInCurrFY
            {
                get {
                    return this.m_ItcBookedInEarlierFYsClaimedInCurrFY;
                }
                set {
                    if ((double.Equals(this.m_ItcBookedInEarlierFYsClaimedInCurrFY, value) == true)) {
                        return;
                    }
                    this.m_ItcBookedInEarlierFYsClaimedInCurrFY = value;
                    this.OnPropertyChanged("ItcBookedInEarlierFYsClaimedInCurrFY");
                }
            }

            /// <summary>
            /// Same compare, store and notify sequence as the other amounts.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ItcBookedInCurrFY
            {
                get {
                    return this.m_ItcBookedInCurrFY;
                }
                set {
                    if ((double.Equals(this.m_ItcBookedInCurrFY, value) == true)) {
                        return;
                    }
                    this.m_ItcBookedInCurrFY = value;
                    this.OnPropertyChanged("ItcBookedInCurrFY");
                }
            }

            /// <summary>
            /// Audited-statement amount, kept independent of ItcAvailAsPerAnnualFinStatement;
            /// neither setter touches the other.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ItcAvailAsPerAuditedFinStatement
            {
                get {
                    return this.m_ItcAvailAsPerAuditedFinStatement;
                }
                set {
                    if ((double.Equals(this.m_ItcAvailAsPerAuditedFinStatement, value) == true)) {
                        return;
                    }
                    this.m_ItcAvailAsPerAuditedFinStatement = value;
                    this.OnPropertyChanged("ItcAvailAsPerAuditedFinStatement");
                }
            }

            /// <summary>
            /// Holds the amount claimed in GSTR-9, assigned directly by callers.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ItcClaimInGstr9
            {
                get {
                    return this.m_ItcClaimInGstr9;
                }
                set {
                    if ((double.Equals(this.m_ItcClaimInGstr9, value) == true)) {
                        return;
                    }
                    this.m_ItcClaimInGstr9 = value;
                    this.OnPropertyChanged("ItcClaimInGstr9");
                }
            }

            /// <summary>
            /// Stored exactly as given. This class does not compute it from the other ITC amounts,
            /// so callers must keep it consistent with them.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? UnReconciledItc
            {
                get {
                    return this.m_UnReconciledItc;
                }
                set {
                    // Because NaN equals NaN here, a NaN difference assigned twice raises the
                    // event only once.
                    if ((double.Equals(this.m_UnReconciledItc, value) == true)) {
                        return;
                    }
                    this.m_UnReconciledItc = value;
                    this.OnPropertyChanged("UnReconciledItc");
                }
            }

            /// <summary>
            /// Starts null. Ordinal comparison means a change in letter case alone counts as a
            /// change and raises the event.
            /// </summary>
            public string ErrorMessage
            {
                get {
                    return this.m_ErrorMessage;
                }
                set {
                    if ((string.Equals(this.m_ErrorMessage, value, StringComparison.Ordinal) == true)) {
                        return;
                    }
                    this.m_ErrorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Behaves like ErrorMessage; each string is compared and notified on its own.
            /// </summary>
            public string ErrorCode
            {
                get {
                    return this.m_ErrorCode;
                }
                set {
                    if ((string.Equals(this.m_ErrorCode, value, StringComparison.Ordinal) == true)) {
                        return;
                    }
                    this.m_ErrorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>This event is raised when the value of properties is changed.</summary>
            [field: global::System.NonSerialized()]
            public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>This method raises the event <c>global::System.ComponentModel.PropertyChangedEventHandler.PropertyChanged</c>.</summary>
            /// <param name="propertyName">The name of the property that was changed.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                global::System.ComponentModel.PropertyChangedEventHandler handler;
                // Inside the class, reading the field-like event yields its backing delegate.
                // NonSerialized keeps that delegate, and so every subscriber, out of binary
                // serialization.
                handler = this.PropertyChanged;
                // Null when nothing has subscribed, in which case no notification happens.
                if ((handler != null)) {
                    handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region Tables

        /// <summary>
        /// Maps this class to its own named table, separate from tables 12 and 14.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable13ReasonsForReconcile")]
        public class Table13ReasonsForReconcile : global::System.ComponentModel.INotifyPropertyChanged
        {
            private int m_Id;

            private int m_Gstr9CId;

            /// <summary>
            /// Kept as text, so "1" and "01" are different values and replacing one with the other
            /// raises the event.
            /// </summary>
            private string m_ReasonNo;

            /// <summary>
            /// Free text with no length or content check in this class.
            /// </summary>
            private string m_ReasonsDescription;

            [global::System.ComponentModel.DataAnnotations.Key()]
            public int Id
            {
                get {
                    return this.m_Id;
                }
                set {
                    // Assigning the same Id returns without notifying.
                    if ((this.m_Id == value)) {
                        return;
                    }
                    this.m_Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            [global::System.ComponentModel.DataAnnotations.Required()]
            public int Gstr9CId
            {
                get {
                    return this.m_Gstr9CId;
                }
                set {
                    // An unchanged Gstr9CId is ignored, just as in table 12.
                    if ((this.m_Gstr9CId == value)) {
                        return;
                    }
                    this.m_Gstr9CId = value;
                    this.OnPropertyChanged("Gstr9CId");
                }
            }

            public string ReasonNo
            {
                get {
                    return this.m_ReasonNo;
                }
                set {
                    // Null and "" compare unequal, so clearing a reason number to "" from null
                    // still notifies.
                    if ((string.Equals(this.m_ReasonNo, value, StringComparison.Ordinal) == true)) {
                        return;
                    }
                    this.m_ReasonNo = value;
                    this.OnPropertyChanged("ReasonNo");
                }
            }

            public string ReasonsDescription
            {
                get {
                    return this.m_ReasonsDescription;
                }
                set {
                    // Ordinal comparison treats a difference in whitespace or letter case as a
                    // change.
                    if ((string.Equals(this.m_ReasonsDescription, value, StringComparison.Ordinal) == true)) {
                        return;
                    }
                    this.m_ReasonsDescription = value;
                    // Raises "ReasonsDescription", which must match the property name exactly.
                    this.OnPropertyChanged("ReasonsDescription");
                }
            }

            /// <summary>This event is raised when the value of properties is changed.</summary>
            [field: global::System.NonSerialized()]
            public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>This method raises the event <c>global::System.ComponentModel.PropertyChangedEventHandler.PropertyChanged</c>.</summary>
            /// <param name="propertyName">The name of the property that was changed.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                global::System.ComponentModel.PropertyChangedEventHandler handler;
                handler = this.PropertyChanged;
                if ((handler != null)) {
                    handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region Tables

        [global::System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable14ReconciliationOfItcDeclInGstr9WithItcAvail")]
        public partial class Table14ReconciliationOfItcDeclInGstr9WithItcAvail : global::System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Integer backing fields default to 0; every double? field defaults to null.
            /// </summary>
            private int m_Id;

            private int m_Gstr9CId;

            /// <summary>
            /// The amount fields come in threes per category: a value, its total ITC and the
            /// eligible ITC availed.
            /// </summary>
            private double? m_PurchasesValue;

            private double? m_PurchasesTotalItc;

            private double? m_PurchasesElgItcAvailed;

            private double? m_FreightValue;

            private double? m_FreightTotalItc;

            private double? m_FreightElgItcAvailed;

            private double? m_PowerFuelValue;

            private double? m_PowerFuelTotalItc;

            private double? m_PowerFuelElgItcAvailed;

            private double? m_ImportedGoodsValue;

            private double? m_ImportedGoodsTotalItc;

            private double? m_ImportedGoodsElgItcAvailed;

            private double? m_RentValue;

            /// <summary>
            /// Key marks this Id as the primary key for mapping code that reads data annotations.
            /// </summary>
            [global::System.ComponentModel.DataAnnotations.Key()]
            public int Id
            {
                get {
                    return this.m_Id;
                }
                set {
                    if ((this.m_Id == value)) {
                        return;
                    }
                    this.m_Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required is satisfied even when the value is 0, since an int is never null.
            /// </summary>
            [global::System.ComponentModel.DataAnnotations.Required()]
            public int Gstr9CId
            {
                get {
                    return this.m_Gstr9CId;
                }
                set {
                    if ((this.m_Gstr9CId == value)) {
                        return;
                    }
                    this.m_Gstr9CId = value;
                    this.OnPropertyChanged("Gstr9CId");
                }
            }

            /// <summary>
            /// Purchase value. This class never relates it to PurchasesTotalItc or
            /// PurchasesElgItcAvailed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PurchasesValue
            {
                get {
                    return this.m_PurchasesValue;
                }
                set {
                    // Setting the same amount, or null over null, returns without an event.
                    if ((double.Equals(this.m_PurchasesValue, value) == true)) {
                        return;
                    }
                    this.m_PurchasesValue = value;
                    this.OnPropertyChanged("PurchasesValue");
                }
            }

            /// <summary>
            /// Total ITC on purchases, stored as given.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PurchasesTotalItc
            {
                get {
                    return this.m_PurchasesTotalItc;
                }
                set {
                    if ((double.Equals(this.m_PurchasesTotalItc, value) == true)) {
                        return;
                    }
                    this.m_PurchasesTotalItc = value;
                    this.OnPropertyChanged("PurchasesTotalItc");
                }
            }

            /// <summary>
            /// Eligible ITC availed on purchases. This class does not check that it stays within
            /// PurchasesTotalItc.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PurchasesElgItcAvailed
            {
                get {
                    return this.m_PurchasesElgItcAvailed;
                }
                set {
                    if ((double.Equals(this.m_PurchasesElgItcAvailed, value) == true)) {
                        return;
                    }
                    this.m_PurchasesElgItcAvailed = value;
                    this.OnPropertyChanged("PurchasesElgItcAvailed");
                }
            }

            /// <summary>
            /// Freight has the same value, total and eligible triple as purchases.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? FreightValue
            {
                get {
                    return this.m_FreightValue;
                }
                set {
                    if ((double.Equals(this.m_FreightValue, value) == true)) {
                        return;
                    }
                    this.m_FreightValue = value;
                    this.OnPropertyChanged("FreightValue");
                }
            }

            /// <summary>
            /// Total ITC on freight, with the same null and equality rules.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? FreightTotalItc
            {
                get {
                    return this.m_FreightTotalItc;
                }
                set {
                    if ((double.Equals(this.m_FreightTotalItc, value) == true)) {
                        return;
                    }
                    this.m_FreightTotalItc = value;
                    this.OnPropertyChanged("FreightTotalItc");
                }
            }

            /// <summary>
            /// Eligible ITC availed on freight.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? FreightElgItcAvailed
            {
                get {
                    return this.m_FreightElgItcAvailed;
                }
                set {
                    if ((double.Equals(this.m_FreightElgItcAvailed, value) == true)) {
                        return;
                    }
                    this.m_FreightElgItcAvailed = value;
                    this.OnPropertyChanged("FreightElgItcAvailed");
                }
            }

            /// <summary>
            /// Power and fuel follow the same triple layout.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PowerFuelValue
            {
                get {
                    return this.m_PowerFuelValue;
                }
                set {
                    if ((double.Equals(this.m_PowerFuelValue, value) == true)) {
                        return;
                    }
                    this.m_PowerFuelValue = value;
                    this.OnPropertyChanged("PowerFuelValue");
                }
            }

            /// <summary>
            /// Total ITC on power and fuel.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PowerFuelTotalItc
            {
                get {
                    return this.m_PowerFuelTotalItc;
                }
                set {
                    if ((double.Equals(this.m_PowerFuelTotalItc, value) == true)) {
                        return;
                    }
                    this.m_PowerFuelTotalItc = value;
                    this.OnPropertyChanged("PowerFuelTotalItc");
                }
            }

            /// <summary>
            /// Eligible ITC availed on power and fuel.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? PowerFuelElgItcAvailed
            {
                get {
                    return this.m_PowerFuelElgItcAvailed;
                }
                set {
                    if ((double.Equals(this.m_PowerFuelElgItcAvailed, value) == true)) {
                        return;
                    }
                    this.m_PowerFuelElgItcAvailed = value;
                    this.OnPropertyChanged("PowerFuelElgItcAvailed");
                }
            }

            /// <summary>
            /// Imported goods use the same triple layout.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ImportedGoodsValue
            {
                get {
                    return this.m_ImportedGoodsValue;
                }
                set {
                    if ((double.Equals(this.m_ImportedGoodsValue, value) == true)) {
                        return;
                    }
                    this.m_ImportedGoodsValue = value;
                    this.OnPropertyChanged("ImportedGoodsValue");
                }
            }

            /// <summary>
            /// Total ITC on imported goods.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ImportedGoodsTotalItc
            {
                get {
                    return this.m_ImportedGoodsTotalItc;
                }
                set {
                    if ((double.Equals(this.m_ImportedGoodsTotalItc, value) == true)) {
                        return;
                    }
                    this.m_ImportedGoodsTotalItc = value;
                    this.OnPropertyChanged("ImportedGoodsTotalItc");
                }
            }

            /// <summary>
            /// Eligible ITC availed on imported goods.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? ImportedGoodsElgItcAvailed
            {
                get {
                    return this.m_ImportedGoodsElgItcAvailed;
                }
                set {
                    if ((double.Equals(this.m_ImportedGoodsElgItcAvailed, value) == true)) {
                        return;
                    }
                    this.m_ImportedGoodsElgItcAvailed = value;
                    this.OnPropertyChanged("ImportedGoodsElgItcAvailed");
                }
            }

            /// <summary>
            /// Rent value. It starts null and is stored and notified like every other amount in
            /// this row.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public double? RentValue
            {
                get {
                    return this.m_RentValue;
                }
                set {
                    if ((double.Equals(this.m_RentValue, value) == true)) {
                        return;
                    }
                    this.m_RentValue = value;
                    // The name literal must stay "RentValue" so listeners can match the change to
                    // this property.
                    this.OnPropertyChanged("RentValue");
                }
            }
        }

        #endregion
    }
}
