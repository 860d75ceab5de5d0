using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq.Expressions;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class DocCdnrRejData : INotifyPropertyChanged
        {
            private string tbe;
            private string tbf;
            private string tbg;
            private string tbh;
            private DateTime? tbi;
            private double? tbj;
            private string tbk;
            private string tbl;
            private int taz;
            private string tbm;
            private string tbn;
            private double? tbo;
            private int tbp;
            private double? tbq;
            private double? tbr;
            private double? tbs;
            private double? tbt;
            private double? tbu;
            private double? tbv;
            private byte tbw;
            private double? tbx;
            private string tby;
            private string tbz;
            private int tba;
            private string tca;
            private DateTime? tcb;
            private string tcc;
            private string tcd;
            private double? tce;
            private double? tcf;
            private double? tcg;
            private double? tch;
            private string tbb;
            private string tci;
            [NonSerialized] private PropertyChangedEventHandler tcj;
            private string tbc;
            private DateTime? tbd;
            /// <summary>
            /// Id is the key Entity Framework uses to track the row. Changing it on an attached
            /// entity changes which row the context believes it holds.
            /// </summary>
            [Key]
            public int Id
            {
                get { return taz; }
                set
                {
                    // Each setter returns early on an equal value. This avoids redundant
                    // notifications and stops change-tracking loops when a bound screen writes
                    // back the value it just read.
                    if (taz == value)
                    {
                        return;
                    }
                    taz = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
            /// <summary>
            /// Required marks the link to the owning Gstr2B statement. Zero is a legal int, so a
            /// record that was never linked still passes as non-null. Set this before saving.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return tba; }
                set
                {
                    if (tba == value)
                    {
                        return;
                    }
                    tba = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            public string Ctin
            {
                get { return tbb; }
                set
                {
                    // string.Equals accepts nulls on both sides. Null to null raises nothing, but
                    // null to empty counts as a change and notifies.
                    if (string.Equals(tbb, value))
                    {
                        return;
                    }

                    tbb = value;
                    OnPropertyChanged(nameof(Ctin));

                }
            }
            public string TradeName
            {
                get { return tbc; }
                set
                {
                    if (string.Equals(tbc, value))
                    {
                        return;
                    }
                    tbc = value;
                    OnPropertyChanged(nameof(TradeName));

                }
            }
            public DateTime? SupplierFilingDate
            {
                get { return tbd; }
                set
                {
                    // Nullable DateTime equality treats two nulls as equal and null against any
                    // date as different. Clearing a date raises one notification.
                    if (tbd == value)
                    {
                        return;
                    }
                    tbd = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }
            public string SupplierFilingPeriod
            {
                get { return tbe; }
                set
                {
                    if (string.Equals(tbe, value))
                    {
                        return;
                    }
                    tbe = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));

                }
            }

            public string NoteNumber
            {
                get { return tbf; }
                set
                {
                    if (string.Equals(tbf, value))
                    {
                        return;
                    }
                    tbf = value;
                    OnPropertyChanged(nameof(NoteNumber));

                }
            }
            public string NoteType
            {
                get { return tbg; }
                set
                {
                    if (string.Equals(tbg, value))
                    {
                        return;
                    }
                    tbg = value;
                    OnPropertyChanged(nameof(NoteType));

                }
            }

            public string NoteSupplyType
            {
                get { return tbh; }
                set
                {
                    if (string.Equals(tbh, value))
                    {
                        return;
                    }
                    tbh = value;
                    OnPropertyChanged(nameof(NoteSupplyType));

                }
            }
            public DateTime? NoteDate
            {
                get { return tbi; }
                set
                {
                    if (tbi == value)
                    {
                        return;
                    }
                    tbi = value;
                    OnPropertyChanged(nameof(NoteDate));

                }
            }
            /// <summary>
            /// DefaultValue(0) is metadata only. The field still starts as null, so readers of
            /// NoteValue must handle null as well as zero.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get { return tbj; }
                set
                {
                    // Lifted double? equality is false whenever either side is NaN, so assigning
                    // NaN notifies every time.
                    if (tbj == value)
                    {
                        return;
                    }
                    tbj = value;

                    OnPropertyChanged(nameof(NoteValue));

                }
            }
            public string PlaceOfSupply
            {
                get { return tbk; }
                set
                {
                    if (string.Equals(tbk, value))
                    {
                        return;
                    }
                    tbk = value;
                    OnPropertyChanged(nameof(PlaceOfSupply));  //PlaceOfSupply
                }
            }

            public string ReverseCharge
            {
                get { return tbl; }
                set
                {
                    if (string.Equals(tbl, value))
                    {
                        return;
                    }
                    tbl = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }
            public string ITCAvailability
            {
                get { return tbm; }
                set
                {
                    if (string.Equals(tbm, value))
                    {
                        return;
                    }
                    tbm = value;
                    OnPropertyChanged(nameof(ITCAvailability));
                }
            }
            public string ReasonItcUnavailability
            {
                get { return tbn; }
                set
                {
                    if (string.Equals(tbn, value))
                    {
                        return;
                    }
                    tbn = value;
                    OnPropertyChanged(nameof(ReasonItcUnavailability));
                }
            }

            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return tbo; }
                set
                {
                    if (tbo == value)
                    {
                        return;
                    }
                    tbo = value;
                    OnPropertyChanged(nameof(DifferentialPercentage));
                }
            }
            /// <summary>
            /// ItemNumber is a plain int, so an unset record reads 0 rather than null, unlike the
            /// nullable amounts.
            /// </summary>
            public int ItemNumber
            {
                get { return tbp; }
                set
                {
                    if (tbp == value)
                    {
                        return;
                    }
                    tbp = value;
                    OnPropertyChanged(nameof(ItemNumber));
                }
            }
            /// <summary>
            /// Rate is stored as given. This class does not derive Igst, Cgst, Sgst or Cess from
            /// it, so the amounts stay as they were when the rate changes.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return tbq; }
                set
                {
                    if (tbq == value)
                    {
                        return;
                    }
                    tbq = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return tbr; }
                set
                {
                    if (tbr == value)
                    {
                        return;
                    }
                    tbr = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }
            /// <summary>
            /// The tax heads are stored independently, and nothing here checks them against
            /// TaxableValue or each other. For example, a taxable value of 1000 at rate 18 with
            /// Igst 180 is accepted just as it would be with a mismatched Igst.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get { return tbs; }
                set
                {
                    if (tbs == value)
                    {
                        return;
                    }
                    tbs = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }
            [DefaultValue(0)]
            public double? Cgst
            {
                get { return tbt; }
                set
                {
                    if (tbt == value)
                    {
                        return;
                    }
                    tbt = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }
            [DefaultValue(0)]
            public double? Sgst
            {
                get { return tbu; }
                set
                {
                    if (tbu == value)
                    {
                        return;
                    }
                    tbu = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }
            [DefaultValue(0)]
            public double? Cess
            {
                get { return tbv; }
                set
                {
                    if (tbv == value)
                    {
                        return;
                    }
                    tbv = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }
            /// <summary>
            /// ReconcilationFlag is a byte, so its range is 0 to 255. Assigning a larger int needs
            /// an explicit cast, which wraps the value, for example 256 becomes 0.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return tbw; }
                set
                {
                    if (tbw == value)
                    {
                        return;
                    }
                    tbw = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }
            /// <summary>
            /// NotMapped keeps TotalAmount out of the table. It is neither loaded nor computed from
            /// the tax columns here, so after a query it is null until someone sets it.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return tbx; }
                set
                {
                    if (tbx == value)
                    {
                        return;
                    }
                    tbx = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }
            /// <summary>
            /// Flag is NotMapped too, so screen-side markers set here are lost on reload.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return tby; }
                set
                {
                    if (string.Equals(tby, value))
                    {
                        return;
                    }
                    tby = value;
                    OnPropertyChanged(nameof(Flag));

                }
            }
            public string InvoiceSourceType
            {
                get { return tbz; }
                set
                {
                    if (string.Equals(tbz, value))
                    {
                        return;
                    }
                    tbz = value;
                    OnPropertyChanged(nameof(InvoiceSourceType));

                }
            }
            public string IRN
            {
                get
                {
                    return tca;
                }
                set
                {
                    if (string.Equals(tca, value))
                    {
                        return;
                    }
                    tca = value;
                    OnPropertyChanged(nameof(IRN));

                }
            }
            public DateTime? IrnGenDate
            {
                get { return tcb; }
                set
                {
                    if (tcb == value)
                    {
                        return;
                    }
                    tcb = value;
                    OnPropertyChanged(nameof(IrnGenDate));
                }
            }
            public string ImsStatus
            {
                get
                {
                    return tcc;
                }
                set
                {
                    if (string.Equals(tcc, value))
                    {
                        return;
                    }
                    tcc = value;
                    OnPropertyChanged(nameof(ImsStatus));

                }
            }
            public string ItcRedReq
            {
                get
                {
                    return tcd;
                }
                set
                {
                    if (string.Equals(tcd, value))
                    {
                        return;
                    }
                    tcd = value;
                    OnPropertyChanged(nameof(ItcRedReq));
                }
            }
            /// <summary>
            /// The declared amounts sit beside the Igst, Cgst, Sgst and Cess values as separate
            /// fields. Nothing here reconciles the two sets.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclIgst
            {
                get { return tce; }
                set
                {
                    if (tce == value)
                    {
                        return;
                    }
                    tce = value;
                    OnPropertyChanged(nameof(DeclIgst));
                }
            }

            [DefaultValue(0)]
            public double? DeclSgst
            {
                get { return tcf; }
                set
                {
                    if (tcf == value)
                    {
                        return;
                    }
                    tcf = value;
                    OnPropertyChanged(nameof(DeclSgst));
                }
            }
            [DefaultValue(0)]
            public double? DeclCgst
            {
                get { return tcg; }
                set
                {
                    if (tcg == value)
                    {
                        return;
                    }
                    tcg = value;
                    OnPropertyChanged(nameof(DeclCgst));
                }
            }

            /// <summary>
            /// DeclCess, unlike the other declared amounts, has no DefaultValue(0) attribute. Null
            /// is its only initial value in either case.
            /// </summary>
            public double? DeclCess
            {
                get { return tch; }
                set
                {
                    if (tch == value)
                    {
                        return;
                    }
                    tch = value;
                    OnPropertyChanged(nameof(DeclCess));
                }
            }
            public string Remarks
            {
                get { return tci; }
                set
                {
                    if (string.Equals(tci, value))
                    {
                        return;
                    }
                    tci = value;
                    OnPropertyChanged(nameof(Remarks));
                }
            }

            /// <summary>
            /// The explicit add and remove route subscribers to the private delegate that
            /// OnPropertyChanged invokes. Binding that bypasses the event sees no changes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { tcj += value; }
                remove { tcj -= value; }
            }

            /// <summary>
            /// This is virtual so a derived type can intercept notifications. An override that does
            /// not call the base stops all binding updates.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The null-conditional call makes setting a property with no subscribers a no-op.
                // It reads the delegate once, so a handler removed concurrently cannot cause a
                // null call.
                tcj?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGSTR2BDocCdnraRejectedData")]
        public partial class DocCdnraRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// Entity shape of one rejected amendment to a credit or debit note. It carries the
            /// same supplier, note and tax columns as DocCdnrRejData, plus the original note's
            /// type, number and date. It maps to the table named in the Table attribute.
            /// </summary>
            private int tck;
            /// <summary>
            /// The key and notification behaviour match DocCdnrRejData. Keep the two classes in
            /// step when adding columns.
            /// </summary>
            [Key]
            public int Id
            {
                get { return tck; }
                set
                {
                    if (tck == value)
                    {
                        return;
                    }
                    tck = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            private int tcl;
            [Required]
            public int Gstr2BId
            {
                get { return tcl; }
                set
                {
                    if (tcl == value)
                    {
                        return;
                    }
                    tcl = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }
            private string tcm;
            public string Ctin
            {
                get { return tcm; }
                set
                {
                    if (string.Equals(tcm, value))
                    {
                        return;
                    }

                    tcm = value;
                    OnPropertyChanged(nameof(Ctin));

                }
            }
            private string tcn;
            public string TradeName
            {
                get { return tcn; }
                set
                {
                    if (string.Equals(tcn, value))
                    {
                        return;
                    }
                    tcn = value;
                    OnPropertyChanged(nameof(TradeName));

                }
            }
            private DateTime? tco;
            public DateTime? SupplierFilingDate
            {
                get { return tco; }
                set
                {
                    if (tco == value)
                    {
                        return;
                    }
                    tco = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }
            private string tcp;
            public string SupplierFilingPeriod
            {
                get { return tcp; }
                set
                {
                    if (string.Equals(tcp, value))
                    {
                        return;
                    }
                    tcp = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));

                }
            }
            /// <summary>
            /// The Original fields identify the note being amended, while NoteNumber, NoteType and
            /// NoteDate hold the amended note.
            /// </summary>
            private string tcq;
            public string OriginalNoteType
            {
                get { return tcq; }
                set
                {
                    if (string.Equals(tcq, value))
                    {
                        return;
                    }
                    tcq = value;
                    OnPropertyChanged(nameof(OriginalNoteType));
                }
            }
            private string tcr;
            public string OriginalNoteNumber
            {
                get { return tcr; }
                set
                {
                    if (string.Equals(tcr, value))
                    {
                        return;
                    }
                    tcr = value;
                    OnPropertyChanged(nameof(OriginalNoteNumber));

                }
            }

            private DateTime? tcs;
            public DateTime? OriginalNoteDate
            {
                get { return tcs; }
                set
                {
                    if (tcs == value)
                    {
                        return;
                    }
                    tcs = value;
                    OnPropertyChanged(nameof(OriginalNoteDate));

                }
            }
            private string tct;
            public string NoteNumber
            {
                get { return tct; }
                set
                {
                    if (string.Equals(tct, value))
                    {
                        return;
                    }
                    tct = value;
                    OnPropertyChanged(nameof(NoteNumber));

                }
            }
            private string tcu;
            public string NoteType
            {
                get { return tcu; }
                set
                {
                    if (string.Equals(tcu, value))
                    {
                        return;
                    }
                    tcu = value;
                    OnPropertyChanged(nameof(NoteType));

                }
            }

            private string tcv;
            public string NoteSupplyType
            {
                get { return tcv; }
                set
                {
                    if (string.Equals(tcv, value))
                    {
                        return;
                    }
                    tcv = value;
                    OnPropertyChanged(nameof(NoteSupplyType));

                }
            }
            private DateTime? tcw;
            public DateTime? NoteDate
            {
                get { return tcw; }
                set
                {
                    if (tcw == value)
                    {
                        return;
                    }
                    tcw = value;
                    OnPropertyChanged(nameof(NoteDate));

                }
            }
            private double? tcx;
            [DefaultValue(0)]
            public double? NoteValue
            {
                get { return tcx; }
                set
                {
                    if (tcx == value)
                    {
                        return;
                    }
                    tcx = value;

                    OnPropertyChanged(nameof(NoteValue));

                }
            }
            private string tcy;
            public string PlaceOfSupply
            {
                get { return tcy; }
                set
                {
                    if (string.Equals(tcy, value))
                    {
                        return;
                    }
                    tcy = value;
                    OnPropertyChanged(nameof(PlaceOfSupply));  //PlaceOfSupply
                }
            }

            private string tcz;
            public string ReverseCharge
            {
                get { return tcz; }
                set
                {
                    if (string.Equals(tcz, value))
                    {
                        return;
                    }
                    tcz = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }
            private string tda;
            public string ITCAvailability
            {
                get { return tda; }
                set
                {
                    if (string.Equals(tda, value))
                    {
                        return;
                    }
                    tda = value;
                    OnPropertyChanged(nameof(ITCAvailability));
                }
            }
            private string tdb;
            public string ReasonItcUnavailability
            {
                get { return tdb; }
                set
                {
                    if (string.Equals(tdb, value))
                    {
                        return;
                    }
                    tdb = value;
                    OnPropertyChanged(nameof(ReasonItcUnavailability));
                }
            }

            private double? tdc;
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return tdc; }
                set
                {
                    if (tdc == value)
                    {
                        return;
                    }
                    tdc = value;
                    OnPropertyChanged(nameof(DifferentialPercentage));
                }
            }
            private int tdd;
            public int ItemNumber
            {
                get { return tdd; }
                set
                {
                    if (tdd == value)
                    {
                        return;
                    }
                    tdd = value;
                    OnPropertyChanged(nameof(ItemNumber));
                }
            }
            private double? tde;
            [DefaultValue(0)]
            public double? Rate
            {
                get { return tde; }
                set
                {
                    if (tde == value)
                    {
                        return;
                    }
                    tde = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }
            private double? tdf;
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return tdf; }
                set
                {
                    if (tdf == value)
                    {
                        return;
                    }
                    tdf = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }
            private double? tdg;
            [DefaultValue(0)]
            public double? Igst
            {
                get { return tdg; }
                set
                {
                    if (tdg == value)
                    {
                        return;
                    }
                    tdg = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }
            private double? tdh;
            [DefaultValue(0)]
            public double? Cgst
            {
                get { return tdh; }
                set
                {
                    if (tdh == value)
                    {
                        return;
                    }
                    tdh = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }
            private double? tdi;
            [DefaultValue(0)]
            public double? Sgst
            {
                get { return tdi; }
                set
                {
                    if (tdi == value)
                    {
                        return;
                    }
                    tdi = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }
            private double? tdj;
            [DefaultValue(0)]
            public double? Cess
            {
                get { return tdj; }
                set
                {
                    if (tdj == value)
                    {
                        return;
                    }
                    tdj = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }
            private byte tdk;
            public byte ReconcilationFlag
            {
                get { return tdk; }
                set
                {
                    if (tdk == value)
                    {
                        return;
                    }
                    tdk = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }
            private double? tdl;
            [NotMapped]
            public double? TotalAmount
            {
                get { return tdl; }
                set
                {
                    if (tdl == value)
                    {
                        return;
                    }
                    tdl = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }
            private string tdm;
            [NotMapped]
            public string Flag
            {
                get { return tdm; }
                set
                {
                    if (string.Equals(tdm, value))
                    {
                        return;
                    }
                    tdm = value;
                    OnPropertyChanged(nameof(Flag));

                }
            }

            /// <summary>
            /// These fields back no property shown in this class. A property added over them should
            /// follow the same compare-then-notify pattern as the others.
            /// </summary>
            private string tdn;
            private string tdo;
            private double? tdp;
            private double? tdq;
            private double? tdr;
            private double? tdt;
            private string tdu;
            /// <summary>
            /// NonSerialized keeps subscribers out of any serialized copy, so a copy never drags
            /// its screen bindings along with it.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler tdv;
        }
    }
}
