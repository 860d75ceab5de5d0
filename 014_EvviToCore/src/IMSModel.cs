/*
 * Maps one downloaded IMS record set to database tables through data-annotation attributes.
 * IMSModel is the parent row in ImsMain, identified by ImsId and by client, GSTIN, IMS type and
 * filing period. Its collections hold detail rows from the nested types, and each detail row
 * points back through its own ImsId. Status and token rows carry the same identifying fields but
 * no ImsId, so they match a download by value only. Every nested type offers an OnPropertyChanged
 * helper, but its auto-properties never call it on their own.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace EvviTo.Core
{
    /// <summary>
    /// Parent table. The row classes below are nested, so outside code names them as
    /// IMSModel.B2BInv, IMSModel.IMPGDetail and so on, while each still maps to its own table.
    /// </summary>
    [Table("ImsMain")]
    public class IMSModel
    {
        /// <summary>
        /// Primary key of ImsMain. Every detail row stores this value in its own ImsId column to
        /// say which download it belongs to.
        /// </summary>
        [Key]
        public int ImsId { get; set; }
        /// <summary>
        /// ClientId, GSTIN, IMSType and FilingPeriod together say which download this row
        /// describes. No unique constraint is declared here, so two rows with the same four values
        /// are not blocked by this model.
        /// </summary>
        public int ClientId { get; set; }
        public string GSTIN { get; set; }
        public string IMSType { get; set; }
        public string FilingPeriod { get; set; }
        /// <summary>
        /// Nullable, so a row can exist before any download time is recorded; a null here means no
        /// date was set.
        /// </summary>
        public DateTime? ImsDownloadDate { get; set; }
        /// <summary>
        /// DefaultValue is metadata only and does not set the property, so all three counts start
        /// at the int default of 0. Nothing in this class computes them from the collections, so
        /// code that fills the collections must also set these counts.
        /// </summary>
        [DefaultValue(0)]
        public Int32 AllOtherItcCount { get; set; }
        [DefaultValue(0)]
        public Int32 InwardSuppFromIsdCount { get; set; }
        [DefaultValue(0)]
        public Int32 ImpgCount { get; set; }

        #region [ 1) B2B ]

        /// <summary>
        /// On a collection navigation, ForeignKey names the property on the element type, here
        /// B2BInv.ImsId. Only this collection carries the attribute. The other collections depend
        /// on their element types sharing the same ImsId property name. No collection has an
        /// initializer, so each stays null until it is assigned or loaded.
        /// </summary>
        [ForeignKey("ImsId")]
        public virtual ObservableCollection<B2BInv> B2BInvs { get; set; }

        /// <summary>
        /// Amended invoices. They keep the original invoice number and date next to the current
        /// ones, plus the declared tax amounts.
        /// </summary>
        public virtual ObservableCollection<B2BAInv> B2BAInvs { get; set; }

        /// <summary>
        /// Credit and debit notes. Their rows use NoteNum and NoteDate where invoice rows use
        /// InvoiceNum and InvoiceDate.
        /// </summary>
        public virtual ObservableCollection<B2BCreditDebit> B2BCDNR { get; set; }

        /// <summary>
        /// Amended notes. They add OrgNoteNum and OrgNoteDate to the note fields.
        /// </summary>
        public virtual ObservableCollection<B2BCreditDebitAmendment> B2BCDNRA { get; set; }

        #endregion

        #region [ 2) ECOM ]
        /// <summary>
        /// Ecom rows carry no InvoiceType, unlike the B2B invoice rows, so shared handling code
        /// cannot read that field from them.
        /// </summary>
        public virtual ObservableCollection<EcomDetails> EcomInvs { get; set; }

        /// <summary>
        /// Amended ecom rows. Like the B2B amendments, they pair original and current number and
        /// date and carry declared amounts.
        /// </summary>
        public virtual ObservableCollection<EcomaDetails> EcomaInvs { get; set; }
        #endregion

        #region [ 3) ALLOTHERITCSUMMARY ]
        /// <summary>
        /// Summary rows hold per-heading counts instead of individual documents. There is no
        /// ForeignKey attribute, so the link to this parent again rests on the shared ImsId name.
        /// </summary>
        public virtual ObservableCollection<AllOtherItcSummaryDetail> AllOtherItcSummary { get; set; }
        #endregion

        #region [ 4) ISDISCINWARDSUPPLY ]
        /// <summary>
        /// Same four-count shape as AllOtherItcSummary, held in a separate table.
        /// </summary>
        public virtual ObservableCollection<InwardSuppIsdSummaryDetail> InwardSuppIsdSummary { get; set; }
        #endregion

        #region [ 5) IMPGSUMMARY ]
        /// <summary>
        /// Same shape again. Its element type differs only in leaving out the DefaultValue
        /// attributes, which changes nothing at runtime.
        /// </summary>
        public virtual ObservableCollection<ImpgSummaryDetail> ImpgSummary { get; set; }
        #endregion

        #region [ 6) IMPG ]
        /// <summary>
        /// Import rows are identified by RTIN, ReferenceId, port code and BoeNo. They carry only
        /// taxable value, IGST and cess, with no CGST or SGST columns.
        /// </summary>
        public virtual ObservableCollection<IMPGDetail> ImpgInvs { get; set; }

        public virtual ObservableCollection<IMPGADetail> ImpgaInvs { get; set; }

        /// <summary>
        /// The Sez variants add SezGstnRefId and LegalName to the import fields.
        /// </summary>
        public virtual ObservableCollection<IMPGSezDetail> ImpgSezInvs { get; set; }

        public virtual ObservableCollection<IMPGSezaDetail> ImpgSezaInvs { get; set; }
        #endregion

        #region [ 1 ) B2B (ICOMMON) ]
        /// <summary>
        /// One supplier invoice row. INotifyPropertyChanged lets UI bindings listen for changes,
        /// but only through explicit OnPropertyChanged calls.
        /// </summary>
        [Table("ImsB2BInv")]
        public class B2BInv : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            /// <summary>
            /// Required on a non-nullable int never fails validation, because the property always
            /// has a value. A row left at 0 passes checks while pointing at no real parent.
            /// </summary>
            [Required]
            public int ImsId { get; set; }
            /// <summary>
            /// STIN is stored. STINTradeName next to it is NotMapped, so a display name set in
            /// memory is dropped on save and is null again after a reload.
            /// </summary>
            public string STIN { get; set; }
            [NotMapped]
            public string STINTradeName { get; set; }
            /// <summary>
            /// ctlUploadFlag is not stored. Any upload marker set here exists only on this
            /// in-memory instance.
            /// </summary>
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            public string InvReturnPeriod { get; set; }
            public string InvoiceSourceType { get; set; }
            public string InvoiceNum { get; set; }
            /// <summary>
            /// Nullable date, so rows with no invoice date can be kept. Code that sorts or compares
            /// dates must handle null.
            /// </summary>
            public DateTime? InvoiceDate { get; set; }
            public string InvoiceType { get; set; }
            public string POS { get; set; }
            /// <summary>
            /// Amounts are double? and DefaultValue(0) does not apply at runtime, so a missing
            /// amount stays null rather than 0. Totals must treat null explicitly, for example with
            /// GetValueOrDefault.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? CGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? SGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            /// <summary>
            /// ActionFlag and PrevActionFlag are both stored, so a change can keep the earlier flag
            /// next to the current one. Plain strings with no allowed-value check here.
            /// </summary>
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            /// <summary>
            /// The Is... fields are strings rather than bools. Compare them as text, because this
            /// model gives no set of allowed values.
            /// </summary>
            public string IsPendingActionBlocked { get; set; }
            public string SupplierFilingStatus { get; set; }
            /// <summary>
            /// Stored as given. Nothing in this class computes or checks the checksum against the
            /// other fields.
            /// </summary>
            public string CheckSum { get; set; }
            /// <summary>
            /// Per-row error text and code, so a failure can be tied to the single document it came
            /// from.
            /// </summary>
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            public string ReasonOrRemark { get; set; }
            public string IsRemarksBlocked { get; set; }

            /// <summary>
            /// Not stored. It starts at 0 on every newly created or loaded instance, so any
            /// "payload already built" marking lasts only for that instance.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }

            /// <summary>
            /// Raised only through OnPropertyChanged. Setting a property directly notifies no one.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Callers pass the property name themselves. A mistyped name is not checked, and
            /// listeners bound to the real property will not refresh.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means that if the last subscriber detaches
                // between the null check and the call, the call still uses a non-null reference.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Amended supplier invoice. Same core fields as B2BInv, plus original invoice references,
        /// ITC reduction flags and declared amounts.
        /// </summary>
        [Table("ImsB2BAInv")]
        public class B2BAInv : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            public string STIN { get; set; }
            [NotMapped]
            public string STINTradeName { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            public string InvReturnPeriod { get; set; }
            public string InvoiceSourceType { get; set; }
            public string InvoiceNum { get; set; }
            /// <summary>
            /// OrgInvoiceNum and OrgInvoiceDate hold the invoice being amended, and InvoiceNum and
            /// InvoiceDate hold the current values. Both pairs are nullable or free text.
            /// </summary>
            public string OrgInvoiceNum { get; set; }
            public DateTime? InvoiceDate { get; set; }
            public DateTime? OrgInvoiceDate { get; set; }
            public string InvoiceType { get; set; }
            public string POS { get; set; }
            [DefaultValue(0)]
            public double? InvoiceValue { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? CGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? SGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string SupplierFilingStatus { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            public string ReasonOrRemark { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }
            /// <summary>
            /// IsItcRedReqBlocked and ItcRedRequired exist on the amendment, note and Ecoma types
            /// but not on B2BInv or EcomDetails. Shared code must check which type it holds before
            /// reading them.
            /// </summary>
            public string IsItcRedReqBlocked { get; set; }
            public string IsRemarksBlocked { get; set; }
            public string ItcRedRequired { get; set; }
            /// <summary>
            /// The Declared amounts are separate columns from IGSTAmt, CGSTAmt and SGSTAmt. They
            /// are also nullable with no runtime default.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclaredIgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredSgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCessAmt { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Credit or debit note row. It has the invoice row's tax and status columns but identifies
        /// the document by note number and date.
        /// </summary>
        [Table("ImsB2BCdnr")]
        public class B2BCreditDebit : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            /// <summary>
            /// NoteType is free text here, so credit and debit notes share one table and are told
            /// apart only by this value.
            /// </summary>
            public string NoteType { get; set; }
            public string STIN { get; set; }
            [NotMapped]
            public string STINTradeName { get; set; }
            public string InvReturnPeriod { get; set; }
            public string InvoiceSourceType { get; set; }
            public string NoteNum { get; set; }
            public DateTime? NoteDate { get; set; }
            public string InvoiceType { get; set; }
            public string POS { get; set; }
            [DefaultValue(0)]
            public double? InvoiceValue { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? CGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? SGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string SupplierFilingStatus { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            public string ReasonOrRemark { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }
            public string IsItcRedReqBlocked { get; set; }
            public string IsRemarksBlocked { get; set; }
            public string ItcRedRequired { get; set; }
            [DefaultValue(0)]
            public double? DeclaredIgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredSgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCessAmt { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Amended note. It pairs OrgNoteNum and OrgNoteDate with the current note fields and has
        /// the same ITC reduction and declared amount columns as B2BAInv.
        /// </summary>
        [Table("ImsB2BCdnra")]
        public class B2BCreditDebitAmendment : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            public string NoteType { get; set; }
            public string STIN { get; set; }
            [NotMapped]
            public string STINTradeName { get; set; }
            public string InvReturnPeriod { get; set; }
            public string InvoiceSourceType { get; set; }
            public string NoteNum { get; set; }
            /// <summary>
            /// Original note number kept next to NoteNum, with OrgNoteDate below doing the same for
            /// NoteDate.
            /// </summary>
            public string OrgNoteNum { get; set; }
            public DateTime? NoteDate { get; set; }
            public DateTime? OrgNoteDate { get; set; }
            public string InvoiceType { get; set; }
            public string POS { get; set; }
            [DefaultValue(0)]
            public double? InvoiceValue { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? CGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? SGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string SupplierFilingStatus { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            public string ReasonOrRemark { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }
            public string IsItcRedReqBlocked { get; set; }
            public string IsRemarksBlocked { get; set; }
            public string ItcRedRequired { get; set; }
            [DefaultValue(0)]
            public double? DeclaredIgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredSgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCessAmt { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [ 2 ) ECOM ]
        /// <summary>
        /// Ecom invoice row. It matches B2BInv except that it has no InvoiceType, and it keeps the
        /// same stored and unstored split.
        /// </summary>
        [Table("ImsEcom")]
        public class EcomDetails : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            public string STIN { get; set; }
            [NotMapped]
            public string STINTradeName { get; set; }
            public string InvReturnPeriod { get; set; }
            public string InvoiceSourceType { get; set; }
            public string InvoiceNum { get; set; }
            public DateTime? InvoiceDate { get; set; }
            public string POS { get; set; }
            [DefaultValue(0)]
            public double? InvoiceValue { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? CGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? SGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string SupplierFilingStatus { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            public string ReasonOrRemark { get; set; }
            public string IsRemarksBlocked { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Amended ecom row. It has the B2BAInv field set minus InvoiceType.
        /// </summary>
        [Table("ImsEcoma")]
        public class EcomaDetails : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            public string STIN { get; set; }
            [NotMapped]
            public string STINTradeName { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            public string InvReturnPeriod { get; set; }
            public string InvoiceSourceType { get; set; }
            public string InvoiceNum { get; set; }
            public string OrgInvoiceNum { get; set; }
            public DateTime? InvoiceDate { get; set; }
            public DateTime? OrgInvoiceDate { get; set; }
            public string POS { get; set; }
            [DefaultValue(0)]
            public double? InvoiceValue { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? CGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? SGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string SupplierFilingStatus { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            public string ReasonOrRemark { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }
            public string IsItcRedReqBlocked { get; set; }
            public string IsRemarksBlocked { get; set; }
            public string ItcRedRequired { get; set; }
            [DefaultValue(0)]
            public double? DeclaredIgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredSgstAmt { get; set; }
            [DefaultValue(0)]
            public double? DeclaredCessAmt { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [ 3 ) ALLOTHERITCSUMMARY ]
        /// <summary>
        /// One line of a summary. SecName and Heading label the line, and the four ints count
        /// documents per action state.
        /// </summary>
        [Table("ImsAllOtherItcSummary")]
        public class AllOtherItcSummaryDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            /// <summary>
            /// Both labels are free text, and nothing here stops two rows with the same pair under
            /// one ImsId.
            /// </summary>
            public string SecName { get; set; }
            public string Heading { get; set; }
            /// <summary>
            /// Plain ints, so each count is 0 when unset rather than null, unlike the double?
            /// amounts on the document rows.
            /// </summary>
            [DefaultValue(0)]
            public int NoActionCount { get; set; }
            [DefaultValue(0)]
            public int RejectedCount { get; set; }
            [DefaultValue(0)]
            public int PendingCount { get; set; }
            [DefaultValue(0)]
            public int AcceptedCount { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [ 4 ) ISDISCINWARDSUPPLY ]
        /// <summary>
        /// Summary line with the same fields as AllOtherItcSummaryDetail, stored in
        /// ImsInwardSuppIsdSummary.
        /// </summary>
        [Table("ImsInwardSuppIsdSummary")]
        public class InwardSuppIsdSummaryDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            /// <summary>
            /// Labels and counts follow the same rules as the other summary type: free-text labels
            /// and ints that start at 0.
            /// </summary>
            public string SecName { get; set; }
            public string Heading { get; set; }
            [DefaultValue(0)]
            public int NoActionCount { get; set; }
            [DefaultValue(0)]
            public int RejectedCount { get; set; }
            [DefaultValue(0)]
            public int PendingCount { get; set; }
            [DefaultValue(0)]
            public int AcceptedCount { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [ 5 ) IMPGSUMMARY ]
        /// <summary>
        /// Same summary shape. Without DefaultValue the counts still start at 0, because that is
        /// the int default.
        /// </summary>
        [Table("ImsImpgSummary")]
        public class ImpgSummaryDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            public string SecName { get; set; }
            public string Heading { get; set; }
            public int NoActionCount { get; set; }
            public int RejectedCount { get; set; }
            public int PendingCount { get; set; }
            public int AcceptedCount { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [ ReturnStatus, DownloadToken ]
        /// <summary>
        /// Result of a submitted transaction. It has no ImsId and is not in any IMSModel
        /// collection, so it is matched to a download through ClientId, GSTIN, IMSType and
        /// FilingPeriod.
        /// </summary>
        [Table("IMSReturnStatus")]
        public class IMSReturnStatus : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            public int ClientId { get; set; }
            public string GSTIN { get; set; }
            public string IMSType { get; set; }
            public string FilingPeriod { get; set; }
            /// <summary>
            /// Non-nullable, so a row saved without setting it carries DateTime.MinValue instead of
            /// null.
            /// </summary>
            public DateTime TransDate { get; set; }
            /// <summary>
            /// TransID and RefID are plain strings with no format check. Any matching against a
            /// reply must compare the exact text.
            /// </summary>
            public string TransID { get; set; }
            public string RefID { get; set; }
            public string StatusCode { get; set; }
            public string TransTypCode { get; set; }
            /// <summary>
            /// ProcessedCount and ErroredCount are strings. Arithmetic or comparison needs parsing,
            /// and a blank or non-numeric value will fail int.Parse.
            /// </summary>
            public string ProcessedCount { get; set; }
            public string ErroredCount { get; set; }
            public string ErrorCode { get; set; }
            public string ErrorMsg { get; set; }
            /// <summary>
            /// byte, so it holds 0 to 255 and starts at 0 when unset.
            /// </summary>
            public byte CheckedFlag { get; set; }
            public string Remark { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Download token row. Like IMSReturnStatus it has no ImsId and links to a download only
        /// through the shared identifying fields.
        /// </summary>
        [Table("IMSDownloadTokenDetail")]
        public class IMSDownloadTokenDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            public int ClientId { get; set; }
            /// <summary>
            /// The format applies where display code reads the DataAnnotations format string. The
            /// stored value stays a full nullable DateTime, time part included.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? TokenDate { get; set; }
            public string GSTIN { get; set; }
            public string IMSType { get; set; }
            public string FilingPeriod { get; set; }
            /// <summary>
            /// TokenNo and EstimatedTime are strings. EstimatedTime needs parsing before it can be
            /// used as a duration or a number.
            /// </summary>
            public string TokenNo { get; set; }
            public string EstimatedTime { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [ 6 ) IMPG ]
        /// <summary>
        /// Import row. The counterparty field is RTIN rather than STIN, and the return period field
        /// is SupplierRetPeriod rather than InvReturnPeriod.
        /// </summary>
        [Table("ImsImpgInv")]
        public class IMPGDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            /// <summary>
            /// RTIN is stored and RTINTradeName is not, matching the STIN and trade-name split on
            /// the invoice rows.
            /// </summary>
            public string RTIN { get; set; }
            [NotMapped]
            public string RTINTradeName { get; set; }
            public string ReferenceId { get; set; }
            public DateTime? ReferenceDate { get; set; }
            public string PortCode { get; set; }
            public string BoeNo { get; set; }
            public DateTime? BoeDate { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            /// <summary>
            /// Only taxable value, IGST and cess exist here. Code reused from the invoice rows must
            /// not expect CGSTAmt or SGSTAmt.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            /// <summary>
            /// Uses the SupplierRetPeriod name, so code written for the invoice rows'
            /// InvReturnPeriod will not find it here.
            /// </summary>
            public string SupplierRetPeriod { get; set; }
            public string ReasonOrRemark { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Amended import row. It adds AmendType, reversal and ITC reduction flags, and declared
        /// IGST and cess.
        /// </summary>
        [Table("ImsImpgaInv")]
        public class IMPGADetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            public string RTIN { get; set; }
            [NotMapped]
            public string RTINTradeName { get; set; }
            public string ReferenceId { get; set; }
            public DateTime? ReferenceDate { get; set; }
            public string PortCode { get; set; }
            public string BoeNo { get; set; }
            public DateTime? BoeDate { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string SupplierRetPeriod { get; set; }
            /// <summary>
            /// AmendType is free text with no allowed values defined here.
            /// </summary>
            public string AmendType { get; set; }
            public string ReasonOrRemark { get; set; }
            /// <summary>
            /// These flags use the names IsReversal and IsItcRedReq. The invoice amendments use
            /// ItcRedRequired, so mapping code must handle the two names apart.
            /// </summary>
            public string IsReversal { get; set; }
            public string IsItcRedReq { get; set; }
            /// <summary>
            /// DeclIgst and DeclCess play the part of the DeclaredIgstAmt and DeclaredCessAmt
            /// columns elsewhere. They are nullable with no runtime default.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclIgst { get; set; }
            [DefaultValue(0)]
            public double? DeclCess { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Sez import row. It is IMPGDetail plus SezGstnRefId and LegalName.
        /// </summary>
        [Table("ImsImpgSezInv")]
        public class IMPGSezDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            public string RTIN { get; set; }
            [NotMapped]
            public string RTINTradeName { get; set; }
            public string ReferenceId { get; set; }
            public DateTime? ReferenceDate { get; set; }
            public string PortCode { get; set; }
            public string BoeNo { get; set; }
            public DateTime? BoeDate { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string SupplierRetPeriod { get; set; }
            /// <summary>
            /// SezGstnRefId and LegalName are stored free text with no format check here.
            /// </summary>
            public string SezGstnRefId { get; set; }
            public string LegalName { get; set; }
            public string ReasonOrRemark { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Amended Sez import row. It joins the Sez fields with the amendment fields of
        /// IMPGADetail.
        /// </summary>
        [Table("ImsImpgSezaInv")]
        public class IMPGSezaDetail : INotifyPropertyChanged
        {
            [Key]
            public int Id { get; set; }
            [Required]
            public int ImsId { get; set; }
            public string RTIN { get; set; }
            [NotMapped]
            public string RTINTradeName { get; set; }
            public string ReferenceId { get; set; }
            public DateTime? ReferenceDate { get; set; }
            public string PortCode { get; set; }
            public string BoeNo { get; set; }
            public DateTime? BoeDate { get; set; }
            public string ActionFlag { get; set; }
            public string PrevActionFlag { get; set; }
            [NotMapped]
            public string ctlUploadFlag { get; set; }
            [DefaultValue(0)]
            public double? TaxableValue { get; set; }
            [DefaultValue(0)]
            public double? IGSTAmt { get; set; }
            [DefaultValue(0)]
            public double? InvCessAmt { get; set; }
            public string SupplierRetPeriod { get; set; }
            public string SezGstnRefId { get; set; }
            public string LegalName { get; set; }
            /// <summary>
            /// AmendType, IsReversal, IsItcRedReq and the Decl amounts follow the IMPGADetail
            /// naming, not the invoice amendment naming.
            /// </summary>
            public string AmendType { get; set; }
            public string ReasonOrRemark { get; set; }
            public string IsPendingActionBlocked { get; set; }
            public string IsReversal { get; set; }
            public string IsItcRedReq { get; set; }
            [DefaultValue(0)]
            public double? DeclIgst { get; set; }
            [DefaultValue(0)]
            public double? DeclCess { get; set; }
            public string CheckSum { get; set; }
            public string ErrorMessage { get; set; }
            public string ErrorCode { get; set; }
            [NotMapped]
            public int PayLoadGeneratedFlag { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same notification helper as every other row type, so only explicit calls reach bound
            /// listeners.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
