/*
 * Holds one GSTR-9C form as a change-notifying data model: scalar header fields, and one
 * observable collection of child rows for each form section. Nested inside it is a row type for
 * the table 5 turnover reconciliation, which follows the same change-notifying pattern. Every
 * property setter follows the same steps: compare the new value with the backing field, return
 * silently if they are equal, and otherwise store the value and raise PropertyChanged with the
 * property's own name. Subscriptions to that event are managed with a lock-free compare-and-swap
 * loop. Data-annotation and schema attributes let an object-relational mapper persist the parent
 * and its table 5 rows.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9C : INotifyPropertyChanged
    {
        [Table("FormGstr9CTable5ReconciliationOfGrossTurnover")]
        public partial class Table5ReconciliationOfGrossTurnover
                : INotifyPropertyChanged
        {
            /// <summary>
            /// Primary key of a single table 5 row. It is separate from gstr9CId, which only says
            /// which parent form the row belongs to.
            /// </summary>
            private int id;
            /// <summary>
            /// Holds the parent form's key. The parent's table 5 collection names this property in
            /// its ForeignKey attribute, so this value is what ties a row to its form.
            /// </summary>
            private int gstr9CId;
            /// <summary>
            /// Amounts are nullable doubles, so a field that has never been filled in (null) stays
            /// distinct from one entered as zero.
            /// </summary>
            private double? turnover;
            private double? unbilledRevAtBegFY;
            /// <summary>
            /// Each of these amounts is also a nullable double, so every turnover line can be left
            /// empty rather than forced to zero.
            /// </summary>
            private double? _unadjustedAdvancesAtEndFY;
            private double? _deemedSupply;
            private double? _creditNotesIssuedAfterEndOfFY;
            private double? _tradeDiscountsAccounted;
            private double? _turnoverAprToJun2017;
            private double? _unbilledRevAtEndFY;
            private double? _unadjustedAdvancesAtBegFY;
            private double? _creditNotesAccounted;
            private double? _adjustmentOnSupplySezToDtaUnit;
            private double? _turnoverForCompositionSchemePeriod;
            private double? _adjustmentInTurnoverSec15;
            private double? _adjustmentInTurnoverDueToForeignExchangeFluctuation;
            private double? _adjustmentInTurnoverDueToOtherReason;
            private double? _annualTurnoverAfterAdjustment;
            private double? _annualTurnoverDeclaredInGstr9;
            private double? _unReconciledTurnover;
            /// <summary>
            /// Row-level error text and code, kept as plain strings next to the amounts.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// Subscriber list for this row's change events. NonSerialized keeps the delegates out
            /// of a serialized row, so a deserialized copy starts with no subscribers.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key marks this as the row's primary key for the mapper.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }
                // Comparing first means re-assigning the current id raises no event. The field is
                // stored before the notification, so handlers that read Id see the new value.
                set
                {
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Because an int is never null, Required cannot reject a value here; a row that was
            /// never linked still carries 0 and passes validation.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get
                {
                    return gstr9CId;
                }
                set
                {
                    if (gstr9CId == value)
                        return;
                    gstr9CId = value;
                    OnPropertyChanged("Gstr9CId");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and does not initialise the field. Turnover therefore
            /// reads null on a new row until something sets it.
            /// </summary>
            [DefaultValue(0)]
            public double? Turnover
            {
                get
                {
                    return turnover;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different.
                    // Setting 0 on a fresh row therefore raises an event, setting 1.5 over 1.5
                    // does not, and because double equality is used, NaN over NaN also raises
                    // nothing.
                    if (Nullable.Equals(turnover, value))
                        return;
                    turnover = value;
                    OnPropertyChanged("Turnover");
                }
            }

            [DefaultValue(0)]
            public double? UnbilledRevAtBegFY
            {
                get
                {
                    return unbilledRevAtBegFY;
                }
                set
                {
                    // Same comparison as Turnover: going from null to 0 notifies, while repeating
                    // the stored amount does not.
                    if (Nullable.Equals(unbilledRevAtBegFY, value))
                        return;
                    unbilledRevAtBegFY = value;
                    OnPropertyChanged("UnbilledRevAtBegFY");
                }
            }
            
        }

        /// <summary>
        /// Primary key of the form. Child rows copy this value into their own Gstr9CId.
        /// </summary>
        private int gstr9CId;
        private int clientId;
        /// <summary>
        /// Header values are kept as plain strings with no format checks in this class. That
        /// includes the GSTIN, the ARN and its date, and the auditor flag.
        /// </summary>
        private string gstin;
        private string viewMode;
        private string filingPeriod;
        private string legalName;
        private string tradeName;
        private string actName;
        private string isAuditor;
        private string arn;
        private string arnDate;
        private string signatoryName;
        private string designation;
        private string auditedSignature;
        /// <summary>
        /// Backing field for GeneratedHashForSigning. It is stored and compared like any other
        /// string, and no hashing is done here.
        /// </summary>
        private string generatedHashForSigning;
        private string errorMessage;
        private string errorCode;
        /// <summary>
        /// One collection per form section or certificate part. Each is reached through a virtual
        /// property whose setter replaces the whole collection.
        /// </summary>
        private ObservableCollection<
                Table5ReconciliationOfGrossTurnover> table5;
        private ObservableCollection<
                Table6ReasonsForReconcile> table6;
        private ObservableCollection<
                Table7ReconciliationOfTaxableTurnover> table7;
        private ObservableCollection<
                Table8ReasonsForReconcile> table8;
        private ObservableCollection<
                Table9ReconciliationOfRateWiseLiabilityAndAmtPayable> table9;
        private ObservableCollection<
                Table10ReasonsForReconcile> table10;
        private ObservableCollection<
                Table11AdditionalAmtPayableButNotPaid> table11;
        private ObservableCollection<
                Table12ReconciliationOfNetItc> table12;
        private ObservableCollection<
                Table13ReasonsForReconcile> table13;
        private ObservableCollection<
                Table14ReconciliationOfItcDeclInGstr9WithItcAvail> table14;
        private ObservableCollection<
                Table15ReasonsForReconcile> table15;
        private ObservableCollection<
                Table16TaxPayableOnUnReconciledDifferenceInItc> table16;
        private ObservableCollection<
                AuditorRecommendationOnAdditionalLiability> auditorRecommendations;
        /// <summary>
        /// The collections from here on hold certificate text, qualifications, uploads, and tax
        /// payment or offset details rather than numbered reconciliation tables.
        /// </summary>
        private ObservableCollection<CertData> certificateDetails;
        private ObservableCollection<CertTextPartB1> certificateTextPartB1;
        private ObservableCollection<CertTextPartB2> certificateTextPartB2;
        private ObservableCollection<DocumentUpload> documentUploads;
        private ObservableCollection<QualificationPartB1> partB1Qualifications;
        private ObservableCollection<QualificationPartB2> partB2Qualifications;
        private ObservableCollection<GeneratedCertTextPartB1> generatedTextPartB1;
        private ObservableCollection<GeneratedCertTextPartB2> generatedTextPartB2;
        private ObservableCollection<GeneratedCertTextPartB1Qualification> generatedPartB1Qualifications;
        private ObservableCollection<GeneratedCertTextPartB2Qualification> generatedPartB2Qualifications;
        private ObservableCollection<ItcCashBalanceDetails> itcCashBalDetails;
        private ObservableCollection<TaxPayableAndOffsetLiability> taxPayableAndOffsetLiabilityDetails;
        private ObservableCollection<TaxPaidOffsetSummary> taxPaidAndOffsetSummary;
        /// <summary>
        /// NonSerialized keeps the form's subscriber delegates out of any serialized copy, just as
        /// on the row type.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Key makes this the form's primary key. The table 5 collection's ForeignKey attribute
        /// points child rows at it.
        /// </summary>
        [Key]
        public int Gstr9CId
        {
            get
            {
                return gstr9CId;
            }
            set
            {
                // Plain int comparison: only a real change of key raises an event.
                if (gstr9CId == value)
                    return;
                gstr9CId = value;
                OnPropertyChanged("Gstr9CId");
            }
        }

        /// <summary>
        /// Client the form belongs to; it is stored and compared like the key.
        /// </summary>
        public int ClientId
        {
            get
            {
                return clientId;
            }
            set
            {
                if (clientId == value)
                    return;
                clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// Static string.Equals is null-safe and ordinal. Null and empty count as different, and
        /// case matters, so changing "abc" to "ABC" raises an event.
        /// </summary>
        public string GSTIN
        {
            get
            {
                return gstin;
            }
            set
            {
                // Equal text, including both being null, returns before any event is raised.
                if (string.Equals(gstin, value))
                    return;
                gstin = value;
                OnPropertyChanged("GSTIN");
            }
        }

        /// <summary>
        /// ViewMode is an arbitrary string. No set of allowed values is enforced in this class.
        /// </summary>
        public string ViewMode
        {
            get
            {
                return viewMode;
            }
            set
            {
                if (string.Equals(viewMode, value))
                    return;
                viewMode = value;
                OnPropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// FilingPeriod is kept as text and is not parsed into a date or range here.
        /// </summary>
        public string FilingPeriod
        {
            get
            {
                return filingPeriod;
            }
            set
            {
                if (string.Equals(filingPeriod, value))
                    return;
                filingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }

        public string LegalName
        {
            get
            {
                return legalName;
            }
            set
            {
                if (string.Equals(legalName, value))
                    return;
                legalName = value;
                OnPropertyChanged("LegalName");
            }
        }

        /// <summary>
        /// The event carries "trd_name", the property's own name, not the backing field's name.
        /// Bindings and listeners must use trd_name to see trade-name changes.
        /// </summary>
        public string trd_name
        {
            get
            {
                return tradeName;
            }
            set
            {
                if (string.Equals(tradeName, value))
                    return;
                tradeName = value;
                OnPropertyChanged("trd_name");
            }
        }

        public string ActName
        {
            get
            {
                return actName;
            }
            set
            {
                if (string.Equals(actName, value))
                    return;
                actName = value;
                OnPropertyChanged("ActName");
            }
        }

        /// <summary>
        /// IsAuditor is a string, so callers decide what text means yes or no. No conversion to
        /// bool happens here.
        /// </summary>
        public string IsAuditor
        {
            get
            {
                return isAuditor;
            }
            set
            {
                if (string.Equals(isAuditor, value))
                    return;
                isAuditor = value;
                OnPropertyChanged("IsAuditor");
            }
        }

        public string Arn
        {
            get
            {
                return arn;
            }
            set
            {
                if (string.Equals(arn, value))
                    return;
                arn = value;
                OnPropertyChanged("Arn");
            }
        }

        /// <summary>
        /// ArnDate is held as text. Any date format is whatever the caller supplies.
        /// </summary>
        public string ArnDate
        {
            get
            {
                return arnDate;
            }
            set
            {
                if (string.Equals(arnDate, value))
                    return;
                arnDate = value;
                OnPropertyChanged("ArnDate");
            }
        }

        /// <summary>
        /// Signatory name and designation follow the same null-safe ordinal comparison as the other
        /// strings.
        /// </summary>
        public string SignatoryName
        {
            get
            {
                return signatoryName;
            }
            set
            {
                if (string.Equals(signatoryName, value))
                    return;
                signatoryName = value;
                OnPropertyChanged("SignatoryName");
            }
        }

        public string Designation
        {
            get
            {
                return designation;
            }
            set
            {
                if (string.Equals(designation, value))
                    return;
                designation = value;
                OnPropertyChanged("Designation");
            }
        }

        /// <summary>
        /// AuditedSignature is stored verbatim. This class does not check it against
        /// GeneratedHashForSigning.
        /// </summary>
        public string AuditedSignature
        {
            get
            {
                return auditedSignature;
            }
            set
            {
                if (string.Equals(auditedSignature, value))
                    return;
                auditedSignature = value;
                OnPropertyChanged("AuditedSignature");
            }
        }

        public string GeneratedHashForSigning
        {
            get
            {
                return generatedHashForSigning;
            }
            set
            {
                if (string.Equals(generatedHashForSigning, value))
                    return;
                generatedHashForSigning = value;
                OnPropertyChanged("GeneratedHashForSigning");
            }
        }

        /// <summary>
        /// NotMapped keeps the error text out of the database, so it lasts only as long as this
        /// object.
        /// </summary>
        [NotMapped]
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                if (string.Equals(errorMessage, value))
                    return;
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Also NotMapped: the error code is in-memory only and is not persisted.
        /// </summary>
        [NotMapped]
        public string ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                if (string.Equals(errorCode, value))
                    return;
                errorCode = value;
                OnPropertyChanged("ErrorCode");
            }
        }

        /// <summary>
        /// ForeignKey("Gstr9CId") tells the mapper that each table 5 row's Gstr9CId holds this
        /// form's key. Among the collections, only this one carries the attribute explicitly.
        /// </summary>
        [ForeignKey("Gstr9CId")]
        public virtual ObservableCollection<
                Table5ReconciliationOfGrossTurnover> Table5_ReconciliationOfGrossTurnover
        {
            get
            {
                return table5;
            }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference
                // comparison. Assigning a different collection with the same rows still raises an
                // event. Adding or removing rows in the current collection raises no
                // PropertyChanged here; that change surfaces only through the collection's own
                // CollectionChanged.
                if (object.Equals(table5, value))
                    return;
                table5 = value;
                OnPropertyChanged("Table5_ReconciliationOfGrossTurnover");
            }
        }

        /// <summary>
        /// Collections are virtual so a mapper can substitute a subclass, for example a
        /// lazy-loading proxy, that overrides these accessors.
        /// </summary>
        public virtual ObservableCollection<
                Table6ReasonsForReconcile> Table6_ReasonsForReconciled
        {
            get
            {
                return table6;
            }
            set
            {
                if (object.Equals(table6, value))
                    return;
                table6 = value;
                OnPropertyChanged("Table6_ReasonsForReconciled");
            }
        }

        /// <summary>
        /// Same replace-and-notify rule as table 5. A null collection is allowed and stays null
        /// until assigned.
        /// </summary>
        public virtual ObservableCollection<
                Table7ReconciliationOfTaxableTurnover> Table7_ReconciliationOfTaxableTurnover
        {
            get
            {
                return table7;
            }
            set
            {
                if (object.Equals(table7, value))
                    return;
                table7 = value;
                OnPropertyChanged("Table7_ReconciliationOfTaxableTurnover");
            }
        }

        public virtual ObservableCollection<
                Table8ReasonsForReconcile> Table8_ReasonsForReconciled
        {
            get
            {
                return table8;
            }
            set
            {
                if (object.Equals(table8, value))
                    return;
                table8 = value;
                OnPropertyChanged("Table8_ReasonsForReconciled");
            }
        }

        /// <summary>
        /// Rate-wise liability rows. As with the other sections, only swapping the whole collection
        /// is reported through PropertyChanged.
        /// </summary>
        public virtual ObservableCollection<
                Table9ReconciliationOfRateWiseLiabilityAndAmtPayable> Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable
        {
            get
            {
                return table9;
            }
            set
            {
                if (object.Equals(table9, value))
                    return;
                table9 = value;
                OnPropertyChanged("Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable");
            }
        }

        public virtual ObservableCollection<
                Table10ReasonsForReconcile> Table10_ReasonsForReconciled
        {
            get
            {
                return table10;
            }
            set
            {
                if (object.Equals(table10, value))
                    return;
                table10 = value;
                OnPropertyChanged("Table10_ReasonsForReconciled");
            }
        }

        /// <summary>
        /// Table 11 rows: again, replacing the collection notifies, while editing its items does
        /// not.
        /// </summary>
        public virtual ObservableCollection<
                Table11AdditionalAmtPayableButNotPaid> Table11_AdditionalAmtPayableButNotPaid
        {
            get
            {
                return table11;
            }
            set
            {
                if (object.Equals(table11, value))
                    return;
                table11 = value;
                OnPropertyChanged("Table11_AdditionalAmtPayableButNotPaid");
            }
        }

        public virtual ObservableCollection<
                Table12ReconciliationOfNetItc> Table12_ReconciliationOfNetItc
        {
            get
            {
                return table12;
            }
            set
            {
                if (object.Equals(table12, value))
                    return;
                table12 = value;
                OnPropertyChanged("Table12_ReconciliationOfNetItc");
            }
        }

        public virtual ObservableCollection<
                Table13ReasonsForReconcile> Table13_ReasonsForReconciled
        {
            get
            {
                return table13;
            }
            set
            {
                if (object.Equals(table13, value))
                    return;
                table13 = value;
                OnPropertyChanged("Table13_ReasonsForReconciled");
            }
        }

        /// <summary>
        /// Table 14 collection; it uses the same reference-equality check as the other section
        /// collections.
        /// </summary>
        public virtual ObservableCollection<
                Table14ReconciliationOfItcDeclInGstr9WithItcAvail> Table14_ReconciliationOfItcDeclInGstr9WithItcAvail
        {
            get
            {
                return table14;
            }
            set
            {
                if (object.Equals(table14, value))
                    return;
                table14 = value;
                OnPropertyChanged("Table14_ReconciliationOfItcDeclInGstr9WithItcAvail");
            }
        }

        public virtual ObservableCollection<
                Table15ReasonsForReconcile> Table15_ReasonsForReconciled
        {
            get
            {
                return table15;
            }
            set
            {
                if (object.Equals(table15, value))
                    return;
                table15 = value;
                OnPropertyChanged("Table15_ReasonsForReconciled");
            }
        }

        public virtual ObservableCollection<
                Table16TaxPayableOnUnReconciledDifferenceInItc> Table16_TaxPayableOnUnReconciledDifferenceInItc
        {
            get
            {
                return table16;
            }
            set
            {
                if (object.Equals(table16, value))
                    return;
                table16 = value;
                OnPropertyChanged("Table16_TaxPayableOnUnReconciledDifferenceInItc");
            }
        }

        /// <summary>
        /// The event name is the property name AuditorRecomOnAdditionalLiability, not the field
        /// name auditorRecommendations.
        /// </summary>
        public virtual ObservableCollection<
                AuditorRecommendationOnAdditionalLiability> AuditorRecomOnAdditionalLiability
        {
            get
            {
                return auditorRecommendations;
            }
            set
            {
                if (object.Equals(auditorRecommendations, value))
                    return;
                auditorRecommendations = value;
                OnPropertyChanged("AuditorRecomOnAdditionalLiability");
            }
        }

        /// <summary>
        /// Certificate data collection. Setting null over a null field raises nothing, because
        /// object.Equals treats two nulls as equal.
        /// </summary>
        public virtual ObservableCollection<CertData> CertificateDetails
        {
            get
            {
                return certificateDetails;
            }
            set
            {
                if (object.Equals(certificateDetails, value))
                    return;
                certificateDetails = value;
                OnPropertyChanged("CertificateDetails");
            }
        }

        public virtual ObservableCollection<CertTextPartB1> CertificateTextDetailsPartB1
        {
            get
            {
                return certificateTextPartB1;
            }
            set
            {
                if (object.Equals(certificateTextPartB1, value))
                    return;
                certificateTextPartB1 = value;
                OnPropertyChanged("CertificateTextDetailsPartB1");
            }
        }

        public virtual ObservableCollection<CertTextPartB2> CertificateTextDetailsPartB2
        {
            get
            {
                return certificateTextPartB2;
            }
            set
            {
                if (object.Equals(certificateTextPartB2, value))
                    return;
                certificateTextPartB2 = value;
                OnPropertyChanged("CertificateTextDetailsPartB2");
            }
        }

        /// <summary>
        /// Uploaded documents are held as a collection of DocumentUpload items, replaced as a whole
        /// like the others.
        /// </summary>
        public virtual ObservableCollection<DocumentUpload> DocumentUploadDetails
        {
            get
            {
                return documentUploads;
            }
            set
            {
                if (object.Equals(documentUploads, value))
                    return;
                documentUploads = value;
                OnPropertyChanged("DocumentUploadDetails");
            }
        }


        /// <summary>
        /// Qualification collections for certificate parts B1 and B2 are kept apart from the
        /// generated-text collections below.
        /// </summary>
        public virtual ObservableCollection<QualificationPartB1> CertPartB1Qualifications
        {
            get
            {
                return partB1Qualifications;
            }
            set
            {
                if (object.Equals(partB1Qualifications, value))
                    return;
                partB1Qualifications = value;
                OnPropertyChanged("CertPartB1Qualifications");
            }
        }

        public virtual ObservableCollection<QualificationPartB2> CertPartB2Qualifications
        {
            get
            {
                return partB2Qualifications;
            }
            set
            {
                if (object.Equals(partB2Qualifications, value))
                    return;
                partB2Qualifications = value;
                OnPropertyChanged("CertPartB2Qualifications");
            }
        }

        /// <summary>
        /// Generated certificate text is stored in its own collections, separate from the entered
        /// text in CertificateTextDetailsPartB1 and B2.
        /// </summary>
        public virtual ObservableCollection<GeneratedCertTextPartB1> GeneratedCertificateTextPartB1
        {
            get
            {
                return generatedTextPartB1;
            }
            set
            {
                if (object.Equals(generatedTextPartB1, value))
                    return;
                generatedTextPartB1 = value;
                OnPropertyChanged("GeneratedCertificateTextPartB1");
            }
        }

        public virtual ObservableCollection<GeneratedCertTextPartB2> GeneratedCertificateTextPartB2
        {
            get
            {
                return generatedTextPartB2;
            }
            set
            {
                if (object.Equals(generatedTextPartB2, value))
                    return;
                generatedTextPartB2 = value;
                OnPropertyChanged("GeneratedCertificateTextPartB2");
            }
        }

        public virtual ObservableCollection<GeneratedCertTextPartB1Qualification> GeneratedCertificatePartB1Qualifications
        {
            get
            {
                return generatedPartB1Qualifications;
            }
            set
            {
                if (object.Equals(generatedPartB1Qualifications, value))
                    return;
                generatedPartB1Qualifications = value;
                OnPropertyChanged("GeneratedCertificatePartB1Qualifications");
            }
        }

        public virtual ObservableCollection<GeneratedCertTextPartB2Qualification> GeneratedCertificatePartB2Qualifications
        {
            get
            {
                return generatedPartB2Qualifications;
            }
            set
            {
                if (object.Equals(generatedPartB2Qualifications, value))
                    return;
                generatedPartB2Qualifications = value;
                OnPropertyChanged("GeneratedCertificatePartB2Qualifications");
            }
        }

        /// <summary>
        /// Cash and ITC balance rows.
        /// </summary>
        public virtual ObservableCollection<ItcCashBalanceDetails> ItcCashBalDetails
        {
            get
            {
                return itcCashBalDetails;
            }
            set
            {
                if (object.Equals(itcCashBalDetails, value))
                    return;
                itcCashBalDetails = value;
                OnPropertyChanged("ItcCashBalDetails");
            }
        }

        /// <summary>
        /// Liability and offset rows. Their summary is kept in a separate collection, not derived
        /// here.
        /// </summary>
        public virtual ObservableCollection<TaxPayableAndOffsetLiability> TaxPayableAndOffsetLiabilityDetails
        {
            get
            {
                return taxPayableAndOffsetLiabilityDetails;
            }
            set
            {
                if (object.Equals(taxPayableAndOffsetLiabilityDetails, value))
                    return;
                taxPayableAndOffsetLiabilityDetails = value;
                OnPropertyChanged("TaxPayableAndOffsetLiabilityDetails");
            }
        }

        public virtual ObservableCollection<TaxPaidOffsetSummary> TaxPaidAndOffsetSummary
        {
            get
            {
                return taxPaidAndOffsetSummary;
            }
            set
            {
                if (object.Equals(taxPaidAndOffsetSummary, value))
                    return;
                taxPaidAndOffsetSummary = value;
                OnPropertyChanged("TaxPaidAndOffsetSummary");
            }
        }


        /// <summary>
        /// Custom accessors let add and remove change the handler field without a lock, so
        /// subscriptions from several threads are not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler expected;
                // Takes a snapshot of the current handler list to build the new list from.
                PropertyChangedEventHandler current = propertyChanged;
                do
                {
                    expected = current;
                    // Delegate.Combine returns a new delegate and leaves the existing one
                    // untouched. When expected is null, the result is just the new handler.
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                    // CompareExchange writes combined only if the field still holds expected, and
                    // it always returns what the field held. If another thread changed the field
                    // in the meantime, the loop retries using that thread's value, so neither
                    // change is overwritten.
                    current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, combined, expected);
                }
                while (current != expected);
            }

            // Unsubscription uses the same retry loop, so concurrent removes and adds do not lose
            // each other's changes.
            remove
            {
                PropertyChangedEventHandler expected;
                PropertyChangedEventHandler current = propertyChanged;
                do
                {
                    expected = current;
                    // Delegate.Remove takes out the last matching occurrence of value. If value is
                    // not subscribed, expected comes back unchanged; removing the only handler
                    // yields null.
                    PropertyChangedEventHandler remaining = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, remaining, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// Every setter calls this method after storing its new value. It is virtual, so a subclass
        /// can change how notifications are raised.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the field first means a concurrent unsubscribe that sets it to null between
            // the check and the call cannot cause a null-reference failure.
            PropertyChangedEventHandler handler = propertyChanged;
            var noSubscribers = handler == null;
            // With no subscribers, no event-args object is allocated.
            if (noSubscribers)
            {
                return;
            }

            // Handlers run synchronously on the setter's thread. If a handler throws, the
            // exception reaches the setter's caller after the field has already been updated.
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
