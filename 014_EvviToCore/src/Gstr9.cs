/*
 * Defines an annual GSTR9 return as an annotated data entity mapped to table FormGSTR9 and keyed
 * by Gstr9Id. It holds a few header values and a set of observable collections of child row types.
 * Every property setter compares the incoming value with the stored one and returns early when
 * they match; otherwise it stores the value and calls OnPropertyChanged with the property name, so
 * bound views refresh only on real changes. OnPropertyChanged reads the handler field that the
 * lock-free add and remove accessors of PropertyChanged maintain. The nested Table4 row type uses
 * the same guarded-setter pattern and points back to its parent through its own Gstr9Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Threading;

namespace EvviTo.Core
{
    [Table("FormGSTR9")]
    public partial class Gstr9 : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for the key. It is zero until assigned, so a newly constructed instance
        /// reports Gstr9Id 0 and raises no event for it.
        /// </summary>
        private int gstr9Id;
        /// <summary>
        /// [Key] makes Gstr9Id the primary key. Table4 rows store this same value in their own
        /// Gstr9Id to link back to this record.
        /// </summary>
        [Key]
        public int Gstr9Id { get { return gstr9Id; } set { if (gstr9Id == value) return; gstr9Id = value; OnPropertyChanged("Gstr9Id"); } }

        /// <summary>
        /// Assigning the value already held returns before the store, so no PropertyChanged event
        /// is raised for it.
        /// </summary>
        private int clientId;
        public int ClientId { get { return clientId; } set { if (clientId == value) return; clientId = value; OnPropertyChanged("ClientId"); } }

        /// <summary>
        /// String setters compare ordinally, so case matters. Changing "abc" to "ABC" raises
        /// PropertyChanged, null to null does not, and null to an empty string does.
        /// </summary>
        private string gstin;
        public string GSTIN { get { return gstin; } set { if (String.Equals(gstin, value, StringComparison.Ordinal)) return; gstin = value; OnPropertyChanged("GSTIN"); } }

        private string filingPeriod;
        public string FilingPeriod { get { return filingPeriod; } set { if (string.Equals(filingPeriod, value, StringComparison.Ordinal)) return; filingPeriod = value; OnPropertyChanged("FilingPeriod"); } }

        private string viewMode;
        public string ViewMode { get { return viewMode; } set { if (string.Equals(viewMode, value, StringComparison.Ordinal)) return; viewMode = value; OnPropertyChanged("ViewMode"); } }

        private string tokenId;
        public string TokenID { get { return tokenId; } set { if (string.Equals(tokenId, value, StringComparison.Ordinal)) return; tokenId = value; OnPropertyChanged("TokenID"); } }

        /// <summary>
        /// IsNil is a string, not a bool. The setter only compares it ordinally, so any text is
        /// accepted and no set of allowed values is enforced here.
        /// </summary>
        private string isNil;
        public string IsNil { get { return isNil; } set { if (string.Equals(isNil, value, StringComparison.Ordinal)) return; isNil = value; OnPropertyChanged("IsNil"); } }

        /// <summary>
        /// Collection setters use static object.Equals, which compares these collections by
        /// reference. Reassigning the instance already held raises nothing, while a new collection
        /// with identical rows still raises PropertyChanged. Adding or removing rows inside a
        /// collection never passes through this setter; only the collection's own CollectionChanged
        /// reports that.
        /// </summary>
        private ObservableCollection<Table4DetailsOfAdvInOutDuringFyTaxPayable> table4DetailsOfAdvInOutDuringFyTaxPayable;
        /// <summary>
        /// [ForeignKey("Gstr9Id")] names Gstr9Id as the property on each Table4 row that links it
        /// to this parent. None of the other collections below carries such an attribute.
        /// </summary>
        [ForeignKey("Gstr9Id")]
        public virtual ObservableCollection<Table4DetailsOfAdvInOutDuringFyTaxPayable> Table4_DetailsOfAdvInOutDuringFyTaxPayable { get { return table4DetailsOfAdvInOutDuringFyTaxPayable; } set { if (Equals(table4DetailsOfAdvInOutDuringFyTaxPayable, value)) return; table4DetailsOfAdvInOutDuringFyTaxPayable = value; OnPropertyChanged("Table4_DetailsOfAdvInOutDuringFyTaxPayable"); } }

        /// <summary>
        /// Like every collection here, this property is declared virtual, so a derived type can
        /// override the getter and setter.
        /// </summary>
        private ObservableCollection<Table5DetailsOfOutSupplyDuringFyNoTaxPayable> table5DetailsOfOutSupplyDuringFyNoTaxPayable;
        public virtual ObservableCollection<Table5DetailsOfOutSupplyDuringFyNoTaxPayable> Table5_DetailsOfOutSupplyDuringFyNoTaxPayable { get { return table5DetailsOfOutSupplyDuringFyNoTaxPayable; } set { if (Equals(table5DetailsOfOutSupplyDuringFyNoTaxPayable, value)) return; table5DetailsOfOutSupplyDuringFyNoTaxPayable = value; OnPropertyChanged("Table5_DetailsOfOutSupplyDuringFyNoTaxPayable"); } }

        private ObservableCollection<Table6DetailsOfItcAvailedDuringFY> table6DetailsOfItcAvailedDuringFY;
        public virtual ObservableCollection<Table6DetailsOfItcAvailedDuringFY> Table6_DetailsOfItcAvailedDuringFY { get { return table6DetailsOfItcAvailedDuringFY; } set { if (Equals(table6DetailsOfItcAvailedDuringFY, value)) return; table6DetailsOfItcAvailedDuringFY = value; OnPropertyChanged("Table6_DetailsOfItcAvailedDuringFY"); } }

        private ObservableCollection<Table7DetailsOfItcReversedAndIneligibleItc> table7DetailsOfItcReversedAndIneligibleItc;
        public virtual ObservableCollection<Table7DetailsOfItcReversedAndIneligibleItc> Table7_DetailsOfItcReversedAndIneligibleItc { get { return table7DetailsOfItcReversedAndIneligibleItc; } set { if (Equals(table7DetailsOfItcReversedAndIneligibleItc, value)) return; table7DetailsOfItcReversedAndIneligibleItc = value; OnPropertyChanged("Table7_DetailsOfItcReversedAndIneligibleItc"); } }

        private ObservableCollection<Table8OtherItcRelatedInfo> table8OtherItcRelatedInfo;
        public virtual ObservableCollection<Table8OtherItcRelatedInfo> Table8_OtherItcRelatedInfo { get { return table8OtherItcRelatedInfo; } set { if (Equals(table8OtherItcRelatedInfo, value)) return; table8OtherItcRelatedInfo = value; OnPropertyChanged("Table8_OtherItcRelatedInfo"); } }

        private ObservableCollection<Table9DetailsOfTaxPaid> table9DetailsOfTaxPaid;
        public virtual ObservableCollection<Table9DetailsOfTaxPaid> Table9_DetailsOfTaxPaid { get { return table9DetailsOfTaxPaid; } set { if (Equals(table9DetailsOfTaxPaid, value)) return; table9DetailsOfTaxPaid = value; OnPropertyChanged("Table9_DetailsOfTaxPaid"); } }

        private ObservableCollection<Table10PrevYearTranDeclaredInCurrentFY> table10PrevYearTranDeclaredInCurrentFY;
        public virtual ObservableCollection<Table10PrevYearTranDeclaredInCurrentFY> Table10_PrevYearTranDeclaredInCurrentFY { get { return table10PrevYearTranDeclaredInCurrentFY; } set { if (Equals(table10PrevYearTranDeclaredInCurrentFY, value)) return; table10PrevYearTranDeclaredInCurrentFY = value; OnPropertyChanged("Table10_PrevYearTranDeclaredInCurrentFY"); } }

        private ObservableCollection<Table14DifferentialTaxPaid> table14DifferentialTaxPaid;
        public virtual ObservableCollection<Table14DifferentialTaxPaid> Table14_DifferentialTaxPaid { get { return table14DifferentialTaxPaid; } set { if (Equals(table14DifferentialTaxPaid, value)) return; table14DifferentialTaxPaid = value; OnPropertyChanged("Table14_DifferentialTaxPaid"); } }

        private ObservableCollection<Table15OtherInfoDemandsAndRefunds> table15OtherInfoDemandsAndRefunds;
        public virtual ObservableCollection<Table15OtherInfoDemandsAndRefunds> Table15_OtherInfoDemandsAndRefunds { get { return table15OtherInfoDemandsAndRefunds; } set { if (Equals(table15OtherInfoDemandsAndRefunds, value)) return; table15OtherInfoDemandsAndRefunds = value; OnPropertyChanged("Table15_OtherInfoDemandsAndRefunds"); } }

        private ObservableCollection<Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc> table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc;
        public virtual ObservableCollection<Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc> Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc { get { return table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc; } set { if (Equals(table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc, value)) return; table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc = value; OnPropertyChanged("Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc"); } }

        /// <summary>
        /// The string passed to OnPropertyChanged must match the property name exactly. If a rename
        /// left the literal behind, a binding listening for "ItcCashBalDetails" would miss every
        /// change.
        /// </summary>
        private ObservableCollection<ItcCashBalanceDetails> itcCashBalDetails;
        public virtual ObservableCollection<ItcCashBalanceDetails> ItcCashBalDetails { get { return itcCashBalDetails; } set { if (Equals(itcCashBalDetails, value)) return; itcCashBalDetails = value; OnPropertyChanged("ItcCashBalDetails"); } }

        private ObservableCollection<Table17HsnOutSupplySummary> table17HsnOutSupplySummary;
        public virtual ObservableCollection<Table17HsnOutSupplySummary> Table17_HsnOutSupplySummary { get { return table17HsnOutSupplySummary; } set { if (Equals(table17HsnOutSupplySummary, value)) return; table17HsnOutSupplySummary = value; OnPropertyChanged("Table17_HsnOutSupplySummary"); } }

        private ObservableCollection<Table18HsnInSupplySummary> table18HsnInSupplySummary;
        public virtual ObservableCollection<Table18HsnInSupplySummary> Table18_HsnInSupplySummary { get { return table18HsnInSupplySummary; } set { if (Equals(table18HsnInSupplySummary, value)) return; table18HsnInSupplySummary = value; OnPropertyChanged("Table18_HsnInSupplySummary"); } }

        private ObservableCollection<TaxPayableAndOffsetLiability> taxPayableAndOffsetLiabilityDetails;
        public virtual ObservableCollection<TaxPayableAndOffsetLiability> TaxPayableAndOffsetLiabilityDetails { get { return taxPayableAndOffsetLiabilityDetails; } set { if (Equals(taxPayableAndOffsetLiabilityDetails, value)) return; taxPayableAndOffsetLiabilityDetails = value; OnPropertyChanged("TaxPayableAndOffsetLiabilityDetails"); } }

        private ObservableCollection<TaxPaidOffsetSummary> taxPaidAndOffsetSummary;
        public virtual ObservableCollection<TaxPaidOffsetSummary> TaxPaidAndOffsetSummary { get { return taxPaidAndOffsetSummary; } set { if (Equals(taxPaidAndOffsetSummary, value)) return; taxPaidAndOffsetSummary = value; OnPropertyChanged("TaxPaidAndOffsetSummary"); } }

        private ObservableCollection<Get8ADetails> detailsOfSection8A;
        public virtual ObservableCollection<Get8ADetails> DetailsOfSection8A { get { return detailsOfSection8A; } set { if (Equals(detailsOfSection8A, value)) return; detailsOfSection8A = value; OnPropertyChanged("DetailsOfSection8A"); } }

        /// <summary>
        /// [NonSerialized] keeps subscribers out of binary serialization. A deserialized instance
        /// therefore starts with no listeners, and serialization does not try to write out the
        /// objects that own the handlers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        /// <summary>
        /// Adds a handler without taking a lock. It snapshots the current delegate and builds the
        /// combined delegate, then CompareExchange stores the result only if the field still holds
        /// the snapshot. If another thread changed the field in between, the returned value differs
        /// from the snapshot. That value becomes the new snapshot and the loop retries, so a
        /// concurrent subscription is not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        { add { PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler, propertyChangedEventHandler2; do { propertyChangedEventHandler2 = propertyChangedEventHandler; PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value); propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, propertyChangedEventHandler2); } while (propertyChangedEventHandler != propertyChangedEventHandler2); }
            // Mirrors add, using Delegate.Remove. Removing a handler that was never added leaves
            // the delegate unchanged. Removing the last handler leaves the field null, which
            // OnPropertyChanged treats as having no subscribers.
            remove { PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler, propertyChangedEventHandler2; do { propertyChangedEventHandler2 = propertyChangedEventHandler; PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value); propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, propertyChangedEventHandler2); } while (propertyChangedEventHandler != propertyChangedEventHandler2); }
        }
        /// <summary>
        /// The handler field is copied into a local before the null check, so a remove on another
        /// thread between the check and Invoke cannot make it null. Handlers run synchronously
        /// inside the setter on the caller's thread, and each raise builds a fresh
        /// PropertyChangedEventArgs. The method is public and virtual, so outside code can raise a
        /// change by name and subclasses can intercept every change.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName) { PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler; if (propertyChanged != null) { propertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName)); } }

        [Table("FormGSTR9Table4")]
        public partial class Table4DetailsOfAdvInOutDuringFyTaxPayable : INotifyPropertyChanged
        {
            /// <summary>
            /// Id is this row's own primary key, separate from the parent's key held in Gstr9Id
            /// below. The row type is nested inside Gstr9 and mapped to table FormGSTR9Table4.
            /// </summary>
            [Key]
            public int Id { get { return id; } set { if (id == value) return; id = value; OnPropertyChanged("Id"); } }
            /// <summary>
            /// This backing field is declared after its property, unlike the rest of the file; the
            /// order has no effect on behaviour.
            /// </summary>
            private int id;

            /// <summary>
            /// Holds the parent's Gstr9Id. Being a non-nullable int, it reads 0 until assigned, so
            /// a row not yet attached to a parent carries 0 here.
            /// </summary>
            private int gstr9Id;
            [Required()]
            public int Gstr9Id { get { return gstr9Id; } set { if (gstr9Id == value) return; gstr9Id = value; OnPropertyChanged("Gstr9Id"); } }

            /// <summary>
            /// ActionFlag and CheckSum below are free-form strings compared ordinally. Nothing here
            /// checks their content.
            /// </summary>
            private string actionFlag;
            public string ActionFlag { get { return actionFlag; } set { if (string.Equals(actionFlag, value, StringComparison.Ordinal)) return; actionFlag = value; OnPropertyChanged("ActionFlag"); } }

            private string checkSum;
            public string CheckSum { get { return checkSum; } set { if (string.Equals(checkSum, value, StringComparison.Ordinal)) return; checkSum = value; OnPropertyChanged("CheckSum"); } }
            /// <summary>
            /// Amounts are nullable doubles, so null stays distinct from 0. [DefaultValue(0)] is
            /// metadata only and does not initialise the field, which still starts as null.
            /// </summary>
            private double? b2cTaxableValue;
            /// <summary>
            /// The setter boxes both sides for object.Equals. Changing B2cTaxableValue from null to
            /// 0 raises PropertyChanged because null and 0.0 differ, while setting 0.0 again raises
            /// nothing. NaN equals NaN under Double.Equals, so re-setting NaN is also silent.
            /// </summary>
            [DefaultValue(0)]
            public double? B2cTaxableValue { get { return b2cTaxableValue; } set { if (Equals(b2cTaxableValue, value)) return; b2cTaxableValue = value; OnPropertyChanged("B2cTaxableValue"); } }

            /// <summary>
            /// CGST, SGST, IGST and cess are stored independently. Nothing here adds them up or
            /// checks them against the taxable value.
            /// </summary>
            private double? b2cCgst;
            [DefaultValue(0)]
            public double? B2cCgst { get { return b2cCgst; } set { if (Equals(b2cCgst, value)) return; b2cCgst = value; OnPropertyChanged("B2cCgst"); } }

            private double? b2cSgst;
            [DefaultValue(0)]
            public double? B2cSgst { get { return b2cSgst; } set { if (Equals(b2cSgst, value)) return; b2cSgst = value; OnPropertyChanged("B2cSgst"); } }

            private double? b2cIgst;
            [DefaultValue(0)]
            public double? B2cIgst { get { return b2cIgst; } set { if (Equals(b2cIgst, value)) return; b2cIgst = value; OnPropertyChanged("B2cIgst"); } }

            private double? b2cCess;
            [DefaultValue(0)]
            public double? B2cCess { get { return b2cCess; } set { if (Equals(b2cCess, value)) return; b2cCess = value; OnPropertyChanged("B2cCess"); } }
            /// <summary>
            /// The B2b group repeats the B2c layout of a taxable value plus four tax amounts, each
            /// with its own field and event name.
            /// </summary>
            private double? b2bTaxableValue;
            [DefaultValue(0)]
            public double? B2bTaxableValue { get { return b2bTaxableValue; } set { if (Equals(b2bTaxableValue, value)) return; b2bTaxableValue = value; OnPropertyChanged("B2bTaxableValue"); } }

            private double? b2bCgst;
            [DefaultValue(0)]
            public double? B2bCgst { get { return b2bCgst; } set { if (Equals(b2bCgst, value)) return; b2bCgst = value; OnPropertyChanged("B2bCgst"); } }

            private double? b2bSgst;
            [DefaultValue(0)]
            public double? B2bSgst { get { return b2bSgst; } set { if (Equals(b2bSgst, value)) return; b2bSgst = value; OnPropertyChanged("B2bSgst"); } }

            private double? b2bIgst;
            [DefaultValue(0)]
            public double? B2bIgst { get { return b2bIgst; } set { if (Equals(b2bIgst, value)) return; b2bIgst = value; OnPropertyChanged("B2bIgst"); } }

            private double? b2bCess;
            [DefaultValue(0)]
            public double? B2bCess { get { return b2bCess; } set { if (Equals(b2bCess, value)) return; b2bCess = value; OnPropertyChanged("B2bCess"); } }
            /// <summary>
            /// The export group carries only taxable value, IGST and cess, with no CGST or SGST
            /// pair.
            /// </summary>
            private double? exportTaxableValue;
            [DefaultValue(0)]
            public double? ExportTaxableValue { get { return exportTaxableValue; } set { if (Equals(exportTaxableValue, value)) return; exportTaxableValue = value; OnPropertyChanged("ExportTaxableValue"); } }

            private double? exportIgst;
            [DefaultValue(0)]
            public double? ExportIgst { get { return exportIgst; } set { if (Equals(exportIgst, value)) return; exportIgst = value; OnPropertyChanged("ExportIgst"); } }

            private double? exportCess;
            [DefaultValue(0)]
            public double? ExportCess { get { return exportCess; } set { if (Equals(exportCess, value)) return; exportCess = value; OnPropertyChanged("ExportCess"); } }
            /// <summary>
            /// From here on the amounts follow similar groupings. Assigning one of these fields
            /// directly raises no PropertyChanged, because only property setters call
            /// OnPropertyChanged.
            /// </summary>
            private double? deemedExportTaxableValue;

            private double? deemedExportIgst;

            private double? deemedExportCess;

            private double? sezOwnPmtTaxableValue;

            private double? sezOwnPmtIgst;

            private double? sezOwnPmtCess;

            private double? sezUnTaxableValue;

            private double? sezUnIgst;

            private double? sezUnCess;
            private double? saleFromPopsuTaxableValue;

            private double? saleFromPopsuIgst;

            private double? saleFromPopsuCess;

            /// <summary>
            /// The two job-work goods fields each hold a single amount, without the taxable value
            /// and tax split used by the neighbouring groups.
            /// </summary>
            private double? jobWorkGoodsRet;

            private double? jobWorkGoodsNtOtRet;
            /// <summary>
            /// The salesReturn group carries taxable value plus all four tax amounts, like the B2c
            /// and B2b groups.
            /// </summary>
            private double? salesReturnTaxableValue;

            private double? salesReturnCgst;

            private double? salesReturnSgst;

            private double? salesReturnIgst;

            private double? salesReturnCess;
            /// <summary>
            /// The Intra group holds CGST and SGST without IGST. The Inter group that follows holds
            /// IGST without CGST or SGST.
            /// </summary>
            private double? otinDefectIntraTaxableValue;

            private double? otinDefectIntraCgst;

            private double? otinDefectIntraSgst;

            private double? otinDefectIntraCess;
            private double? otinDefectInterTaxableValue;

            private double? otinDefectInterIgst;

            private double? otinDefectInterCess;
            /// <summary>
            /// Each igstPaid group pairs a taxable value with IGST and cess only.
            /// </summary>
            private double? igstPaidExportTaxableValue;

            private double? igstPaidExportIgst;

            private double? igstPaidExportCess;
            private double? igstPaidDeExportTaxableValue;

            private double? igstPaidDeExportIgst;

            private double? igstPaidDeExportCess;
            private double? igstPaidSezOwnPmtTaxableValue;

            private double? igstPaidSezOwnPmtIgst;

            private double? igstPaidSezOwnPmtCess;
            private double? igstPaidSezUnTaxableValue;

            private double? igstPaidSezUnIgst;

            private double? igstPaidSezUnCess;
            private double? igstPaidSalesForPopsuTaxableValue;

            private double? igstPaidSalesForPopsuIgst;

            private double? igstPaidSalesForPopsuCess;
            /// <summary>
            /// The otherThanSecFromJobWork group, the jobWorkServiceReceived group and the Sec9_5
            /// group below each carry a taxable value plus all four tax amounts.
            /// </summary>
            private double? otherThanSecFromJobWorkTaxableValue;

            private double? otherThanSecFromJobWorkCgst;

            private double? otherThanSecFromJobWorkSgst;

            private double? otherThanSecFromJobWorkIgst;

            private double? otherThanSecFromJobWorkCess;
            private double? jobWorkServiceReceivedTaxableValue;

            private double? jobWorkServiceReceivedCgst;

            private double? jobWorkServiceReceivedSgst;

            private double? jobWorkServiceReceivedIgst;

            private double? jobWorkServiceReceivedCess;
            private double? gstInwardSupplierSec9_5ServicesTaxableValue;

            private double? gstInwardSupplierSec9_5ServicesCgst;

            private double? gstInwardSupplierSec9_5ServicesSgst;

            private double? gstInwardSupplierSec9_5ServicesIgst;

            private double? gstInwardSupplierSec9_5ServicesCess;
            /// <summary>
            /// tcs and otherDemandWritOff are single amounts with no tax split.
            /// </summary>
            private double? tcs;

            private double? otherDemandWritOff;

            /// <summary>
            /// table4Total and totalLiabilityOnOutwardSupplies are strings rather than doubles, so
            /// any numeric use has to parse them. Nothing here derives them from the amount fields.
            /// </summary>
            private string table4Total;

            private string totalLiabilityOnOutwardSupplies;

            /// <summary>
            /// Holds this row's own subscribers, independent of the parent's handler field. Like
            /// the parent's, it is kept out of binary serialization.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChangedHandler;
        }
    }
}
