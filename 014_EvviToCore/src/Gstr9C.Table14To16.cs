using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    #region FormGSTR9C
    public partial class Gstr9C : INotifyPropertyChanged
    {
        #region FormGSTR9C GetterSetter  

        public partial class Table14ReconciliationOfItcDeclInGstr9WithItcAvail : INotifyPropertyChanged
        {
            private Nullable<double> zmz;
            private Nullable<double> zna;
            private Nullable<double> znb;
            private Nullable<double> znc;
            private Nullable<double> znd;
            private Nullable<double> zne;
            private Nullable<double> znf;
            private Nullable<double> zng;
            private Nullable<double> zmw;
            private Nullable<double> znh;
            private Nullable<double> zni;
            private Nullable<double> znj;
            private Nullable<double> znk;
            private Nullable<double> znl;
            private Nullable<double> znm;
            private Nullable<double> znn;
            private Nullable<double> zno;
            private Nullable<double> znp;
            private Nullable<double> znq;
            private Nullable<double> znr;
            private Nullable<double> zns;
            private Nullable<double> znt;
            private Nullable<double> zmx;
            private Nullable<double> znu;
            private Nullable<double> znv;
            private Nullable<double> znw;
            private Nullable<double> znx;
            private Nullable<double> zny;
            private Nullable<double> znz;
            private Nullable<double> zoa;
            private Nullable<double> zob;
            private Nullable<double> zoc;
            private Nullable<double> zod;
            private Nullable<double> zmy;
            private Nullable<double> zoe;
            private Nullable<double> zof;
            private Nullable<double> zog;
            private Nullable<double> zoh;
            private Nullable<double> zoi;
            private Nullable<double> zoj;
            private Nullable<double> zok;
            private string zol;
            private string zom;
            [NonSerialized] private PropertyChangedEventHandler zon;
            /// <summary>
            /// DefaultValue(0) is only metadata for designers and serializers; the backing field
            /// still starts as null, so a new record reads null here until something assigns a
            /// number.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> RentTotalItc
            {
                get
                {
                    return zmw;
                }

                set
                {
                    // Nullable.Equals treats two nulls as equal and a null against a value as
                    // different, so clearing an already empty field raises no event while clearing
                    // a filled one does.
                    if (Nullable.Equals(zmw, value))
                    {
                        return;
                    }

                    // The field must be stored before OnPropertyChanged runs, because handlers
                    // usually read the property back and would otherwise see the old value.
                    zmw = value;
                    OnPropertyChanged(nameof(RentTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RentElgItcAvailed
            {
                get
                {
                    return zmx;
                }

                set
                {
                    if (Nullable.Equals(zmx, value))
                    {
                        return;
                    }

                    zmx = value;
                    OnPropertyChanged(nameof(RentElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> GoodsLostValue
            {
                get
                {
                    return zmy;
                }

                set
                {
                    if (Nullable.Equals(zmy, value))
                    {
                        return;
                    }

                    zmy = value;
                    OnPropertyChanged(nameof(GoodsLostValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> GoodsLostTotalItc
            {
                get
                {
                    return zmz;
                }

                set
                {
                    if (Nullable.Equals(zmz, value))
                    {
                        return;
                    }

                    zmz = value;
                    OnPropertyChanged(nameof(GoodsLostTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> GoodsLostElgItcAvailed
            {
                get
                {
                    return zna;
                }

                set
                {
                    if (Nullable.Equals(zna, value))
                    {
                        return;
                    }

                    zna = value;
                    OnPropertyChanged(nameof(GoodsLostElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RoyaltiesValue
            {
                get
                {
                    return znb;
                }

                set
                {
                    if (Nullable.Equals(znb, value))
                    {
                        return;
                    }

                    znb = value;
                    OnPropertyChanged(nameof(RoyaltiesValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RoyaltiesTotalItc
            {
                get
                {
                    return znc;
                }

                set
                {
                    if (Nullable.Equals(znc, value))
                    {
                        return;
                    }

                    znc = value;
                    OnPropertyChanged(nameof(RoyaltiesTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RoyaltiesElgItcAvailed
            {
                get
                {
                    return znd;
                }

                set
                {
                    if (Nullable.Equals(znd, value))
                    {
                        return;
                    }

                    znd = value;
                    OnPropertyChanged(nameof(RoyaltiesElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EmployeesCostValue
            {
                get
                {
                    return zne;
                }

                set
                {
                    if (Nullable.Equals(zne, value))
                    {
                        return;
                    }

                    zne = value;
                    OnPropertyChanged(nameof(EmployeesCostValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EmployeesCostTotalItc
            {
                get
                {
                    return znf;
                }

                set
                {
                    if (Nullable.Equals(znf, value))
                    {
                        return;
                    }

                    znf = value;
                    OnPropertyChanged(nameof(EmployeesCostTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EmployeesCostElgItcAvailed
            {
                get
                {
                    return zng;
                }

                set
                {
                    if (Nullable.Equals(zng, value))
                    {
                        return;
                    }

                    zng = value;
                    OnPropertyChanged(nameof(EmployeesCostElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> ConveyanceValue
            {
                get
                {
                    return znh;
                }

                set
                {
                    if (Nullable.Equals(znh, value))
                    {
                        return;
                    }

                    znh = value;
                    OnPropertyChanged(nameof(ConveyanceValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> ConveyanceTotalItc
            {
                get
                {
                    return zni;
                }

                set
                {
                    if (Nullable.Equals(zni, value))
                    {
                        return;
                    }

                    zni = value;
                    OnPropertyChanged(nameof(ConveyanceTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> ConveyanceElgItcAvailed
            {
                get
                {
                    return znj;
                }

                set
                {
                    if (Nullable.Equals(znj, value))
                    {
                        return;
                    }

                    znj = value;
                    OnPropertyChanged(nameof(ConveyanceElgItcAvailed));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> BankChargesValue
            {
                get
                {
                    return znk;
                }

                set
                {
                    if (Nullable.Equals(znk, value))
                    {
                        return;
                    }

                    znk = value;
                    OnPropertyChanged(nameof(BankChargesValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> BankChargesTotalItc
            {
                get
                {
                    return znl;
                }

                set
                {
                    if (Nullable.Equals(znl, value))
                    {
                        return;
                    }

                    znl = value;
                    OnPropertyChanged(nameof(BankChargesTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> BankChargesElgItcAvailed
            {
                get
                {
                    return znm;
                }

                set
                {
                    if (Nullable.Equals(znm, value))
                    {
                        return;
                    }

                    znm = value;
                    OnPropertyChanged(nameof(BankChargesElgItcAvailed));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> EntChargesValue
            {
                get
                {
                    return znn;
                }

                set
                {
                    if (Nullable.Equals(znn, value))
                    {
                        return;
                    }

                    znn = value;
                    OnPropertyChanged(nameof(EntChargesValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EntChargesTotalItc
            {
                get
                {
                    return zno;
                }

                set
                {
                    if (Nullable.Equals(zno, value))
                    {
                        return;
                    }

                    zno = value;
                    OnPropertyChanged(nameof(EntChargesTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EntChargesElgItcAvailed
            {
                get
                {
                    return znp;
                }

                set
                {
                    if (Nullable.Equals(znp, value))
                    {
                        return;
                    }

                    znp = value;
                    OnPropertyChanged(nameof(EntChargesElgItcAvailed));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> StationeryExpValue
            {
                get
                {
                    return znq;
                }

                set
                {
                    if (Nullable.Equals(znq, value))
                    {
                        return;
                    }

                    znq = value;
                    OnPropertyChanged(nameof(StationeryExpValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> StationeryExpTotalItc
            {
                get
                {
                    return znr;
                }

                set
                {
                    if (Nullable.Equals(znr, value))
                    {
                        return;
                    }

                    znr = value;
                    OnPropertyChanged(nameof(StationeryExpTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> StationeryExpElgItcAvailed
            {
                get
                {
                    return zns;
                }

                set
                {
                    if (Nullable.Equals(zns, value))
                    {
                        return;
                    }

                    zns = value;
                    OnPropertyChanged(nameof(StationeryExpElgItcAvailed));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> RepairMaintainanceValue
            {
                get
                {
                    return znt;
                }

                set
                {
                    if (Nullable.Equals(znt, value))
                    {
                        return;
                    }

                    znt = value;
                    OnPropertyChanged(nameof(RepairMaintainanceValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RepairMaintainanceTotalItc
            {
                get
                {
                    return znu;
                }

                set
                {
                    if (Nullable.Equals(znu, value))
                    {
                        return;
                    }

                    znu = value;
                    OnPropertyChanged(nameof(RepairMaintainanceTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RepairMaintainanceElgItcAvailed
            {
                get
                {
                    return znv;
                }

                set
                {
                    if (Nullable.Equals(znv, value))
                    {
                        return;
                    }

                    znv = value;
                    OnPropertyChanged(nameof(RepairMaintainanceElgItcAvailed));
                }
            }



            [DefaultValue(0)]
            public Nullable<double> OthMiscExpValue
            {
                get
                {
                    return znw;
                }

                set
                {
                    if (Nullable.Equals(znw, value))
                    {
                        return;
                    }

                    znw = value;
                    OnPropertyChanged(nameof(OthMiscExpValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> OthMiscExpTotalItc
            {
                get
                {
                    return znx;
                }

                set
                {
                    if (Nullable.Equals(znx, value))
                    {
                        return;
                    }

                    znx = value;
                    OnPropertyChanged(nameof(OthMiscExpTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> OthMiscExpElgItcAvailed
            {
                get
                {
                    return zny;
                }

                set
                {
                    if (Nullable.Equals(zny, value))
                    {
                        return;
                    }

                    zny = value;
                    OnPropertyChanged(nameof(OthMiscExpElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> CapitalGoodsValue
            {
                get
                {
                    return znz;
                }

                set
                {
                    if (Nullable.Equals(znz, value))
                    {
                        return;
                    }

                    znz = value;
                    OnPropertyChanged(nameof(CapitalGoodsValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> CapitalGoodsTotalItc
            {
                get
                {
                    return zoa;
                }

                set
                {
                    if (Nullable.Equals(zoa, value))
                    {
                        return;
                    }

                    zoa = value;
                    OnPropertyChanged(nameof(CapitalGoodsTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> CapitalGoodsElgItcAvailed
            {
                get
                {
                    return zob;
                }

                set
                {
                    if (Nullable.Equals(zob, value))
                    {
                        return;
                    }

                    zob = value;
                    OnPropertyChanged(nameof(CapitalGoodsElgItcAvailed));
                }
            }



            [DefaultValue(0)]
            public Nullable<double> AnyOthExp1Value
            {
                get
                {
                    return zoc;
                }

                set
                {
                    if (Nullable.Equals(zoc, value))
                    {
                        return;
                    }

                    zoc = value;
                    OnPropertyChanged(nameof(AnyOthExp1Value));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp1TotalItc
            {
                get
                {
                    return zod;
                }

                set
                {
                    if (Nullable.Equals(zod, value))
                    {
                        return;
                    }

                    zod = value;
                    OnPropertyChanged(nameof(AnyOthExp1TotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp1ElgItcAvailed
            {
                get
                {
                    return zoe;
                }

                set
                {
                    if (Nullable.Equals(zoe, value))
                    {
                        return;
                    }

                    zoe = value;
                    OnPropertyChanged(nameof(AnyOthExp1ElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp2Value
            {
                get
                {
                    return zof;
                }

                set
                {
                    if (Nullable.Equals(zof, value))
                    {
                        return;
                    }

                    zof = value;
                    OnPropertyChanged(nameof(AnyOthExp2Value));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp2TotalItc
            {
                get
                {
                    return zog;
                }

                set
                {
                    if (Nullable.Equals(zog, value))
                    {
                        return;
                    }

                    zog = value;
                    OnPropertyChanged(nameof(AnyOthExp2TotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp2ElgItcAvailed
            {
                get
                {
                    return zoh;
                }

                set
                {
                    if (Nullable.Equals(zoh, value))
                    {
                        return;
                    }

                    zoh = value;
                    OnPropertyChanged(nameof(AnyOthExp2ElgItcAvailed));
                }
            }

            /// <summary>
            /// A plain stored value, not a sum; changing any category's eligible credit does not
            /// update this total or raise a change for it.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmtElgItcAvailed
            {
                get
                {
                    return zoi;
                }

                set
                {
                    if (Nullable.Equals(zoi, value))
                    {
                        return;
                    }

                    zoi = value;
                    OnPropertyChanged(nameof(TotalAmtElgItcAvailed));
                }
            }

            /// <summary>
            /// Credit as declared in the annual return; UnReconciledItc below is stored as given
            /// and is never computed from this and TotalAmtElgItcAvailed inside this class.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> ItcClaimedInGstr9
            {
                get
                {
                    return zoj;
                }

                set
                {
                    if (Nullable.Equals(zoj, value))
                    {
                        return;
                    }

                    zoj = value;
                    OnPropertyChanged(nameof(ItcClaimedInGstr9));
                }
            }

            /// <summary>
            /// Kept in step with the other figures only by whoever sets it; for example with 1000
            /// eligible and 900 claimed the caller would have to assign 100 itself.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> UnReconciledItc
            {
                get
                {
                    return zok;
                }

                set
                {
                    if (Nullable.Equals(zok, value))
                    {
                        return;
                    }

                    zok = value;
                    OnPropertyChanged(nameof(UnReconciledItc));
                }
            }


            /// <summary>
            /// Getter Setter For ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                get { return zol; }
                set
                {
                    if (string.Equals(zol, value))
                    {
                        return;
                    }

                    zol = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Getter Setter For  ErrorCode
            /// </summary>
            public string ErrorCode
            {
                get { return zom; }
                set
                {
                    if (string.Equals(zom, value))
                    {
                        return;
                    }

                    zom = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// The event is stored in the backing field zon rather than a field-like event, so
            /// every handler added here is read back through zon when OnPropertyChanged raises it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { zon += value; }
                remove { zon -= value; }
            }

            /// <summary>
            /// Raises PropertyChanged for the named property; it does nothing when no handler is
            /// attached, and being virtual lets a derived record add its own reaction to each
            /// change.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot turn the call into a null
                // dereference.
                PropertyChangedEventHandler handler = zon;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the named table; each row is one reason for an unreconciled difference and
        /// belongs to a statement through Gstr9CId.
        /// </summary>
        [Table("FormGstr9CTable15ReasonsForReconcile")]
        public class Table15ReasonsForReconcile : INotifyPropertyChanged
        {
            private int objId;
            private int objGstr9CId;
            private string reasonNo;
            private string reasonsDescription;

            #region Properties
            /// <summary>
            /// Key makes this the primary key; a new row keeps 0 here until the database assigns a
            /// value, and that assignment also goes through the setter and raises a change.
            /// </summary>
            [Key]
            public int Id
            {
                get { return objId; }
                set
                {
                    if (objId == value)
                    {
                        return;
                    }

                    objId = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Required on a non-nullable int never fails validation, since the value is never
            /// null; an unset link stays 0 rather than being rejected.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get { return objGstr9CId; }
                set
                {
                    if (objGstr9CId == value)
                    {
                        return;
                    }

                    objGstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            /// <summary>
            /// Kept as text, so reason numbers compare and sort as strings, for example "10" before
            /// "2".
            /// </summary>
            public string ReasonNo
            {
                get { return reasonNo; }
                set
                {
                    if (string.Equals(reasonNo, value))
                    {
                        return;
                    }

                    reasonNo = value;
                    OnPropertyChanged(nameof(ReasonNo));
                }
            }

            /// <summary>
            /// Free text with no length limit set here, so the column size comes from the mapping
            /// conventions.
            /// </summary>
            public string ReasonsDescription
            {
                get { return reasonsDescription; }
                set
                {
                    if (string.Equals(reasonsDescription, value))
                    {
                        return;
                    }

                    reasonsDescription = value;
                    OnPropertyChanged(nameof(ReasonsDescription));
                }
            }

            #endregion

            /// <summary>
            /// The field target keeps the compiler-generated delegate field out of serialization,
            /// so bound views subscribed to the event are not dragged along when the record is
            /// serialized.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same pattern as the Table 14 record: the handler list is copied to a local before
            /// the null check so a concurrent unsubscribe cannot leave a null delegate to invoke.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGstr9CTable16TaxPayableOnUnReconciledDifferenceInItc")]
        public partial class Table16TaxPayableOnUnReconciledDifferenceInItc : INotifyPropertyChanged
        {
            private int objId;
            private int objGstr9CId;
            private Nullable<double> cgstPayable;
            private Nullable<double> sgstPayable;
            private Nullable<double> igstPayable;
            private Nullable<double> cessPayable;
            private Nullable<double> interestPayable;
            private Nullable<double> penaltyPayable;
            private string errorMessage;
            private string errorCode;

            #region Properties
            /// <summary>
            /// Primary key of the payable row; the same rule as the reasons table applies, with 0
            /// until the database assigns an id.
            /// </summary>
            [Key]
            public int Id
            {
                get { return objId; }
                set
                {
                    if (objId == value)
                    {
                        return;
                    }

                    objId = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Links this row to its statement; because the type is a non-nullable int, Required
            /// never fails and a missing link shows up as 0.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get { return objGstr9CId; }
                set
                {
                    if (objGstr9CId == value)
                    {
                        return;
                    }

                    objGstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }


            /// <summary>
            /// Each payable amount is a nullable double, so "not entered" (null) stays distinct
            /// from a real zero, and amounts carry binary floating-point rounding rather than exact
            /// paise.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CgstPayable
            {
                get
                {
                    return cgstPayable;
                }

                set
                {
                    if (Nullable.Equals(cgstPayable, value))
                    {
                        return;
                    }

                    cgstPayable = value;
                    OnPropertyChanged(nameof(CgstPayable));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> SgstPayable
            {
                get
                {
                    return sgstPayable;
                }

                set
                {
                    if (Nullable.Equals(sgstPayable, value))
                    {
                        return;
                    }

                    sgstPayable = value;
                    OnPropertyChanged(nameof(SgstPayable));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> IgstPayable
            {
                get
                {
                    return igstPayable;
                }

                set
                {
                    if (Nullable.Equals(igstPayable, value))
                    {
                        return;
                    }

                    igstPayable = value;
                    OnPropertyChanged(nameof(IgstPayable));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> CessPayable
            {
                get
                {
                    return cessPayable;
                }

                set
                {
                    if (Nullable.Equals(cessPayable, value))
                    {
                        return;
                    }

                    cessPayable = value;
                    OnPropertyChanged(nameof(CessPayable));
                }
            }


            /// <summary>
            /// Stored as entered; nothing here works it out from the tax amounts above, so it
            /// changes only when it is assigned directly.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InterestPayable
            {
                get
                {
                    return interestPayable;
                }

                set
                {
                    if (Nullable.Equals(interestPayable, value))
                    {
                        return;
                    }

                    interestPayable = value;
                    OnPropertyChanged(nameof(InterestPayable));
                }
            }


            /// <summary>
            /// Stored as entered, like interest, and never updated when the tax heads change.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> PenaltyPayable
            {
                get
                {
                    return penaltyPayable;
                }

                set
                {
                    if (Nullable.Equals(penaltyPayable, value))
                    {
                        return;
                    }

                    penaltyPayable = value;
                    OnPropertyChanged(nameof(PenaltyPayable));
                }
            }

            /// <summary>
            /// Getter Setter For ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                get { return errorMessage; }
                // No equality short-circuit is skipped here: an unchanged string returns early, so
                // bound views refresh only on a real change.
                set
                {
                    if (string.Equals(errorMessage, value))
                    {
                        return;
                    }

                    errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Getter Setter For  ErrorCode
            /// </summary>
            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    if (string.Equals(errorCode, value))
                    {
                        return;
                    }

                    errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            #endregion

        }
        #endregion
    }
    #endregion
}
