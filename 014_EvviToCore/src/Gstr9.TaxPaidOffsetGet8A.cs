/*
 * Defines change-notifying data records for an annual GST return, nested inside Gstr9.
 * TaxPayableAndOffsetLiability holds SGST payable and paid amounts. TaxPaidOffsetSummary holds one
 * paid-tax row for a Gstr9 record, and Get8ADetails holds one detail header with child collections
 * such as B2BInvoices. Table, Key, Required, ForeignKey and NotMapped annotations map the classes
 * to tables and link children to parents through Gstr9Id and Gstr9Sec8ADetailId. Every setter
 * shown returns early when the new value equals the stored one. Otherwise it stores the value and
 * then calls OnPropertyChanged with the property's name as a string literal, so bound listeners
 * see the new value when they read it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core {
    public partial class Gstr9 : INotifyPropertyChanged {
        public partial class TaxPayableAndOffsetLiability : INotifyPropertyChanged {
            /// <summary>
            /// Backing fields start as null, not zero, so "not entered" stays distinct from an
            /// entered 0 until a setter runs.
            /// </summary>
            private double? _sgstPenaltyPayable;
            private double? _sgstPenaltyPaid;
            private double? _sgstFeesPayable;
            private double? _sgstFeesPaid;
            private double? _sgstOtherPayable;
            private double? _sgstOtherPaid;
            private double? _sgstTotalPayable;
            private double? _sgstTotalPaid;
            /// <summary>
            /// DefaultValue is metadata only and never assigns the field, so a fresh instance still
            /// reads null here.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPenaltyPayable {
                get { return _sgstPenaltyPayable; }
                set {
                    // Lifted equality on double? treats null == null as equal, but null vs 0 as
                    // different. So assigning 0 to a new instance raises the event once, and
                    // assigning 0 again raises nothing. Comparison is exact: 0.1 + 0.2 stored and
                    // 0.3 assigned differ, so the event fires.
                    if(_sgstPenaltyPayable == value) return;
                    _sgstPenaltyPayable = value; OnPropertyChanged("SgstPenaltyPayable");
                }
            }
            [DefaultValue(0)]
            public double? SgstPenaltyPaid {
                get { return _sgstPenaltyPaid; }
                set {
                    if(_sgstPenaltyPaid == value) return;
                    _sgstPenaltyPaid = value; OnPropertyChanged("SgstPenaltyPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstFeesPayable {
                get { return _sgstFeesPayable; }
                set {
                    if(_sgstFeesPayable == value) return;
                    _sgstFeesPayable = value; OnPropertyChanged("SgstFeesPayable");
                }
            }
            [DefaultValue(0)]
            public double? SgstFeesPaid {
                get { return _sgstFeesPaid; }
                set {
                    if(_sgstFeesPaid == value) return;
                    _sgstFeesPaid = value; OnPropertyChanged("SgstFeesPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstOtherPayable {
                get { return _sgstOtherPayable; }
                set {
                    if(_sgstOtherPayable == value) return;
                    _sgstOtherPayable = value; OnPropertyChanged("SgstOtherPayable");
                }
            }
            [DefaultValue(0)]
            public double? SgstOtherPaid {
                get { return _sgstOtherPaid; }
                set {
                    if(_sgstOtherPaid == value) return;
                    _sgstOtherPaid = value; OnPropertyChanged("SgstOtherPaid");
                }
            }
            /// <summary>
            /// The setter stores whatever total it is given; no sum of the penalty, fees and other
            /// amounts is computed here, so callers must keep the total consistent themselves.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstTotalPayable {
                get { return _sgstTotalPayable; }
                set {
                    if(_sgstTotalPayable == value) return;
                    _sgstTotalPayable = value; OnPropertyChanged("SgstTotalPayable");
                }
            }
            [DefaultValue(0)]
            public double? SgstTotalPaid {
                get { return _sgstTotalPaid; }
                set {
                    if(_sgstTotalPaid == value) return;
                    _sgstTotalPaid = value; OnPropertyChanged("SgstTotalPaid");
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Copying the delegate to a local means a subscriber removing itself between the null
            /// check and the call cannot cause a NullReferenceException. Being public and virtual,
            /// it can also be called or overridden from outside. The name passed in must match the
            /// property name exactly, or bindings will not refresh.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName) {
                PropertyChangedEventHandler handler = PropertyChanged;
                if(handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The Table attribute gives the fixed table name, so renaming the class does not change
        /// where rows are stored.
        /// </summary>
        [Table("FormGstr9TaxPaidOffsetSummary")]
        public class TaxPaidOffsetSummary : INotifyPropertyChanged {
            /// <summary>
            /// Numeric ids default to 0, while the paid amounts and the date default to null until
            /// assigned.
            /// </summary>
            private int _id;
            private int _gstr9Id;
            private string _debitId;
            private int _liabilityId;
            private int _transactionCode;
            private DateTime? _transactionDate;
            private double? _cgstTaxPaid;
            private double? _cgstInterestPaid;
            private double? _cgstPenaltyPaid;
            private double? _cgstFeesPaid;
            private double? _cgstOtherPaid;
            private double? _cgstTotalPaid;
            private double? _sgstTaxPaid;
            private double? _sgstInterestPaid;
            private double? _sgstPenaltyPaid;
            private double? _sgstFeesPaid;
            private double? _sgstOtherPaid;
            private double? _sgstTotalPaid;
            /// <summary>
            /// Primary key of the summary row. An unsaved instance reads 0 until a value is
            /// assigned.
            /// </summary>
            [Key]
            public int Id {
                get { return _id; }
                set {
                    if(_id == value) return;
                    _id = value; OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// An unset int reads 0, which still passes Required, so the owning Gstr9 id has to be
            /// set explicitly before saving.
            /// </summary>
            [Required]
            public int Gstr9Id {
                get { return _gstr9Id; }
                set {
                    if(_gstr9Id == value) return;
                    _gstr9Id = value; OnPropertyChanged("Gstr9Id");
                }
            }

            /// <summary>
            /// String equality is by value, so assigning equal text held in a different string
            /// instance raises no event.
            /// </summary>
            public string DebitId {
                get { return _debitId; }
                set {
                    if(_debitId == value) return;
                    _debitId = value; OnPropertyChanged("DebitId");
                }
            }

            public int LiabilityId {
                get { return _liabilityId; }
                set {
                    if(_liabilityId == value) return;
                    _liabilityId = value; OnPropertyChanged("LiabilityId");
                }
            }

            public int TransactionCode {
                get { return _transactionCode; }
                set {
                    if(_transactionCode == value) return;
                    _transactionCode = value; OnPropertyChanged("TransactionCode");
                }
            }

            /// <summary>
            /// DisplayFormat only shapes how the date is shown (two-digit day and month, four-digit
            /// year, joined by hyphens). The stored DateTime, including its time part, is
            /// unchanged.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? TransactionDate {
                get { return _transactionDate; }
                set {
                    if(_transactionDate == value) return;
                    _transactionDate = value; OnPropertyChanged("TransactionDate");
                }
            }
            /// <summary>
            /// The CGST and SGST groups each hold tax, interest, penalty, fees, other and a total.
            /// All are paid amounts with no payable counterpart in this class.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTaxPaid {
                get { return _cgstTaxPaid; }
                set {
                    if(_cgstTaxPaid == value) return;
                    _cgstTaxPaid = value; OnPropertyChanged("CgstTaxPaid");
                }
            }
            [DefaultValue(0)]
            public double? CgstInterestPaid {
                get { return _cgstInterestPaid; }
                set {
                    if(_cgstInterestPaid == value) return;
                    _cgstInterestPaid = value; OnPropertyChanged("CgstInterestPaid");
                }
            }
            [DefaultValue(0)]
            public double? CgstPenaltyPaid {
                get { return _cgstPenaltyPaid; }
                set {
                    if(_cgstPenaltyPaid == value) return;
                    _cgstPenaltyPaid = value; OnPropertyChanged("CgstPenaltyPaid");
                }
            }
            [DefaultValue(0)]
            public double? CgstFeesPaid {
                get { return _cgstFeesPaid; }
                set {
                    if(_cgstFeesPaid == value) return;
                    _cgstFeesPaid = value; OnPropertyChanged("CgstFeesPaid");
                }
            }
            [DefaultValue(0)]
            public double? CgstOtherPaid {
                get { return _cgstOtherPaid; }
                set {
                    if(_cgstOtherPaid == value) return;
                    _cgstOtherPaid = value; OnPropertyChanged("CgstOtherPaid");
                }
            }
            /// <summary>
            /// Like the SGST total, this is stored as given and is not recomputed from the five
            /// CGST components.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTotalPaid {
                get { return _cgstTotalPaid; }
                set {
                    if(_cgstTotalPaid == value) return;
                    _cgstTotalPaid = value; OnPropertyChanged("CgstTotalPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstTaxPaid {
                get { return _sgstTaxPaid; }
                set {
                    if(_sgstTaxPaid == value) return;
                    _sgstTaxPaid = value; OnPropertyChanged("SgstTaxPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstInterestPaid {
                get { return _sgstInterestPaid; }
                set {
                    if(_sgstInterestPaid == value) return;
                    _sgstInterestPaid = value; OnPropertyChanged("SgstInterestPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstPenaltyPaid {
                get { return _sgstPenaltyPaid; }
                set {
                    if(_sgstPenaltyPaid == value) return;
                    _sgstPenaltyPaid = value; OnPropertyChanged("SgstPenaltyPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstFeesPaid {
                get { return _sgstFeesPaid; }
                set {
                    if(_sgstFeesPaid == value) return;
                    _sgstFeesPaid = value; OnPropertyChanged("SgstFeesPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstOtherPaid {
                get { return _sgstOtherPaid; }
                set {
                    if(_sgstOtherPaid == value) return;
                    _sgstOtherPaid = value; OnPropertyChanged("SgstOtherPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstTotalPaid {
                get { return _sgstTotalPaid; }
                set {
                    if(_sgstTotalPaid == value) return;
                    _sgstTotalPaid = value; OnPropertyChanged("SgstTotalPaid");
                }
            }
            /// <summary>
            /// Each class declares its own event and raiser, so a listener must subscribe to the
            /// specific instance whose changes it wants.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName) {
                PropertyChangedEventHandler handler = PropertyChanged;
                if(handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGstr9Get8ADetails")]
        public partial class Get8ADetails : INotifyPropertyChanged {
            /// <summary>
            /// Backing fields for the header; the six collection fields stay null until a setter
            /// assigns them, since nothing here creates empty collections.
            /// </summary>
            private int _gstr9Sec8ADetailId;
            private int _gstr9Id;
            private string _gstin;
            private string _financialYear;
            private int _documentId;
            private ObservableCollection<B2BInvoices> _b2b;
            private ObservableCollection<B2BAInvoices> _b2ba;
            private ObservableCollection<CreditDebitNotes> _cdn;
            private ObservableCollection<CreditDebitNotesAmended> _cdna;
            private ObservableCollection<ECOMInvoices> _ecom;
            private ObservableCollection<ECOMAInvoices> _ecoma;

            /// <summary>
            /// This key is also the value child rows carry in their own Gstr9Sec8ADetailId to point
            /// back to this header.
            /// </summary>
            [Key]
            public int Gstr9Sec8ADetailId {
                get { return _gstr9Sec8ADetailId; }
                set {
                    if(_gstr9Sec8ADetailId == value) return;
                    _gstr9Sec8ADetailId = value; OnPropertyChanged("Gstr9Sec8ADetailId");
                }
            }

            /// <summary>
            /// As in the summary class, 0 satisfies Required on an int, so the parent Gstr9 id must
            /// be assigned deliberately.
            /// </summary>
            [Required]
            public int Gstr9Id {
                get { return _gstr9Id; }
                set {
                    if(_gstr9Id == value) return;
                    _gstr9Id = value; OnPropertyChanged("Gstr9Id");
                }
            }
            /// <summary>
            /// Plain string properties; comparison is by text, and setting null over null raises
            /// nothing.
            /// </summary>
            public string GSTIN {
                get { return _gstin; }
                set {
                    if(_gstin == value) return;
                    _gstin = value; OnPropertyChanged("GSTIN");
                }
            }
            public string FinancialYear {
                get { return _financialYear; }
                set {
                    if(_financialYear == value) return;
                    _financialYear = value; OnPropertyChanged("FinancialYear");
                }
            }
            public int DocumentId {
                get { return _documentId; }
                set {
                    if(_documentId == value) return;
                    _documentId = value; OnPropertyChanged("DocumentId");
                }
            }
            /// <summary>
            /// ForeignKey names Gstr9Sec8ADetailId, the property B2BInvoices rows use to reference
            /// this header's key. Being virtual, the navigation can be overridden by a derived type
            /// such as a lazy-loading proxy.
            /// </summary>
            [ForeignKey("Gstr9Sec8ADetailId")]
            public virtual ObservableCollection<B2BInvoices> B2B {
                get { return _b2b; }
                set {
                    // The static Equals compares the collection references, because
                    // ObservableCollection does not override Equals. A new collection with
                    // identical items still raises B2B, while adding or removing items raises only
                    // the collection's own CollectionChanged, not PropertyChanged here.
                    if(Equals(_b2b, value)) return;
                    _b2b = value; OnPropertyChanged("B2B");
                }
            }
            /// <summary>
            /// Follows the same reference-based check as B2B, so the six collection setters behave
            /// alike on replacement and on null.
            /// </summary>
            public virtual ObservableCollection<B2BAInvoices> B2BA {
                get { return _b2ba; }
                set {
                    if(Equals(_b2ba, value)) return;
                    _b2ba = value; OnPropertyChanged("B2BA");
                }
            }
            public virtual ObservableCollection<CreditDebitNotes> CDN {
                get { return _cdn; }
                set {
                    if(Equals(_cdn, value)) return;
                    _cdn = value; OnPropertyChanged("CDN");
                }
            }
            public virtual ObservableCollection<CreditDebitNotesAmended> CDNA {
                get { return _cdna; }
                set {
                    if(Equals(_cdna, value)) return;
                    _cdna = value; OnPropertyChanged("CDNA");
                }
            }
            public virtual ObservableCollection<ECOMInvoices> ECOM {
                get { return _ecom; }
                set {
                    if(Equals(_ecom, value)) return;
                    _ecom = value; OnPropertyChanged("ECOM");
                }
            }
            public virtual ObservableCollection<ECOMAInvoices> ECOMA {
                get { return _ecoma; }
                set {
                    if(Equals(_ecoma, value)) return;
                    _ecoma = value; OnPropertyChanged("ECOMA");
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName) {
                PropertyChangedEventHandler handler = PropertyChanged;
                if(handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            [Table("FormGstr9Get8ADetailsB2BInvoices")]
            public partial class B2BInvoices : INotifyPropertyChanged {
                /// <summary>
                /// Child-row backing fields, with amounts as nullable doubles and dates as nullable
                /// DateTime, so missing values read null rather than zero.
                /// </summary>
                private int _id;
                private int _gstr9Sec8ADetailId;
                private string _supplierGstin;
                private string _supplierGstinTradeName;
                private string _returnPeriod;
                private string _invoiceNo;
                private DateTime? _invoiceDate;
                private double? _invoiceValue;
                private string _placeOfSupply;
                private string _reverseCharge;
                private string _invoiceType;
                private double? _taxableValue;
                private double? _integratedTaxAmount;
                private double? _centralTaxAmount;
                private double? _stateUTTaxAmount;
                private double? _cessAmount;
                private string _gstr1FilingStatus;
                private string _gstr1FilingDate;
                private string _gstr1FilingPeriod;
                private string _gstr3BFilingStatus;
                private string _amendmentMade;
                private string _amendmentPeriod;
                private double? _taxRate;
                private double? _applicablePercentage;
                private double? _eligibleItc;
                private double? _ineligibleItc;

                /// <summary>
                /// Primary key of the invoice row, independent of the header key it references.
                /// </summary>
                [Key]
                public int Id {
                    get { return _id; }
                    set {
                        if(_id == value) return;
                        _id = value; OnPropertyChanged("Id");
                    }
                }

                /// <summary>
                /// Links the invoice to its Get8ADetails header; an unset value reads 0 and still
                /// passes Required, so it must be set to the header's Gstr9Sec8ADetailId.
                /// </summary>
                [Required]
                public int Gstr9Sec8ADetailId {
                    get { return _gstr9Sec8ADetailId; }
                    set {
                        if(_gstr9Sec8ADetailId == value) return;
                        _gstr9Sec8ADetailId = value; OnPropertyChanged("Gstr9Sec8ADetailId");
                    }
                }
                public string SupplierGstin {
                    get { return _supplierGstin; }
                    set {
                        if(_supplierGstin == value) return;
                        _supplierGstin = value; OnPropertyChanged("SupplierGstin");
                    }
                }
                /// <summary>
                /// NotMapped keeps the trade name out of the table, so a row loaded from storage
                /// has null here until code fills it in memory.
                /// </summary>
                [NotMapped]
                public string SupplierGstinTradeName {
                    get { return _supplierGstinTradeName; }
                    set {
                        if(_supplierGstinTradeName == value) return;
                        _supplierGstinTradeName = value; OnPropertyChanged("SupplierGstinTradeName");
                    }
                }
                public string ReturnPeriod {
                    get { return _returnPeriod; }
                    set {
                        if(_returnPeriod == value) return;
                        _returnPeriod = value; OnPropertyChanged("ReturnPeriod");
                    }
                }
                public string InvoiceNo {
                    get { return _invoiceNo; }
                    set {
                        if(_invoiceNo == value) return;
                        _invoiceNo = value; OnPropertyChanged("InvoiceNo");
                    }
                }
                /// <summary>
                /// Nullable date: null means no date was supplied, and assigning the same date and
                /// time again raises no event.
                /// </summary>
                public DateTime? InvoiceDate {
                    get { return _invoiceDate; }
                    set {
                        if(_invoiceDate == value) return;
                        _invoiceDate = value; OnPropertyChanged("InvoiceDate");
                    }
                }
                /// <summary>
                /// As with the other amounts, DefaultValue does not initialise the field; the value
                /// is null until assigned, and only an exact change raises InvoiceValue.
                /// </summary>
                [DefaultValue(0)]
                public double? InvoiceValue {
                    get { return _invoiceValue; }
                    set {
                        if(_invoiceValue == value) return;
                        _invoiceValue = value; OnPropertyChanged("InvoiceValue");
                    }
                }
                public string PlaceOfSupply {
                    get { return _placeOfSupply; }
                    set {
                        if(_placeOfSupply == value) return;
                        _placeOfSupply = value; OnPropertyChanged("PlaceOfSupply");
                    }
                }
                /// <summary>
                /// Kept as free text rather than a bool, so any string value is accepted and
                /// compared by exact text.
                /// </summary>
                public string ReverseCharge {
                    get { return _reverseCharge; }
                    set {
                        if(_reverseCharge == value) return;
                        _reverseCharge = value; OnPropertyChanged("ReverseCharge");
                    }
                }
            }
        }
    }
}
