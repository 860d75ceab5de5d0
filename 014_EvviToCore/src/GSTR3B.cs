namespace EvviTo.Core
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class GSTR3B : INotifyPropertyChanged
    {
        [NonSerialized] private PropertyChangedEventHandler uxm;
        private double? uvp;
        private double? uvq;
        private double? uvr;
        private double? uvs;
        private double? uvk;
        private double? uvt;
        private double? uvu;
        private double? uvv;
        private double? uvw;
        private double? uvx;
        private double? uvy;
        private double? uvz;
        private double? uwa;
        private double? uwb;
        private double? uwc;
        private double? uvl;
        private double? uwd;
        private double? uwe;
        private double? uwf;
        private double? uwg;
        private double? uwh;
        private double? uwi;
        private double? uwj;
        private double? uwk;
        private double? uwl;
        private double? uvm;
        private double? uwm;
        private double? uwn;
        private double? uwo;
        private double? uwp;
        private double? uwq;
        private double? uwr;
        private double? uws;
        private double? uwt;
        private double? uwu;
        private double? uwv;
        private double? uvn;
        private double? uww;
        private double? uwx;
        private double? uwy;
        private double? uwz;
        private double? uxa;
        private double? uxb;
        private ObservableCollection<InterUnregisteredDetail> uxc;
        private ObservableCollection<Form3BOffsetLiabilityPanelModel> uxd;
        private ObservableCollection<ITCCashBalanceDetails> uxe;
        private double? uvo;
        private ObservableCollection<B2BARejInv> uxh;
        private ObservableCollection<CDNRRejDetail> uxi;
        private ObservableCollection<CDNRARejDetail> uxj;
        private ObservableCollection<EcomaRejInv> uxk;
        private ObservableCollection<Gstr3BPastLiabilityBreakup> uxl;

        [DefaultValue(0)]
        public double? NetIGSTAmt
        {
            get
            {
                return uvk;
            }
            set
            {
                if (Equals(uvk, value))
                {
                    return;
                }
                uvk = value;
                OnPropertyChanged("NetIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? NetCGSTAmt
        {
            get
            {
                return uvl;
            }
            set
            {
                if (Equals(uvl, value))
                {
                    return;
                }
                uvl = value;
                OnPropertyChanged("NetCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? NetSGSTAmt
        {
            get
            {
                return uvm;
            }
            set
            {
                if (Equals(uvm, value))
                {
                    return;
                }
                uvm = value;
                OnPropertyChanged("NetSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? NetInvCessAmt
        {
            get
            {
                return uvn;
            }
            set
            {
                if (Equals(uvn, value))
                {
                    return;
                }
                uvn = value;
                OnPropertyChanged("NetInvCessAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileIGSTAmt
        {
            get
            {
                return uvo;
            }
            set
            {
                if (Equals(uvo, value))
                {
                    return;
                }
                uvo = value;
                OnPropertyChanged("InelgibileIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileCGSTAmt
        {
            get
            {
                return uvp;
            }
            set
            {
                if (Equals(uvp, value))
                {
                    return;
                }
                uvp = value;
                OnPropertyChanged("InelgibileCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileSGSTAmt
        {
            get
            {
                return uvq;
            }
            set
            {
                if (Equals(uvq, value))
                {
                    return;
                }
                uvq = value;
                OnPropertyChanged("InelgibileSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgibileInvCessAmt
        {
            get
            {
                return uvr;
            }
            set
            {
                if (Equals(uvr, value))
                {
                    return;
                }
                uvr = value;
                OnPropertyChanged("InelgibileInvCessAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthIGSTAmt
        {
            get
            {
                return uvs;
            }
            set
            {
                if (Equals(uvs, value))
                {
                    return;
                }
                uvs = value;
                OnPropertyChanged("InelgOthIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthCGSTAmt
        {
            get
            {
                return uvt;
            }
            set
            {
                if (Equals(uvt, value))
                {
                    return;
                }
                uvt = value;
                OnPropertyChanged("InelgOthCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthSGSTAmt
        {
            get
            {
                return uvu;
            }
            set
            {
                if (Equals(uvu, value))
                {
                    return;
                }
                uvu = value;
                OnPropertyChanged("InelgOthSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InelgOthInvCessAmt
        {
            get
            {
                return uvv;
            }
            set
            {
                if (Equals(uvv, value))
                {
                    return;
                }
                uvv = value;
                OnPropertyChanged("InelgOthInvCessAmt");
            }
        }

        /// <summary>
        /// The inter- and intra-state supply values are persisted, with the same null-by-default
        /// behaviour as the tax amounts.
        /// </summary>
        [DefaultValue(0)]
        public double? GSTInter
        {
            get
            {
                return uvw;
            }
            set
            {
                if (Equals(uvw, value))
                {
                    return;
                }
                uvw = value;
                OnPropertyChanged("GSTInter");
            }
        }

        [DefaultValue(0)]
        public double? GSTIntra
        {
            get
            {
                return uvx;
            }
            set
            {
                if (Equals(uvx, value))
                {
                    return;
                }
                uvx = value;
                OnPropertyChanged("GSTIntra");
            }
        }

        [DefaultValue(0)]
        public double? NonGSTInter
        {
            get
            {
                return uvy;
            }
            set
            {
                if (Equals(uvy, value))
                {
                    return;
                }
                uvy = value;
                OnPropertyChanged("NonGSTInter");
            }
        }

        [DefaultValue(0)]
        public double? NonGSTIntra
        {
            get
            {
                return uvz;
            }
            set
            {
                if (Equals(uvz, value))
                {
                    return;
                }
                uvz = value;
                OnPropertyChanged("NonGSTIntra");
            }
        }

        /// <summary>
        /// The interest amounts are split by tax head in the same way as the net and ineligible
        /// groups, with one property each for IGST, CGST, SGST and cess.
        /// </summary>
        [DefaultValue(0)]
        public double? InterestIGSTAmt
        {
            get
            {
                return uwa;
            }
            set
            {
                if (Equals(uwa, value))
                {
                    return;
                }
                uwa = value;
                OnPropertyChanged("InterestIGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InterestCGSTAmt
        {
            get
            {
                return uwb;
            }
            set
            {
                if (Equals(uwb, value))
                {
                    return;
                }
                uwb = value;
                OnPropertyChanged("InterestCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InterestSGSTAmt
        {
            get
            {
                return uwc;
            }
            set
            {
                if (Equals(uwc, value))
                {
                    return;
                }
                uwc = value;
                OnPropertyChanged("InterestSGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? InterestInvCessAmt
        {
            get
            {
                return uwd;
            }
            set
            {
                if (Equals(uwd, value))
                {
                    return;
                }
                uwd = value;
                OnPropertyChanged("InterestInvCessAmt");
            }
        }

        /// <summary>
        /// Only CGST and SGST carry late-fee properties here, with no IGST or cess counterpart.
        /// </summary>
        [DefaultValue(0)]
        public double? LateCGSTAmt
        {
            get
            {
                return uwe;
            }
            set
            {
                if (Equals(uwe, value))
                {
                    return;
                }
                uwe = value;
                OnPropertyChanged("LateCGSTAmt");
            }
        }

        [DefaultValue(0)]
        public double? LatetSGSTAmt
        {
            get
            {
                return uwf;
            }
            set
            {
                if (Equals(uwf, value))
                {
                    return;
                }
                uwf = value;
                OnPropertyChanged("LatetSGSTAmt");
            }
        }

        /// <summary>
        /// NotMapped keeps Entity Framework from reading or writing this column. The opening and
        /// closing reversal balances live only in memory and come back null when the entity is
        /// loaded again. Whatever needs them must set them after each load.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalIgst
        {
            get
            {
                return uwg;
            }
            set
            {
                if (Equals(uwg, value))
                {
                    return;
                }
                uwg = value;
                OnPropertyChanged("ItcReversalOpeningBalIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalCgst
        {
            get
            {
                return uwh;
            }
            set
            {
                if (Equals(uwh, value))
                {
                    return;
                }
                uwh = value;
                OnPropertyChanged("ItcReversalOpeningBalCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalSgst
        {
            get
            {
                return uwi;
            }
            set
            {
                if (Equals(uwi, value))
                {
                    return;
                }
                uwi = value;
                OnPropertyChanged("ItcReversalOpeningBalSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalOpeningBalCess
        {
            get
            {
                return uwj;
            }
            set
            {
                if (Equals(uwj, value))
                {
                    return;
                }
                uwj = value;
                OnPropertyChanged("ItcReversalOpeningBalCess");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalIgst
        {
            get
            {
                return uwk;
            }
            set
            {
                if (Equals(uwk, value))
                {
                    return;
                }
                uwk = value;
                OnPropertyChanged("ItcReversalClosingBalIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalCgst
        {
            get
            {
                return uwl;
            }
            set
            {
                if (Equals(uwl, value))
                {
                    return;
                }
                uwl = value;
                OnPropertyChanged("ItcReversalClosingBalCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalSgst
        {
            get
            {
                return uwm;
            }
            set
            {
                if (Equals(uwm, value))
                {
                    return;
                }
                uwm = value;
                OnPropertyChanged("ItcReversalClosingBalSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? ItcReversalClosingBalCess
        {
            get
            {
                return uwn;
            }
            set
            {
                if (Equals(uwn, value))
                {
                    return;
                }
                uwn = value;
                OnPropertyChanged("ItcReversalClosingBalCess");
            }
        }
        /// <summary>
        /// The reverse-charge opening balances are also NotMapped, so they are not saved with the
        /// return and must be filled in again after each load.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalIgst
        {
            get
            {
                return uwo;
            }
            set
            {
                if (Equals(uwo, value))
                {
                    return;
                }
                uwo = value;
                OnPropertyChanged("RCMOpeningBalIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalCgst
        {
            get
            {
                return uwp;
            }
            set
            {
                if (Equals(uwp, value))
                {
                    return;
                }
                uwp = value;
                OnPropertyChanged("RCMOpeningBalCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalSgst
        {
            get
            {
                return uwq;
            }
            set
            {
                if (Equals(uwq, value))
                {
                    return;
                }
                uwq = value;
                OnPropertyChanged("RCMOpeningBalSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMOpeningBalCess
        {
            get
            {
                return uwr;
            }
            set
            {
                if (Equals(uwr, value))
                {
                    return;
                }
                uwr = value;
                OnPropertyChanged("RCMOpeningBalCess");
            }
        }

        /// <summary>
        /// Like the balances above, the amount available for claim is in-memory only. A saved
        /// return does not keep it.
        /// </summary>
        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimIgst
        {
            get
            {
                return uws;
            }
            set
            {
                if (Equals(uws, value))
                {
                    return;
                }
                uws = value;
                OnPropertyChanged("RCMITCAvailableForClaimIgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimCgst
        {
            get
            {
                return uwt;
            }
            set
            {
                if (Equals(uwt, value))
                {
                    return;
                }
                uwt = value;
                OnPropertyChanged("RCMITCAvailableForClaimCgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimSgst
        {
            get
            {
                return uwu;
            }
            set
            {
                if (Equals(uwu, value))
                {
                    return;
                }
                uwu = value;
                OnPropertyChanged("RCMITCAvailableForClaimSgst");
            }
        }

        [NotMapped] [DefaultValue(0)]
        public double? RCMITCAvailableForClaimCess
        {
            get
            {
                return uwv;
            }
            set
            {
                if (Equals(uwv, value))
                {
                    return;
                }
                uwv = value;
                OnPropertyChanged("RCMITCAvailableForClaimCess");
            }
        }

        /// <summary>
        /// Unlike the balances above, the e-commerce values have no NotMapped, so Entity Framework
        /// persists them as ordinary columns.
        /// </summary>
        [DefaultValue(0)]
        public double? EcomSuppliesTaxableValue
        {
            get
            {
                return uww;
            }
            set
            {
                if (Equals(uww, value))
                {
                    return;
                }
                uww = value;
                OnPropertyChanged("EcomSuppliesTaxableValue");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesIgstAmt
        {
            get
            {
                return uwx;
            }
            set
            {
                if (Equals(uwx, value))
                {
                    return;
                }
                uwx = value;
                OnPropertyChanged("EcomSuppliesIgstAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesCgstAmt
        {
            get
            {
                return uwy;
            }
            set
            {
                if (Equals(uwy, value))
                {
                    return;
                }
                uwy = value;
                OnPropertyChanged("EcomSuppliesCgstAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesSgstAmt
        {
            get
            {
                return uwz;
            }
            set
            {
                if (Equals(uwz, value))
                {
                    return;
                }
                uwz = value;
                OnPropertyChanged("EcomSuppliesSgstAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesCessAmt
        {
            get
            {
                return uxa;
            }
            set
            {
                if (Equals(uxa, value))
                {
                    return;
                }
                uxa = value;
                OnPropertyChanged("EcomSuppliesCessAmt");
            }
        }

        [DefaultValue(0)]
        public double? EcomSuppliesMadeByRegPersonTaxableValue
        {
            get
            {
                return uxb;
            }
            set
            {
                if (Equals(uxb, value))
                {
                    return;
                }
                uxb = value;
                OnPropertyChanged("EcomSuppliesMadeByRegPersonTaxableValue");
            }
        }

        /// <summary>
        /// ForeignKey names Gstr3BId as the key column on the child type. Each child row links back
        /// to this return through that column, so it must hold this entity's Id for the child to
        /// load into the collection.
        /// </summary>
        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<InterUnregisteredDetail> InterUnregisteredDetails
        {
            get
            {
                return uxc;
            }
            set
            {
                // For collections, Equals is reference equality on the collection object. Adding
                // or removing items does not run this setter and raises no notification for this
                // property. Only assigning a different collection instance does. Listeners that
                // need item changes must watch the collection itself.
                if (Equals(uxc, value))
                {
                    return;
                }
                uxc = value;
                OnPropertyChanged("InterUnregisteredDetails");
            }
        }

        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<Form3BOffsetLiabilityPanelModel> OffsetLiability
        {
            get
            {
                return uxd;
            }
            set
            {
                if (Equals(uxd, value))
                {
                    return;
                }
                uxd = value;
                OnPropertyChanged("OffsetLiability");
            }
        }

        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<ITCCashBalanceDetails> ItcCashBalDetails
        {
            get
            {
                return uxe;
            }
            set
            {
                if (Equals(uxe, value))
                {
                    return;
                }
                uxe = value;
                OnPropertyChanged("ItcCashBalDetails");
            }
        }

        /// <summary>
        /// This collection and the other rejected-invoice collections carry no ForeignKey
        /// attribute, so the relationship comes from Entity Framework's conventions rather than an
        /// explicit column name.
        /// </summary>
        public virtual ObservableCollection<B2BARejInv> SupB2BARejectedInvs
        {
            get
            {
                return uxh;
            }
            set
            {
                if (Equals(uxh, value))
                {
                    return;
                }
                uxh = value;
                OnPropertyChanged("SupB2BARejectedInvs");
            }
        }

        public virtual ObservableCollection<CDNRRejDetail> SupCDNRRejected
        {
            get
            {
                return uxi;
            }
            set
            {
                if (Equals(uxi, value))
                {
                    return;
                }
                uxi = value;
                OnPropertyChanged("SupCDNRRejected");
            }
        }

        public virtual ObservableCollection<CDNRARejDetail> SupCDNRARejected
        {
            get
            {
                return uxj;
            }
            set
            {
                if (Equals(uxj, value))
                {
                    return;
                }
                uxj = value;
                OnPropertyChanged("SupCDNRARejected");
            }
        }

        public virtual ObservableCollection<EcomaRejInv> SupEcomaRejectedInvs
        {
            get
            {
                return uxk;
            }
            set
            {
                if (Equals(uxk, value))
                {
                    return;
                }
                uxk = value;
                OnPropertyChanged("SupEcomaRejectedInvs");
            }
        }

        /// <summary>
        /// The past-liability breakup children use the same Gstr3BId key column as the other detail
        /// collections above.
        /// </summary>
        [ForeignKey("Gstr3BId")]
        public virtual ObservableCollection<Gstr3BPastLiabilityBreakup> Gstr3BPastLiabilityBreakupDetails
        {
            get
            {
                return uxl;
            }
            set
            {
                if (Equals(uxl, value))
                {
                    return;
                }
                uxl = value;
                OnPropertyChanged("Gstr3BPastLiabilityBreakupDetails");
            }
        }

        /// <summary>
        /// Subscriptions are kept in the uxm delegate field, which OnPropertyChanged reads. Adding
        /// the same handler twice makes it run twice for each change, and removing it once leaves
        /// one copy attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                uxm += value;
            }
            remove
            {
                uxm -= value;
            }
        }

        /// <summary>
        /// Every setter in this class and its nested types calls this with a literal property name.
        /// That string must match the property exactly, including odd spellings such as
        /// LatetSGSTAmt and InelgibileIGSTAmt. A binding listening for the name would otherwise
        /// never refresh. Renaming a property therefore means renaming its literal too.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied into a local before the null check. If the last subscriber
            // unsubscribes on another thread between the check and the call, the local copy still
            // holds the old delegate, so the invocation cannot hit a null reference.
            PropertyChangedEventHandler handler = uxm;

            if (handler != null)
            {
                // A new event-args object is built for each notification. Listeners run
                // synchronously on the calling thread before the setter returns.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGstr3bB2baRejectedDetail")]
        public partial class B2BARejInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the nested rejected amended invoice row. The named fields back
            /// the properties shown, and the rest belong to the row's other members.
            /// </summary>
            private int id;
            private int gstr3BId;
            private string ctin;
            private string uxq;
            private string uxr;
            private double? uxs;
            private double? uxt;
            private double? uxu;
            private double? uxv;
            private double? uxw;
            private double? uxx;
            private string uxy;
            private string uxz;
            private string uya;
            private string uyb;
            private DateTime? uyc;
            private string uyd;
            private DateTime? uye;
            /// <summary>
            /// NonSerialized keeps subscribers out of serialized output when the type is serialized
            /// by a formatter that honours it. A deserialized copy starts with no listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Key marks Id as the primary key of the FormGstr3bB2baRejectedDetail table.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    // For non-nullable ints a plain equality check is enough. Zero is a real value
                    // here, so setting 0 on a new row raises no notification, because the field
                    // already holds 0.
                    if (id == value)
                    {
                        return;
                    }
                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required makes Entity Framework validation reject a missing value. For a
            /// non-nullable int, though, the default 0 still passes that check. The row must be
            /// given the parent return's Id to link correctly.
            /// </summary>
            [Required]
            public int Gstr3BId
            {
                get
                {
                    return gstr3BId;
                }
                set
                {
                    if (gstr3BId == value)
                    {
                        return;
                    }
                    gstr3BId = value;
                    OnPropertyChanged("Gstr3BId");
                }
            }

            public string Ctin
            {
                get
                {
                    return ctin;
                }
                set
                {
                    // The comparison is ordinal, so it is case-sensitive and culture-independent.
                    // Changing only the letter case of the identifier counts as a change and
                    // raises a notification. Null compared with null counts as equal.
                    if (string.Equals(ctin, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    ctin = value;
                    // This uses the nested type's own OnPropertyChanged and propertyChanged field,
                    // not the parent return's. Listeners on the return are not told about changes
                    // inside a row.
                    OnPropertyChanged("Ctin");
                }
            }
        }
    }
}
