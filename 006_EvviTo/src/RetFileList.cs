/*
 * Holds one row of per-month tracking for a given FY and Form: for each month, declared from April
 * through March, a bool flag plus Detail and Status strings, giving twelve trios. Every setter
 * stores a new value only when it differs from the backing field and then raises PropertyChanged
 * with the property's name, so a bound cell refreshes only on real changes. Setting one month
 * never touches another month's fields, and nothing in the class ties a flag to its Detail or
 * Status.
 */
namespace EvviTo
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Unlike the table-mapped records, this class carries no Table or Key attribute, so it
    /// declares no identity column.
    /// </summary>
    public class RetFileList : INotifyPropertyChanged
    {
        /// <summary>
        /// Bools start false and strings start null, so a new instance reports every month
        /// unflagged with no detail or status text.
        /// </summary>
        private string fy;
        private string form;
        private bool retApr;
        private string retAprDetail;
        private string retAprStatus;
        private bool retMay;
        private string retMayDetail;
        private string retMayStatus;
        private bool retJun;
        private string retJunDetail;
        private string retJunStatus;
        private bool retJul;
        private string retJulDetail;
        private string retJulStatus;
        private bool retAug;
        private string retAugDetail;
        private string retAugStatus;
        private bool retSep;
        private string retSepDetail;
        private string retSepStatus;
        private bool retOct;
        private string retOctDetail;
        private string retOctStatus;
        private bool retNov;
        private string retNovDetail;
        private string retNovStatus;
        private bool retDec;
        private string retDecDetail;
        private string retDecStatus;
        private bool retJan;
        private string retJanDetail;
        private string retJanStatus;
        private bool retFeb;
        private string retFebDetail;
        private string retFebStatus;
        private bool retMar;
        private string retMarDetail;
        private string retMarStatus;

        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of binary serialization
        /// of a row.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Takes a snapshot of the delegate before invoking, so a listener removed concurrently
        /// cannot turn the call into a null dereference; raises nothing when no one is subscribed.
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
        /// The class checks no format on FY or Form; any string, null included, is accepted.
        /// </summary>
        public string FY
        {
            get
            {
                return this.fy;
            }

            set
            {
                // Example: FY holding "x" and assigned "X" raises FY, since ordinal equality sees
                // different characters.
                if (string.Equals(fy, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.fy = value;
                this.OnPropertyChanged("FY");
            }
        }

        public string Form
        {
            get
            {
                return this.form;
            }

            set
            {
                if (string.Equals(form, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.form = value;
                this.OnPropertyChanged("Form");
            }
        }

        /// <summary>
        /// Month flags use plain equality: on a new row, setting RetApr to false returns early,
        /// while setting it to true stores it and raises RetApr once; setting true again raises
        /// nothing.
        /// </summary>
        public bool RetApr
        {
            get
            {
                return this.retApr;
            }

            set
            {
                if (retApr == value)
                {
                    return;
                }

                this.retApr = value;
                this.OnPropertyChanged("RetApr");
            }
        }

        /// <summary>
        /// April detail text; null over null or the same string returns early, anything else is
        /// stored and announced.
        /// </summary>
        public string RetAprDetail
        {
            get
            {
                return this.retAprDetail;
            }

            set
            {
                if (string.Equals(retAprDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retAprDetail = value;
                this.OnPropertyChanged("RetAprDetail");
            }
        }

        /// <summary>
        /// April status is independent of RetApr: setting it does not change the flag, and setting
        /// the flag does not change it.
        /// </summary>
        public string RetAprStatus
        {
            get
            {
                return this.retAprStatus;
            }

            set
            {
                if (string.Equals(retAprStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retAprStatus = value;
                this.OnPropertyChanged("RetAprStatus");
            }
        }

        /// <summary>
        /// The May trio follows the April pattern; each property raises only its own name, so a
        /// listener for RetMay is not told when RetMayDetail changes.
        /// </summary>
        public bool RetMay
        {
            get
            {
                return this.retMay;
            }

            set
            {
                if (retMay == value)
                {
                    return;
                }

                this.retMay = value;
                this.OnPropertyChanged("RetMay");
            }
        }

        /// <summary>
        /// May detail; the comparison is on the whole string, so adding or removing a single
        /// character raises RetMayDetail.
        /// </summary>
        public string RetMayDetail
        {
            get
            {
                return this.retMayDetail;
            }

            set
            {
                if (string.Equals(retMayDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retMayDetail = value;
                this.OnPropertyChanged("RetMayDetail");
            }
        }

        /// <summary>
        /// May status; assigning the value it already holds costs one comparison and fires no
        /// event.
        /// </summary>
        public string RetMayStatus
        {
            get
            {
                return this.retMayStatus;
            }

            set
            {
                if (string.Equals(retMayStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retMayStatus = value;
                this.OnPropertyChanged("RetMayStatus");
            }
        }

        /// <summary>
        /// June flag; toggling true then false raises RetJun twice, one event per actual change.
        /// </summary>
        public bool RetJun
        {
            get
            {
                return this.retJun;
            }

            set
            {
                if (retJun == value)
                {
                    return;
                }

                this.retJun = value;
                this.OnPropertyChanged("RetJun");
            }
        }

        /// <summary>
        /// An empty string replacing null counts as a change here, since ordinal equality tells
        /// them apart.
        /// </summary>
        public string RetJunDetail
        {
            get
            {
                return this.retJunDetail;
            }

            set
            {
                if (string.Equals(retJunDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retJunDetail = value;
                this.OnPropertyChanged("RetJunDetail");
            }
        }

        /// <summary>
        /// June status; like the detail, it accepts any text, null included, without validation.
        /// </summary>
        public string RetJunStatus
        {
            get
            {
                return this.retJunStatus;
            }

            set
            {
                if (string.Equals(retJunStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retJunStatus = value;
                this.OnPropertyChanged("RetJunStatus");
            }
        }

        /// <summary>
        /// The property name string must match the property exactly; bindings filter on it, so
        /// "RetJul" here must stay in step with the declaration.
        /// </summary>
        public bool RetJul
        {
            get
            {
                return this.retJul;
            }

            set
            {
                if (retJul == value)
                {
                    return;
                }

                this.retJul = value;
                this.OnPropertyChanged("RetJul");
            }
        }

        /// <summary>
        /// July detail; strings are immutable, so the stored value cannot be altered through the
        /// reference the caller passed in.
        /// </summary>
        public string RetJulDetail
        {
            get
            {
                return this.retJulDetail;
            }

            set
            {
                if (string.Equals(retJulDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retJulDetail = value;
                this.OnPropertyChanged("RetJulDetail");
            }
        }

        /// <summary>
        /// July status; stored before the event fires, so handlers read the new text.
        /// </summary>
        public string RetJulStatus
        {
            get
            {
                return this.retJulStatus;
            }

            set
            {
                if (string.Equals(retJulStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retJulStatus = value;
                this.OnPropertyChanged("RetJulStatus");
            }
        }

        /// <summary>
        /// August flag: the event is raised after the field is written, so a handler that reads
        /// RetAug sees the new value.
        /// </summary>
        public bool RetAug
        {
            get
            {
                return this.retAug;
            }

            set
            {
                if (retAug == value)
                {
                    return;
                }

                this.retAug = value;
                this.OnPropertyChanged("RetAug");
            }
        }

        /// <summary>
        /// A handler that assigns the same value back into this property during the event finds it
        /// already current, so the setter returns early rather than recursing.
        /// </summary>
        public string RetAugDetail
        {
            get
            {
                return this.retAugDetail;
            }

            set
            {
                if (string.Equals(retAugDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retAugDetail = value;
                this.OnPropertyChanged("RetAugDetail");
            }
        }

        /// <summary>
        /// August status; strings differing only by case, such as "ok" and "OK", count as a change.
        /// </summary>
        public string RetAugStatus
        {
            get
            {
                return this.retAugStatus;
            }

            set
            {
                if (string.Equals(retAugStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retAugStatus = value;
                this.OnPropertyChanged("RetAugStatus");
            }
        }

        /// <summary>
        /// September flag; the event fires synchronously on the calling thread, so the setter does
        /// not return until every handler finishes.
        /// </summary>
        public bool RetSep
        {
            get
            {
                return this.retSep;
            }

            set
            {
                if (retSep == value)
                {
                    return;
                }

                this.retSep = value;
                this.OnPropertyChanged("RetSep");
            }
        }

        public string RetSepDetail
        {
            get
            {
                return this.retSepDetail;
            }

            set
            {
                if (string.Equals(retSepDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retSepDetail = value;
                this.OnPropertyChanged("RetSepDetail");
            }
        }

        /// <summary>
        /// September status: a handler that throws ends the setter after the field is already
        /// written, leaving the new value in place while later listeners go untold.
        /// </summary>
        public string RetSepStatus
        {
            get
            {
                return this.retSepStatus;
            }

            set
            {
                if (string.Equals(retSepStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retSepStatus = value;
                this.OnPropertyChanged("RetSepStatus");
            }
        }

        /// <summary>
        /// October flag; months need not be set in calendar order, since each trio stands alone.
        /// </summary>
        public bool RetOct
        {
            get
            {
                return this.retOct;
            }

            set
            {
                if (retOct == value)
                {
                    return;
                }

                this.retOct = value;
                this.OnPropertyChanged("RetOct");
            }
        }

        /// <summary>
        /// October detail; replacing text with null is a change and raises RetOctDetail.
        /// </summary>
        public string RetOctDetail
        {
            get
            {
                return this.retOctDetail;
            }

            set
            {
                if (string.Equals(retOctDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retOctDetail = value;
                this.OnPropertyChanged("RetOctDetail");
            }
        }

        /// <summary>
        /// October status, compared ordinally: "Done " with a trailing space differs from "Done"
        /// and raises a change.
        /// </summary>
        public string RetOctStatus
        {
            get
            {
                return this.retOctStatus;
            }

            set
            {
                if (string.Equals(retOctStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retOctStatus = value;
                this.OnPropertyChanged("RetOctStatus");
            }
        }

        /// <summary>
        /// November flag follows the same early-return rule; assigning the current value costs one
        /// comparison and no event.
        /// </summary>
        public bool RetNov
        {
            get
            {
                return this.retNov;
            }

            set
            {
                if (retNov == value)
                {
                    return;
                }

                this.retNov = value;
                this.OnPropertyChanged("RetNov");
            }
        }

        /// <summary>
        /// November detail; no trimming or normalising is applied before the comparison or the
        /// store.
        /// </summary>
        public string RetNovDetail
        {
            get
            {
                return this.retNovDetail;
            }

            set
            {
                if (string.Equals(retNovDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retNovDetail = value;
                this.OnPropertyChanged("RetNovDetail");
            }
        }

        public string RetNovStatus
        {
            get
            {
                return this.retNovStatus;
            }

            set
            {
                if (string.Equals(retNovStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retNovStatus = value;
                this.OnPropertyChanged("RetNovStatus");
            }
        }

        /// <summary>
        /// December flag; the last month of the calendar year but not of this row's order, which
        /// continues with January through March.
        /// </summary>
        public bool RetDec
        {
            get
            {
                return this.retDec;
            }

            set
            {
                if (retDec == value)
                {
                    return;
                }

                this.retDec = value;
                this.OnPropertyChanged("RetDec");
            }
        }

        /// <summary>
        /// December detail; accepts any length of text, including empty.
        /// </summary>
        public string RetDecDetail
        {
            get
            {
                return this.retDecDetail;
            }

            set
            {
                if (string.Equals(retDecDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retDecDetail = value;
                this.OnPropertyChanged("RetDecDetail");
            }
        }

        /// <summary>
        /// December status: null and empty are distinct, so setting "" after null raises
        /// RetDecStatus.
        /// </summary>
        public string RetDecStatus
        {
            get
            {
                return this.retDecStatus;
            }

            set
            {
                if (string.Equals(retDecStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retDecStatus = value;
                this.OnPropertyChanged("RetDecStatus");
            }
        }

        /// <summary>
        /// January flag begins the last three months of the April-to-March sequence.
        /// </summary>
        public bool RetJan
        {
            get
            {
                return this.retJan;
            }

            set
            {
                if (retJan == value)
                {
                    return;
                }

                this.retJan = value;
                this.OnPropertyChanged("RetJan");
            }
        }

        /// <summary>
        /// January detail; only its own field is compared, so January and December texts can be
        /// identical without effect.
        /// </summary>
        public string RetJanDetail
        {
            get
            {
                return this.retJanDetail;
            }

            set
            {
                if (string.Equals(retJanDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retJanDetail = value;
                this.OnPropertyChanged("RetJanDetail");
            }
        }

        public string RetJanStatus
        {
            get
            {
                return this.retJanStatus;
            }

            set
            {
                if (string.Equals(retJanStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retJanStatus = value;
                this.OnPropertyChanged("RetJanStatus");
            }
        }

        /// <summary>
        /// February flag; like every month flag, its default false means unflagged until a caller
        /// sets it.
        /// </summary>
        public bool RetFeb
        {
            get
            {
                return this.retFeb;
            }

            set
            {
                if (retFeb == value)
                {
                    return;
                }

                this.retFeb = value;
                this.OnPropertyChanged("RetFeb");
            }
        }

        /// <summary>
        /// February detail; set and announced exactly as the other month details.
        /// </summary>
        public string RetFebDetail
        {
            get
            {
                return this.retFebDetail;
            }

            set
            {
                if (string.Equals(retFebDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retFebDetail = value;
                this.OnPropertyChanged("RetFebDetail");
            }
        }

        /// <summary>
        /// February status; an unchanged value returns before the field write, so the row is left
        /// untouched.
        /// </summary>
        public string RetFebStatus
        {
            get
            {
                return this.retFebStatus;
            }

            set
            {
                if (string.Equals(retFebStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retFebStatus = value;
                this.OnPropertyChanged("RetFebStatus");
            }
        }

        /// <summary>
        /// March flag, the last month in the row's declared order.
        /// </summary>
        public bool RetMar
        {
            get
            {
                return this.retMar;
            }

            set
            {
                if (retMar == value)
                {
                    return;
                }

                this.retMar = value;
                this.OnPropertyChanged("RetMar");
            }
        }

        /// <summary>
        /// March detail; null stays null until a caller assigns text.
        /// </summary>
        public string RetMarDetail
        {
            get
            {
                return this.retMarDetail;
            }

            set
            {
                if (string.Equals(retMarDetail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retMarDetail = value;
                this.OnPropertyChanged("RetMarDetail");
            }
        }

        /// <summary>
        /// March status; as with all properties here, the event carries only the name, so a
        /// listener reads the new value back from the row.
        /// </summary>
        public string RetMarStatus
        {
            get
            {
                return this.retMarStatus;
            }

            set
            {
                if (string.Equals(retMarStatus, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.retMarStatus = value;
                this.OnPropertyChanged("RetMarStatus");
            }
        }
    }
}
