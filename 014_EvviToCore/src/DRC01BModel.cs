/*
 * Defines a DRC01B form record as three levels of annotated entity classes, mapped to four tables:
 * the outer model for FormDRC01B, a nested reference-detail row, and two row types nested one
 * level deeper for mismatch amounts and ARN entries. Each level points back to its parent through
 * an integer key, first Drc01BId and then Drc01BRefId. Each level exposes its children as
 * ObservableCollection navigation properties. Every property setter follows the same steps:
 * compare the new value with the backing field, return if equal, otherwise store it and raise
 * PropertyChanged with the property's name. Bound views are therefore told only of real changes.
 * No field is given an initial value in code, and the classes hold no logic beyond these
 * notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using EvviTo.API;

namespace EvviTo.Core
{
    /// <summary>
    /// There is no constructor, so a new instance has Drc01BId and ClientId at 0, both strings null
    /// and ReferenceIDList null until something assigns them.
    /// </summary>
    [Table("FormDRC01B")]
    public class DRC01BModel : INotifyPropertyChanged
    {
        private int drc01BId;
        private int clientId;
        private string gstIn;
        private string formType;
        /// <summary>
        /// Starts null; reading ReferenceIDList on a fresh instance returns null, so a caller must
        /// assign a collection before adding reference rows to it.
        /// </summary>
        private ObservableCollection<DbReferenceIdDetail> drc01BReferenceIdDetailCollection;

        /// <summary>
        /// Keeps the event's compiler-generated delegate field out of binary serialization, so the
        /// subscribers attached to the event are not serialized along with the model.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call reads the delegate once, so a handler removed between the
        /// check and the call cannot cause a null dereference. Being public and virtual, it can
        /// also be called from outside, or overridden, to raise the event for any property name.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Primary key of FormDRC01B; each DbReferenceIdDetail stores this value in its own
        /// Drc01BId to point back to its parent form.
        /// </summary>
        [Key]
        public int Drc01BId
        {
            get { return drc01BId; }
            set
            {
                // Skipping equal values keeps listeners quiet: assigning 5 when the field already
                // holds 5 raises nothing, while assigning 6 stores it and raises one event for
                // Drc01BId.
                if (drc01BId == value) return;
                drc01BId = value;
                OnPropertyChanged(nameof(Drc01BId));
            }
        }

        public int ClientId
        {
            // Plain int with no range check; any value, including 0 or a negative number, is
            // stored and announced.
            get { return clientId; }
            set
            {
                if (clientId == value) return;
                clientId = value;
                OnPropertyChanged(nameof(ClientId));
            }
        }
        public string GSTIN
        {
            get { return gstIn; }
            set
            {
                // Ordinal comparison is case-sensitive and culture-free: changing "abc" to "ABC"
                // raises the event. A null value equals only null, so changing null to "" also
                // counts as a change.
                if (string.Equals(gstIn, value, System.StringComparison.Ordinal)) return;
                gstIn = value;
                OnPropertyChanged(nameof(GSTIN));
            }
        }

        public string FormType
        {
            get { return formType; }
            set
            {
                if (string.Equals(formType, value, System.StringComparison.Ordinal)) return;
                formType = value;
                OnPropertyChanged(nameof(FormType));
            }
        }

        /// <summary>
        /// Names Drc01BId as the foreign key property on DbReferenceIdDetail, which ties every row
        /// in this collection to the form whose key it holds.
        /// </summary>
        [ForeignKey("Drc01BId")]
        public virtual ObservableCollection<DbReferenceIdDetail> ReferenceIDList
        {
            get { return drc01BReferenceIdDetailCollection; }
            set
            {
                // Equals on two collections compares references here, so assigning a different
                // collection with the same items still raises the event. Adding or removing items
                // inside the current collection never passes through this setter; such changes
                // surface only through the collection's own CollectionChanged event.
                if (Equals(drc01BReferenceIdDetailCollection, value)) return;
                drc01BReferenceIdDetailCollection = value;
                OnPropertyChanged(nameof(ReferenceIDList));
            }
        }
        /// <summary>
        /// Nested inside the form model and stored in its own table, one row per reference ID.
        /// Nesting only scopes the type name; an instance shares no state with any particular
        /// DRC01BModel.
        /// </summary>
        [Table("FormDRC01BReferenceIdList")]
        public class DbReferenceIdDetail : INotifyPropertyChanged
        {
            private int drc01BRefId;
            private int drc01BId;
            private string formType;
            private string fY;
            private string filingPeriod;
            private string profileType;
            private string referenceID;
            private string status;
            private string intimationDate;
            private string filingDate;
            private string ackNo;
            private string remark;
            /// <summary>
            /// Five flag and explanation pairs follow; the setters keep each pair independent, so
            /// an explanation can be stored while its flag is false or null.
            /// </summary>
            private bool? isReasonExLia01Selected;
            private string exLia01Explaination;
            private bool? isReasonIncR102Selected;
            private string incR102Explaination;
            private bool? isReasonTxMis03Selected;
            private string txMis03Explaination;
            private bool? isReasonMisAd04Selected;
            private string misAd04Explaination;
            private bool? isReasonOther05Selected;
            private string other05Explaination;
            private string totalDifferenceAmount;
            private ObservableCollection<DbMismatchDetail> mismatchDetailsList;
            private ObservableCollection<DbARNDetail> arnList;

            /// <summary>
            /// Same serialization treatment as the outer model's event, so handlers attached to a
            /// reference row are not serialized with it.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Primary key of the reference row; DbMismatchDetail and DbARNDetail rows carry this
            /// value in their Drc01BRefId.
            /// </summary>
            [Key]
            public int Drc01BRefId
            {
                get { return drc01BRefId; }
                set
                {
                    if (drc01BRefId == value) return;
                    drc01BRefId = value;
                    OnPropertyChanged(nameof(Drc01BRefId));
                }
            }

            /// <summary>
            /// Because an int can never be null, [Required] does not reject 0. A row whose parent
            /// key was never set carries 0 rather than failing validation.
            /// </summary>
            [Required]
            public int Drc01BId
            {
                get { return drc01BId; }
                set
                {
                    if (drc01BId == value) return;
                    drc01BId = value;
                    OnPropertyChanged(nameof(Drc01BId));
                }
            }

            public string FormType
            {
                get { return formType; }
                set
                {
                    if (string.Equals(formType, value, System.StringComparison.Ordinal)) return;
                    formType = value;
                    OnPropertyChanged(nameof(FormType));
                }
            }

            /// <summary>
            /// Held as free text and compared ordinally, so no format is checked or normalized on
            /// assignment.
            /// </summary>
            public string FY
            {
                get { return fY; }
                set
                {
                    if (string.Equals(fY, value, System.StringComparison.Ordinal)) return;
                    fY = value;
                    OnPropertyChanged(nameof(FY));
                }
            }

            public string FilingPeriod
            {
                get { return filingPeriod; }
                set
                {
                    if (string.Equals(filingPeriod, value, System.StringComparison.Ordinal)) return;
                    filingPeriod = value;
                    OnPropertyChanged(nameof(FilingPeriod));
                }
            }

            public string ProfileType
            {
                get { return profileType; }
                set
                {
                    if (string.Equals(profileType, value, System.StringComparison.Ordinal)) return;
                    profileType = value;
                    OnPropertyChanged(nameof(ProfileType));
                }
            }

            public string ReferenceID
            {
                get { return referenceID; }
                set
                {
                    if (string.Equals(referenceID, value, System.StringComparison.Ordinal)) return;
                    referenceID = value;
                    OnPropertyChanged(nameof(ReferenceID));
                }
            }


            public string Status
            {
                get { return status; }
                set
                {
                    if (string.Equals(status, value, System.StringComparison.Ordinal)) return;
                    status = value;
                    OnPropertyChanged(nameof(Status));
                }
            }

            /// <summary>
            /// Dates are kept as strings, so two spellings of the same day count as different
            /// values and raise the event. No parsing or ordering by date happens here.
            /// </summary>
            public string IntimationDate
            {
                get { return intimationDate; }
                set
                {
                    if (string.Equals(intimationDate, value, System.StringComparison.Ordinal)) return;
                    intimationDate = value;
                    OnPropertyChanged(nameof(IntimationDate));
                }
            }

            public string FilingDate
            {
                get { return filingDate; }
                set
                {
                    if (string.Equals(filingDate, value, System.StringComparison.Ordinal)) return;
                    filingDate = value;
                    OnPropertyChanged(nameof(FilingDate));
                }
            }

            public string AckNo
            {
                get { return ackNo; }
                set
                {
                    if (string.Equals(ackNo, value, System.StringComparison.Ordinal)) return;
                    ackNo = value;
                    OnPropertyChanged(nameof(AckNo));
                }
            }

            public string Remark
            {
            // Unlike the other getters this one is not indented, but it behaves the same: it
            // returns the backing field unchanged.
            get { return remark; }
                set
                {
                    if (string.Equals(remark, value, System.StringComparison.Ordinal)) return;
                    remark = value;
                    OnPropertyChanged(nameof(Remark));
                }
            }

            /// <summary>
            /// DefaultValueAttribute is metadata only and assigns nothing, so the field starts
            /// null. Null, false and true are three separate states. Setting false on a fresh row
            /// therefore moves it from null to false and raises the event.
            /// </summary>
            [DefaultValue(false)]
            public bool? IsReasonExLia01Selected
            {
                get { return isReasonExLia01Selected; }
                set
                {
                    // Lifted equality on bool? treats null as equal only to null, so assigning
                    // null twice raises once, and switching between null and false always raises.
                    if (isReasonExLia01Selected == value) return;
                    isReasonExLia01Selected = value;
                    OnPropertyChanged(nameof(IsReasonExLia01Selected));
                }
            }
            /// <summary>
            /// Stored as given; nothing here clears it when IsReasonExLia01Selected becomes false.
            /// </summary>
            public string ExLia01Explaination
            {
                get { return exLia01Explaination; }
                set
                {
                    if (string.Equals(exLia01Explaination, value, System.StringComparison.Ordinal)) return;
                    exLia01Explaination = value;
                    OnPropertyChanged(nameof(ExLia01Explaination));
                }
            }
            [DefaultValue(false)]
            public bool? IsReasonIncR102Selected
            {
                get { return isReasonIncR102Selected; }
                set
                {
                    // Same three-state comparison as the first flag: null, false and true each
                    // differ from one another.
                    if (isReasonIncR102Selected == value) return;
                    isReasonIncR102Selected = value;
                    OnPropertyChanged(nameof(IsReasonIncR102Selected));
                }
            }
            public string IncR102Explaination
            {
                get { return incR102Explaination; }
                set
                {
                    if (string.Equals(incR102Explaination, value, System.StringComparison.Ordinal)) return;
                    incR102Explaination = value;
                    OnPropertyChanged(nameof(IncR102Explaination));
                }
            }
            [DefaultValue(false)]
            public bool? IsReasonTxMis03Selected
            {
                get { return isReasonTxMis03Selected; }
                set
                {
                    // Same three-state comparison as the first flag.
                    if (isReasonTxMis03Selected == value) return;
                    isReasonTxMis03Selected = value;
                    OnPropertyChanged(nameof(IsReasonTxMis03Selected));
                }
            }
            public string TxMis03Explaination
            {
                get { return txMis03Explaination; }
                set
                {
                    if (string.Equals(txMis03Explaination, value, System.StringComparison.Ordinal)) return;
                    txMis03Explaination = value;
                    OnPropertyChanged(nameof(TxMis03Explaination));
                }
            }

            [DefaultValue(false)]
            public bool? IsReasonMisAd04Selected
            {
                get { return isReasonMisAd04Selected; }
                set
                {
                    // Same three-state comparison as the first flag.
                    if (isReasonMisAd04Selected == value) return;
                    isReasonMisAd04Selected = value;
                    OnPropertyChanged(nameof(IsReasonMisAd04Selected));
                }
            }

            public string MisAd04Explaination
            {
                get { return misAd04Explaination; }
                set
                {
                    if (string.Equals(misAd04Explaination, value, System.StringComparison.Ordinal)) return;
                    misAd04Explaination = value;
                    OnPropertyChanged(nameof(MisAd04Explaination));
                }
            }

            [DefaultValue(false)]
            public bool? IsReasonOther05Selected
            {
                get { return isReasonOther05Selected; }
                set
                {
                    // Same three-state comparison as the first flag.
                    if (isReasonOther05Selected == value) return;
                    isReasonOther05Selected = value;
                    OnPropertyChanged(nameof(IsReasonOther05Selected));
                }
            }
            public string Other05Explaination
            {
                get { return other05Explaination; }
                set
                {
                    if (string.Equals(other05Explaination, value, System.StringComparison.Ordinal)) return;
                    other05Explaination = value;
                    OnPropertyChanged(nameof(Other05Explaination));
                }
            }

            /// <summary>
            /// Excluded from the mapped table, so the value lives only on the in-memory object. It
            /// reads null on a loaded row until some other code fills it in.
            /// </summary>
            [NotMapped]
            public string TotalDifferenceAmount
            {
                get { return totalDifferenceAmount; }
                set
                {
                    if (string.Equals(totalDifferenceAmount, value, System.StringComparison.Ordinal)) return;
                    totalDifferenceAmount = value;
                    OnPropertyChanged(nameof(TotalDifferenceAmount));
                }
            }

            /// <summary>
            /// Names Drc01BRefId as the foreign key on DbMismatchDetail, linking each mismatch row
            /// to this reference row.
            /// </summary>
            [ForeignKey("Drc01BRefId")]
            public virtual ObservableCollection<DbMismatchDetail> MismatchDetails
            {
                get { return mismatchDetailsList; }
                set
                {
                    if (Equals(mismatchDetailsList, value)) return;
                    mismatchDetailsList = value;
                    OnPropertyChanged(nameof(MismatchDetails));
                }
            }
            
            /// <summary>
            /// Carries no ForeignKey attribute, unlike MismatchDetails. DbARNDetail still holds a
            /// required Drc01BRefId that points back to this row. The setter compares collection
            /// references, just like the other navigation setters.
            /// </summary>
            public virtual ObservableCollection<DbARNDetail> ARNDetails
            {
                get { return arnList; }
                set
                {
                    if (Equals(arnList, value)) return;
                    arnList = value;
                    OnPropertyChanged(nameof(ARNDetails));
                }
            }

            /// <summary>
            /// Mismatch rows hang under a reference row, two levels below the form, and are stored
            /// in their own table.
            /// </summary>
            [Table("FormDRC01BMismatchDetails")]
            public class DbMismatchDetail : INotifyPropertyChanged
            {
                private int id;
                private int drc01BRefId;
                private string filingPeriod;
                private string formType;
                /// <summary>
                /// The tax amounts are nullable doubles, so "no amount" (null) and an explicit 0
                /// are different states. Each of them is tracked separately by the setters.
                /// </summary>
                private double? igst;
                private double? cgst;
                private double? sgst;
                private double? cess;
                private double? total;

                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value) return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }

                [Required]
                public int Drc01BRefId
                {
                    get { return drc01BRefId; }
                    set
                    {
                        if (drc01BRefId == value) return;
                        drc01BRefId = value;
                        OnPropertyChanged(nameof(Drc01BRefId));
                    }
                }

                public string FilingPeriod
                {
                    get { return filingPeriod; }
                    set
                    {
                        if (string.Equals(filingPeriod, value, System.StringComparison.Ordinal)) return;
                        filingPeriod = value;
                        OnPropertyChanged(nameof(FilingPeriod));
                    }
                }

                public string FormType
                {
                    get { return formType; }
                    set
                    {
                        if (string.Equals(formType, value, System.StringComparison.Ordinal)) return;
                        formType = value;
                        OnPropertyChanged(nameof(FormType));
                    }
                }

                /// <summary>
                /// DefaultValue(0) is metadata only and never assigns the field, so Igst reads
                /// null, not 0, until set.
                /// </summary>
                [DefaultValue(0)]
                public double? Igst
                {
                    get { return igst; }
                    set
                    {
                        // Nullable.Equals treats null as equal only to null and compares values
                        // with double.Equals. Going from null to 0 raises the event. Assigning NaN
                        // over NaN raises nothing, because double.Equals counts NaN equal to
                        // itself. Assigning -0.0 over 0.0 also raises nothing, and the field keeps
                        // 0.0.
                        if (Nullable.Equals(igst, value)) return;
                        igst = value;
                        OnPropertyChanged(nameof(Igst));
                    }
                }

                [DefaultValue(0)]
                public double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (Nullable.Equals(cgst, value)) return;
                        cgst = value;
                        OnPropertyChanged(nameof(Cgst));
                    }
                }

                /// <summary>
                /// Same metadata-only default as Igst; the blank line below does not detach the
                /// attribute from the Sgst property.
                /// </summary>
                [DefaultValue(0)]

                public double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (Nullable.Equals(sgst, value)) return;
                        sgst = value;
                        OnPropertyChanged(nameof(Sgst));
                    }
                }

                [DefaultValue(0)]
                public double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (Nullable.Equals(cess, value)) return;
                        cess = value;
                        OnPropertyChanged(nameof(Cess));
                    }
                }

                /// <summary>
                /// Total is stored as its own value and is not recomputed from Igst, Cgst, Sgst and
                /// Cess. Setting Igst to 100 and Cgst to 50 leaves Total null or at whatever it
                /// held before.
                /// </summary>
                [DefaultValue(0)]
                public double? Total
                {
                    get { return total; }
                    set
                    {
                        if (Nullable.Equals(total, value)) return;
                        total = value;
                        OnPropertyChanged(nameof(Total));
                    }
                }
            }

            /// <summary>
            /// ARN rows sit beside mismatch rows under the same reference row and use the same
            /// parent key name.
            /// </summary>
            [Table("FormDRC01BARNDetails")]
            public class DbARNDetail : INotifyPropertyChanged
            {
                private int id;
                private int drc01BRefId;
                private string arn;
                private string filingPeriod;
                private string taxpayerAction;
                private string taxHead;
                private double? igst;
                private double? cgst;
                private double? sgst;
                private double? cess;
                private double? total;

                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value) return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }

                /// <summary>
                /// As with the mismatch row, [Required] on an int accepts 0, so an unassigned
                /// parent link stays 0.
                /// </summary>
                [Required]
                public int Drc01BRefId
                {
                    get { return drc01BRefId; }
                    set
                    {
                        if (drc01BRefId == value) return;
                        drc01BRefId = value;
                        OnPropertyChanged(nameof(Drc01BRefId));
                    }
                }

                public string ARN
                {
                    get { return arn; }
                    set
                    {
                        // Ordinal and case-sensitive, so changing only the letter case of an ARN
                        // counts as a new value and raises the event.
                        if (string.Equals(arn, value, System.StringComparison.Ordinal)) return;
                        arn = value;
                        OnPropertyChanged(nameof(ARN));
                    }
                }

                public string FilingPeriod
                {
                    get { return filingPeriod; }
                    set
                    {
                        if (string.Equals(filingPeriod, value, System.StringComparison.Ordinal)) return;
                        filingPeriod = value;
                        OnPropertyChanged(nameof(FilingPeriod));
                    }
                }

                public string TaxpayerAction
                {
                    get { return taxpayerAction; }
                    set
                    {
                        // Free text compared ordinally; no list of allowed actions is checked on
                        // assignment.
                        if (string.Equals(taxpayerAction, value, System.StringComparison.Ordinal)) return;
                        taxpayerAction = value;
                        OnPropertyChanged(nameof(TaxpayerAction));
                    }
                }

                public string TaxHead
                {
                    get { return taxHead; }
                    set
                    {
                        if (string.Equals(taxHead, value, System.StringComparison.Ordinal)) return;
                        taxHead = value;
                        OnPropertyChanged(nameof(TaxHead));
                    }
                }
                [DefaultValue(0)]
                public double? Igst
                {
                    get { return igst; }
                    set
                    {
                        // Same Nullable.Equals rules as the mismatch amounts: null differs from 0,
                        // while NaN over NaN and -0.0 over 0.0 raise nothing.
                        if (Nullable.Equals(igst, value)) return;
                        igst = value;
                        OnPropertyChanged(nameof(Igst));
                    }
                }

                [DefaultValue(0)]
                public double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (Nullable.Equals(cgst, value)) return;
                        cgst = value;
                        OnPropertyChanged(nameof(Cgst));
                    }
                }

                [DefaultValue(0)]
                public double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (Nullable.Equals(sgst, value)) return;
                        sgst = value;
                        OnPropertyChanged(nameof(Sgst));
                    }
                }

                [DefaultValue(0)]
                public double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (Nullable.Equals(cess, value)) return;
                        cess = value;
                        OnPropertyChanged(nameof(Cess));
                    }
                }

                /// <summary>
                /// Like the mismatch row, this Total is set independently and never derived from
                /// the four tax amounts above it.
                /// </summary>
                [DefaultValue(0)]
                public double? Total
                {
                    get { return total; }
                    set
                    {
                        if (Nullable.Equals(total, value)) return;
                        total = value;
                        OnPropertyChanged(nameof(Total));
                    }
                }
            }
        }
    }
}
