/*
 * Holds three nested data classes of Gstr2 that report edits through INotifyPropertyChanged:
 * TaxPaid carries a rate and per-tax amounts, HsnSum is a keyed row mapped to the FormGstr2HsnSum
 * table, and ITCReversal is a keyed row mapped to FormGstr2ITCReversal whose amounts come in
 * groups of four (IGST, CGST, SGST, cess) per rule label. Each shown setter compares the new value
 * with the stored one and returns on equality; otherwise it stores the value and calls
 * OnPropertyChanged with the property's name, which runs subscribers synchronously on the setting
 * thread. Subscriptions use a compare-exchange retry loop, and properties may be set in any order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace EvviTo.Core
{
    public partial class Gstr2
    {

        public partial class TaxPaid : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined subscriber list for PropertyChanged; null means nobody is
            /// subscribed. NonSerialized keeps the delegates, and through them the subscriber
            /// objects, out of runtime field serialization of a TaxPaid.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// DefaultValue is only metadata for designers and serializers that read it; it does
            /// not assign 0 to the property.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    // Boolean.Equals here is the static Object.Equals(object, object), so both
                    // nullable doubles are boxed and compared by value. Null against null counts
                    // as equal, so nothing is raised. NaN against NaN also counts as equal because
                    // Double.Equals treats NaN as equal to itself. 0.0 against -0.0 is equal as
                    // well, so setting -0.0 over 0.0 is silently ignored.
                    if (Boolean.Equals(_Rate, value))
                        return;
                    // The field is written before the notification so that a handler reading Rate
                    // inside its callback already sees the new value.
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// Stored independently of Rate and TotalAmount; changing it neither recomputes nor
            /// re-notifies any other property.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    if (Boolean.Equals(_IGSTAmt, value))
                        return;
                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    // Same boxed equality as Rate: changing from null to 0 counts as a change and
                    // raises CGSTAmt, but assigning null again afterwards to a null field does
                    // not.
                    if (Boolean.Equals(_CGSTAmt, value))
                        return;
                    _CGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _SGSTAmt; }
                set
                {
                    if (Boolean.Equals(_SGSTAmt, value))
                        return;
                    _SGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            /// <summary>
            /// Cess amount kept beside the three tax amounts; like them it may be null, meaning no
            /// value has been given, which is distinct from 0.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (Boolean.Equals(_InvCessAmt, value))
                        return;
                    _InvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// Free-text value with no validation; any string, including null or empty, is
            /// accepted.
            /// </summary>
            public string AdvAdApplicableTo
            {
                get { return _AdvAdApplicableTo; }
                set
                {
                    // String.Equals(string, string) is an ordinal, case-sensitive comparison. Null
                    // equals null, but null and "" differ, so replacing null with "" raises a
                    // notification. "A" and "a" also differ.
                    if (String.Equals(_AdvAdApplicableTo, value))
                        return;
                    _AdvAdApplicableTo = value;
                    OnPropertyChanged("AdvAdApplicableTo");
                }
            }

            /// <summary>
            /// Plain stored value: setting Rate or any tax amount does not update it, so a caller
            /// that wants a total must assign it explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (Boolean.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Stores error text as given; setting it to null clears it and raises ErrorMessage
            /// only if the previous value was not null.
            /// </summary>
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (String.Equals(_ErrorMessage, value))
                        return;
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Companion to ErrorMessage but independent of it; setting one does not clear or
            /// notify the other.
            /// </summary>
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (String.Equals(_ErrorCode, value))
                        return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }



            /// <summary>
            /// Leaves every value at its field default. No notifications are raised during
            /// construction because nothing can have subscribed yet.
            /// </summary>
            public TaxPaid() : base() { }


            /// <summary>
            /// Custom accessors replace the default event storage so that adding and removing
            /// handlers works without a lock.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Takes a snapshot of the current list; the loop below retries if another
                    // thread replaces the list before the swap.
                    PropertyChangedEventHandler current = _propertyChangedHandlers;
                    PropertyChangedEventHandler original;
                    do
                    {
                        original = current;
                        // Delegate.Combine returns a new delegate and leaves the snapshot
                        // untouched. Combining with a null snapshot yields the handler itself, and
                        // a null handler leaves the list unchanged.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                        // The new list is stored only if the field still holds the snapshot;
                        // CompareExchange returns what was actually there, and a different value
                        // sends the loop round again with that fresher list. For example, if two
                        // threads add A and B at once, one swap fails and that thread recombines
                        // onto the other's result, so neither handler is lost.
                        current = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandlers, combined, original);
                    } while (!(current == (Object)original));
                }
                // Mirrors add, using the same snapshot-and-swap loop so concurrent removals and
                // additions do not overwrite each other.
                remove
                {
                    PropertyChangedEventHandler current = _propertyChangedHandlers;
                    PropertyChangedEventHandler original;
                    do
                    {
                        original = current;
                        // Delegate.Remove removes the last matching occurrence of the handler.
                        // Removing a handler that was never added returns the list unchanged, and
                        // removing the only handler returns null, which OnPropertyChanged treats
                        // as no subscribers.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                        current = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandlers, reduced, original);
                    } while (!(current == (Object)original));
                }
            }

            /// <summary>
            /// Virtual, so a derived class may add behaviour around the notification; every shown
            /// setter routes through it after storing its value.
            /// </summary>
            public virtual void OnPropertyChanged(String propertyName)
            {
                // Reads the field once into a local so that a concurrent unsubscribe between the
                // null check and the call cannot turn the list null under us.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                // The cast makes this a plain reference test; with no subscribers nothing is
                // raised and no event-args object is allocated.
                if (!((Object)handler == null))
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }




        /// <summary>
        /// TableAttribute maps the class to the named database table for mappers that read data
        /// annotations, such as Entity Framework.
        /// </summary>
        [Table("FormGstr2HsnSum")]
        public class HsnSum : INotifyPropertyChanged
        {
            /// <summary>
            /// Starts at 0; the Key attribute below marks the property as the primary key column.
            /// </summary>
            private int id;
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    // Integer equality; setting the same id again raises nothing, and setting 0 on
                    // a fresh instance is ignored because 0 is already stored.
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Plain integer column with no relation attribute in this class; it is stored and
            /// notified like Id.
            /// </summary>
            private int gstr2Id;

            public int Gstr2Id
            {
                get { return gstr2Id; }
                set
                {
                    if (gstr2Id == value)
                        return;
                    gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            /// <summary>
            /// Starts at 0; no ordering or uniqueness across rows is enforced here.
            /// </summary>
            private int lineNo;

            public int LineNo
            {
                get { return lineNo; }
                set
                {
                    if (lineNo == value)
                        return;
                    lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// Any string is accepted; the same ordinal comparison as ErrorMessage applies, so only
            /// an exact character match suppresses notification.
            /// </summary>
            private string actionFlag;

            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {
                    if (String.Equals(actionFlag, value))
                        return;
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Stored verbatim; this class neither computes nor checks it against the other values.
            /// </summary>
            private string checkSum;

            public string CheckSum
            {
                get { return checkSum; }
                set
                {
                    if (String.Equals(checkSum, value))
                        return;
                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            private string uploadFlag;

            /// <summary>
            /// The property name differs from its backing field uploadFlag, and the notification
            /// uses the property name, so listeners must watch "ctlUploadFlag".
            /// </summary>
            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set
                {
                    if (String.Equals(uploadFlag, value))
                        return;
                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Kept as a string, so leading zeros survive; "0101" and "101" are different values
            /// and the change from one to the other raises HsnSac.
            /// </summary>
            private string hsnSac;

            public string HsnSac
            {
                get { return hsnSac; }
                set
                {
                    if (String.Equals(hsnSac, value))
                        return;
                    hsnSac = value;
                    OnPropertyChanged("HsnSac");
                }
            }

            private string description;

            public string Description
            {
                get { return description; }
                set
                {
                    if (String.Equals(description, value))
                        return;
                    description = value;
                    OnPropertyChanged("Description");
                }
            }

            /// <summary>
            /// Free text stored as given, with no check against Quantity.
            /// </summary>
            private string unitofMeasure;

            public string UnitofMeasure
            {
                get { return unitofMeasure; }
                set
                {
                    if (String.Equals(unitofMeasure, value))
                        return;
                    unitofMeasure = value;
                    OnPropertyChanged("UnitofMeasure");
                }
            }

            /// <summary>
            /// Starts as null, not 0, despite the DefaultValue(0) on the property.
            /// </summary>
            private double? quantity;

            [DefaultValue(0)]
            public double? Quantity
            {
                get { return quantity; }
                set
                {
                    // Boxed value comparison as in TaxPaid: assigning 5.0 when 5.0 is stored does
                    // nothing, while moving from null to 5.0 or from 5.0 to null raises Quantity.
                    if (Boolean.Equals(quantity, value))
                        return;
                    quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }

            private double? totalValue;

            /// <summary>
            /// Stored independently of TaxableValue and the tax amounts; no relation between them
            /// is enforced or computed here.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalValue
            {
                get { return totalValue; }
                set
                {
                    if (Boolean.Equals(totalValue, value))
                        return;
                    totalValue = value;
                    OnPropertyChanged("TotalValue");
                }
            }

            private double? taxableValue;

            /// <summary>
            /// Like TotalValue, a plain nullable amount; null and 0 are different states and
            /// switching between them raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return taxableValue; }
                set
                {
                    if (Boolean.Equals(taxableValue, value))
                        return;
                    taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            private double? igstAmt;

            /// <summary>
            /// IGST amount for the row; it has its own backing field, separate from TaxPaid's
            /// IGSTAmt, even though the names match.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return igstAmt; }
                set
                {
                    if (Boolean.Equals(igstAmt, value))
                        return;
                    igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            private double? cgstAmt;

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return cgstAmt; }
                set
                {
                    if (Boolean.Equals(cgstAmt, value))
                        return;
                    cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            private double? sgstAmt;

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return sgstAmt; }
                set
                {
                    if (Boolean.Equals(sgstAmt, value))
                        return;
                    sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            private double? invCessAmt;

            /// <summary>
            /// Cess amount with the same null-versus-zero rules as the other amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return invCessAmt; }
                set
                {
                    if (Boolean.Equals(invCessAmt, value))
                        return;
                    invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private double? totalAmount;

            /// <summary>
            /// Not derived from the amounts above; it changes only when assigned directly.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return totalAmount; }
                set
                {
                    if (Boolean.Equals(totalAmount, value))
                        return;
                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Error text for this row; the null and "" distinction in String.Equals applies here
            /// too.
            /// </summary>
            private string errorMessage;

            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {
                    if (String.Equals(errorMessage, value))
                        return;
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            private string errorCode;

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    if (String.Equals(errorCode, value))
                        return;
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }



            /// <summary>
            /// Creates a row with zero integers, null strings and null amounts, and no subscribers.
            /// </summary>
            public HsnSum() : base() { }


            /// <summary>
            /// Subscriber list for this row, kept out of runtime field serialization so that
            /// listeners are not carried along with the data.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Snapshot for the lock-free add; the loop repeats until the swap sees the
                    // list it started from.
                    PropertyChangedEventHandler current = propertyChanged;
                    PropertyChangedEventHandler original;
                    do
                    {
                        original = current;
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(original, value);
                        // Succeeds only if no other thread changed propertyChanged since the
                        // snapshot; otherwise current holds the newer list and the combine is
                        // redone on it.
                        current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, original);
                    } while (!(current == (Object)original));
                }
                remove
                {
                    PropertyChangedEventHandler current = propertyChanged;
                    PropertyChangedEventHandler original;
                    do
                    {
                        original = current;
                        // Removes the last occurrence of the handler. The result may be null when
                        // the final subscriber leaves.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(original, value);
                        // Same compare-exchange retry as add, so a removal racing with an addition
                        // keeps both effects.
                        current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, reduced, original);
                    } while (!(current == (Object)original));
                }
            }

            /// <summary>
            /// Raises PropertyChanged synchronously; every setter in HsnSum calls it only after the
            /// field has been updated.
            /// </summary>
            public virtual void OnPropertyChanged(String propertyName)
            {
                // Local copy guards against a concurrent unsubscribe nulling the field between the
                // check and the invocation.
                PropertyChangedEventHandler handler = propertyChanged;
                // Delegate equality against null here gives the same result as the reference test
                // used in TaxPaid: subscribers run only when the list is non-null.
                if (!(handler == null))
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }



        [Table("FormGstr2ITCReversal")]
        public partial class ITCReversal : INotifyPropertyChanged
        {
            /// <summary>
            /// Primary-key storage for ITCReversal rows; it starts at 0 and is notified only on an
            /// actual change.
            /// </summary>
            private int id;
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int gstr2Id;

            public int Gstr2Id
            {
                get { return gstr2Id; }
                set
                {
                    if (gstr2Id == value)
                        return;
                    gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            /// <summary>
            /// Same ordinal, null-aware string comparison as in HsnSum.
            /// </summary>
            private string actionFlag;

            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {
                    if (String.Equals(actionFlag, value))
                        return;
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private string checkSum;

            public string CheckSum
            {
                get { return checkSum; }
                set
                {
                    if (String.Equals(checkSum, value))
                        return;
                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            private string uploadFlag;

            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set
                {
                    if (String.Equals(uploadFlag, value))
                        return;
                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// A byte, so it holds 0 to 255 and starts at 0, which matches its DefaultValue(0);
            /// assigning 0 to a fresh instance raises nothing.
            /// </summary>
            private byte reconcilationFlag;

            [DefaultValue(0)]
            public byte ReconcilationFlag
            {
                get { return reconcilationFlag; }
                set
                {
                    // Plain byte comparison; no range beyond the byte type is checked.
                    if (reconcilationFlag == value)
                        return;
                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// The amounts come in groups of four per rule label: IGST, CGST, SGST and cess. Each
            /// is stored and notified on its own, and no group total is computed.
            /// </summary>
            private double? rule372IGSTAmt;

            [DefaultValue(0)]
            public double? Rule372IGSTAmt
            {
                get { return rule372IGSTAmt; }
                set
                {
                    // Boxed equality: null to null is ignored, but null to 0 raises
                    // Rule372IGSTAmt, so clearing and zeroing are distinct changes.
                    if (Boolean.Equals(rule372IGSTAmt, value))
                        return;
                    rule372IGSTAmt = value;
                    OnPropertyChanged("Rule372IGSTAmt");
                }
            }

            private double? rule372CGSTAmt;

            [DefaultValue(0)]
            public double? Rule372CGSTAmt
            {
                get { return rule372CGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule372CGSTAmt, value))
                        return;
                    rule372CGSTAmt = value;
                    OnPropertyChanged("Rule372CGSTAmt");
                }
            }

            private double? rule372SGSTAmt;

            [DefaultValue(0)]
            public double? Rule372SGSTAmt
            {
                get { return rule372SGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule372SGSTAmt, value))
                        return;
                    rule372SGSTAmt = value;
                    OnPropertyChanged("Rule372SGSTAmt");
                }
            }

            private double? rule372InvCessAmt;

            [DefaultValue(0)]
            public double? Rule372InvCessAmt
            {
                get { return rule372InvCessAmt; }
                set
                {
                    if (Boolean.Equals(rule372InvCessAmt, value))
                        return;
                    rule372InvCessAmt = value;
                    OnPropertyChanged("Rule372InvCessAmt");
                }
            }

            /// <summary>
            /// Second group of four, independent of the Rule372 group; changing one group never
            /// touches another.
            /// </summary>
            private double? rule421mIGSTAmt;

            [DefaultValue(0)]
            public double? Rule421mIGSTAmt
            {
                get { return rule421mIGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule421mIGSTAmt, value))
                        return;
                    rule421mIGSTAmt = value;
                    OnPropertyChanged("Rule421mIGSTAmt");
                }
            }

            private double? rule421mCGSTAmt;

            [DefaultValue(0)]
            public double? Rule421mCGSTAmt
            {
                get { return rule421mCGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule421mCGSTAmt, value))
                        return;
                    rule421mCGSTAmt = value;
                    OnPropertyChanged("Rule421mCGSTAmt");
                }
            }

            private double? rule421mSGSTAmt;

            [DefaultValue(0)]
            public double? Rule421mSGSTAmt
            {
                get { return rule421mSGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule421mSGSTAmt, value))
                        return;
                    rule421mSGSTAmt = value;
                    OnPropertyChanged("Rule421mSGSTAmt");
                }
            }

            private double? rule421mInvCessAmt;

            [DefaultValue(0)]
            public double? Rule421mInvCessAmt
            {
                get { return rule421mInvCessAmt; }
                set
                {
                    if (Boolean.Equals(rule421mInvCessAmt, value))
                        return;
                    rule421mInvCessAmt = value;
                    OnPropertyChanged("Rule421mInvCessAmt");
                }
            }

            /// <summary>
            /// Third group, following the same nullable, notify-on-change pattern.
            /// </summary>
            private double? rule431hIGSTAmt;

            [DefaultValue(0)]
            public double? Rule431hIGSTAmt
            {
                get { return rule431hIGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule431hIGSTAmt, value))
                        return;
                    rule431hIGSTAmt = value;
                    OnPropertyChanged("Rule431hIGSTAmt");
                }
            }

            private double? rule431hCGSTAmt;

            [DefaultValue(0)]
            public double? Rule431hCGSTAmt
            {
                get { return rule431hCGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule431hCGSTAmt, value))
                        return;
                    rule431hCGSTAmt = value;
                    OnPropertyChanged("Rule431hCGSTAmt");
                }
            }

            private double? rule431hSGSTAmt;

            [DefaultValue(0)]
            public double? Rule431hSGSTAmt
            {
                get { return rule431hSGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule431hSGSTAmt, value))
                        return;
                    rule431hSGSTAmt = value;
                    OnPropertyChanged("Rule431hSGSTAmt");
                }
            }

            private double? rule431hInvCessAmt;

            [DefaultValue(0)]
            public double? Rule431hInvCessAmt
            {
                get { return rule431hInvCessAmt; }
                set
                {
                    if (Boolean.Equals(rule431hInvCessAmt, value))
                        return;
                    rule431hInvCessAmt = value;
                    OnPropertyChanged("Rule431hInvCessAmt");
                }
            }

            /// <summary>
            /// Fourth group, separate from the Rule422b group below despite the shared number in
            /// the name.
            /// </summary>
            private double? rule422aIGSTAmt;

            [DefaultValue(0)]
            public double? Rule422aIGSTAmt
            {
                get { return rule422aIGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule422aIGSTAmt, value))
                        return;
                    rule422aIGSTAmt = value;
                    OnPropertyChanged("Rule422aIGSTAmt");
                }
            }

            private double? rule422aCGSTAmt;

            [DefaultValue(0)]
            public double? Rule422aCGSTAmt
            {
                get { return rule422aCGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule422aCGSTAmt, value))
                        return;
                    rule422aCGSTAmt = value;
                    OnPropertyChanged("Rule422aCGSTAmt");
                }
            }

            private double? rule422aSGSTAmt;

            [DefaultValue(0)]
            public double? Rule422aSGSTAmt
            {
                get { return rule422aSGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule422aSGSTAmt, value))
                        return;
                    rule422aSGSTAmt = value;
                    OnPropertyChanged("Rule422aSGSTAmt");
                }
            }

            private double? rule422aInvCessAmt;

            [DefaultValue(0)]
            public double? Rule422aInvCessAmt
            {
                get { return rule422aInvCessAmt; }
                set
                {
                    if (Boolean.Equals(rule422aInvCessAmt, value))
                        return;
                    rule422aInvCessAmt = value;
                    OnPropertyChanged("Rule422aInvCessAmt");
                }
            }

            /// <summary>
            /// Fifth group of four amounts, stored and notified exactly like the others.
            /// </summary>
            private double? rule422bIGSTAmt;

            [DefaultValue(0)]
            public double? Rule422bIGSTAmt
            {
                get { return rule422bIGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule422bIGSTAmt, value))
                        return;
                    rule422bIGSTAmt = value;
                    OnPropertyChanged("Rule422bIGSTAmt");
                }
            }

            private double? rule422bCGSTAmt;

            [DefaultValue(0)]
            public double? Rule422bCGSTAmt
            {
                get { return rule422bCGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule422bCGSTAmt, value))
                        return;
                    rule422bCGSTAmt = value;
                    OnPropertyChanged("Rule422bCGSTAmt");
                }
            }

            private double? rule422bSGSTAmt;

            [DefaultValue(0)]
            public double? Rule422bSGSTAmt
            {
                get { return rule422bSGSTAmt; }
                set
                {
                    if (Boolean.Equals(rule422bSGSTAmt, value))
                        return;
                    rule422bSGSTAmt = value;
                    OnPropertyChanged("Rule422bSGSTAmt");
                }
            }

            private double? rule422bInvCessAmt;

            [DefaultValue(0)]
            public double? Rule422bInvCessAmt
            {
                get { return rule422bInvCessAmt; }
                set
                {
                    if (Boolean.Equals(rule422bInvCessAmt, value))
                        return;
                    rule422bInvCessAmt = value;
                    OnPropertyChanged("Rule422bInvCessAmt");
                }
            }

            /// <summary>
            /// Nullable storage for four amounts; each starts as null.
            /// </summary>
            private double? _revItcIGSTAmt;

            private double? _revItcCGSTAmt;

            private double? _revItcSGSTAmt;

            private double? _revItcInvCessAmt;

            /// <summary>
            /// Four more nullable amounts, also starting as null.
            /// </summary>
            private double? _otherIGSTAmt;

            private double? _otherCGSTAmt;

            private double? _otherSGSTAmt;

            private double? _otherInvCessAmt;

            /// <summary>
            /// Error text and code storage, both starting as null.
            /// </summary>
            private string _errorMessage;

            private string _errorCode;

            /// <summary>
            /// Subscriber list storage excluded from runtime field serialization; null means no
            /// listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

        }
    }
}
