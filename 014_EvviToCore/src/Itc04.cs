/*
 * Defines a persistence and data-binding model for a form stored across tables whose names begin
 * with FormITC04. The outer Itc04 row carries a key, client number, GSTIN, filing period and view
 * mode, and owns six observable collections: five of line-item row types and one of summary rows.
 * Each nested row type maps to its own table, is keyed by InvId, and carries an ItcId that ties it
 * back to a parent. Every property setter follows one path: compare with the stored value, return
 * if equal, otherwise store and raise PropertyChanged through the class's own OnPropertyChanged.
 * Each class keeps its own delegate field and lock-free add and remove accessors, so listeners on
 * one object hear nothing from the others.
 */
namespace EvviTo.Core
{

    //Table Name
    [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04")]
    public class Itc04 : System.ComponentModel.INotifyPropertyChanged
    {

        #region Constructors

        /// <summary>
        /// Default constructor for Itc04 class
        /// </summary>
        public Itc04() { }

        #endregion

        #region FormITC04_Primary_Common_Properties 

        /// <summary>
        /// Backing field for the parent row's primary key. It holds 0 from construction until a
        /// caller or a materializing mapper assigns it. The ForeignKey attribute on
        /// MandufacturetoJobWorker names a child column called ItcId, and every nested row type has
        /// an ItcId property whose value links that row to a parent with this key.
        /// </summary>
        private int itcId;

        /// <summary>
        /// Gets or sets the value of Itc04 ID, which is a primary key
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int ItcId
        {
            // Returns the stored key with no side effects, so reading it from a binding or a query
            // never raises PropertyChanged.
            get { return itcId; }
            // The setter is the only path that raises a change notification for the key. Writing
            // itcId directly elsewhere in the class would leave listeners unaware of the new
            // value.
            set
            {
                // Exits early on an equal value. Assigning 7 when the key is already 7 stores
                // nothing and raises no event, so bound views and change tracking do not react to
                // no-op writes.
                if (itcId == value)
                    return;

                // Storing before notifying matters: a handler that reads ItcId from inside its
                // callback sees the new value, not the old one.
                itcId = value;
                // The string must match the property name exactly, because listeners compare it
                // against property names. A mismatched literal would leave bindings on ItcId
                // showing stale data.
                OnPropertyChanged("ItcId");
            }
        }

        /// <summary>
        /// Client number for the row. It is a plain int column with no key or required attribute,
        /// so it starts at 0 and nothing here checks that it refers to an existing client.
        /// </summary>
        private int clientId;

        /// <summary>
        /// Gets or sets the value of Client ID
        /// </summary>
        public int ClientId
        {
            // Plain read of the stored value; no lookup or validation happens on access.
            get { return clientId; }
            set
            {
                // Integer comparison: setting ClientId from 3 to 3 returns here, while 3 to 4
                // falls through to store and notify.
                if (clientId == value)
                    return;

                // Assigned before OnPropertyChanged so handlers observe the updated client number.
                clientId = value;
                // Raises the event under the name "ClientId". If the property is renamed, this
                // literal has to change with it or bound listeners stop updating.
                OnPropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// Holds the GSTIN text exactly as assigned. It starts as null, and no length or format
        /// check is applied on set.
        /// </summary>
        private string gstin;

        /// <summary>
        /// Gets or sets the value of GSTIN
        /// </summary>
        public string GSTIN
        {
            // Returns null until a value is assigned, so callers formatting or comparing it must
            // handle the null case.
            get { return this.gstin; }
            set
            {
                // The ordinal comparison is exact and case-sensitive. Replacing "ab" with "AB"
                // counts as a change and notifies, null over null returns early, and an empty
                // string over null is a change.
                if (string.Equals(this.gstin, value, System.StringComparison.Ordinal))
                    return;

                // The reference is stored as given. Strings are immutable, so no copy is needed to
                // keep later caller edits out.
                this.gstin = value;
                // Notifies after the store, so the event is raised once per real change in value.
                this.OnPropertyChanged("GSTIN");
            }
        }

        /// <summary>
        /// Filing period text with no parsing. Values that differ only in padding or separators are
        /// distinct strings to the ordinal comparison below.
        /// </summary>
        private string filingPeriod;

        /// <summary>
        /// Gets or sets the value of FilingPeriod
        /// </summary>
        public string FilingPeriod
        {
            // Returns the stored string unchanged; null until assigned.
            get { return this.filingPeriod; }
            set
            {
                // Ordinal equality decides whether this is a change. Any difference in characters,
                // including case or surrounding spaces, triggers a notification.
                if (string.Equals(filingPeriod, value, System.StringComparison.Ordinal))
                    return;

                // Stored first so that a handler reacting to "FilingPeriod" reads the new text.
                filingPeriod = value;
                this.OnPropertyChanged("FilingPeriod");
            }
        }

        /// <summary>
        /// A string mode kept on the parent row. It carries no NotMapped attribute, so it is
        /// persisted with the row. The setter accepts any value, so allowed modes are not enforced
        /// here.
        /// </summary>
        private string viewMode;

        /// <summary>
        /// Gets or sets the value of ViewMode
        /// </summary>
        public string ViewMode
        {
            // Returns null until a mode is assigned.
            get { return this.viewMode; }
            set
            {
                // Same guard as the other string setters: equal ordinal text, or null replacing
                // null, leaves the field and listeners untouched.
                if (string.Equals(viewMode, value, System.StringComparison.Ordinal))
                    return;

                // Updates the mode and then raises "ViewMode" on the next line, in that order, so
                // listeners never see the old value.
                viewMode = value;
                this.OnPropertyChanged("ViewMode");
            }
        }

        #endregion

        #region Itc04 Common Properties

        /// <summary>
        /// Backing store for the first child collection. The constructor does not create it, so it
        /// is null on a freshly built Itc04, and callers must assign a collection before adding
        /// rows.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Itc04.ManufacturingtoJobWorker> mandufacturetoJobWorker;

        /// <summary>
        /// Gets or sets the value of ManufacturetoJobWorker
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("ItcId")]
        public virtual System.Collections.ObjectModel.ObservableCollection<Itc04.ManufacturingtoJobWorker> MandufacturetoJobWorker
        {
            // Returns the live collection instance, not a copy. Adding a row through this getter
            // changes the parent's collection directly and raises the collection's own change
            // event rather than this property's.
            get { return mandufacturetoJobWorker; }
            set
            {
                // object.Equals falls back to reference equality here, because
                // ObservableCollection does not override Equals. Assigning a different instance
                // holding the same rows still counts as a change and notifies; null over null
                // returns early.
                if (object.Equals(this.mandufacturetoJobWorker, value))
                    return;

                // Replacing the collection does not touch the old one. Handlers attached to the
                // previous instance's CollectionChanged stay attached to it and do not follow the
                // new instance.
                this.mandufacturetoJobWorker = value;
                // Raised only when the whole collection is swapped. Per-item adds and removes are
                // reported through the collection's CollectionChanged instead.
                this.OnPropertyChanged("MandufacturetoJobWorker");
            }
        }


        /// <summary>
        /// Second child collection, also null until assigned. Unlike the first collection, it
        /// carries no ForeignKey attribute.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturing> jobWorkertoManufacture;

        /// <summary>
        /// Gets or sets the value of JobWorkertoManufacture
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturing> JobWorkertoManufacture
        {
            // Returns the stored instance; callers that add rows mutate it in place.
            get { return jobWorkertoManufacture; }
            set
            {
                // Reference comparison, as for the first collection: only a different instance or
                // a switch between null and non-null gets past this check.
                if (object.Equals(this.jobWorkertoManufacture, value))
                    return;

                // Stores the new instance, which may be null, before listeners are told.
                this.jobWorkertoManufacture = value;
                // The name passed is the property name JobWorkertoManufacture; a binding on that
                // path refreshes to the new collection.
                this.OnPropertyChanged("JobWorkertoManufacture");
            }
        }

        /// <summary>
        /// Collection of rows from the table ending in Table5A. The property name adds an
        /// underscore before Table5A, and the notification string below uses that property name,
        /// not the field name.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturingTable5A> jobWorkertoManufactureTable5A;

        /// <summary>
        /// Gets or sets the value of JobWorkertoManufacture_Table_5A
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturingTable5A> JobWorkertoManufacture_Table5A
        {
            // Returns null until a collection is assigned.
            get { return jobWorkertoManufactureTable5A; }
            set
            {
                // Equal references, including two nulls, leave the property unchanged and silent.
                if (object.Equals(jobWorkertoManufactureTable5A, value))
                    return;
                // Stores the new reference, which may be null. Assigning null drops the parent's
                // hold on the previous rows and still notifies listeners.
                jobWorkertoManufactureTable5A = value;
                // The literal "JobWorkertoManufacture_Table5A" matches the public property name
                // including its underscore, which is what binding listeners compare against.
                this.OnPropertyChanged("JobWorkertoManufacture_Table5A");
            }
        }

        /// <summary>
        /// Collection of rows for the table ending in Table5B; null until assigned.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturingTable5B> jobWorkertoManufactureTable5B;

        /// <summary>
        /// Gets or sets the value of JobWorkertoManufacture_Table5B
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturingTable5B> JobWorkertoManufacture_Table5B
        {
            // Returns the current instance; changes to its items do not pass through this
            // property.
            get { return this.jobWorkertoManufactureTable5B; }
            set
            {
                // Reference equality check; a new instance with identical rows still notifies.
                if (object.Equals(this.jobWorkertoManufactureTable5B, value))
                    return;

                // The store happens before notification so handlers reading the property get the
                // new collection.
                this.jobWorkertoManufactureTable5B = value;
                this.OnPropertyChanged("JobWorkertoManufacture_Table5B");
            }
        }

        /// <summary>
        /// Collection of rows for the table ending in Table5C; null until assigned.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturingTable5C> jobWorkertoManufactureTable5C;

        /// <summary>
        /// Gets or sets the value of JobWorkertoManufacture_Table5C
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<Itc04.JobWorkertoManufacturingTable5C> JobWorkertoManufacture_Table5C
        {
            // Returns the stored collection or null.
            get { return jobWorkertoManufactureTable5C; }
            set
            {
                // Returns early for the same instance, so reassigning the current collection
                // raises nothing.
                if (object.Equals(jobWorkertoManufactureTable5C, value))
                    return;

                // Replaces the reference and then raises "JobWorkertoManufacture_Table5C",
                // matching the property name.
                jobWorkertoManufactureTable5C = value;
                this.OnPropertyChanged("JobWorkertoManufacture_Table5C");
            }
        }

        /// <summary>
        /// Holds Itc04SummaryDetail rows. Nothing here limits the collection to one entry, so
        /// callers that expect a single summary must choose among the rows themselves.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Itc04.Itc04SummaryDetail> itc04Summary;

        /// <summary>
        /// Gets or sets the value of Itc04Summary
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<Itc04.Itc04SummaryDetail> Itc04Summary
        {
            // Returns the live summary collection, or null before assignment.
            get { return this.itc04Summary; }
            set
            {
                // Reference equality decides a change, as for the line-item collections.
                if (object.Equals(this.itc04Summary, value))
                    return;
                // Stores the new collection; the old one is no longer reachable through this
                // parent.
                this.itc04Summary = value;
                this.OnPropertyChanged("Itc04Summary");
            }
        }

        #endregion

        /// <summary>
        /// OnPropertyChanged the specified propertyName.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate field into a local first. If another thread unsubscribes the
            // last handler between the null check and the call, the local still holds the list
            // that was checked, so the call cannot hit a null reference.
            System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
            // With no subscribers, the method returns without allocating event arguments.
            if (handler != null)
            {
                // Handlers run synchronously on the caller's thread in subscription order. If one
                // throws, the exception propagates out of the property setter after the field has
                // already been updated, and later handlers in the list do not run.
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Occurs when property changed.
        /// </summary>
        [System.NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Occurs when property changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Custom add accessor that merges the new handler into the shared delegate field
            // without a lock. It retries a compare-and-swap until no other thread has changed the
            // field in between.
            add
            {
                // Takes an initial snapshot of the current handler list, which is null when nobody
                // has subscribed yet.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // Holds the snapshot that the combined delegate is built from, so the swap can
                // confirm the field has not changed since.
                System.ComponentModel.PropertyChangedEventHandler assumed;
                do
                {
                    // Each pass starts from the value last seen in the field: either the initial
                    // read, or the value CompareExchange reported on a failed swap.
                    assumed = handler;
                    // Delegate.Combine returns a new list and leaves the snapshot untouched.
                    // Combining null with A yields A, and combining A with a null handler yields
                    // A, so adding null changes nothing.
                    System.ComponentModel.PropertyChangedEventHandler combined =
                        (System.ComponentModel.PropertyChangedEventHandler)
                        System.Delegate.Combine(assumed, value);
                    // CompareExchange writes the combined list only if the field still equals the
                    // snapshot, and always returns what it found. Example: threads adding A and B
                    // both read null; one swap succeeds with A, the other gets A back instead of
                    // null, so that thread loops, builds A+B and succeeds.
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref this.propertyChanged, combined, assumed);
                } while (handler != assumed);
            }

            // Removal uses the same lock-free retry loop as add, so concurrent adds and removes on
            // one object never overwrite each other's changes.
            remove
            {
                // Snapshot of the list to remove from; null if there are no handlers.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler assumed;
                do
                {
                    // Refreshes the snapshot on each pass, so a retry removes from the list
                    // another thread just installed.
                    assumed = handler;
                    // Delegate.Remove takes out the last occurrence of the handler. If the handler
                    // is absent, the same list comes back; removing the only handler yields null,
                    // which makes OnPropertyChanged skip raising.
                    System.ComponentModel.PropertyChangedEventHandler removed =
                        (System.ComponentModel.PropertyChangedEventHandler)
                        System.Delegate.Remove(assumed, value);
                    // The swap succeeds only if no other thread changed the field since the
                    // snapshot. Otherwise the returned value becomes the next snapshot and the
                    // removal is retried.
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref this.propertyChanged, removed, assumed);
                } while (handler != assumed);
            }
        }

        /// <summary>
        /// Table name attribute for MandufacturetoJobWorker
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04ManufacturetoJobWorker")]

        //ManufacturingtoJobWorker
        public class ManufacturingtoJobWorker : System.ComponentModel.INotifyPropertyChanged
        {

            #region MandufacturetoJobWorker_Common_Properties 

            /// <summary>
            /// Line-item row type mapped to its own table and held in the parent's
            /// MandufacturetoJobWorker collection. InvId is the row's own primary key and starts at
            /// 0. The class keeps its own delegate field and event, separate from the parent's.
            /// </summary>
            private int invId;
            /// <summary>
            /// Gets or sets the value of InvId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int InvId
            {
                // Reads the row key without side effects.
                get { return this.invId; }
                set
                {
                    // Skips the store and the event when the same key is reassigned, for example
                    // setting 12 over 12.
                    if (this.invId == value)
                        return;

                    // Stored before the "InvId" notification, so a handler reading InvId sees the
                    // new key.
                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Parent link for this row. Required on a non-nullable int is met by any value,
            /// including the default 0, so the row's tie to an Itc04 depends on the number actually
            /// assigned. The parent's ForeignKey attribute names this column.
            /// </summary>
            private int itcId;
            /// <summary>
            /// Gets or sets the value of ItcId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int ItcId
            {
                // Returns the stored parent key; 0 until assigned.
                get { return this.itcId; }
                set
                {
                    // Reassigning the same parent key is a no-op; moving the row to another
                    // parent's key stores the value and notifies.
                    if (this.itcId == value)
                        return;

                    // The new parent key is written first and only then announced under "ItcId".
                    this.itcId = value;
                    this.OnPropertyChanged("ItcId");
                }
            }

            /// <summary>
            /// The backing field is named uploadFlag while the public property is ctlUploadFlag.
            /// The notification below uses the property name, which is what binding listeners
            /// match.
            /// </summary>
            private string uploadFlag;
            /// <summary>
            /// Gets or sets the value of ctlUploadFlag
            /// </summary>
            public string ctlUploadFlag
            {
                // Returns the flag text as stored, null until set.
                get { return uploadFlag; }
                set
                {
                    // Ordinal equality on the flag text, so a change in letter case alone still
                    // notifies.
                    if (string.Equals(uploadFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ctlUploadFlag", the public name rather than the field
                    // name.
                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Action flag text, persisted as an ordinary column. The setter accepts any string,
            /// including null and empty.
            /// </summary>
            private string actionFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlag
            /// </summary>
            public string ActionFlag
            {
                // Returns the stored flag text.
                get { return actionFlag; }
                set
                {
                    // Equal ordinal text leaves the row unchanged and silent; null over null also
                    // returns here.
                    if (string.Equals(actionFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Field update precedes the notification so listeners read the new flag.
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// First of the int validation flags. NotMapped keeps it out of the table, so its value
            /// lives only in memory and is 0 in any freshly constructed row, including one a mapper
            /// builds when reading.
            /// </summary>
            private int actionFlagValidationFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlagValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                // Returns the in-memory flag value.
                get { return actionFlagValidationFlag; }
                set
                {
                    // Integer guard: setting the flag to its current value raises nothing, so a
                    // listener hears only about real transitions such as 0 to 1.
                    if (actionFlagValidationFlag == value)
                        return;

                    // Records the new flag value before announcing it.
                    actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// CTIN text for the row, stored as given with no format check.
            /// </summary>
            private string ctin;
            /// <summary>
            /// Gets or sets the value of CTIN
            /// </summary>
            public string CTIN
            {
                // Returns null until a CTIN is assigned.
                get { return ctin; }
                set
                {
                    // A value that differs from the stored one only by case or a trailing space
                    // counts as a change.
                    if (string.Equals(ctin, value, System.StringComparison.Ordinal))
                        return;

                    // Stores the new CTIN, then notifies under "CTIN".
                    ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CTIN. The setter stores whatever int it receives; the
            /// class itself attaches no meaning to particular numbers.
            /// </summary>
            private int ctinValidationFlag;
            /// <summary>
            /// Gets or sets the value of CTINValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CTINValidationFlag
            {
                // Plain read of the in-memory flag.
                get { return ctinValidationFlag; }
                set
                {
                    // Returns early when the flag already holds this number.
                    if (ctinValidationFlag == value)
                        return;

                    // Updates then notifies under "CTINValidationFlag", matching the property
                    // name.
                    ctinValidationFlag = value;
                    OnPropertyChanged("CTINValidationFlag");
                }
            }

            /// <summary>
            /// State code text for the job worker on this row. Because it is a string, "7" and "07"
            /// are different values to the ordinal comparison below.
            /// </summary>
            private string jobWorkerStateCode;
            /// <summary>
            /// Gets or sets the value of JobWorkerStateCode
            /// </summary>
            public string JobWorkerStateCode
            {
                // Returns the stored code text.
                get { return jobWorkerStateCode; }
                set
                {
                    // Ordinal comparison: any character difference counts as a change.
                    if (string.Equals(jobWorkerStateCode, value, System.StringComparison.Ordinal))
                        return;

                    // Assigned before the notification, following the same order as every other
                    // setter.
                    jobWorkerStateCode = value;
                    this.OnPropertyChanged("JobWorkerStateCode");
                }
            }

            /// <summary>
            /// Unmapped companion flag for JobWorkerStateCode, reset to 0 in each new instance.
            /// </summary>
            private int jobWorkerStateCodeValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerStateCodeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerStateCodeValidationFlag
            {
                // Returns the in-memory flag.
                get { return jobWorkerStateCodeValidationFlag; }
                set
                {
                    // Same-value writes stop here with no event.
                    if (jobWorkerStateCodeValidationFlag == value)
                        return;

                    // Stores the flag, then raises the event for its property name.
                    jobWorkerStateCodeValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerStateCodeValidationFlag");
                }
            }

            /// <summary>
            /// Challan number text. No uniqueness is enforced here, so two rows in the same
            /// collection can carry the same number.
            /// </summary>
            private string challanNum;
            /// <summary>
            /// Gets or sets the value of ChallanNum
            /// </summary>
            public string ChallanNum
            {
                // Returns the stored number text, null until set.
                get { return challanNum; }
                set
                {
                    // Exact ordinal comparison on the challan number.
                    if (string.Equals(challanNum, value, System.StringComparison.Ordinal))
                        return;

                    // New number stored, then announced under "ChallanNum".
                    challanNum = value;
                    this.OnPropertyChanged("ChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with ChallanNum.
            /// </summary>
            private int challanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of ChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return challanNumValidationFlag; }
                set
                {
                    // Unchanged flag values raise nothing.
                    if (challanNumValidationFlag == value)
                        return;

                    // Stores and notifies in that order.
                    challanNumValidationFlag = value;
                    this.OnPropertyChanged("ChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable date for the challan. Null means no date has been set, and the
            /// DisplayFormat attribute affects only how the value is shown, not what is stored.
            /// </summary>
            private System.Nullable<System.DateTime> challanDate;
            /// <summary>
            /// Gets or sets the value of ChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> ChallanDate
            {
                // Returns null when no date is set; callers formatting it must check HasValue.
                get { return challanDate; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null against any date as
                    // different. Two dates with the same ticks but a different DateTimeKind
                    // compare equal, so changing only the kind stores nothing and raises no event.
                    if (System.Nullable.Equals(challanDate, value))
                        return;

                    // Stores the date or null, then raises "ChallanDate".
                    challanDate = value;
                    this.OnPropertyChanged("ChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with ChallanDate.
            /// </summary>
            private int challanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of ChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return challanDateValidationFlag; }
                set
                {
                    // Same-value writes are ignored.
                    if (challanDateValidationFlag == value)
                        return;

                    // Stores then notifies.
                    challanDateValidationFlag = value;
                    this.OnPropertyChanged("ChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Goods type text, persisted as given; the setter does not restrict it to a fixed
            /// list.
            /// </summary>
            private string goodsType;
            /// <summary>
            /// Gets or sets the value of GoodsType
            /// </summary>
            public string GoodsType
            {
                // Returns null until set.
                get { return goodsType; }
                set
                {
                    // Ordinal comparison decides whether the type text changed.
                    if (string.Equals(goodsType, value, System.StringComparison.Ordinal))
                        return;

                    // Stored before the "GoodsType" event is raised.
                    goodsType = value;
                    this.OnPropertyChanged("GoodsType");
                }
            }

            /// <summary>
            /// Unmapped flag paired with GoodsType.
            /// </summary>
            private int goodsTypeValidationFlag;
            /// <summary>
            /// Gets or sets the value of GoodsTypeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int GoodsTypeValidationFlag
            {
                // Returns the flag value.
                get { return goodsTypeValidationFlag; }
                set
                {
                    // Equal ints return early.
                    if (goodsTypeValidationFlag == value)
                        return;

                    // Stores and announces the new flag.
                    goodsTypeValidationFlag = value;
                    this.OnPropertyChanged("GoodsTypeValidationFlag");
                }
            }

            /// <summary>
            /// Free-text description of the goods on this row, with no length limit applied here.
            /// </summary>
            private string descriptionOfGoods;
            /// <summary>
            /// Gets or sets the value of DescriptionOfGoods
            /// </summary>
            public string DescriptionOfGoods
            {
                // Returns the stored description.
                get { return descriptionOfGoods; }
                set
                {
                    // Any character-level difference, including whitespace, counts as a change.
                    if (string.Equals(descriptionOfGoods, value, System.StringComparison.Ordinal))
                        return;

                    // Updates then notifies under "DescriptionOfGoods".
                    descriptionOfGoods = value;
                    this.OnPropertyChanged("DescriptionOfGoods");
                }
            }

            /// <summary>
            /// Unmapped flag paired with DescriptionOfGoods.
            /// </summary>
            private int descriptionOfGoodsValidationFlag;
            /// <summary>
            /// Gets or sets the value of DescriptionOfGoodsValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int DescriptionOfGoodsValidationFlag
            {
                // Returns the flag value.
                get { return descriptionOfGoodsValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (descriptionOfGoodsValidationFlag == value)
                        return;

                    // Stores then raises the event.
                    descriptionOfGoodsValidationFlag = value;
                    this.OnPropertyChanged("DescriptionOfGoodsValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for the quantity. The property is named UnitofMeasure even though its
            /// summary says UQC, and the notification string follows the property name.
            /// </summary>
            private string unitofMeasure;
            /// <summary>
            /// Gets or sets the value of UQC
            /// </summary>
            public string UnitofMeasure
            {
                // Returns the stored unit text.
                get { return unitofMeasure; }
                set
                {
                    // Ordinal comparison, so differently cased unit codes are distinct values.
                    if (string.Equals(unitofMeasure, value, System.StringComparison.Ordinal))
                        return;

                    // Stores the unit, then raises "UnitofMeasure".
                    unitofMeasure = value;
                    this.OnPropertyChanged("UnitofMeasure");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasure.
            /// </summary>
            private int unitofMeasureValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureValidationFlag
            {
                // Returns the flag value.
                get { return unitofMeasureValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (unitofMeasureValidationFlag == value)
                        return;

                    // Stores and notifies.
                    unitofMeasureValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity. The DefaultValue attribute is metadata only and assigns nothing,
            /// so the field starts as null, not 0, until set.
            /// </summary>
            private System.Nullable<double> quantity;
            /// <summary>
            /// Gets or sets the value of Quantity
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> Quantity
            {
                // Returns null when no quantity has been assigned; callers that sum rows must
                // decide how to treat that case.
                get { return quantity; }
                set
                {
                    // Nullable.Equals on doubles: null to 0 counts as a change, 0.0 and -0.0 are
                    // equal, NaN over NaN is treated as equal and skipped, and 2.5 to 2.50000001
                    // notifies.
                    if (System.Nullable.Equals(quantity, value))
                        return;

                    // Stores the quantity or null, then raises "Quantity".
                    quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }

            /// <summary>
            /// Unmapped flag paired with Quantity.
            /// </summary>
            private int quantityValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityValidationFlag
            {
                // Returns the flag value.
                get { return quantityValidationFlag; }
                set
                {
                    // No event when the flag is unchanged.
                    if (quantityValidationFlag == value)
                        return;

                    // Stores and notifies.
                    quantityValidationFlag = value;
                    this.OnPropertyChanged("QuantityValidationFlag");
                }
            }

            /// <summary>
            /// Nullable taxable value. The DefaultValue attribute does not initialize it, so it
            /// reads null until assigned. Nothing in the class computes it from quantity or rates.
            /// </summary>
            private System.Nullable<double> taxableValue;
            /// <summary>
            /// Gets or sets the value of TaxableValue
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> TaxableValue
            {
                // Returns the stored amount or null.
                get { return taxableValue; }
                set
                {
                    // Exact double comparison: any difference in the stored bits other than the
                    // sign of zero counts as a change.
                    if (System.Nullable.Equals(taxableValue, value))
                        return;

                    // Stores then raises "TaxableValue".
                    taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Unmapped flag paired with TaxableValue.
            /// </summary>
            private int taxableValueValidationFlag;
            /// <summary>
            /// Gets or sets the value of TaxableValueValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int TaxableValueValidationFlag
            {
                // Returns the flag value.
                get { return taxableValueValidationFlag; }
                set
                {
                    // Equal values stop here.
                    if (taxableValueValidationFlag == value)
                        return;

                    // Stores and notifies.
                    taxableValueValidationFlag = value;
                    this.OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// IGST rate stored as entered. No range is checked, and the value is not tied to the
            /// CGST and SGST rates below.
            /// </summary>
            private System.Nullable<double> igstTaxRate;
            /// <summary>
            /// Gets or sets the value of IGSTTaxRate
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> IGSTTaxRate
            {
                // Returns the rate or null.
                get { return igstTaxRate; }
                set
                {
                    // Null-aware double comparison, as for the other nullable amounts.
                    if (System.Nullable.Equals(igstTaxRate, value))
                        return;

                    // Stores the rate, then raises "IGSTTaxRate".
                    igstTaxRate = value;
                    this.OnPropertyChanged("IGSTTaxRate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with IGSTTaxRate.
            /// </summary>
            private int igstTaxRateValidationFlag;
            /// <summary>
            /// Gets or sets the value of IGSTTaxRateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int IGSTTaxRateValidationFlag
            {
                // Returns the flag value.
                get { return igstTaxRateValidationFlag; }
                set
                {
                    // Unchanged flag, no event.
                    if (igstTaxRateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    igstTaxRateValidationFlag = value;
                    this.OnPropertyChanged("IGSTTaxRateValidationFlag");
                }
            }

            /// <summary>
            /// CGST rate as a nullable double, set independently of the IGST and SGST rates; no sum
            /// or split is enforced.
            /// </summary>
            private System.Nullable<double> cgstTaxRate;
            /// <summary>
            /// Gets or sets the value of CGSTTaxRate
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> CGSTTaxRate
            {
                // Returns the rate or null.
                get { return cgstTaxRate; }
                set
                {
                    // Null and a value differ; two equal doubles return early.
                    if (System.Nullable.Equals(cgstTaxRate, value))
                        return;

                    // Stores the rate, then raises "CGSTTaxRate".
                    cgstTaxRate = value;
                    this.OnPropertyChanged("CGSTTaxRate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CGSTTaxRate.
            /// </summary>
            private int cgstTaxRateValidationFlag;
            /// <summary>
            /// Gets or sets the value of CGSTTaxRateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CGSTTaxRateValidationFlag
            {
                // Returns the flag value.
                get { return cgstTaxRateValidationFlag; }
                set
                {
                    // Same value returns early.
                    if (cgstTaxRateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    cgstTaxRateValidationFlag = value;
                    this.OnPropertyChanged("CGSTTaxRateValidationFlag");
                }
            }

            /// <summary>
            /// SGST rate as a nullable double; setting it leaves CGSTTaxRate untouched.
            /// </summary>
            private System.Nullable<double> sgstTaxRate;
            /// <summary>
            /// Gets or sets the value of SGSTTaxRate
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> SGSTTaxRate
            {
                // Returns the rate or null.
                get { return sgstTaxRate; }
                set
                {
                    // Null-aware comparison decides whether to store.
                    if (System.Nullable.Equals(sgstTaxRate, value))
                        return;

                    // Stores then raises "SGSTTaxRate".
                    sgstTaxRate = value;
                    this.OnPropertyChanged("SGSTTaxRate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with SGSTTaxRate.
            /// </summary>
            private int sgstTaxRateValidationFlag;
            /// <summary>
            /// Gets or sets the value of SGSTTaxRateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int SGSTTaxRateValidationFlag
            {
                // Returns the flag value.
                get { return sgstTaxRateValidationFlag; }
                set
                {
                    // Equal flag values are ignored.
                    if (sgstTaxRateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    sgstTaxRateValidationFlag = value;
                    this.OnPropertyChanged("SGSTTaxRateValidationFlag");
                }
            }

            /// <summary>
            /// Cess amount as a nullable double. It is not derived from the rates or the taxable
            /// value in this class; whatever is assigned is stored.
            /// </summary>
            private System.Nullable<double> cessTax;
            /// <summary>
            /// Gets or sets the value of CessTax
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> CessTax
            {
                // Returns the amount or null.
                get { return cessTax; }
                set
                {
                    // Same nullable equality rule as the other amounts.
                    if (System.Nullable.Equals(cessTax, value))
                        return;

                    // Stores then raises "CessTax".
                    cessTax = value;
                    this.OnPropertyChanged("CessTax");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CessTax, the last of this row's validation flags.
            /// </summary>
            private int cessTaxValidationFlag;
            /// <summary>
            /// Gets or sets the value of CessTaxValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CessTaxValidationFlag
            {
                // Returns the flag value.
                get { return cessTaxValidationFlag; }
                set
                {
                    // No event on an unchanged value.
                    if (cessTaxValidationFlag == value)
                        return;

                    // Stores and notifies.
                    cessTaxValidationFlag = value;
                    this.OnPropertyChanged("CessTaxValidationFlag");
                }
            }

            /// <summary>
            /// Error text for the row. It lacks NotMapped, so unlike the validation flags it is
            /// persisted with the row.
            /// </summary>
            private string errorMessage;
            /// <summary>
            /// Gets or sets the value of ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                // Returns the stored message, null until set.
                get { return errorMessage; }
                set
                {
                    // Ordinal comparison on the message text.
                    if (string.Equals(errorMessage, value, System.StringComparison.Ordinal))
                        return;

                    // Stores the message, then raises "ErrorMessage".
                    errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Error code kept as text, so "1" and "01" are different codes to the comparison
            /// below. Like ErrorMessage, it is a mapped column.
            /// </summary>
            private string errorCode;
            /// <summary>
            /// Gets or sets the value of ErrorCode
            /// </summary>
            public string ErrorCode
            {
                // Returns the stored code.
                get { return errorCode; }
                set
                {
                    // Equal ordinal text returns early.
                    if (string.Equals(errorCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for ManufacturingtoJobWorker class
            /// </summary>
            public ManufacturingtoJobWorker() { }

            #endregion

            #region Events

            #region System_ComponentModel_INotifyPropertyChanged_Members

            /// <summary>
            /// OnPropertyChanged the specified propertyName.
            /// </summary>
            /// <param name="propertyName">Property name.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Same local copy as in the parent's OnPropertyChanged, so an unsubscribe racing
                // with this call cannot cause a null invocation.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // Returns quietly when no one has subscribed to this row.
                if (handler != null)
                {
                    // The sender is this row, not the parent Itc04, so a listener on the parent
                    // does not hear about changes inside child rows.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// occurence of event.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// occurence of event.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // The row's add accessor runs its own compare-and-swap loop on its own field;
                // subscribing to a row never subscribes to the parent or to other rows.
                add
                {
                    // Initial read of this row's handler list, possibly null.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt; refreshed from CompareExchange's result after
                        // a failed swap.
                        assumed = handler;
                        // Builds a new combined list. The snapshot itself is never modified, so
                        // other threads still reading it are unaffected.
                        System.ComponentModel.PropertyChangedEventHandler combined =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Combine(assumed, value);
                        // Publishes the combined list only if the field still holds the snapshot;
                        // otherwise the loop retries with the value another thread wrote.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }

                // Lock-free removal for this row's handlers, mirroring the add accessor.
                remove
                {
                    // Reads the list to remove from.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Removing a handler that was never added returns the same list, so the
                        // swap writes back an identical value and the loop ends after one pass.
                        System.ComponentModel.PropertyChangedEventHandler removed =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Remove(assumed, value);
                        // Retries until the removal is published against an unchanged field.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Table name attribute for JobWorkertoManufacture
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04JobWorkertoManufacture")]

        //JobWorkertoManufacturing
        public class JobWorkertoManufacturing : System.ComponentModel.INotifyPropertyChanged
        {

            #region JobWorkertoManufacture_Common_Properties 

            /// <summary>
            /// Line-item row type held in the parent's JobWorkertoManufacture collection and mapped
            /// to its own table. Alongside the shared key, parent link and error fields, it records
            /// challan references, invoice details and quantities. InvId is this row's own key and
            /// starts at 0.
            /// </summary>
            private int invId;
            /// <summary>
            /// Gets or sets the value of InvId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int InvId
            {
                // Returns the row key.
                get { return this.invId; }
                set
                {
                    // Same-key writes do nothing.
                    if (this.invId == value)
                        return;

                    // Stores the key, then notifies under "InvId".
                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Parent link column. Required on an int is satisfied by the default 0, so the link is
            /// only as good as the value assigned. The parent's JobWorkertoManufacture property has
            /// no ForeignKey attribute naming this column.
            /// </summary>
            private int itcId;
            /// <summary>
            /// Gets or sets the value of ItcId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int ItcId
            {
                // Returns the parent key; 0 until set.
                get { return this.itcId; }
                set
                {
                    // Reassigning the same parent key is ignored.
                    if (this.itcId == value)
                        return;

                    // Updates the link, then announces it under "ItcId".
                    this.itcId = value;
                    this.OnPropertyChanged("ItcId");
                }
            }

            /// <summary>
            /// Field named uploadFlag behind the property ctlUploadFlag; the event below uses the
            /// property name.
            /// </summary>
            private string uploadFlag;
            /// <summary>
            /// Gets or sets the value of ctlUploadFlag
            /// </summary>
            public string ctlUploadFlag
            {
                // Returns the flag text or null.
                get { return this.uploadFlag; }
                set
                {
                    // Ordinal check, so a case-only change still notifies.
                    if (string.Equals(this.uploadFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and raises "ctlUploadFlag".
                    this.uploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Action flag text with no value list enforced by the setter.
            /// </summary>
            private string actionFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlag
            /// </summary>
            public string ActionFlag
            {
                // Returns the stored flag.
                get { return this.actionFlag; }
                set
                {
                    // Equal text, or null over null, returns early.
                    if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then notifies.
                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// In-memory validation flag for ActionFlag; NotMapped keeps it out of the table.
            /// </summary>
            private int actionFlagValidationFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlagValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                // Returns the flag value.
                get { return this.actionFlagValidationFlag; }
                set
                {
                    // Only real transitions get past this check.
                    if (this.actionFlagValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.actionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// CTIN text for this row, separate from the JobWorkerCTIN property further down; both
            /// are stored independently.
            /// </summary>
            private string ctin;
            /// <summary>
            /// Gets or sets the value of CTIN
            /// </summary>
            public string CTIN
            {
                // Returns null until set.
                get { return this.ctin; }
                set
                {
                    // Ordinal equality on the CTIN text.
                    if (string.Equals(this.ctin, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "CTIN".
                    this.ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CTIN.
            /// </summary>
            private int ctinValidationFlag;
            /// <summary>
            /// Gets or sets the value of CTINValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CTINValidationFlag
            {
                // Returns the flag value.
                get { return this.ctinValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.ctinValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.ctinValidationFlag = value;
                    this.OnPropertyChanged("CTINValidationFlag");
                }
            }

            /// <summary>
            /// State code text for this row, distinct from JobWorkerStateCode below; changing one
            /// does not touch the other.
            /// </summary>
            private string stateCode;
            /// <summary>
            /// Gets or sets the value of StateCode
            /// </summary>
            public string StateCode
            {
                // Returns the stored code.
                get { return this.stateCode; }
                set
                {
                    // Ordinal comparison, so "9" and "09" differ.
                    if (string.Equals(this.stateCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "StateCode".
                    this.stateCode = value;
                    this.OnPropertyChanged("StateCode");
                }
            }

            /// <summary>
            /// Unmapped flag paired with StateCode.
            /// </summary>
            private int stateCodeValidationFlag;
            /// <summary>
            /// Gets or sets the value of StateCodeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int StateCodeValidationFlag
            {
                // Returns the flag value.
                get { return this.stateCodeValidationFlag; }
                set
                {
                    // Unchanged value, no event.
                    if (this.stateCodeValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.stateCodeValidationFlag = value;
                    this.OnPropertyChanged("StateCodeValidationFlag");
                }
            }

            /// <summary>
            /// Nature of transaction as free text; no set of allowed values is checked here.
            /// </summary>
            private string natureofTransaction;
            /// <summary>
            /// Gets or sets the value of NatureofTransaction
            /// </summary>
            public string NatureofTransaction
            {
                // Returns the stored text.
                get { return this.natureofTransaction; }
                set
                {
                    // Ordinal comparison decides a change.
                    if (string.Equals(this.natureofTransaction, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "NatureofTransaction".
                    this.natureofTransaction = value;
                    this.OnPropertyChanged("NatureofTransaction");
                }
            }

            /// <summary>
            /// Unmapped flag paired with NatureofTransaction.
            /// </summary>
            private int natureofTransactionValidationFlag;
            /// <summary>
            /// Gets or sets the value of NatureofTransactionValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int NatureofTransactionValidationFlag
            {
                // Returns the flag value.
                get { return this.natureofTransactionValidationFlag; }
                set
                {
                    // Same value returns early.
                    if (this.natureofTransactionValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.natureofTransactionValidationFlag = value;
                    this.OnPropertyChanged("NatureofTransactionValidationFlag");
                }
            }

            /// <summary>
            /// Challan number this row refers back to, as text; nothing here checks that it matches
            /// a row in the other collection.
            /// </summary>
            private string originalChallanNum;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNum
            /// </summary>
            public string OriginalChallanNum
            {
                // Returns the stored number.
                get { return this.originalChallanNum; }
                set
                {
                    // Exact ordinal match required for a no-op.
                    if (string.Equals(this.originalChallanNum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "OriginalChallanNum".
                    this.originalChallanNum = value;
                    this.OnPropertyChanged("OriginalChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanNum.
            /// </summary>
            private int originalChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanNumValidationFlag; }
                set
                {
                    // Equal flags stop here.
                    if (this.originalChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanNumValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable date of the referenced challan. The DisplayFormat attribute shapes display
            /// only; the stored value keeps its time part if one is assigned.
            /// </summary>
            private System.Nullable<System.DateTime> originalChallanDate;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> OriginalChallanDate
            {
                // Returns null when unset.
                get { return this.originalChallanDate; }
                set
                {
                    // Two nulls are equal; null versus a date is a change; equal ticks with a
                    // different kind are treated as equal.
                    if (System.Nullable.Equals(this.originalChallanDate, value))
                        return;

                    // Stores then raises "OriginalChallanDate".
                    this.originalChallanDate = value;
                    this.OnPropertyChanged("OriginalChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanDate.
            /// </summary>
            private int originalChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanDateValidationFlag; }
                set
                {
                    // No event for an unchanged flag.
                    if (this.originalChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanDateValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// The job worker's own challan number as text, kept apart from OriginalChallanNum.
            /// </summary>
            private string jobWorkerChallanNum;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanNum
            /// </summary>
            public string JobWorkerChallanNum
            {
                // Returns the stored number.
                get { return this.jobWorkerChallanNum; }
                set
                {
                    // Ordinal comparison on the number text.
                    if (string.Equals(this.jobWorkerChallanNum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "JobWorkerChallanNum".
                    this.jobWorkerChallanNum = value;
                    this.OnPropertyChanged("JobWorkerChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerChallanNum.
            /// </summary>
            private int jobWorkerChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerChallanNumValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.jobWorkerChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerChallanNumValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable date of the job worker's challan; no ordering against OriginalChallanDate
            /// is enforced.
            /// </summary>
            private System.Nullable<System.DateTime> jobWorkerChallanDate;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> JobWorkerChallanDate
            {
                // Returns the date or null.
                get { return this.jobWorkerChallanDate; }
                set
                {
                    // Null-aware date comparison as in the other date setters.
                    if (System.Nullable.Equals(this.jobWorkerChallanDate, value))
                        return;

                    // Stores then raises "JobWorkerChallanDate".
                    this.jobWorkerChallanDate = value;
                    this.OnPropertyChanged("JobWorkerChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerChallanDate.
            /// </summary>
            private int jobWorkerChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerChallanDateValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.jobWorkerChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerChallanDateValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Job worker CTIN text. The field is jobWorkerCtin, while the property and the event
            /// name use the upper-case CTIN spelling.
            /// </summary>
            private string jobWorkerCtin;
            /// <summary>
            /// Gets or sets the value of JobWorkerCTIN
            /// </summary>
            public string JobWorkerCTIN
            {
                // Returns the stored text.
                get { return jobWorkerCtin; }
                set
                {
                    // Ordinal comparison, so a case change in the identifier is a change.
                    if (string.Equals(jobWorkerCtin, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "JobWorkerCTIN", matching the property's casing.
                    jobWorkerCtin = value;
                    this.OnPropertyChanged("JobWorkerCTIN");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerCTIN.
            /// </summary>
            private int jobWorkerCtinValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerCTINValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerCTINValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerCtinValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.jobWorkerCtinValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerCtinValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerCTINValidationFlag");
                }
            }

            /// <summary>
            /// Job worker's state code as text, independent of StateCode above.
            /// </summary>
            private string jobWorkerStateCode;
            /// <summary>
            /// Gets or sets the value of JobWorkerStateCode
            /// </summary>
            public string JobWorkerStateCode
            {
                // Returns the stored code.
                get { return this.jobWorkerStateCode; }
                set
                {
                    // Ordinal check on the code text.
                    if (string.Equals(jobWorkerStateCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "JobWorkerStateCode".
                    jobWorkerStateCode = value;
                    this.OnPropertyChanged("JobWorkerStateCode");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerStateCode.
            /// </summary>
            private int jobWorkerStateCodeValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerStateCodeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerStateCodeValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerStateCodeValidationFlag; }
                set
                {
                    // Unchanged flag, no event.
                    if (this.jobWorkerStateCodeValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerStateCodeValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerStateCodeValidationFlag");
                }
            }

            /// <summary>
            /// Invoice number text for this row; this class names it InvoiceNum, while the Table5C
            /// row uses InvoiceNo.
            /// </summary>
            private string invoiceNum;
            /// <summary>
            /// Gets or sets the value of InvoiceNum
            /// </summary>
            public string InvoiceNum
            {
                // Returns the stored number.
                get { return this.invoiceNum; }
                set
                {
                    // Exact ordinal match required to skip.
                    if (string.Equals(this.invoiceNum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "InvoiceNum".
                    this.invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with InvoiceNum.
            /// </summary>
            private int invoiceNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of InvoiceNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int InvoiceNumValidationFlag
            {
                // Returns the flag value.
                get { return this.invoiceNumValidationFlag; }
                set
                {
                    // Same value returns early.
                    if (this.invoiceNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.invoiceNumValidationFlag = value;
                    this.OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable invoice date; null when not supplied.
            /// </summary>
            private System.Nullable<System.DateTime> invoiceDate;
            /// <summary>
            /// Gets or sets the value of InvoiceDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> InvoiceDate
            {
                // Returns the date or null.
                get { return this.invoiceDate; }
                set
                {
                    // Nullable.Equals decides whether the date changed.
                    if (System.Nullable.Equals(this.invoiceDate, value))
                        return;

                    // Stores then raises "InvoiceDate".
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with InvoiceDate.
            /// </summary>
            private int invoiceDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of InvoiceDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int InvoiceDateValidationFlag
            {
                // Returns the flag value.
                get { return this.invoiceDateValidationFlag; }
                set
                {
                    // No event on an equal value.
                    if (this.invoiceDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.invoiceDateValidationFlag = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Goods description text; this class names it GoodsDescription, unlike
            /// DescriptionOfGoods in the first row type.
            /// </summary>
            private string goodsDescription;
            /// <summary>
            /// Gets or sets the value of GoodsDescription
            /// </summary>
            public string GoodsDescription
            {
                // Returns the stored text.
                get { return this.goodsDescription; }
                set
                {
                    // Ordinal comparison, so whitespace differences notify.
                    if (string.Equals(this.goodsDescription, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "GoodsDescription".
                    this.goodsDescription = value;
                    this.OnPropertyChanged("GoodsDescription");
                }
            }

            /// <summary>
            /// Unmapped flag paired with GoodsDescription.
            /// </summary>
            private int goodsDescriptionValidationFlag;
            /// <summary>
            /// Gets or sets the value of GoodsDescriptionValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int GoodsDescriptionValidationFlag
            {
                // Returns the flag value.
                get { return this.goodsDescriptionValidationFlag; }
                set
                {
                    // Equal flags stop here.
                    if (this.goodsDescriptionValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.goodsDescriptionValidationFlag = value;
                    this.OnPropertyChanged("GoodsDescriptionValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for this row's quantity.
            /// </summary>
            private string unitofMeasure;
            /// <summary>
            /// Gets or sets the value of UnitofMeasure
            /// </summary>
            public string UnitofMeasure
            {
                // Returns the stored unit.
                get { return this.unitofMeasure; }
                set
                {
                    // Ordinal comparison on the unit text.
                    if (string.Equals(unitofMeasure, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasure".
                    unitofMeasure = value;
                    this.OnPropertyChanged("UnitofMeasure");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasure.
            /// </summary>
            private int unitofMeasureValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureValidationFlag; }
                set
                {
                    // Unchanged values are ignored.
                    if (this.unitofMeasureValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity; DefaultValue(0) is descriptive only, so a new row reads null
            /// here.
            /// </summary>
            private System.Nullable<double> quantity;
            /// <summary>
            /// Gets or sets the value of Quantity
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> Quantity
            {
                // Returns the quantity or null.
                get { return quantity; }
                set
                {
                    // Null to 0 is a change; 3.0 over 3.0 is not.
                    if (System.Nullable.Equals(quantity, value))
                        return;

                    // Stores then raises "Quantity".
                    quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }

            /// <summary>
            /// Unmapped flag paired with Quantity.
            /// </summary>
            private int quantityValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityValidationFlag
            {
                // Returns the flag value.
                get { return quantityValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (quantityValidationFlag == value)
                        return;

                    // Stores and notifies.
                    quantityValidationFlag = value;
                    this.OnPropertyChanged("QuantityValidationFlag");
                }
            }

            /// <summary>
            /// Nullable taxable value; this row type has no rate or tax fields, so no tax is
            /// computed from it here.
            /// </summary>
            private System.Nullable<double> taxableValue;
            /// <summary>
            /// Gets or sets the value of TaxableValue
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> TaxableValue
            {
                // Returns the amount or null.
                get { return taxableValue; }
                set
                {
                    // Null-aware double comparison.
                    if (System.Nullable.Equals(taxableValue, value))
                        return;

                    // Stores then raises "TaxableValue".
                    taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Unmapped flag paired with TaxableValue.
            /// </summary>
            private int taxableValueValidationFlag;
            /// <summary>
            /// Gets or sets the value of TaxableValueValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int TaxableValueValidationFlag
            {
                // Returns the flag value.
                get { return taxableValueValidationFlag; }
                set
                {
                    // No event on an unchanged flag.
                    if (taxableValueValidationFlag == value)
                        return;

                    // Stores and notifies.
                    taxableValueValidationFlag = value;
                    this.OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// Persisted error text for the row.
            /// </summary>
            private string errorMessage;
            /// <summary>
            /// Gets or sets the value of ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                // Returns the message or null.
                get { return errorMessage; }
                set
                {
                    // Ordinal comparison on the message.
                    if (string.Equals(errorMessage, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ErrorMessage".
                    errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Persisted error code text.
            /// </summary>
            private string errorCode;
            /// <summary>
            /// Gets or sets the value of ErrorCode
            /// </summary>
            public string ErrorCode
            {
                // Returns the code or null.
                get { return errorCode; }
                set
                {
                    // Equal codes return early.
                    if (string.Equals(errorCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #pragma warning restore 1591

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for JobWorkertoManufacturing class
            /// </summary>
            public JobWorkertoManufacturing() { }

            #endregion

            #region Events

            #region System_ComponentModel_INotifyPropertyChanged_Members

            /// <summary>
            /// OnPropertyChanged the specified propertyName.
            /// </summary>
            /// <param name="propertyName">Property name.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local copy of the handler list, so a concurrent unsubscribe cannot null it
                // between the check and the call.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // No subscribers means no event and no allocation.
                if (handler != null)
                {
                    // Raised with this row as sender; handlers run in order on the calling thread,
                    // and an exception stops the remaining handlers.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// occurence of event.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// occurence of event.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Lock-free add for this row's event, using the same retry loop as the other
                // classes.
                add
                {
                    // Starting snapshot, null before the first subscription.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot used to build and verify this attempt.
                        assumed = handler;
                        // Combine returns a fresh list; a null handler leaves the snapshot's list
                        // as it is.
                        System.ComponentModel.PropertyChangedEventHandler combined =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Combine(assumed, value);
                        // Succeeds only against an unchanged field; a concurrent writer forces
                        // another pass with the fresh value.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }

                // Lock-free remove mirroring the add accessor.
                remove
                {
                    // Reads the current handler list.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Removes the last matching handler; with a subscriber added twice, one
                        // removal leaves the other copy subscribed.
                        System.ComponentModel.PropertyChangedEventHandler removed =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Remove(assumed, value);
                        // Publishes the shortened list if no other thread intervened, otherwise
                        // retries.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Table name attribute for JobWorkertoManufactureTable5A
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04JobWorkertoManufactureTable5A")]

        //JobWorkertoManufacturingTable5A
        public class JobWorkertoManufacturingTable5A : System.ComponentModel.INotifyPropertyChanged
        {

            #region JobWorkertoManufacture_Table5A_Common_Properties 

            /// <summary>
            /// Row type for the Table5A collection, mapped to its own table. Besides challan
            /// references it records the nature of the job done and quantities of goods lost, but
            /// no invoice fields. InvId is the row key.
            /// </summary>
            private int invId;

            /// <summary>
            /// Gets or sets the value of InvId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int InvId
            {
                // Returns the row key.
                get { return this.invId; }
                set
                {
                    // Same key, no event.
                    if (this.invId == value)
                        return;

                    // Stores then raises "InvId".
                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Parent link; the Required attribute is met by any int, including 0.
            /// </summary>
            private int itcId;

            /// <summary>
            /// Gets or sets the value of ItcId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int ItcId
            {
                // Returns the parent key.
                get { return this.itcId; }
                set
                {
                    // Unchanged parent key returns early.
                    if (this.itcId == value)
                        return;

                    // Stores and notifies.
                    this.itcId = value;
                    this.OnPropertyChanged("ItcId");
                }
            }

            /// <summary>
            /// uploadFlag backs the public ctlUploadFlag; notifications use the public name.
            /// </summary>
            private string uploadFlag;
            /// <summary>
            /// Gets or sets the value of ctlUploadFlag
            /// </summary>
            public string ctlUploadFlag
            {
                // Returns the flag text.
                get { return this.uploadFlag; }
                set
                {
                    // Ordinal comparison on the flag.
                    if (string.Equals(this.uploadFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ctlUploadFlag".
                    this.uploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Action flag text with no enforced values.
            /// </summary>
            private string actionFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlag
            /// </summary>
            public string ActionFlag
            {
                // Returns the flag text.
                get { return this.actionFlag; }
                set
                {
                    // Equal text returns early.
                    if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Unmapped flag paired with ActionFlag.
            /// </summary>
            private int actionFlagValidationFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlagValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                // Returns the flag value.
                get { return this.actionFlagValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.actionFlagValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.actionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// CTIN text for this Table5A row.
            /// </summary>
            private string ctin;
            /// <summary>
            /// Gets or sets the value of CTIN
            /// </summary>
            public string CTIN
            {
                // Returns the stored CTIN.
                get { return ctin; }
                set
                {
                    // Case-sensitive ordinal comparison.
                    if (string.Equals(ctin, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "CTIN".
                    ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CTIN.
            /// </summary>
            private int ctinValidationFlag;
            /// <summary>
            /// Gets or sets the value of CTINValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CTINValidationFlag
            {
                // Returns the flag value.
                get { return this.ctinValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.ctinValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.ctinValidationFlag = value;
                    this.OnPropertyChanged("CTINValidationFlag");
                }
            }

            /// <summary>
            /// State code text; this row type has no separate job worker state code.
            /// </summary>
            private string stateCode;
            /// <summary>
            /// Gets or sets the value of StateCode
            /// </summary>
            public string StateCode
            {
                // Returns the stored code.
                get { return this.stateCode; }
                set
                {
                    // Ordinal comparison on the code.
                    if (string.Equals(this.stateCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "StateCode".
                    this.stateCode = value;
                    this.OnPropertyChanged("StateCode");
                }
            }

            /// <summary>
            /// Unmapped flag paired with StateCode.
            /// </summary>
            private int stateCodeValidationFlag;
            /// <summary>
            /// Gets or sets the value of StateCodeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int StateCodeValidationFlag
            {
                // Returns the flag value.
                get { return this.stateCodeValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.stateCodeValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.stateCodeValidationFlag = value;
                    this.OnPropertyChanged("StateCodeValidationFlag");
                }
            }

            /// <summary>
            /// Referenced challan number as text.
            /// </summary>
            private string originalChallanNum;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNum
            /// </summary>
            public string OriginalChallanNum
            {
                // Returns the stored number.
                get { return this.originalChallanNum; }
                set
                {
                    // The comparison is split over two lines but is the same exact ordinal check
                    // as elsewhere.
                    if (string.Equals(this.originalChallanNum, value,
                        System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "OriginalChallanNum".
                    this.originalChallanNum = value;
                    this.OnPropertyChanged("OriginalChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanNum.
            /// </summary>
            private int originalChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanNumValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.originalChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanNumValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable date of the referenced challan, displayed as day-month-four-digit-year when
            /// a display layer honors the attribute.
            /// </summary>
            private System.Nullable<System.DateTime> originalChallanDate;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> OriginalChallanDate
            {
                // Returns the date or null.
                get { return this.originalChallanDate; }
                set
                {
                    // Two nulls are equal; a null and a date are not.
                    if (System.Nullable.Equals(this.originalChallanDate, value))
                        return;

                    // Stores then raises "OriginalChallanDate".
                    this.originalChallanDate = value;
                    this.OnPropertyChanged("OriginalChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanDate.
            /// </summary>
            private int originalChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanDateValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.originalChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanDateValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Job worker challan number text.
            /// </summary>
            private string jobWorkerChallanNum;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanNum
            /// </summary>
            public string JobWorkerChallanNum
            {
                // Returns the stored number.
                get { return this.jobWorkerChallanNum; }
                set
                {
                    // Ordinal comparison, written across two lines.
                    if (string.Equals(this.jobWorkerChallanNum, value,
                        System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "JobWorkerChallanNum".
                    this.jobWorkerChallanNum = value;
                    this.OnPropertyChanged("JobWorkerChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerChallanNum.
            /// </summary>
            private int jobWorkerChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerChallanNumValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.jobWorkerChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerChallanNumValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable job worker challan date.
            /// </summary>
            private System.Nullable<System.DateTime> jobWorkerChallanDate;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> JobWorkerChallanDate
            {
                // Returns the date or null.
                get { return this.jobWorkerChallanDate; }
                set
                {
                    // Null-aware comparison on the date.
                    if (System.Nullable.Equals(jobWorkerChallanDate, value))
                        return;

                    // Stores then raises "JobWorkerChallanDate".
                    jobWorkerChallanDate = value;
                    this.OnPropertyChanged("JobWorkerChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerChallanDate.
            /// </summary>
            private int jobWorkerChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerChallanDateValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.jobWorkerChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerChallanDateValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Nature of the job done as free text; not checked against any list here.
            /// </summary>
            private string natureOfJobDone;
            /// <summary>
            /// Gets or sets the value of NatureOfJobDone
            /// </summary>
            public string NatureOfJobDone
            {
                // Returns the stored text.
                get { return this.natureOfJobDone; }
                set
                {
                    // Ordinal comparison decides a change.
                    if (string.Equals(this.natureOfJobDone, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "NatureOfJobDone".
                    this.natureOfJobDone = value;
                    this.OnPropertyChanged("NatureOfJobDone");
                }
            }

            /// <summary>
            /// Unmapped flag paired with NatureOfJobDone.
            /// </summary>
            private int natureOfJobDoneValidationFlag;
            /// <summary>
            /// Gets or sets the value of NatureOfJobDoneValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int NatureOfJobDoneValidationFlag
            {
                // Returns the flag value.
                get { return this.natureOfJobDoneValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.natureOfJobDoneValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.natureOfJobDoneValidationFlag = value;
                    this.OnPropertyChanged("NatureOfJobDoneValidationFlag");
                }
            }

            /// <summary>
            /// Goods description text.
            /// </summary>
            private string goodsDescription;
            /// <summary>
            /// Gets or sets the value of GoodsDescription
            /// </summary>
            public string GoodsDescription
            {
                // Returns the stored description.
                get { return this.goodsDescription; }
                set
                {
                    // Ordinal comparison on the description.
                    if (string.Equals(this.goodsDescription, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "GoodsDescription".
                    this.goodsDescription = value;
                    this.OnPropertyChanged("GoodsDescription");
                }
            }

            /// <summary>
            /// Unmapped flag paired with GoodsDescription.
            /// </summary>
            private int goodsDescriptionValidationFlag;
            /// <summary>
            /// Gets or sets the value of GoodsDescriptionValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int GoodsDescriptionValidationFlag
            {
                // Returns the flag value.
                get { return this.goodsDescriptionValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.goodsDescriptionValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.goodsDescriptionValidationFlag = value;
                    this.OnPropertyChanged("GoodsDescriptionValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for Quantity; the lost quantity has its own unit field below.
            /// </summary>
            private string unitofMeasure;
            /// <summary>
            /// Gets or sets the value of UnitofMeasure
            /// </summary>
            public string UnitofMeasure
            {
                // Returns the stored unit.
                get { return this.unitofMeasure; }
                set
                {
                    // Ordinal comparison on the unit.
                    if (string.Equals(unitofMeasure, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasure".
                    unitofMeasure = value;
                    this.OnPropertyChanged("UnitofMeasure");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasure.
            /// </summary>
            private int unitofMeasureValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.unitofMeasureValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity, null until set despite the DefaultValue attribute.
            /// </summary>
            private System.Nullable<double> quantity;
            /// <summary>
            /// Gets or sets the value of Quantity
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> Quantity
            {
                // Returns the quantity or null.
                get { return quantity; }
                set
                {
                    // Null-aware double comparison.
                    if (System.Nullable.Equals(quantity, value))
                        return;

                    // Stores then raises "Quantity".
                    quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }

            /// <summary>
            /// Unmapped flag paired with Quantity.
            /// </summary>
            private int quantityValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityValidationFlag
            {
                // Returns the flag value.
                get { return quantityValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (quantityValidationFlag == value)
                        return;

                    // Stores and notifies.
                    quantityValidationFlag = value;
                    this.OnPropertyChanged("QuantityValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity of goods lost. Nothing here requires it to be at most Quantity;
            /// for example, 5 lost against a Quantity of 3 is stored as given.
            /// </summary>
            private System.Nullable<double> quantityOfGoodsLost;
            /// <summary>
            /// Gets or sets the value of QuantityOfGoodsLost
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> QuantityOfGoodsLost
            {
                // Returns the lost quantity or null.
                get { return quantityOfGoodsLost; }
                set
                {
                    // Null to 0 counts as a change; equal doubles return early.
                    if (System.Nullable.Equals(quantityOfGoodsLost, value))
                        return;

                    // Stores then raises "QuantityOfGoodsLost".
                    quantityOfGoodsLost = value;
                    this.OnPropertyChanged("QuantityOfGoodsLost");
                }
            }

            /// <summary>
            /// Unmapped flag paired with QuantityOfGoodsLost.
            /// </summary>
            private int quantityOfGoodsLostValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityOfGoodsLostValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityOfGoodsLostValidationFlag
            {
                // Returns the flag value.
                get { return this.quantityOfGoodsLostValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.quantityOfGoodsLostValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.quantityOfGoodsLostValidationFlag = value;
                    this.OnPropertyChanged("QuantityOfGoodsLostValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for the lost quantity, kept separately from UnitofMeasure and not required
            /// to match it.
            /// </summary>
            private string unitofMeasureGoodsLost;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureGoodsLost
            /// </summary>
            public string UnitofMeasureGoodsLost
            {
                // Returns the stored unit.
                get { return unitofMeasureGoodsLost; }
                set
                {
                    // Ordinal comparison on the unit text.
                    if (string.Equals(unitofMeasureGoodsLost, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasureGoodsLost".
                    unitofMeasureGoodsLost = value;
                    this.OnPropertyChanged("UnitofMeasureGoodsLost");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasureGoodsLost.
            /// </summary>
            private int unitofMeasureGoodsLostValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureGoodsLostValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureGoodsLostValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureGoodsLostValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.unitofMeasureGoodsLostValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureGoodsLostValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureGoodsLostValidationFlag");
                }
            }

            /// <summary>
            /// Persisted error text for the Table5A row.
            /// </summary>
            private string errorMessage;
            /// <summary>
            /// Gets or sets the value of ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                // Returns the message.
                get { return this.errorMessage; }
                set
                {
                    // Ordinal comparison on the message.
                    if (string.Equals(errorMessage, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ErrorMessage".
                    errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Persisted error code text.
            /// </summary>
            private string errorCode;
            /// <summary>
            /// Gets or sets the value of ErrorCode
            /// </summary>
            public string ErrorCode
            {
                // Returns the code.
                get { return errorCode; }
                set
                {
                    // Equal codes return early.
                    if (string.Equals(errorCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #pragma warning restore 1591

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for JobWorkertoManufacturingTable5A class
            /// </summary>
            public JobWorkertoManufacturingTable5A() { }

            #endregion

            #region Events

            #region System_ComponentModel_INotifyPropertyChanged_Members

            /// <summary>
            /// OnPropertyChanged the specified propertyName.
            /// </summary>
            /// <param name="propertyName">Property name.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local snapshot of handlers, guarding against a concurrent unsubscribe.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // Nothing is raised when there are no subscribers.
                if (handler != null)
                {
                    // This Table5A row is the sender.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// occurence of event.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
            /// <summary>
            /// occurence of event.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Lock-free add accessor for this row's event.
                add
                {
                    // Initial read of the handler field, split across two lines.
                    System.ComponentModel.PropertyChangedEventHandler handler =
                        this.propertyChanged;
                    // Holds the snapshot the swap compares against.
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Combine builds a new list from the snapshot and the new handler.
                        System.ComponentModel.PropertyChangedEventHandler combined =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Combine(assumed, value);
                        // Writes only if the field still holds the snapshot; otherwise the loop
                        // repeats.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }

                // Lock-free remove accessor.
                remove
                {
                    // Reads the current list.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Remove returns the unchanged list when the handler is absent, and null
                        // when the last handler goes.
                        System.ComponentModel.PropertyChangedEventHandler removed =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Remove(assumed, value);
                        // Retries until the swap succeeds against an unchanged field.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Table name attribute for JobWorkertoManufactureTable5B
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04JobWorkertoManufactureTable5B")]

        //JobWorkertoManufacturingTable5B
        public class JobWorkertoManufacturingTable5B : System.ComponentModel.INotifyPropertyChanged
        {

            #region JobWorkertoManufacture_Table5B_Common_Properties 

            /// <summary>
            /// Row type for the Table5B collection, with the same fields as the Table5A row. It is
            /// mapped to a separate table ending in Table5B, so rows of the two types never share
            /// storage.
            /// </summary>
            private int invId;
            /// <summary>
            /// Gets or sets the value of InvId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int InvId
            {
                // Returns the row key.
                get { return this.invId; }
                set
                {
                    // Same key, no event.
                    if (this.invId == value)
                        return;

                    // Stores then raises "InvId".
                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Parent link, Required but satisfiable by 0.
            /// </summary>
            private int itcId;
            /// <summary>
            /// Gets or sets the value of ItcId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int ItcId
            {
                // Returns the parent key.
                get { return itcId; }
                set
                {
                    // Unchanged key returns early.
                    if (this.itcId == value)
                        return;

                    // Stores and notifies.
                    this.itcId = value;
                    this.OnPropertyChanged("ItcId");
                }
            }

            /// <summary>
            /// uploadFlag backs ctlUploadFlag; the event carries the property name.
            /// </summary>
            private string uploadFlag;
            /// <summary>
            /// Gets or sets the value of ctlUploadFlag
            /// </summary>
            public string ctlUploadFlag
            {
                // Returns the flag text.
                get { return this.uploadFlag; }
                set
                {
                    // Ordinal comparison on the flag.
                    if (string.Equals(this.uploadFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ctlUploadFlag".
                    this.uploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Action flag text.
            /// </summary>
            private string actionFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlag
            /// </summary>
            public string ActionFlag
            {
                // Returns the flag text.
                get { return this.actionFlag; }
                set
                {
                    // Equal text returns early.
                    if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Unmapped flag paired with ActionFlag.
            /// </summary>
            private int actionFlagValidationFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlagValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                // Returns the flag value.
                get { return this.actionFlagValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.actionFlagValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.actionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// CTIN text for the Table5B row.
            /// </summary>
            private string ctin;
            /// <summary>
            /// Gets or sets the value of CTIN
            /// </summary>
            public string CTIN
            {
                // Returns the CTIN.
                get { return ctin; }
                set
                {
                    // Case-sensitive comparison.
                    if (string.Equals(ctin, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "CTIN".
                    ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CTIN.
            /// </summary>
            private int ctinValidationFlag;
            /// <summary>
            /// Gets or sets the value of CTINValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CTINValidationFlag
            {
                // Returns the flag value.
                get { return this.ctinValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.ctinValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.ctinValidationFlag = value;
                    this.OnPropertyChanged("CTINValidationFlag");
                }
            }

            /// <summary>
            /// State code text.
            /// </summary>
            private string stateCode;
            /// <summary>
            /// Gets or sets the value of StateCode
            /// </summary>
            public string StateCode
            {
                // Returns the code.
                get { return this.stateCode; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.stateCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "StateCode".
                    this.stateCode = value;
                    this.OnPropertyChanged("StateCode");
                }
            }

            /// <summary>
            /// Unmapped flag paired with StateCode.
            /// </summary>
            private int stateCodeValidationFlag;
            /// <summary>
            /// Gets or sets the value of StateCodeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int StateCodeValidationFlag
            {
                // Returns the flag value.
                get { return stateCodeValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (stateCodeValidationFlag == value)
                        return;

                    // Stores and notifies.
                    stateCodeValidationFlag = value;
                    this.OnPropertyChanged("StateCodeValidationFlag");
                }
            }

            /// <summary>
            /// Referenced challan number text.
            /// </summary>
            private string originalChallanNum;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNum
            /// </summary>
            public string OriginalChallanNum
            {
                // Returns the number.
                get { return this.originalChallanNum; }
                set
                {
                    // Exact ordinal comparison across two lines.
                    if (string.Equals(this.originalChallanNum, value,
                        System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "OriginalChallanNum".
                    this.originalChallanNum = value;
                    this.OnPropertyChanged("OriginalChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanNum.
            /// </summary>
            private int originalChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanNumValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.originalChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanNumValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable referenced challan date.
            /// </summary>
            private System.Nullable<System.DateTime> originalChallanDate;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> OriginalChallanDate
            {
                // Returns the date or null.
                get { return this.originalChallanDate; }
                set
                {
                    // Null-aware date comparison.
                    if (System.Nullable.Equals(this.originalChallanDate, value))
                        return;

                    // Stores then raises "OriginalChallanDate".
                    this.originalChallanDate = value;
                    this.OnPropertyChanged("OriginalChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanDate.
            /// </summary>
            private int originalChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanDateValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.originalChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanDateValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Job worker challan number text.
            /// </summary>
            private string jobWorkerChallanNum;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanNum
            /// </summary>
            public string JobWorkerChallanNum
            {
                // Returns the number.
                get { return this.jobWorkerChallanNum; }
                set
                {
                    // Ordinal comparison across two lines.
                    if (string.Equals(this.jobWorkerChallanNum, value,
                        System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "JobWorkerChallanNum".
                    this.jobWorkerChallanNum = value;
                    this.OnPropertyChanged("JobWorkerChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerChallanNum.
            /// </summary>
            private int jobWorkerChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerChallanNumValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.jobWorkerChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerChallanNumValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable job worker challan date.
            /// </summary>
            private System.Nullable<System.DateTime> jobWorkerChallanDate;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> JobWorkerChallanDate
            {
                // Returns the date or null.
                get { return jobWorkerChallanDate; }
                set
                {
                    // Null-aware date comparison.
                    if (System.Nullable.Equals(jobWorkerChallanDate, value))
                        return;

                    // Stores then raises "JobWorkerChallanDate".
                    jobWorkerChallanDate = value;
                    this.OnPropertyChanged("JobWorkerChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with JobWorkerChallanDate.
            /// </summary>
            private int jobWorkerChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of JobWorkerChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int JobWorkerChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.jobWorkerChallanDateValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.jobWorkerChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.jobWorkerChallanDateValidationFlag = value;
                    this.OnPropertyChanged("JobWorkerChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Nature of job done as free text.
            /// </summary>
            private string natureOfJobDone;
            /// <summary>
            /// Gets or sets the value of NatureOfJobDone
            /// </summary>
            public string NatureOfJobDone
            {
                // Returns the text.
                get { return this.natureOfJobDone; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.natureOfJobDone, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "NatureOfJobDone".
                    this.natureOfJobDone = value;
                    this.OnPropertyChanged("NatureOfJobDone");
                }
            }

            /// <summary>
            /// Unmapped flag paired with NatureOfJobDone.
            /// </summary>
            private int natureOfJobDoneValidationFlag;
            /// <summary>
            /// Gets or sets the value of NatureOfJobDoneValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int NatureOfJobDoneValidationFlag
            {
                // Returns the flag value.
                get { return this.natureOfJobDoneValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.natureOfJobDoneValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.natureOfJobDoneValidationFlag = value;
                    this.OnPropertyChanged("NatureOfJobDoneValidationFlag");
                }
            }

            /// <summary>
            /// Goods description text.
            /// </summary>
            private string goodsDescription;
            /// <summary>
            /// Gets or sets the value of GoodsDescription
            /// </summary>
            public string GoodsDescription
            {
                // Returns the description.
                get { return this.goodsDescription; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.goodsDescription, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "GoodsDescription".
                    this.goodsDescription = value;
                    this.OnPropertyChanged("GoodsDescription");
                }
            }

            /// <summary>
            /// Unmapped flag paired with GoodsDescription.
            /// </summary>
            private int goodsDescriptionValidationFlag;
            /// <summary>
            /// Gets or sets the value of GoodsDescriptionValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int GoodsDescriptionValidationFlag
            {
                // Returns the flag value.
                get { return this.goodsDescriptionValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.goodsDescriptionValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.goodsDescriptionValidationFlag = value;
                    this.OnPropertyChanged("GoodsDescriptionValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for Quantity.
            /// </summary>
            private string unitofMeasure;
            /// <summary>
            /// Gets or sets the value of UnitofMeasure
            /// </summary>
            public string UnitofMeasure
            {
                // Returns the unit.
                get { return this.unitofMeasure; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(unitofMeasure, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasure".
                    unitofMeasure = value;
                    this.OnPropertyChanged("UnitofMeasure");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasure.
            /// </summary>
            private int unitofMeasureValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.unitofMeasureValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity; null until assigned.
            /// </summary>
            private System.Nullable<double> quantity;
            /// <summary>
            /// Gets or sets the value of Quantity
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> Quantity
            {
                // Returns the quantity or null.
                get { return quantity; }
                set
                {
                    // Null-aware double comparison.
                    if (System.Nullable.Equals(quantity, value))
                        return;

                    // Stores then raises "Quantity".
                    quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }

            /// <summary>
            /// Unmapped flag paired with Quantity.
            /// </summary>
            private int quantityValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityValidationFlag
            {
                // Returns the flag value.
                get { return quantityValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (quantityValidationFlag == value)
                        return;

                    // Stores and notifies.
                    quantityValidationFlag = value;
                    this.OnPropertyChanged("QuantityValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity of goods lost, with no check against Quantity.
            /// </summary>
            private System.Nullable<double> quantityOfGoodsLost;
            /// <summary>
            /// Gets or sets the value of QuantityOfGoodsLost
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> QuantityOfGoodsLost
            {
                // Returns the lost quantity or null.
                get { return quantityOfGoodsLost; }
                set
                {
                    // Null-aware double comparison.
                    if (System.Nullable.Equals(quantityOfGoodsLost, value))
                        return;

                    // Stores then raises "QuantityOfGoodsLost".
                    quantityOfGoodsLost = value;
                    this.OnPropertyChanged("QuantityOfGoodsLost");
                }
            }

            /// <summary>
            /// Unmapped flag paired with QuantityOfGoodsLost.
            /// </summary>
            private int quantityOfGoodsLostValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityOfGoodsLostValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityOfGoodsLostValidationFlag
            {
                // Returns the flag value.
                get { return this.quantityOfGoodsLostValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.quantityOfGoodsLostValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.quantityOfGoodsLostValidationFlag = value;
                    this.OnPropertyChanged("QuantityOfGoodsLostValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for the lost quantity.
            /// </summary>
            private string unitofMeasureGoodsLost;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureGoodsLost
            /// </summary>
            public string UnitofMeasureGoodsLost
            {
                // Returns the unit.
                get { return unitofMeasureGoodsLost; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(unitofMeasureGoodsLost, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasureGoodsLost".
                    unitofMeasureGoodsLost = value;
                    this.OnPropertyChanged("UnitofMeasureGoodsLost");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasureGoodsLost.
            /// </summary>
            private int unitofMeasureGoodsLostValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureGoodsLostValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureGoodsLostValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureGoodsLostValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.unitofMeasureGoodsLostValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureGoodsLostValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureGoodsLostValidationFlag");
                }
            }

            /// <summary>
            /// Persisted error text for the Table5B row.
            /// </summary>
            private string errorMessage;
            /// <summary>
            /// Gets or sets the value of ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                // Returns the message.
                get { return this.errorMessage; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.errorMessage, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ErrorMessage".
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Persisted error code text.
            /// </summary>
            private string errorCode;
            /// <summary>
            /// Gets or sets the value of ErrorCode
            /// </summary>
            public string ErrorCode
            {
                // Returns the code.
                get { return this.errorCode; }
                set
                {
                    // Equal codes return early.
                    if (string.Equals(this.errorCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #pragma warning restore 1591

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for JobWorkertoManufacturingTable5B class
            /// </summary>
            public JobWorkertoManufacturingTable5B() { }

            #endregion

            #region Events

            #region System_ComponentModel_INotifyPropertyChanged_Members

            /// <summary>
            /// OnPropertyChanged the specified propertyName.
            /// </summary>
            /// <param name="propertyName">Property name.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local snapshot so a concurrent unsubscribe cannot null the delegate mid-call.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // Skips raising when no one listens.
                if (handler != null)
                {
                    // This Table5B row is the sender.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// occurence of event.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// occurence of event.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Lock-free add accessor.
                add
                {
                    // Initial snapshot of the handler list.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Combine builds a new list.
                        System.ComponentModel.PropertyChangedEventHandler combined =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Combine(assumed, value);
                        // Swap succeeds only against an unchanged field.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }

                // Lock-free remove accessor.
                remove
                {
                    // Reads the current list.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Remove leaves the list as it is if the handler is absent.
                        System.ComponentModel.PropertyChangedEventHandler removed =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Remove(assumed, value);
                        // Retries on interference from another thread.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Table name attribute for JobWorkertoManufactureTable5C
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04JobWorkertoManufactureTable5C")]

        //JobWorkertoManufacturingTable5C
        public class JobWorkertoManufacturingTable5C : System.ComponentModel.INotifyPropertyChanged
        {

            #region JobWorkertoManufacture_Table5C_Common_Properties 

            /// <summary>
            /// Row type for the Table5C collection, mapped to its own table. Unlike the Table5A and
            /// Table5B rows, it has no job worker challan fields and adds InvoiceNo and InvoiceDate
            /// instead. InvId is the row key.
            /// </summary>
            private int invId;
            /// <summary>
            /// Gets or sets the value of InvId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int InvId
            {
                // Returns the row key.
                get { return this.invId; }
                set
                {
                    // Same key, no event.
                    if (this.invId == value)
                        return;

                    // Stores then raises "InvId".
                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Parent link; Required accepts any int, including 0.
            /// </summary>
            private int itcId;
            /// <summary>
            /// Gets or sets the value of ItcId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int ItcId
            {
                // Returns the parent key.
                get { return itcId; }
                set
                {
                    // Unchanged key returns early.
                    if (itcId == value)
                        return;

                    // Stores and notifies.
                    itcId = value;
                    this.OnPropertyChanged("ItcId");
                }
            }

            /// <summary>
            /// uploadFlag backs ctlUploadFlag.
            /// </summary>
            private string uploadFlag;
            /// <summary>
            /// Gets or sets the value of ctlUploadFlag
            /// </summary>
            public string ctlUploadFlag
            {
                // Returns the flag text.
                get { return uploadFlag; }
                set
                {
                    // Ordinal comparison on the flag.
                    if (string.Equals(uploadFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ctlUploadFlag".
                    uploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Action flag text.
            /// </summary>
            private string actionFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlag
            /// </summary>
            public string ActionFlag
            {
                // Returns the flag text.
                get { return this.actionFlag; }
                set
                {
                    // Equal text returns early.
                    if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Unmapped flag paired with ActionFlag.
            /// </summary>
            private int actionFlagValidationFlag;
            /// <summary>
            /// Gets or sets the value of ActionFlagValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                // Returns the flag value.
                get { return this.actionFlagValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.actionFlagValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.actionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// CTIN text for the Table5C row.
            /// </summary>
            private string ctin;
            /// <summary>
            /// Gets or sets the value of CTIN
            /// </summary>
            public string CTIN
            {
                // Returns the CTIN.
                get { return this.ctin; }
                set
                {
                    // Case-sensitive comparison.
                    if (string.Equals(this.ctin, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "CTIN".
                    this.ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// Unmapped flag paired with CTIN.
            /// </summary>
            private int ctinValidationFlag;
            /// <summary>
            /// Gets or sets the value of CTINValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CTINValidationFlag
            {
                // Returns the flag value.
                get { return this.ctinValidationFlag; }
                set
                {
                    // Equal values return early.
                    if (this.ctinValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.ctinValidationFlag = value;
                    this.OnPropertyChanged("CTINValidationFlag");
                }
            }

            /// <summary>
            /// State code text.
            /// </summary>
            private string stateCode;
            /// <summary>
            /// Gets or sets the value of StateCode
            /// </summary>
            public string StateCode
            {
                // Returns the code.
                get { return this.stateCode; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.stateCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "StateCode".
                    this.stateCode = value;
                    this.OnPropertyChanged("StateCode");
                }
            }

            /// <summary>
            /// Unmapped flag paired with StateCode.
            /// </summary>
            private int stateCodeValidationFlag;
            /// <summary>
            /// Gets or sets the value of StateCodeValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int StateCodeValidationFlag
            {
                // Returns the flag value.
                get { return this.stateCodeValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.stateCodeValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.stateCodeValidationFlag = value;
                    this.OnPropertyChanged("StateCodeValidationFlag");
                }
            }

            /// <summary>
            /// Referenced challan number text.
            /// </summary>
            private string originalChallanNum;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNum
            /// </summary>
            public string OriginalChallanNum
            {
                // Returns the number.
                get { return this.originalChallanNum; }
                set
                {
                    // Exact ordinal comparison across two lines.
                    if (string.Equals(this.originalChallanNum, value,
                        System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "OriginalChallanNum".
                    this.originalChallanNum = value;
                    this.OnPropertyChanged("OriginalChallanNum");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanNum.
            /// </summary>
            private int originalChallanNumValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanNumValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanNumValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanNumValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.originalChallanNumValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanNumValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable referenced challan date.
            /// </summary>
            private System.Nullable<System.DateTime> originalChallanDate;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> OriginalChallanDate
            {
                // Returns the date or null.
                get { return originalChallanDate; }
                set
                {
                    // Null-aware date comparison.
                    if (System.Nullable.Equals(originalChallanDate, value))
                        return;

                    // Stores then raises "OriginalChallanDate".
                    originalChallanDate = value;
                    this.OnPropertyChanged("OriginalChallanDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with OriginalChallanDate.
            /// </summary>
            private int originalChallanDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of OriginalChallanDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalChallanDateValidationFlag
            {
                // Returns the flag value.
                get { return this.originalChallanDateValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.originalChallanDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.originalChallanDateValidationFlag = value;
                    this.OnPropertyChanged("OriginalChallanDateValidationFlag");
                }
            }

            /// <summary>
            /// Invoice number text. This row type names it InvoiceNo, so bindings shared with the
            /// JobWorkertoManufacturing row, which uses InvoiceNum, need the right name per type.
            /// </summary>
            private string invoiceNo;
            /// <summary>
            /// Gets or sets the value of InvoiceNo
            /// </summary>
            public string InvoiceNo
            {
                // Returns the number.
                get { return this.invoiceNo; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.invoiceNo, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "InvoiceNo".
                    this.invoiceNo = value;
                    this.OnPropertyChanged("InvoiceNo");
                }
            }

            /// <summary>
            /// Unmapped flag paired with InvoiceNo.
            /// </summary>
            private int invoiceNoValidationFlag;
            /// <summary>
            /// Gets or sets the value of InvoiceNoValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int InvoiceNoValidationFlag
            {
                // Returns the flag value.
                get { return this.invoiceNoValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.invoiceNoValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.invoiceNoValidationFlag = value;
                    this.OnPropertyChanged("InvoiceNoValidationFlag");
                }
            }

            /// <summary>
            /// Nullable invoice date; null when not supplied.
            /// </summary>
            private System.Nullable<System.DateTime> invoiceDate;
            /// <summary>
            /// Gets or sets the value of InvoiceDate
            /// </summary>
            [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public System.Nullable<System.DateTime> InvoiceDate
            {
                // Returns the date or null.
                get { return this.invoiceDate; }
                set
                {
                    // Null-aware date comparison.
                    if (System.Nullable.Equals(this.invoiceDate, value))
                        return;

                    // Stores then raises "InvoiceDate".
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Unmapped flag paired with InvoiceDate.
            /// </summary>
            private int invoiceDateValidationFlag;
            /// <summary>
            /// Gets or sets the value of InvoiceDateValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int InvoiceDateValidationFlag
            {
                // Returns the flag value.
                get { return this.invoiceDateValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.invoiceDateValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.invoiceDateValidationFlag = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Nature of job done as free text.
            /// </summary>
            private string natureOfJobDone;
            /// <summary>
            /// Gets or sets the value of NatureOfJobDone
            /// </summary>
            public string NatureOfJobDone
            {
                // Returns the text.
                get { return this.natureOfJobDone; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.natureOfJobDone, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "NatureOfJobDone".
                    this.natureOfJobDone = value;
                    this.OnPropertyChanged("NatureOfJobDone");
                }
            }

            /// <summary>
            /// Unmapped flag paired with NatureOfJobDone.
            /// </summary>
            private int natureOfJobDoneValidationFlag;
            /// <summary>
            /// Gets or sets the value of NatureOfJobDoneValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int NatureOfJobDoneValidationFlag
            {
                // Returns the flag value.
                get { return this.natureOfJobDoneValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.natureOfJobDoneValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.natureOfJobDoneValidationFlag = value;
                    this.OnPropertyChanged("NatureOfJobDoneValidationFlag");
                }
            }

            /// <summary>
            /// Goods description text.
            /// </summary>
            private string goodsDescription;
            /// <summary>
            /// Gets or sets the value of GoodsDescription
            /// </summary>
            public string GoodsDescription
            {
                // Returns the description.
                get { return this.goodsDescription; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.goodsDescription, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "GoodsDescription".
                    this.goodsDescription = value;
                    this.OnPropertyChanged("GoodsDescription");
                }
            }

            /// <summary>
            /// Unmapped flag paired with GoodsDescription.
            /// </summary>
            private int goodsDescriptionValidationFlag;
            /// <summary>
            /// Gets or sets the value of GoodsDescriptionValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int GoodsDescriptionValidationFlag
            {
                // Returns the flag value.
                get { return this.goodsDescriptionValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (this.goodsDescriptionValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.goodsDescriptionValidationFlag = value;
                    this.OnPropertyChanged("GoodsDescriptionValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for Quantity.
            /// </summary>
            private string unitofMeasure;
            /// <summary>
            /// Gets or sets the value of UnitofMeasure
            /// </summary>
            public string UnitofMeasure
            {
                // Returns the unit.
                get { return this.unitofMeasure; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(unitofMeasure, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasure".
                    unitofMeasure = value;
                    this.OnPropertyChanged("UnitofMeasure");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasure.
            /// </summary>
            private int unitofMeasureValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.unitofMeasureValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity; null until assigned.
            /// </summary>
            private System.Nullable<double> quantity;
            /// <summary>
            /// Gets or sets the value of Quantity
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> Quantity
            {
                // Returns the quantity or null.
                get { return quantity; }
                set
                {
                    // Null-aware double comparison.
                    if (System.Nullable.Equals(quantity, value))
                        return;

                    // Stores then raises "Quantity".
                    quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }

            /// <summary>
            /// Unmapped flag paired with Quantity.
            /// </summary>
            private int quantityValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityValidationFlag
            {
                // Returns the flag value.
                get { return quantityValidationFlag; }
                set
                {
                    // Same value, no event.
                    if (quantityValidationFlag == value)
                        return;

                    // Stores and notifies.
                    quantityValidationFlag = value;
                    this.OnPropertyChanged("QuantityValidationFlag");
                }
            }

            /// <summary>
            /// Nullable quantity of goods lost; stored independently of Quantity.
            /// </summary>
            private System.Nullable<double> quantityOfGoodsLost;
            /// <summary>
            /// Gets or sets the value of QuantityOfGoodsLost
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public System.Nullable<double> QuantityOfGoodsLost
            {
                // Returns the lost quantity or null.
                get { return quantityOfGoodsLost; }
                set
                {
                    // Null-aware double comparison.
                    if (System.Nullable.Equals(quantityOfGoodsLost, value))
                        return;

                    // Stores then raises "QuantityOfGoodsLost".
                    quantityOfGoodsLost = value;
                    this.OnPropertyChanged("QuantityOfGoodsLost");
                }
            }

            /// <summary>
            /// Unmapped flag paired with QuantityOfGoodsLost.
            /// </summary>
            private int quantityOfGoodsLostValidationFlag;
            /// <summary>
            /// Gets or sets the value of QuantityOfGoodsLostValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int QuantityOfGoodsLostValidationFlag
            {
                // Returns the flag value.
                get { return this.quantityOfGoodsLostValidationFlag; }
                set
                {
                    // Unchanged flag returns early.
                    if (this.quantityOfGoodsLostValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.quantityOfGoodsLostValidationFlag = value;
                    this.OnPropertyChanged("QuantityOfGoodsLostValidationFlag");
                }
            }

            /// <summary>
            /// Unit text for the lost quantity.
            /// </summary>
            private string unitofMeasureGoodsLost;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureGoodsLost
            /// </summary>
            public string UnitofMeasureGoodsLost
            {
                // Returns the unit.
                get { return unitofMeasureGoodsLost; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(unitofMeasureGoodsLost, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "UnitofMeasureGoodsLost".
                    unitofMeasureGoodsLost = value;
                    this.OnPropertyChanged("UnitofMeasureGoodsLost");
                }
            }

            /// <summary>
            /// Unmapped flag paired with UnitofMeasureGoodsLost.
            /// </summary>
            private int unitofMeasureGoodsLostValidationFlag;
            /// <summary>
            /// Gets or sets the value of UnitofMeasureGoodsLostValidationFlag
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int UnitofMeasureGoodsLostValidationFlag
            {
                // Returns the flag value.
                get { return this.unitofMeasureGoodsLostValidationFlag; }
                set
                {
                    // Equal flags return early.
                    if (this.unitofMeasureGoodsLostValidationFlag == value)
                        return;

                    // Stores and notifies.
                    this.unitofMeasureGoodsLostValidationFlag = value;
                    this.OnPropertyChanged("UnitofMeasureGoodsLostValidationFlag");
                }
            }

            /// <summary>
            /// Persisted error text for the Table5C row.
            /// </summary>
            private string errorMessage;
            /// <summary>
            /// Gets or sets the value of ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                // Returns the message.
                get { return errorMessage; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(errorMessage, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "ErrorMessage".
                    errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }


            /// <summary>
            /// Persisted error code text.
            /// </summary>
            private string errorCode;
            /// <summary>
            /// Gets or sets the value of ErrorCode
            /// </summary>
            public string ErrorCode
            {
                // Returns the code.
                get { return this.errorCode; }
                set
                {
                    // Equal codes return early.
                    if (string.Equals(this.errorCode, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #pragma warning restore 1591

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for JobWorkertoManufacturingTable5C class
            /// </summary>
            public JobWorkertoManufacturingTable5C() { }

            #endregion

            #region Events

            #region System_ComponentModel_INotifyPropertyChanged_Members

            /// <summary>
            /// OnPropertyChanged the specified propertyName.
            /// </summary>
            /// <param name="propertyName">Property name.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local snapshot guarding against a concurrent unsubscribe.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // No subscribers, no event.
                if (handler != null)
                {
                    // This Table5C row is the sender.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// occurence of event.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// occurence of event.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Lock-free add accessor.
                add
                {
                    // Initial snapshot.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Combine builds a fresh list.
                        System.ComponentModel.PropertyChangedEventHandler combined =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Combine(assumed, value);
                        // Swap succeeds only against an unchanged field.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }

                // Lock-free remove accessor.
                remove
                {
                    // Reads the current list.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Remove of an absent handler returns the list unchanged.
                        System.ComponentModel.PropertyChangedEventHandler removed =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Remove(assumed, value);
                        // Retries until the removal is published.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Table name attribute for Itc04SummaryDetail
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormITC04SummaryDetails")]
        public class Itc04SummaryDetail : System.ComponentModel.INotifyPropertyChanged
        {
            #region Itc04SummaryDetail_Common_Properties 

            /// <summary>
            /// Summary row type mapped to the FormITC04SummaryDetails table and held in the
            /// parent's Itc04Summary collection. It has no validation flags and no error fields.
            /// Its checksums and record counts are all plain strings set from outside; nothing in
            /// the class computes them from the line-item collections.
            /// </summary>
            private int invId;
            /// <summary>
            /// Gets or sets the value of InvId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int InvId
            {
                // Returns the row key.
                get { return this.invId; }
                set
                {
                    // Same key, no event.
                    if (this.invId == value)
                        return;

                    // Stores then raises "InvId".
                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Parent link for the summary row; Required accepts 0.
            /// </summary>
            private int itcId;
            /// <summary>
            /// Gets or sets the value of ItcId
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int ItcId
            {
                // Returns the parent key.
                get { return this.itcId; }
                set
                {
                    // Unchanged key returns early.
                    if (this.itcId == value)
                        return;

                    // Stores and notifies.
                    this.itcId = value;
                    this.OnPropertyChanged("ItcId");
                }
            }

            /// <summary>
            /// Checksum text stored as given. It is not recomputed when rows in
            /// MandufacturetoJobWorker change, so it can differ from the current rows until
            /// reassigned.
            /// </summary>
            private string m2jChecksum;
            /// <summary>
            /// Gets or sets the value of M2JChecksum
            /// </summary>
            public string M2JChecksum
            {
                // Returns the checksum or null.
                get { return this.m2jChecksum; }
                set
                {
                    // Ordinal comparison, so checksums differing only in letter case count as
                    // different.
                    if (string.Equals(this.m2jChecksum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "M2JChecksum".
                    this.m2jChecksum = value;
                    this.OnPropertyChanged("M2JChecksum");
                }
            }

            /// <summary>
            /// Checksum text for the Table5A rows, stored without recalculation.
            /// </summary>
            private string table5AChecksum;
            /// <summary>
            /// Gets or sets the value of Table5AChecksum
            /// </summary>
            public string Table5AChecksum
            {
                // Returns the checksum.
                get { return this.table5AChecksum; }
                set
                {
                    // Ordinal comparison on the checksum.
                    if (string.Equals(this.table5AChecksum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.table5AChecksum = value;
                    this.OnPropertyChanged("Table5AChecksum");
                }
            }

            /// <summary>
            /// Checksum text for the Table5B rows.
            /// </summary>
            private string table5BChecksum;
            /// <summary>
            /// Gets or sets the value of Table5BChecksum
            /// </summary>
            public string Table5BChecksum
            {
                // Returns the checksum.
                get { return this.table5BChecksum; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.table5BChecksum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "Table5BChecksum".
                    this.table5BChecksum = value;
                    this.OnPropertyChanged("Table5BChecksum");
                }
            }

            /// <summary>
            /// Checksum text for the Table5C rows.
            /// </summary>
            private string table5CChecksum;
            /// <summary>
            /// Gets or sets the value of Table5CChecksum
            /// </summary>
            public string Table5CChecksum
            {
                // Returns the checksum.
                get { return this.table5CChecksum; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.table5CChecksum, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.table5CChecksum = value;
                    this.OnPropertyChanged("Table5CChecksum");
                }
            }

            /// <summary>
            /// Record count kept as a string, so the comparison below is textual: "5" over "05"
            /// counts as a change, and no numeric parse happens on set.
            /// </summary>
            private string noOfTable5ARecord;
            /// <summary>
            /// Gets or sets the value of NoOfTable5ARecord
            /// </summary>
            public string NoOfTable5ARecord
            {
                // Returns the count text; callers needing a number must parse it and handle null.
                get { return this.noOfTable5ARecord; }
                set
                {
                    // Ordinal comparison on the count text.
                    if (string.Equals(this.noOfTable5ARecord, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "NoOfTable5ARecord".
                    this.noOfTable5ARecord = value;
                    this.OnPropertyChanged("NoOfTable5ARecord");
                }
            }

            /// <summary>
            /// Table5B record count as text; not derived from the size of the Table5B collection.
            /// </summary>
            private string noOfTable5BRecord;
            /// <summary>
            /// Gets or sets the value of NoOfTable5BRecord
            /// </summary>
            public string NoOfTable5BRecord
            {
                // Returns the count text.
                get { return this.noOfTable5BRecord; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.noOfTable5BRecord, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.noOfTable5BRecord = value;
                    this.OnPropertyChanged("NoOfTable5BRecord");
                }
            }

            /// <summary>
            /// Table5C record count as text.
            /// </summary>
            private string noOfTable5CRecord;
            /// <summary>
            /// Gets or sets the value of NoOfTable5CRecord
            /// </summary>
            public string NoOfTable5CRecord
            {
                // Returns the count text.
                get { return this.noOfTable5CRecord; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.noOfTable5CRecord, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "NoOfTable5CRecord".
                    this.noOfTable5CRecord = value;
                    this.OnPropertyChanged("NoOfTable5CRecord");
                }
            }

            /// <summary>
            /// Challan record count as text; the class does not check it against
            /// MandufacturetoJobWorker's item count.
            /// </summary>
            private string m2jNoOfChallanRecord;
            /// <summary>
            /// Gets or sets the value of M2JNoOfChallanRecord
            /// </summary>
            public string M2JNoOfChallanRecord
            {
                // Returns the count text.
                get { return this.m2jNoOfChallanRecord; }
                set
                {
                    // Ordinal comparison.
                    if (string.Equals(this.m2jNoOfChallanRecord, value, System.StringComparison.Ordinal))
                        return;

                    // Stores and notifies.
                    this.m2jNoOfChallanRecord = value;
                    this.OnPropertyChanged("M2JNoOfChallanRecord");
                }
            }

            /// <summary>
            /// Total tax held as a string, not a number, so "10" and "10.00" are different values
            /// and no rounding is applied.
            /// </summary>
            private string m2jTotalTax;
            /// <summary>
            /// Gets or sets the value of M2JTotalTax
            /// </summary>
            public string M2JTotalTax
            {
                // Returns the total text.
                get { return this.m2jTotalTax; }
                set
                {
                    // Ordinal comparison on the total.
                    if (string.Equals(this.m2jTotalTax, value, System.StringComparison.Ordinal))
                        return;

                    // Stores then raises "M2JTotalTax".
                    this.m2jTotalTax = value;
                    this.OnPropertyChanged("M2JTotalTax");
                }
            }

            /// <summary>
            /// Summary status as an int starting at 0; the class gives no meaning to particular
            /// values.
            /// </summary>
            private int summaryStatus;
            /// <summary>
            /// Gets or sets the value of SummaryStatus
            /// </summary>
            public int SummaryStatus
            {
                // Returns the status.
                get { return this.summaryStatus; }
                set
                {
                    // Unchanged status returns early.
                    if (this.summaryStatus == value)
                        return;

                    // Stores and notifies.
                    this.summaryStatus = value;
                    this.OnPropertyChanged("SummaryStatus");
                }
            }

            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor for Itc04SummaryDetail class
            /// </summary>
            public Itc04SummaryDetail() { }

            #endregion

            #region Events

            #region System_ComponentModel_INotifyPropertyChanged_Members

            /// <summary>
            /// OnPropertyChanged the specified propertyName.
            /// </summary>
            /// <param name="propertyName">Property name.</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local snapshot of handlers for the summary row.
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                // No subscribers, no event.
                if (handler != null)
                {
                    // The summary row is the sender; the parent's listeners are not notified.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// occurence of event.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
            /// <summary>
            /// occurence of event.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Lock-free add accessor for the summary row's event.
                add
                {
                    // Initial snapshot.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Combine builds a new list.
                        System.ComponentModel.PropertyChangedEventHandler combined =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Combine(assumed, value);
                        // Swap succeeds only against an unchanged field.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }

                // Lock-free remove accessor.
                remove
                {
                    // Reads the current list.
                    System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler assumed;
                    do
                    {
                        // Snapshot for this attempt.
                        assumed = handler;
                        // Remove drops the last matching handler or returns the list unchanged.
                        System.ComponentModel.PropertyChangedEventHandler removed =
                            (System.ComponentModel.PropertyChangedEventHandler)
                            System.Delegate.Remove(assumed, value);
                        // Retries until the removal is published against an unchanged field.
                        handler = System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }

            #endregion

            #endregion
        }
    }
}
